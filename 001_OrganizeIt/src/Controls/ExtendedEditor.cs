/*
 * Editor carrying a font plus border color and width, defaulting to the default font, black and 0.
 * The border values are bindable properties, so bindings and styles can set them. The font is a
 * plain property and raises no change notification.
 */
using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    public class ExtendedEditor : Editor
    {
        public Font font { get; set; }

        public static BindableProperty BorderColorProperty =
            BindableProperty.Create<ExtendedEditor, Color>(p => p.BorderColor, default(Color));

        public static BindableProperty BorderWidthProperty =
            BindableProperty.Create<ExtendedEditor, int>(p => p.BorderWidth, 0);

        public ExtendedEditor() : base()
        {
            font = Font.Default;
            BorderColor = Color.Black;
            BorderWidth = 0;
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public int BorderWidth
        {
            get { return (int)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
    }
}
