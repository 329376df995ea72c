/*
 * Turns a boolean binding value into the localized On or Off text, and turns that text back into a
 * boolean. Convert uses a bool as it is and treats anything else, including null, as false. A
 * string parameter parsed by Boolean.Parse inverts the result when it is "True" and throws
 * FormatException for any other text. ConvertBack gives true only for a string equal to
 * AppResources.On, then applies the same inversion.
 */
using System;
using System.Windows.Data;
using MPAtool;

namespace MPAtool
{
    public class BooleanToOnOffConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            bool isOn = false;

            if (value is bool)
            {
                isOn = (bool)value;
            }
            else if (value is bool?)
            {
                bool? nullable = (bool?)value;
                isOn = nullable.GetValueOrDefault();
            }

            if (parameter != null)
            {
                if (Boolean.Parse((string)parameter))
                {
                    // With value true and parameter "True", isOn becomes false and Off is
                    // returned.
                    isOn = !isOn;
                }
            }

            if (isOn)
            {
                return AppResources.On;
            }
            else
            {
                return AppResources.Off;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool result = (value is string && ((string)value) == AppResources.On);

            if (parameter != null)
            {
                if (Boolean.Parse((string)parameter))
                {
                    result = !result;
                }
            }

            return result;
        }
    }
}
