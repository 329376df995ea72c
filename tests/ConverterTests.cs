/*
 * Exercises the app's value converters only through Convert and ConvertBack, with null target type
 * and culture: the on/off text, the two visibility converters and the slider rounding.
 */
using System.Windows;
using Xunit;

namespace MPAtool.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void OnOffShowsTheResourceTexts()
        {
            BooleanToOnOffConverter converter = new BooleanToOnOffConverter();
            Assert.Equal("On", converter.Convert(true, null, null, null));
            Assert.Equal("Off", converter.Convert(false, null, null, null));
            Assert.Equal("Off", converter.Convert(null, null, null, null));
            // A parameter of "true" turns the result around, so true reads "Off" and, below, "On"
            // converts back to false; null counts as false.
            Assert.Equal("Off", converter.Convert(true, null, "true", null));
            Assert.Equal(true, converter.ConvertBack("On", null, null, null));
            Assert.Equal(false, converter.ConvertBack("Off", null, null, null));
            Assert.Equal(false, converter.ConvertBack("On", null, "true", null));
        }

        [Fact]
        public void VisibilityConvertersShowTrueAndFalseOppositeWays()
        {
            BooleanToVisibilityConverter visibility = new BooleanToVisibilityConverter();
            Assert.Equal(Visibility.Visible, visibility.Convert(true, null, null, null));
            Assert.Equal(Visibility.Collapsed, visibility.Convert(null, null, null, null));
            // Only a boolean true shows; the string "True" does not count as one and collapses.
            Assert.Equal(Visibility.Collapsed, visibility.Convert("True", null, null, null));
            Assert.Equal(Visibility.Collapsed, visibility.Convert(true, null, "true", null));
            Assert.Equal(false, visibility.ConvertBack(Visibility.Visible, null, "true", null));

            BooleanToVisibilityOpConverter reversed = new BooleanToVisibilityOpConverter();
            Assert.Equal(Visibility.Collapsed, reversed.Convert(true, null, null, null));
            Assert.Equal(Visibility.Visible, reversed.Convert(null, null, null, null));
            // With the "true" parameter the reversed converter shows true as Visible, the opposite
            // of its plain result.
            Assert.Equal(Visibility.Visible, reversed.Convert(true, null, "true", null));
        }

        [Fact]
        public void SliderValueIsRounded()
        {
            SliderValueConvertor converter = new SliderValueConvertor();
            // Values round to the nearest whole number: 57.4 down to 57, 57.6 up to 58.
            Assert.Equal(57.0, converter.Convert(57.4, null, null, null));
            Assert.Equal(58.0, converter.Convert(57.6, null, null, null));
        }
    }
}
