using System;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// A wrapper around image to avoid serialization issues
    /// </summary>
    [Serializable]
    public class ImageWrapper
    {
        /// <summary>
        /// The image is kept as PNG bytes, and only these bytes are serialized.
        /// </summary>
        private byte[] bytes;

        /// <summary>
        /// After deserialization this is null, so the image is rebuilt from the bytes.
        /// </summary>
        [NonSerialized]
        private Image image;

        public ImageWrapper(Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            this.image = image;
            using (MemoryStream ms = new MemoryStream())
            {
                // Encoded once here, so later changes to the passed image do not reach the bytes.
                image.Save(ms, ImageFormat.Png);
                bytes = ms.ToArray();
            }
        }

        private Image GetImage()
        {
            // The stream is left open, as GDI+ needs it for the lifetime of the image.
            MemoryStream ms = new MemoryStream(bytes);
            return Image.FromStream(ms);
        }

        public static implicit operator Image(ImageWrapper wrapper)
        {
            if (wrapper == null)
            {
                return null;
            }

            if (wrapper.image != null)
            {
                return wrapper.image;
            }

            // Each conversion after deserialization decodes a new Image, and the result is not
            // cached.
            return wrapper.GetImage();
        }
    }
}
