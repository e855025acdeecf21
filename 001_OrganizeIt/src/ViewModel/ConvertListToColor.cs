/*
 * Turns a bound string into a colour: the hex colour when the string contains the converter
 * parameter, and white otherwise.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace OrganizeIt.ViewModel
{
    public class ConvertListToColor : IValueConverter
    {


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any failure falls to the catch and yields white, such as a value that is not a
            // string or a null value or parameter.
            try
            {
                String statement = (String)value;
                String match = (String)parameter;

                if (statement.Contains(match))
                {
                    return Color.FromHex("3498DB");
                }

                return Color.White;
            }
            catch
            {
                return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings can use this converter, because converting back throws.
            throw new NotImplementedException();
        }
    }
}
