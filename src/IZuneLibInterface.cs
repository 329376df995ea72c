/*
 * Declares a COM interface, found by its GUID and derived from IUnknown, for adding tracks to a
 * music library and flushing them; its methods must stay in vtable order.
 */
using System;
using System.Runtime.InteropServices;


[ComImportAttribute()]
[GuidAttribute("0522EF71-C1A0-47b5-884F-F9AD31CD4E6E")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface IZuneLibInterface
{
    /// Return Type: int
    int GetZuneSyncStatus();

    void AddMusicToZuneLibrary(string pathToMp3File, int trackNumber, string trackTitle, int trackDurationMSec, string trackArtistName, string trackGenreTitle, string albumTitle, string albumArtistName, string albumReleaseDateIso8601, string pathToAlbumCoverArtImage, string pathToTrackArtistBackgroundImage, string pathToAlbumArtistBackgroundImage);

    /// Return Type: int
    int FlushMusicToZuneLibrary();

}
