/*
 * BoxView with border color and width, defaulting to black and 0. These are plain properties
 * without change notification.
 */
using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    public class ExtendedBox : BoxView
    {
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }

        public ExtendedBox() : base()
        {
            BorderColor = Color.Black;
            BorderWidth = 0;
        }
    }
}
