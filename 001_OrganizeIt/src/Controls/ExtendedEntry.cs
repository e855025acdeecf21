/*
 * Entry carrying a font field and plain border color and width properties, defaulting to the
 * default font, black and 0.
 */
using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    public class ExtendedEntry : Entry
    {
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }

        public Font font;

        public ExtendedEntry()
        {
            font = Font.Default;
            BorderColor = Color.Black;
            BorderWidth = 0;
        }
    }
}
