/*
 * Gives editors a stroked rectangular background in the element's border colour and width,
 * replacing the native background. It is applied when the renderer first gets an element and again
 * after every property change.
 */
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using OrganizeIt.Controls;

using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;

[assembly: ExportRenderer(typeof(ExtendedEditor), typeof(OrganizeIt.Droid.Renderer.ExtendedEditorRenderer))]
namespace OrganizeIt.Droid.Renderer
{
    public class ExtendedEditorRenderer : EditorRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            // OldElement is null only on first attach, not when the renderer is reused for another
            // editor.
            if (e.OldElement == null)
            {
                var editor = Element as ExtendedEditor;
                
                // A width of zero or less leaves the native background. Dropping the width to zero
                // later keeps an earlier border, since nothing resets it.
                if (editor.BorderWidth > 0)
                {
                    var control = Control;

                    ShapeDrawable border = new ShapeDrawable(new RectShape());
                    border.Paint.Color = editor.BorderColor.ToAndroid();
                    border.Paint.StrokeWidth = editor.BorderWidth;
                    border.Paint.SetStyle(Paint.Style.Stroke);

                    control.SetBackgroundDrawable(border);
                }

            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            var editor = Element as ExtendedEditor;

            // Rebuilt on every property change, including ones unrelated to the border.
            if (editor.BorderWidth > 0)
            {
                var control = Control;

                ShapeDrawable border = new ShapeDrawable(new RectShape());
                border.Paint.Color = editor.BorderColor.ToAndroid();
                border.Paint.StrokeWidth = editor.BorderWidth;
                border.Paint.SetStyle(Paint.Style.Stroke);

                control.SetBackgroundDrawable(border);
            }
        }
    }
}
