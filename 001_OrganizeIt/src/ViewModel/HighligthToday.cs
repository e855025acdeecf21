using System;
using Xamarin.Forms;

namespace OrganizeIt.ViewModel
{
    /// <summary>
    /// Colours cell i of the day strip: highlighted when the bound date plus the int parameter's
    /// days is today, else the gray the labels start with.
    /// </summary>
    public class HighligthToday : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (((DateTime)value).AddDays((int)parameter).Date == DateTime.Today)
            {
                return Color.FromHex("3498DB");
            }

            return Color.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
