using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace MPAtool.Tests
{
    // One class, so that the tests of the shared view model state run one after another.
    public class ViewModelTests
    {
        // Last.fm knows 25 pictures of ABBA and one of Beck.
        static readonly LastFmServer lastFm = new LastFmServer(new Dictionary<string, byte[][]>
        {
            { "ABBA", Enumerable.Range(0, 25).Select(i => Encoding.ASCII.GetBytes("ABBA picture " + i)).ToArray() },
            { "Beck", new[] { Encoding.ASCII.GetBytes("Beck picture") } }
        });

        static ViewModelTests()
        {
            MainViewModel.LastFmAddress = lastFm.Address;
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
    
        [Fact]
        public void LastFmLoadsTheFirstPageAndPlusAddsTheNext()
        {
            MainViewModel vm = new MainViewModel();
            vm.selectedArtist = new ArtistViewModel { Name = "ABBA", SearchName = "ABBA" };

            vm.lastFmLoaderAsync(false);
            Wait(vm);
            Assert.Equal(20, vm.Pictures.Count);
            Assert.Equal(lastFm.Address + "pictures/ABBA/0", vm.Pictures[0].FullUri.ToString());
            Assert.Equal(lastFm.Address + "pictures/ABBA/0/large", vm.Pictures[0].ThumbUri.ToString());

            vm.lastFmLoaderAsync(true);
            Wait(vm);
            Assert.Equal(25, vm.Pictures.Count);
            Assert.Equal(lastFm.Address + "pictures/ABBA/24", vm.Pictures[24].FullUri.ToString());
            Assert.Same(vm.Pictures, new MainViewModel().Pictures);
        }

        [Fact]
        public void EditedSearchNameStartsANewSearch()
        {
            MainViewModel vm = new MainViewModel();
            vm.selectedArtist = new ArtistViewModel { Name = "ABBA", SearchName = "ABBA" };
            vm.lastFmLoaderAsync(false);
            Wait(vm);

            vm.selectedArtist.SearchName = "Beck";
            vm.lastFmLoaderAsync(false);
            Wait(vm);
            Assert.Equal(lastFm.Address + "pictures/Beck/0", Assert.Single(vm.Pictures).FullUri.ToString());
        }

        [Fact]
        public void FailedOrUnreachableLastFmLeavesNoPictures()
        {
            MainViewModel vm = new MainViewModel();
            vm.selectedArtist = new ArtistViewModel { Name = "ABBA", SearchName = "ABBA" };
            vm.lastFmLoaderAsync(false);
            Wait(vm);

            vm.selectedArtist.SearchName = "Unknown Artist";
            vm.lastFmLoaderAsync(false);
            Wait(vm);
            Assert.Empty(vm.Pictures);

            vm.selectedArtist.SearchName = "ABBA";
            MainViewModel.LastFmAddress = "http://127.0.0.1:1/";
            try
            {
                vm.lastFmLoaderAsync(false);
                Wait(vm);
                Assert.Empty(vm.Pictures);
            }
            finally
            {
                MainViewModel.LastFmAddress = lastFm.Address;
            }
        }

        // The web answers arrive on another thread; IsLoading falls when one has been handled.
        private static void Wait(MainViewModel vm)
        {
            for (int i = 0; i < 500 && vm.IsLoading; i++)
            {
                Thread.Sleep(20);
            }
            Assert.False(vm.IsLoading);
        }
    }
}
