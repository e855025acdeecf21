/*
 * Turns a hex color string into a Color whose alpha is multiplied by a double parameter; for
 * example, "#3498DB" with 0.5 gives that color at half alpha. A failed cast or parse yields the
 * fixed color 6C6C6C. ConvertBack always throws, so only one-way bindings are supported.
 */
using System;
using Xamarin.Forms;

namespace OrganizeIt.ViewModel
{
    public class ConvertToColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string color = (string)value;
                double alpha = (double)parameter;
                return Color.FromHex(color).MultiplyAlpha(alpha);
            }
            catch
            {
                return Color.FromHex("6C6C6C");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
