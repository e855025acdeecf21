using System;
using Xamarin.Forms;

namespace OrganizeIt.ViewModel
{
    /// <summary>
    /// Gives the bound date plus the int parameter's days, so cell i of the day strip shows
    /// selectedDay + i.
    /// </summary>
    public class AddDaysToSelectedDate : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((DateTime)value).AddDays((int)parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
