/*
 * Rounds a double slider value for display; Math.Round rounds halves to even, so 2.5 shows 2, and
 * a value that is not a double throws InvalidCastException.
 */
using System;
using System.Windows.Data;

namespace MPAtool
{
    public class SliderValueConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Math.Round((double) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }


}
