/*
 * Gives entries a stroked rectangular background in the element's border colour and width. It is
 * applied on every element change in which an entry is attached, and again after every property
 * change.
 */
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using OrganizeIt.Controls;

using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Content;

[assembly: ExportRenderer(typeof(ExtendedEntry), typeof(OrganizeIt.Droid.Renderer.ExtendedEntryRenderer))]
namespace OrganizeIt.Droid.Renderer
{
    public class ExtendedEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // A hard cast: this renderer must only be used for ExtendedEntry, or it throws
            // InvalidCastException. It is null once the entry is detached.
            ExtendedEntry entry = (ExtendedEntry) Element;
            
            // A width of zero or less keeps the platform background.
            if (entry != null && entry.BorderWidth > 0)
            {
                ShapeDrawable border = new ShapeDrawable(new RectShape());
                border.Paint.Color = entry.BorderColor.ToAndroid();
                border.Paint.StrokeWidth = entry.BorderWidth;
                border.Paint.SetStyle(Paint.Style.Stroke);

                // The drawable replaces the whole native background, including its default
                // underline, for as long as a border is set.
                Control.SetBackgroundDrawable(border);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            
            ExtendedEntry entry = (ExtendedEntry)Element;

            // Any property change rebuilds the border, so changes to its colour or width show at
            // once. Setting the width to zero does not remove an existing border.
            if (entry.BorderWidth > 0)
            {
                ShapeDrawable border = new ShapeDrawable(new RectShape());
                border.Paint.Color = entry.BorderColor.ToAndroid();
                border.Paint.StrokeWidth = entry.BorderWidth;
                border.Paint.SetStyle(Paint.Style.Stroke);

                Control.SetBackgroundDrawable(border);
            }
        }
    }
}
