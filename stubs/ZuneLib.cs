// Stand-in for the phone's music-library COM class behind IZuneLibInterface, compiled by the
// tests in place of src/ZuneLib.cs: it keeps each added track and commits them to Library on
// Flush.
using System;
using System.Collections.Generic;

public class ZuneLib : IZuneLibInterface
{
    // The tracks that have been flushed into the music library.
    public static readonly List<ZuneTrack> Library = new List<ZuneTrack>();

    private readonly List<ZuneTrack> added = new List<ZuneTrack>();

    public int GetZuneSyncStatus()
    {
        throw new NotSupportedException("The app does not ask for the sync status.");
    }

    public void AddMusicToZuneLibrary(string pathToMp3File, int trackNumber, string trackTitle, int trackDurationMSec, string trackArtistName, string trackGenreTitle, string albumTitle, string albumArtistName, string albumReleaseDateIso8601, string pathToAlbumCoverArtImage, string pathToTrackArtistBackgroundImage, string pathToAlbumArtistBackgroundImage)
    {
        added.Add(new ZuneTrack
        {
            Mp3Path = pathToMp3File,
            TrackArtistName = trackArtistName,
            AlbumArtistName = albumArtistName,
            TrackArtistBackground = pathToTrackArtistBackgroundImage,
            AlbumArtistBackground = pathToAlbumArtistBackgroundImage
        });
    }

    // Returns S_OK once the added tracks are in the library.
    public int FlushMusicToZuneLibrary()
    {
        Library.AddRange(added);
        added.Clear();
        return 0;
    }
}

public class ZuneTrack
{
    public string Mp3Path;
    public string TrackArtistName;
    public string AlbumArtistName;
    public string TrackArtistBackground;
    public string AlbumArtistBackground;
}
