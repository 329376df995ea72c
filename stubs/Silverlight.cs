// Stand-in for the phone's Silverlight members that the linked src/ files use and .NET here
// lacks: System.Windows.Visibility, System.Windows.Data.IValueConverter and
// System.Windows.Media.Imaging.WriteableBitmap. Only what those files call.
using System.Globalization;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Media.Imaging
{
    // A decoded picture; the view models only hold it, so it keeps no pixels.
    public class WriteableBitmap
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
        }
    }
}
