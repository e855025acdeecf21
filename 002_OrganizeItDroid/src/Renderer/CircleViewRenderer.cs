/*
 * Draws a box view as a circle. The base content is clipped to a circle fitting the smaller side,
 * then a white ring is stroked on its edge. Devices older than JellyBeanMr2 get software
 * rendering, because path clipping is not hardware accelerated there.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using OrganizeIt.Controls;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;

[assembly: ExportRenderer(typeof(CircleView), typeof(OrganizeIt.Droid.Renderer.CircleViewRenderer))]
namespace OrganizeIt.Droid.Renderer
{
    public class CircleViewRenderer : BoxRenderer
    {
        public override void Draw(Canvas canvas)
        {
            // A 200×120 view gives radius 60, less half the 10 stroke width, which is 55, centred
            // at (100, 60).
            int radius = Math.Min(Width, Height) / 2;
            int strokeWidth = 10;
            radius -= strokeWidth / 2;

            //Create path to clip
            Path path = new Path();
            path.AddCircle(Width / 2
                , Height / 2
                , radius
                , Path.Direction.Ccw);
            // Save and Restore confine the clip to the base drawing, so the ring drawn afterwards
            // is not clipped.
            canvas.Save();
            canvas.ClipPath(path);
            base.Draw(canvas);
            canvas.Restore();


            //create path for circular border
            path = new Path();
            path.AddCircle(Width / 2
                , Height / 2
                , radius
                , Path.Direction.Ccw);

            //set up stroke paint
            Paint paint = new Paint();
            paint.AntiAlias = true;
            paint.StrokeWidth = 5;
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = Android.Graphics.Color.White;

            
            canvas.DrawPath(path, paint);

            paint.Dispose();
            path.Dispose();
        }

        protected override void OnElementChanged( Xamarin.Forms.Platform.Android.ElementChangedEventArgs<BoxView> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement == null && Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr2)
                SetLayerType(Android.Views.LayerType.Software, null);

        }
    }
}
