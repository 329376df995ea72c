// Stand-in for XNA's Microsoft.Xna.Framework.Media.MediaLibrary, the phone's music library: its
// artists and their albums, which a test fills. Every instance shows the same library.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Media
{
    public class MediaLibrary
    {
        private static readonly List<Artist> artists = new List<Artist>();

        public List<Artist> Artists
        {
            get { return artists; }
        }
    }

    public class Artist
    {
        public Artist(string name, params string[] albumNames)
        {
            Name = name;
            Albums = new List<Album>();
            foreach (string albumName in albumNames)
            {
                Albums.Add(new Album { Name = albumName });
            }
        }

        public string Name { get; private set; }

        public List<Album> Albums { get; private set; }
    }

    public class Album
    {
        public string Name { get; set; }
    }
}
