using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    /// <summary>
    /// Added last to an AbsoluteLayout, it covers the whole layout and shows its content at the
    /// given size on top while ShowPopup is true. While ShowPopup is false it shows nothing.
    /// </summary>
    public class Popup : ContentView
    {
        public static BindableProperty ShowPopupProperty =
            BindableProperty.Create<Popup, bool>(p => p.ShowPopup, false, propertyChanged: OnShowPopupChanged);

        public Popup(Xamarin.Forms.View content, double width, double height)
        {
            AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.All);
            BackgroundColor = Color.Black.MultiplyAlpha(0.5);
            IsVisible = false;

            content.WidthRequest = width;
            content.HeightRequest = height;
            content.HorizontalOptions = LayoutOptions.Center;
            content.VerticalOptions = LayoutOptions.Center;
            Content = content;
        }

        public bool ShowPopup
        {
            get { return (bool)GetValue(ShowPopupProperty); }
            set { SetValue(ShowPopupProperty, value); }
        }

        static void OnShowPopupChanged(BindableObject bindable, bool oldvalue, bool newvalue)
        {
            ((Popup)bindable).IsVisible = newvalue;
        }
    }
}
