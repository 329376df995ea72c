/*
 * Works like BooleanToVisibilityConverter with the outputs swapped: true becomes Collapsed and
 * false becomes Visible, and ConvertBack returns true only for Collapsed. Null and non-boolean
 * values count as false, so they leave the element shown. A "True" parameter inverts the input
 * first, which makes the mapping match the plain converter.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace MPAtool
{
    public sealed class BooleanToVisibilityOpConverter : IValueConverter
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

            // For value false with parameter "True", isVisible turns true and the element is
            // collapsed.
            if (isVisible)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool result = (value is Visibility && ((Visibility)value) == Visibility.Collapsed);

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
