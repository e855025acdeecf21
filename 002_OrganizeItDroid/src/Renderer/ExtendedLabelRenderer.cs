/*
 * Renders labels with an optional rectangular border and turns touches on them into tap and
 * long-press events on the element. Touch and generic-motion events from the view go to a gesture
 * detector. Its listener calls back into the renderer, which raises the label's events. The label
 * reference is refreshed on each element or property change, and it drives both the border and the
 * events.
 */
using System;
using System.ComponentModel;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using OrganizeIt.Controls;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Runtime;
using Android.Views;
using Android.Widget;

[assembly: ExportRenderer(typeof(ExtendedLabel), typeof(OrganizeIt.Droid.Renderer.ExtendedLabelRenderer))]
namespace OrganizeIt.Droid.Renderer
{
    
    public class ExtendedLabelRenderer : LabelRenderer
    {
        private readonly GestureDetector detector;
        private readonly ExtendedLabelGestureListener listener;
        /// <summary>
        /// Null before the first element change and whenever the element is not an ExtendedLabel.
        /// Taps and presses then do nothing.
        /// </summary>
        private ExtendedLabel extendedLabel = null;

        public ExtendedLabelRenderer()
        {
            this.listener = new ExtendedLabelGestureListener(this);
            // The detector holds the listener, which holds this renderer, so recognised gestures
            // come back to FireTap and LongPress.
            this.detector = new GestureDetector(this.listener);

        }

        private void addBorder()
        {
            var control = Control;
            // A border width of zero or less, a plain label or none keeps the default background.
            // The border is rebuilt on each call, so width and colour changes show up.
            if (extendedLabel != null && extendedLabel.BorderWidth > 0)
            {
                ShapeDrawable border = new ShapeDrawable(new RectShape());
                border.Paint.Color = extendedLabel.BorderColor.ToAndroid();
                border.Paint.StrokeWidth = extendedLabel.BorderWidth;
                border.Paint.SetStyle(Paint.Style.Stroke);

                control.SetBackgroundDrawable(border);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            extendedLabel = this.Element as ExtendedLabel;
            addBorder();
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            extendedLabel = this.Element as ExtendedLabel;
            addBorder();

            
            // Handlers are removed when the element goes away and added on first attach. Swapping
            // one element for another keeps the existing subscriptions, so none are doubled.
            if (e.NewElement == null)
            {
                this.GenericMotion -= HandleGenericMotion;
                this.Touch -= HandleTouch;
            }
            if (e.OldElement == null)
            {
                this.GenericMotion += HandleGenericMotion;
                this.Touch += HandleTouch;
            }

        }


        internal void FireTap(MotionEvent e)
        {
            if (extendedLabel != null)
            {
                extendedLabel.OnLabelTap(this, new EventArgs());
            }
        }
        internal void LongPress(MotionEvent e)
        {
            if (extendedLabel != null )
            {
                extendedLabel.OnLabelPress(this, new EventArgs());
            }
        }
        void HandleTouch(object sender, TouchEventArgs e)
        {
            this.detector.OnTouchEvent(e.Event);
        }
        /// <summary>
        /// Generic motion is fed to the same detector as touch, so both kinds of input can form
        /// gestures.
        /// </summary>
        void HandleGenericMotion(object sender, GenericMotionEventArgs e)
        {
            this.detector.OnTouchEvent(e.Event);
        }
    }



    public class ExtendedLabelGestureListener : GestureDetector.SimpleOnGestureListener
    {
        private ExtendedLabelRenderer extendedLabelRenderer;
        public ExtendedLabelGestureListener(ExtendedLabelRenderer extendedLabelRenderer)
        {
            this.extendedLabelRenderer = extendedLabelRenderer;
        }

        /// <summary>
        /// Fires when a short touch ends. A touch held long enough to trigger OnLongPress does not
        /// also produce a tap.
        /// </summary>
        public override bool OnSingleTapUp(MotionEvent e)
        {
            extendedLabelRenderer.FireTap(e);
            return base.OnSingleTapUp(e);
        }

		/// <summary>
		/// Fires while the finger is still down, once the long-press timeout has passed.
		/// </summary>
		public override void OnLongPress (MotionEvent e)
		{
			extendedLabelRenderer.LongPress (e);
			base.OnLongPress (e);
		}

    }
}
