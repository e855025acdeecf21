/*
 * Draws a box view normally, then strokes a rectangle over its full bounds in the element's border
 * colour and width. Both are read fresh on every draw.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using OrganizeIt.Controls;

using Android.Content;
using Android.Graphics;
using Android.Runtime;

[assembly: ExportRenderer(typeof(ExtendedBox), typeof(OrganizeIt.Droid.Renderer.ExtendedBoxRenderer))]
namespace OrganizeIt.Droid.Renderer
{
	public class ExtendedBoxRenderer : BoxRenderer
	{
        public override void Draw(Canvas canvas)
        {
            canvas.Save();
            base.Draw(canvas);

            canvas.Restore();

            // The cast yields null for any element that is not an ExtendedBox, and reading its
            // border below would then throw.
            var box = Element as ExtendedBox;

            //create path for border
            Path path = new Path();
            // The stroke is centred on the bounds, so half its width falls outside the view and is
            // cut off.
            path.AddRect(0,0,Width,Height,Path.Direction.Ccw);

            //set up stroke paint
            Paint paint = new Paint();
            paint.AntiAlias = true;
            paint.StrokeWidth = box.BorderWidth;
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = box.BorderColor.ToAndroid();

            //draw path
            canvas.DrawPath(path, paint);

            paint.Dispose();
            path.Dispose();
        }
    }
}
