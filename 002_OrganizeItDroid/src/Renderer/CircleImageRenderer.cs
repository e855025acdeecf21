/*
 * Renders a CircleImage by clipping the platform image to a circle and drawing a white ring over
 * its edge, and forwards taps to the shared control. The renderer owns a GestureDetector fed by
 * its Touch and GenericMotion events. The detector reports single taps to ImageGestureListener,
 * which calls back into FireTap, which raises ImageTap on the current CircleImage.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using OrganizeIt;
using OrganizeIt.Controls;
using OrganizeIt.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using CircleImageRenderer = OrganizeIt.Droid.Renderer.CircleImageRenderer;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(CircleImage), typeof(CircleImageRenderer))]
namespace OrganizeIt.Droid.Renderer
{
    public class CircleImageRenderer : ImageRenderer
    {
        /// <summary>
        /// Created once per renderer, so gesture state persists across element changes.
        /// </summary>
        private readonly GestureDetector _detector;
        private readonly ImageGestureListener _listener;
        private CircleImage _cImage;

        public CircleImageRenderer()
        {
            _listener = new ImageGestureListener(this);
            _detector = new GestureDetector(_listener);
        }

        /// <summary>
        /// _cImage is null whenever the element is not a CircleImage or has been removed, so taps
        /// are then ignored.
        /// </summary>
        internal void FireTap(MotionEvent e)
        {
            if (_cImage != null)
                _cImage.ImageTap(new EventArgs());
        }

        public override void Draw(Canvas canvas)
        {
            // Integer arithmetic: a 200x100 view gives 100 / 2 = 50, then 50 - 10 / 2 = 45 as the
            // circle radius.
            var radius = Math.Min(Width, Height) / 2;
            var strokeWidth = 10;

            radius -= strokeWidth / 2;

            var path = new Path();
            
            path.AddCircle(Width / 2, Height / 2, radius, Path.Direction.Ccw);
            // Save and Restore confine the clip to base.Draw, so the ring drawn afterwards is not
            // clipped.
            canvas.Save();
            canvas.ClipPath(path);
            base.Draw(canvas);
            canvas.Restore();
            path = new Path();
            path.AddCircle(Width / 2, Height / 2, radius, Path.Direction.Ccw);
            var paint = new Paint();
            paint.AntiAlias = true;
            paint.StrokeWidth = 5;
            paint.SetStyle(Paint.Style.Stroke);
            paint.Color = Android.Graphics.Color.White;
            canvas.DrawPath(path, paint);
            paint.Dispose();
            path.Dispose();
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            // Refreshed on every element change so FireTap targets the current element.
            _cImage = Element as CircleImage;
            if (e.NewElement == null)
            {
                GenericMotion -= HandleGenericMotion;
                Touch -= HandleTouch;
            }

            // Handlers are added only on first attachment, when OldElement is null, which keeps
            // them from being subscribed twice.
            if (e.OldElement == null)
            {
                GenericMotion += HandleGenericMotion;
                Touch += HandleTouch;
                // Clipping to a path is not hardware accelerated before API 18, so older devices
                // draw this view in software.
                if (Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr2)
                    SetLayerType(LayerType.Software, null);
            }
        }

        private void HandleTouch(object sender, TouchEventArgs e)
        {
            _detector.OnTouchEvent(e.Event);
        }

        private void HandleGenericMotion(object sender, GenericMotionEventArgs e)
        {
            _detector.OnTouchEvent(e.Event);
        }
    }

    public class ImageGestureListener : GestureDetector.SimpleOnGestureListener
    {
        public ImageGestureListener(CircleImageRenderer cImageRenderer)
        {
            _cImageRenderer = cImageRenderer;
        }

        private readonly CircleImageRenderer _cImageRenderer;

        public override bool OnSingleTapUp(MotionEvent e)
        {
            _cImageRenderer.FireTap(e);
            return base.OnSingleTapUp(e);
        }
    }
}
