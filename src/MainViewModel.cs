using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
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
                group.Add(new ArtistViewModel
                {
                    Name = artist.Name,
                    SearchName = artist.Name,
                    AlbumName = artist.Albums.Count > 0 ? artist.Albums[0].Name : ""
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
