using System.Drawing;
using System.Linq;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using jalsaRen.Core.Data;
using System.IO;
using System;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Helpers
{
    /// <summary>
    /// Shared image routines for item previews. Images are shrunk to a height cap and re-encoded as
    /// JPEG at quality 50.
    /// </summary>
    public class ImagePreviewHelperBase
    {
        #region Constants

        public const string WIDTH_FIELD_NAME_SUFFIX = "Width";
        public const string HEIGHT_FIELD_NAME_SUFFIX = "Height";

        protected const int ThumbnailWidth = 480;
        protected const int ThumbnailHeight = 320;

        #endregion

        #region Public methods

        /// <summary>
        /// Picture size is kept in companion fields named by suffix; for example, "Photo" gives
        /// "PhotoHeight" and "PhotoWidth".
        /// </summary>
        public static string GetPictureHeightFieldName(string field)
        {
            return field + HEIGHT_FIELD_NAME_SUFFIX;
        }

        public static string GetPictureWidthFieldName(string field)
        {
            return field + WIDTH_FIELD_NAME_SUFFIX;
        }

        /// <summary>
        /// Defaults to JPEG. JPEG output goes through the codec at quality 50. If no JPEG codec is
        /// found, a warning is logged and default JPEG settings are used.
        /// </summary>
        public static byte[] GetByteArrayFromImage(Image image, ImageFormat imageFormat = null)
        {
            if (imageFormat == null)
            {
                imageFormat = ImageFormat.Jpeg;
            }

            using (var ms = new MemoryStream())
            {
                // Jpeg image codec  
                if (imageFormat == ImageFormat.Jpeg)
                {
                    ImageCodecInfo jpgEncoder = ImageCodecInfo.GetImageDecoders().FirstOrDefault(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                    if (jpgEncoder != null)
                    {
                        // Create parameters for specific image quality
                        EncoderParameters myEncoderParameters = new EncoderParameters(1);
                        // Quality is on a 0 to 100 scale.
                        myEncoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, 50L);

                        // Save bitmap with reduced quality
                        image.Save(ms, jpgEncoder, myEncoderParameters);
                        // Returning here keeps the stream from being written a second time below.
                        return ms.ToArray();
                    }

                    Logger.LogWarning("Could not find Jpeg codec, image will be saved with default Jpeg compression settings");
                }

                // Save bitmap
                image.Save(ms, imageFormat);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Empty data yields null. The stream is left open because GDI+ needs it for the whole
        /// lifetime of the bitmap.
        /// </summary>
        public static Bitmap GetImageFromByteArray(byte[] imageData)
        {
            if (imageData.IsEmpty())
            {
                return null;
            }

            return (Bitmap)Image.FromStream(new MemoryStream(imageData));
        }

        /// <summary>
        /// The box keeps the 480:320 aspect, scaled to maximumHeight; for example, 640 gives a
        /// 960x640 box. An image that already fits is returned as the same instance. Otherwise both
        /// sides are divided by the larger ratio, so the result fits both limits.
        /// </summary>
        public static Image GetThumbnailFromImage(Image originalImage, int maximumHeight)
        {
            if (originalImage == null)
            {
                throw new ArgumentNullException("originalImage");
            }

            // Calculate réal thumbnail max dimensions
            int thumbnailMaxWidth = (int)(((double)maximumHeight / ThumbnailHeight) * ThumbnailWidth);
            int thumbnailMaxHeight = maximumHeight;

            // The original is smaller than thumbnails
            if (originalImage.Width <= thumbnailMaxWidth && originalImage.Height <= thumbnailMaxHeight)
            {
                // No thumbnail required
                return originalImage;
            }

            // Calculate ratios
            decimal widthRatio = decimal.Divide(originalImage.Width, thumbnailMaxWidth);
            decimal heightRatio = decimal.Divide(originalImage.Height, thumbnailMaxHeight);
            // For example, fitting 1920x1080 into 960x640 gives ratios 2 and 1.6875. Dividing by 2
            // yields 960x540.
            decimal ratio = (widthRatio > heightRatio) ? widthRatio : heightRatio;
            int width = (int)Math.Round(decimal.Divide(originalImage.Width, ratio), 0);
            int height = (int)Math.Round(decimal.Divide(originalImage.Height, ratio), 0);

            return GetResizedImage(originalImage, width, height);
        }

        /// <summary>
        /// Fromat an image so it matches standards (size and format)
        /// </summary>
        /// <param name="image">The original Image</param>
        /// <param name="itemStore">The Item store from which this image is coming</param>
        /// <param name="sizeChanged">If the size of the image was changed</param>
        /// <param name="formatChanged">If the format of the image was changed</param>
        /// <returns></returns>
        public static byte[] GetImageFormatedAsByteArray(Image image, IItemStore itemStore, out bool sizeChanged, out bool formatChanged)
        {
            Size imageSize;
            return GetImageFormatedAsByteArray(image, itemStore, out sizeChanged, out formatChanged, out imageSize);
        }

        /// <summary>
        /// Fromat an image so it matches standards (size and format)
        /// </summary>
        /// <param name="image">The original Image</param>
        /// <param name="itemStore">The Item store from which this image is coming</param>
        /// <param name="imageSize">The size of the resulting image</param>
        /// <returns></returns>
        public static byte[] GetImageFormatedAsByteArray(Image image, IItemStore itemStore, out Size imageSize)
        {
            bool sizeChanged, formatChanged;
            return GetImageFormatedAsByteArray(image, itemStore, out sizeChanged, out formatChanged, out imageSize);
        }

        /// <summary>
        /// Fromat an image so it matches standards (size and format)
        /// </summary>
        /// <param name="image">The original Image</param>
        /// <param name="itemStore">The Item store from which this image is coming</param>
        /// <param name="sizeChanged">If the size of the image was changed</param>
        /// <param name="formatChanged">If the format of the image was changed</param>
        /// <param name="imageSize">The size of the resulting image</param>
        /// <returns></returns>
        public static byte[] GetImageFormatedAsByteArray(Image image, IItemStore itemStore, 
            out bool sizeChanged, out bool formatChanged, out Size imageSize)
        {
            // imageSize keeps the original size unless the image is resized. Only the height is
            // compared with the setting, so a wide but short image keeps its size.
            sizeChanged = formatChanged = false;
            imageSize = image.Size;
            int previewMaxHeight = new GlobalSettingsManager(itemStore).ItemPreviewMaxHeight;

            if (image.Height > previewMaxHeight)
            {
                sizeChanged = true;
                image = ImagePreviewHelperBase.GetThumbnailFromImage(image, previewMaxHeight);
                imageSize = image.Size;
            }

            // A resized bitmap reports MemoryBmp as its RawFormat, so a resized image always sets
            // formatChanged. Both branches re-encode as JPEG at quality 50, so JPEG input is
            // recompressed too.
            if (image.RawFormat.Guid != ImageFormat.Jpeg.Guid)
            {
                formatChanged = true;
                return GetByteArrayFromImage(image, ImageFormat.Jpeg);
            }
            else
            {
                return GetByteArrayFromImage(image);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The caller owns the returned bitmap, and the source image is not disposed. Resolution is
        /// copied so that DPI-based sizing matches the original.
        /// </summary>
        private static Image GetResizedImage(Image imageToBeResized, int newWidth, int newHeight)
        {
            // Draw image
            Bitmap newBitmap = new Bitmap(newWidth, newHeight);
            newBitmap.SetResolution(imageToBeResized.HorizontalResolution, imageToBeResized.VerticalResolution);
            using (Graphics bitmapGraphics = Graphics.FromImage(newBitmap))
            {
                // Set settings for best quality
                bitmapGraphics.SmoothingMode = SmoothingMode.HighQuality;
                bitmapGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                bitmapGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                bitmapGraphics.CompositingQuality = CompositingQuality.HighQuality;

                // Draw the scaled image
                bitmapGraphics.DrawImage(imageToBeResized, 0, 0, newWidth, newHeight);
            }

            // Return new image with adjusted size
            return newBitmap;
        }

        #endregion
    }
}
