using System;
using System.Windows.Media.Imaging;

namespace MPAtool
{
    /// <summary>
    /// One picture for the selected artist: a Last.fm picture or a link at FullUri, or a photo
    /// from the phone as Bitmap.
    /// </summary>
    public class PictureViewModel
    {
        /// <summary>
        /// The address of the full-size picture.
        /// </summary>
        public Uri FullUri { get; set; }

        /// <summary>
        /// The smaller Last.fm size that the picture list shows.
        /// </summary>
        public Uri ThumbUri { get; set; }

        /// <summary>
        /// A photo from the phone, already scaled and compressed.
        /// </summary>
        public WriteableBitmap Bitmap { get; set; }

        /// <summary>
        /// What the preview shows: the photo from the phone, else the picture at FullUri.
        /// </summary>
        public object Picture
        {
            get { return (object)Bitmap ?? FullUri; }
        }
    }
}
