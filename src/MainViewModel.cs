using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Media;

namespace MPAtool
{
    /// <summary>
    /// The app's view model: the artists of the phone's music library, the Last.fm pictures of
    /// the selected artist, and the selected artist and picture that the pages hand on.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The address of the Last.fm web service.
        /// </summary>
        public static string LastFmAddress = "http://ws.audioscrobbler.com/2.0/";

        /// <summary>
        /// The Last.fm API key; the app ships none, so one is set here before the app is built.
        /// </summary>
        public static string LastFmApiKey = "";

        // How many pictures one Last.fm page asks for.
        private const int PageSize = 20;

        // The phone's folders as the music library reads them: the app's installed files, where
        // the silent track ships, and the app's isolated storage, where the pictures are written.
        private const string InstallFolder = @"\Applications\Install\C7526BB2-DABE-4B9F-AC3F-7DF9FAD93877\Install\";
        private const string StoreFolder = @"\Applications\Data\C7526BB2-DABE-4B9F-AC3F-7DF9FAD93877\Data\IsolatedStore\";
        // The silent track that carries the artist's background into the library, and its length.
        private const string SilentTrack = "silence.mp3";
        private const int SilentTrackMSec = 1018;
        // The settings key, before the artist's name, of an artist's Loaded state.
        private const string LoadedKey = "Loaded";

        // The pages create new view models in several places and still expect the same lists, so
        // every instance shares them.
        private static List<ArtistGroup> artists;
        private static ObservableCollection<PictureViewModel> pictures = new ObservableCollection<PictureViewModel>();
        // The Last.fm page that the pictures were last loaded from.
        private static int page;

        /// <summary>
        /// The library's artists, grouped by first letter for the LongListSelector; read from the
        /// library when first asked for.
        /// </summary>
        public List<ArtistGroup> Artists
        {
            get
            {
                if (artists == null)
                {
                    artists = LoadArtists();
                }
                return artists;
            }
        }

        /// <summary>
        /// The Last.fm pictures of the selected artist.
        /// </summary>
        public ObservableCollection<PictureViewModel> Pictures
        {
            get { return pictures; }
        }

        private ArtistViewModel _selectedArtist;
        /// <summary>
        /// The artist chosen on the main page; the picture and preview pages work on it.
        /// </summary>
        public ArtistViewModel selectedArtist
        {
            get
            {
                return _selectedArtist;
            }
            set
            {
                if (value != _selectedArtist)
                {
                    _selectedArtist = value;
                    NotifyPropertyChanged("selectedArtist");
                }
            }
        }

        private PictureViewModel _selectedPicture;
        /// <summary>
        /// The picture to preview and apply: one from the list, a link or a photo from the phone.
        /// </summary>
        public PictureViewModel selectedPicture
        {
            get
            {
                return _selectedPicture;
            }
            set
            {
                if (value != _selectedPicture)
                {
                    _selectedPicture = value;
                    NotifyPropertyChanged("selectedPicture");
                }
            }
        }

        private bool _isLoading;
        /// <summary>
        /// True while an answer from the web is awaited; the progress bar shows it.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                if (value != _isLoading)
                {
                    _isLoading = value;
                    NotifyPropertyChanged("IsLoading");
                }
            }
        }

        /// <summary>
        /// Asks Last.fm for pictures of the selected artist's SearchName: the first page in place
        /// of the pictures, or with more the next page added to them.
        /// </summary>
        public void lastFmLoaderAsync(bool more)
        {
            if (!more)
            {
                pictures.Clear();
                page = 0;
            }
            page++;
            IsLoading = true;
            WebClient client = new WebClient();
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(lastFmLoader_Completed);
            client.DownloadStringAsync(new Uri(LastFmAddress + "?method=artist.getimages&artist=" + Uri.EscapeDataString(selectedArtist.SearchName)
                + "&page=" + page + "&limit=" + PageSize + "&api_key=" + LastFmApiKey));
        }

        private void lastFmLoader_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            // A service that cannot be reached, or an answer with status "failed", adds nothing.
            if (e.Error == null)
            {
                XElement lfm = XDocument.Parse(e.Result).Root;
                if ((string)lfm.Attribute("status") == "ok")
                {
                    foreach (XElement image in lfm.Descendants("image"))
                    {
                        pictures.Add(new PictureViewModel { FullUri = SizeUri(image, "original"), ThumbUri = SizeUri(image, "large") });
                    }
                }
            }
            IsLoading = false;
        }

        // The address of one size of a Last.fm image, such as "original" or "large".
        private static Uri SizeUri(XElement image, string size)
        {
            return new Uri(image.Descendants("size").First(s => (string)s.Attribute("name") == size).Value);
        }

        /// <summary>
        /// Writes the selected picture to a JPEG in isolated storage and hands it to the phone's
        /// music library as the selected artist's background; the artist's Loaded state is stored
        /// with it.
        /// </summary>
        public void writeToLibrary()
        {
            if (selectedPicture.Bitmap != null)
            {
                // A photo from the phone is already scaled and compressed into dummy.jpg by the
                // picture page.
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                using (Stream photo = store.OpenFile("dummy.jpg", FileMode.Open, FileAccess.Read))
                {
                    addToLibrary(selectedArtist, photo);
                }
            }
            else
            {
                // A Last.fm or link picture is downloaded first.
                IsLoading = true;
                WebClient client = new WebClient();
                client.OpenReadCompleted += new OpenReadCompletedEventHandler(picture_OpenReadCompleted);
                client.OpenReadAsync(selectedPicture.FullUri, selectedArtist);
            }
        }

        private void picture_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // A picture that cannot be downloaded leaves the library as it is.
            if (e.Error == null)
            {
                using (Stream picture = e.Result)
                {
                    addToLibrary((ArtistViewModel)e.UserState, picture);
                }
            }
            IsLoading = false;
        }

        private static void addToLibrary(ArtistViewModel artist, Stream picture)
        {
            string filename = Uri.EscapeDataString(artist.Name) + ".jpg";
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (IsolatedStorageFileStream file = store.CreateFile(filename))
            {
                byte[] buffer = new byte[4096];
                int read;
                while ((read = picture.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, read);
                }
            }

            // The silent track of the artist carries the picture as its track-artist and
            // album-artist background.
            IZuneLibInterface library = (IZuneLibInterface)new ZuneLib();
            library.AddMusicToZuneLibrary(InstallFolder + SilentTrack, 1, artist.Name, SilentTrackMSec, artist.Name, "", artist.AlbumName, artist.Name,
                DateTime.Now.ToString("yyyy-MM-dd"), null, StoreFolder + filename, StoreFolder + filename);
            library.FlushMusicToZuneLibrary();

            IsolatedStorageSettings.ApplicationSettings[LoadedKey + artist.Name] = artist.Loaded;
            IsolatedStorageSettings.ApplicationSettings.Save();
            // The library has changed, so the next view model reads its artists again.
            artists = null;
        }

        private static List<ArtistGroup> LoadArtists()
        {
            List<ArtistGroup> groups = new List<ArtistGroup>();
            foreach (Artist artist in new MediaLibrary().Artists)
            {
                // Names that do not start with a letter, such as digits, go under "#".
                string key = artist.Name.Length > 0 && char.IsLetter(artist.Name[0]) ? artist.Name.Substring(0, 1).ToUpper() : "#";
                ArtistGroup group = groups.Find(g => g.Key == key);
                if (group == null)
                {
                    group = new ArtistGroup { Key = key };
                    groups.Add(group);
                }
                bool loaded;
                IsolatedStorageSettings.ApplicationSettings.TryGetValue(LoadedKey + artist.Name, out loaded);
                group.Add(new ArtistViewModel
                {
                    Name = artist.Name,
                    SearchName = artist.Name,
                    AlbumName = artist.Albums.Count > 0 ? artist.Albums[0].Name : "",
                    Loaded = loaded
                });
            }
            return groups;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The artists whose names start with the letter Key, one group of the LongListSelector.
    /// </summary>
    public class ArtistGroup : List<ArtistViewModel>
    {
        public string Key { get; set; }
    }
}
