using System;
using System.ComponentModel;

namespace MPAtool
{
    /// <summary>
    /// One artist of the phone's music library, as the artist list and the picture pages show it.
    /// </summary>
    public class ArtistViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The artist's name in the music library.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The name of the artist's first album in the library, shown on the preview.
        /// </summary>
        public string AlbumName { get; set; }

        private string _searchName;
        /// <summary>
        /// The name searched on Last.fm; it starts as Name and the edit window changes it.
        /// </summary>
        public string SearchName
        {
            get
            {
                return _searchName;
            }
            set
            {
                if (value != _searchName)
                {
                    _searchName = value;
                    NotifyPropertyChanged("SearchName");
                }
            }
        }

        private bool _loaded;
        /// <summary>
        /// Set once a picture has been applied as the artist's background; the list marks it.
        /// </summary>
        public bool Loaded
        {
            get
            {
                return _loaded;
            }
            set
            {
                if (value != _loaded)
                {
                    _loaded = value;
                    NotifyPropertyChanged("Loaded");
                }
            }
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
}
