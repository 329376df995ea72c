using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Xna.Framework.Media;

namespace MPAtool
{
    /// <summary>
    /// The app's view model: the artists of the phone's music library, and the selected artist
    /// that the pages hand on.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        // The pages create new view models in several places and still expect the same lists, so
        // every instance shares them.
        private static List<ArtistGroup> artists;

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
