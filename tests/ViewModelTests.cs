using System.Linq;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace MPAtool.Tests
{
    // One class, so that the tests of the shared view model state run one after another.
    public class ViewModelTests
    {
        static ViewModelTests()
        {
            MediaLibrary library = new MediaLibrary();
            library.Artists.Add(new Artist("2Pac"));
            library.Artists.Add(new Artist("ABBA", "Arrival", "Voulez-Vous"));
            library.Artists.Add(new Artist("Air", "Moon Safari"));
            library.Artists.Add(new Artist("Beck", "Odelay"));
        }

        [Fact]
        public void ArtistsComeFromTheLibraryGroupedByFirstLetter()
        {
            MainViewModel vm = new MainViewModel();

            Assert.Equal(new[] { "#", "A", "B" }, vm.Artists.Select(g => g.Key));
            Assert.Equal(new[] { "ABBA", "Air" }, vm.Artists[1].Select(a => a.Name));
            ArtistViewModel abba = vm.Artists[1][0];
            Assert.Equal("ABBA", abba.SearchName);
            Assert.Equal("Arrival", abba.AlbumName);
            Assert.Same(vm.Artists, new MainViewModel().Artists);
        }

        [Fact]
        public void SettingsAreKeptAndResetToTheDefaults()
        {
            AppSettings settings = new AppSettings();
            settings.CompressionSetting = 40;
            settings.ToggleSwitchSetting1 = true;
            Assert.Equal(40, new AppSettings().CompressionSetting);
            Assert.True(new AppSettings().ToggleSwitchSetting1);

            new AppSettings().Reset();
            AppSettings reset = new AppSettings();
            Assert.Equal(90, reset.CompressionSetting);
            Assert.Equal(800, reset.ResolutionSetting);
            Assert.False(reset.ToggleSwitchSetting);
            Assert.False(reset.ToggleSwitchSetting1);
        }
    }
}
