/*
 * Maps a boolean to Visible or Collapsed for bindings, and maps a Visibility back to a boolean. A
 * bool is used as it is, while null or any other type counts as false. A "True" parameter, parsed
 * by Boolean.Parse, flips the value in both directions, so the same converter can show an element
 * when a flag is false.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace MPAtool
{
    public sealed class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isVisible = false;

            if (value is bool)
            {
                isVisible = (bool)value;
            }
            else if (value is bool?)
            {
                bool? nullable = (bool?)value;
                isVisible = nullable.GetValueOrDefault();
            }

            if (parameter != null)
            {
                if (Boolean.Parse((string)parameter))
                {
                    isVisible = !isVisible;
                }
            }

            if (isVisible)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible gives true before inversion, and Collapsed or a non-Visibility value
            // gives false, so Collapsed with parameter "True" returns true.
            bool result = (value is Visibility && ((Visibility)value) == Visibility.Visible);

            if (parameter != null)
            {
                // The parameter is parsed from its string here too, as in Convert.
                if (Boolean.Parse((string)parameter))
                {
                    result = !result;
                }
            }

            return result;
        }
    }
}
