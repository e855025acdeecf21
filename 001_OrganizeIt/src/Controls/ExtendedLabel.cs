using System;
using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    /// <summary>
    /// A label with a border. The border values are plain properties, not bindable. The renderer
    /// forwards taps and long presses to LabelTapped and LabelPressed.
    /// </summary>
    public class ExtendedLabel : Label
    {
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }

        public event EventHandler LabelTapped;
        public event EventHandler LabelPressed;

        public ExtendedLabel()
        {
            BorderColor = Color.Black;
            BorderWidth = 0;
        }

        public void OnLabelTap(object sender, EventArgs e)
        {
            var handler = LabelTapped;
            if (handler != null)
                handler(sender, e);
        }

        public void OnLabelPress(object sender, EventArgs e)
        {
            var handler = LabelPressed;
            if (handler != null)
                handler(sender, e);
        }
    }
}
