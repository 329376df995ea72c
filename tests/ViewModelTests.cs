/*
 * Drives MainViewModel against a local Last.fm server and a music library the tests fill, checking
 * artist grouping, settings, picture paging, failed searches and both ways a picture is applied.
 * The static constructor points LastFmAddress at the server and fills the library before any test
 * creates a view model. The artists, pictures and page are static, so the tests share them and
 * each one starts its own search. Web answers arrive on another thread, so Wait polls IsLoading
 * until the handler has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace MPAtool.Tests
{
    // One class, so that the tests of the shared view model state run one after another.
    public class ViewModelTests
    {
        // Marks this run's pictures, so that a JPEG left in isolated storage by an earlier run
        // does not pass for one written now.
        static readonly string run = Guid.NewGuid().ToString();

        // Last.fm knows 25 pictures of ABBA and one of Beck.
        static readonly LastFmServer lastFm = new LastFmServer(new Dictionary<string, byte[][]>
        {
            { "ABBA", Enumerable.Range(0, 25).Select(i => Encoding.ASCII.GetBytes("ABBA picture " + i + run)).ToArray() },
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

            // "2Pac" starts with a digit, so it goes under "#"; groups keep the order in which
            // their first artist is met in the library.
            Assert.Equal(new[] { "#", "A", "B" }, vm.Artists.Select(g => g.Key));
            Assert.Equal(new[] { "ABBA", "Air" }, vm.Artists[1].Select(a => a.Name));
            ArtistViewModel abba = vm.Artists[1][0];
            Assert.Equal("ABBA", abba.SearchName);
            // AlbumName is the first album, so ABBA gets "Arrival" and not "Voulez-Vous".
            Assert.Equal("Arrival", abba.AlbumName);
            // The artist list is held statically, so a second view model gets the very same list.
            Assert.Same(vm.Artists, new MainViewModel().Artists);
        }

        [Fact]
        public void SettingsAreKeptAndResetToTheDefaults()
        {
            AppSettings settings = new AppSettings();
            settings.CompressionSetting = 40;
            settings.ToggleSwitchSetting1 = true;
            // Every AppSettings reads and writes the one ApplicationSettings, so a new instance
            // sees the 40 set through another.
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
            MainViewModel vm = SearchFor("ABBA");
            // The server has 25 ABBA pictures and a page asks for 20, so page 1 holds pictures 0
            // to 19.
            Assert.Equal(20, vm.Pictures.Count);
            Assert.Equal(lastFm.Address + "pictures/ABBA/0", vm.Pictures[0].FullUri.ToString());
            Assert.Equal(lastFm.Address + "pictures/ABBA/0/large", vm.Pictures[0].ThumbUri.ToString());

            // With more, page becomes 2; the server skips 20 and returns the last 5, which join
            // the first 20 for 25.
            vm.lastFmLoaderAsync(true);
            Wait(vm);
            Assert.Equal(25, vm.Pictures.Count);
            Assert.Equal(lastFm.Address + "pictures/ABBA/24", vm.Pictures[24].FullUri.ToString());
            Assert.Same(vm.Pictures, new MainViewModel().Pictures);
        }

        [Fact]
        public void EditedSearchNameStartsANewSearch()
        {
            MainViewModel vm = SearchFor("ABBA");

            vm.selectedArtist.SearchName = "Beck";
            // Without more, the list is cleared and page goes back to 1, so Beck's one picture
            // replaces ABBA's 20.
            vm.lastFmLoaderAsync(false);
            Wait(vm);
            Assert.Equal(lastFm.Address + "pictures/Beck/0", Assert.Single(vm.Pictures).FullUri.ToString());
        }

        [Fact]
        public void FailedOrUnreachableLastFmLeavesNoPictures()
        {
            MainViewModel vm = SearchFor("ABBA");

            // The server answers status "failed" for an unknown artist, and the handler adds
            // nothing to the list that was just cleared.
            vm.selectedArtist.SearchName = "Unknown Artist";
            vm.lastFmLoaderAsync(false);
            Wait(vm);
            Assert.Empty(vm.Pictures);

            vm.selectedArtist.SearchName = "ABBA";
            // Nothing listens on port 1, so the download ends with an error and again no picture
            // is added.
            MainViewModel.LastFmAddress = "http://127.0.0.1:1/";
            try
            {
                vm.lastFmLoaderAsync(false);
                Wait(vm);
                Assert.Empty(vm.Pictures);
            }
            finally
            {
                // LastFmAddress is static, so it is put back for the tests that follow.
                MainViewModel.LastFmAddress = lastFm.Address;
            }
        }

        [Fact]
        public void ApplyPutsALastFmPictureIntoTheLibraryAndMarksTheArtist()
        {
            MainViewModel vm = new MainViewModel();
            vm.selectedArtist = vm.Artists[1][0];
            vm.lastFmLoaderAsync(false);
            Wait(vm);
            vm.selectedPicture = vm.Pictures[3];

            // As PreviewPage's Apply does it.
            vm.selectedArtist.Loaded = true;
            vm.writeToLibrary();
            // A Last.fm picture is downloaded first, so the write finishes only in the completed
            // handler.
            Wait(vm);
            AssertApplied("ABBA", "ABBA picture 3" + run);
        }

        [Fact]
        public void ApplyPutsAPhotoFromThePhoneIntoTheLibrary()
        {
            // The picture page has saved the chosen photo, scaled and compressed, as dummy.jpg.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamWriter photo = new StreamWriter(store.CreateFile("dummy.jpg")))
            {
                photo.Write("Beck photo" + run);
            }
            MainViewModel vm = new MainViewModel();
            // Beck is the only artist under "B", the third group.
            vm.selectedArtist = vm.Artists[2][0];
            vm.selectedPicture = new PictureViewModel { Bitmap = new WriteableBitmap(600, 800) };

            vm.selectedArtist.Loaded = true;
            // With a Bitmap set, writeToLibrary copies dummy.jpg at once, so no Wait is needed.
            vm.writeToLibrary();
            AssertApplied("Beck", "Beck photo" + run);
        }

        // The library holds a flushed track of the artist whose backgrounds are the JPEG the app
        // wrote, and a new view model shows the artist as Loaded.
        private static void AssertApplied(string artist, string picture)
        {
            // ZuneLib.Library is static and grows across tests, so the artist's newest track is
            // the one checked.
            ZuneTrack track = ZuneLib.Library.Last(t => t.TrackArtistName == artist);
            Assert.Equal(artist, track.AlbumArtistName);
            Assert.EndsWith(@"\silence.mp3", track.Mp3Path);
            Assert.Equal(track.TrackArtistBackground, track.AlbumArtistBackground);
            // The background path is StoreFolder plus the escaped name and ".jpg"; the part after
            // the last backslash is the file in isolated storage.
            string filename = track.TrackArtistBackground.Substring(track.TrackArtistBackground.LastIndexOf('\\') + 1);
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamReader jpeg = new StreamReader(store.OpenFile(filename, FileMode.Open, FileAccess.Read)))
            {
                Assert.Equal(picture, jpeg.ReadToEnd());
            }
            // addToLibrary sets the artist list to null, so this view model reads the library
            // again and takes Loaded from the settings.
            Assert.True(new MainViewModel().Artists.SelectMany(g => g).Single(a => a.Name == artist).Loaded);
        }

        // A view model that has loaded the first Last.fm page for the artist's name.
        private static MainViewModel SearchFor(string name)
        {
            MainViewModel vm = new MainViewModel();
            vm.selectedArtist = new ArtistViewModel { Name = name, SearchName = name };
            vm.lastFmLoaderAsync(false);
            Wait(vm);
            return vm;
        }

        // The web answers arrive on another thread; IsLoading falls when one has been handled.
        private static void Wait(MainViewModel vm)
        {
            // Polls at most 500 times 20 ms, ten seconds, and stops as soon as IsLoading falls.
            for (int i = 0; i < 500 && vm.IsLoading; i++)
            {
                Thread.Sleep(20);
            }
            Assert.False(vm.IsLoading);
        }
    }
}
