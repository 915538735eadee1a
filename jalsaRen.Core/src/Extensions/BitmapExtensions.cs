/*
 * Decides whether two bitmaps look alike by reducing each to a coarse 16×16 two-colour fingerprint
 * and measuring how many fingerprint pixels differ. CompareBitmaps rejects nulls, short-circuits
 * on the same object, and requires equal size and pixel format before GetHash runs on each image.
 * GetHash draws the image through NormalizeBitmap and reads the result row by row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;

namespace jalsaRen.Core.Extensions
{
    public static class BitmapExtensions
    {
        public static bool CompareBitmaps(this Bitmap bitmap1, Bitmap bitmap2, decimal tolerance = 0.1M)
        {
            if (bitmap1 == null)
            {
                throw new ArgumentNullException("bitmap1");
            }

            if (bitmap2 == null)
            {
                throw new ArgumentNullException("bitmap2");
            }

            // Passing the same instance twice returns true without any drawing.
            if (Equals(bitmap1, bitmap2))
            {
                return true;
            }

            // Images of different size or pixel format are never compared by content, however
            // alike they look.
            if (!bitmap1.Size.Equals(bitmap2.Size) || !bitmap1.PixelFormat.Equals(bitmap2.PixelFormat))
            {
                return false;
            }

            var bitmap1Hash = GetHash(bitmap1);
            var bitmap2Hash = GetHash(bitmap2);

            // The count, multiplication and division are all integer before the cast, so the
            // percentage is truncated: of 256 pixels, 2 differences give 200 / 256 = 0 and pass
            // the default 0.1 tolerance, while 3 give 300 / 256 = 1 and fail.
            var differencePercentage = (decimal)(bitmap1Hash.Zip(bitmap2Hash, (i, j) => i != j).Count(x => x) * 100 / bitmap1Hash.Count);

            return differencePercentage <= tolerance;
        }

        private static Bitmap NormalizeBitmap(Bitmap originalBitmap)
        {
            const int c_newWidth = 16;
            const int c_newHeight = 16;

            using (var resizedBitmap = new Bitmap(c_newWidth, c_newHeight, PixelFormat.Format16bppRgb555))
            {
                using (var g = Graphics.FromImage(resizedBitmap))
                {
                    g.SmoothingMode = SmoothingMode.HighSpeed;
                    g.InterpolationMode = InterpolationMode.Low;
                    g.PixelOffsetMode = PixelOffsetMode.HighSpeed;
                    g.CompositingQuality = CompositingQuality.HighSpeed;

                    g.DrawImage(originalBitmap, 0, 0, c_newWidth, c_newHeight);
                }

                // Cloning into a 1-bit indexed format reduces every pixel to one of two palette
                // colours; the 16-bit working bitmap is disposed when the using block ends, while
                // the clone goes back to the caller.
                return resizedBitmap.Clone(new Rectangle(0, 0, c_newWidth, c_newHeight), PixelFormat.Format1bppIndexed);
            }
        }

        private static List<int> GetHash(Bitmap originalBitmap)
        {
            var result = new List<int>();

            using (var normalizedOriginalImg = NormalizeBitmap(originalBitmap))
            {
                for (var i = 0; i < normalizedOriginalImg.Height; i++)
                {
                    for (var j = 0; j < normalizedOriginalImg.Width; j++)
                    {
                        // Both hashes are filled in the same row-major order, so Zip in
                        // CompareBitmaps pairs pixels at the same position.
                        result.Add(normalizedOriginalImg.GetPixel(j, i).ToArgb());
                    }
                }

                return result;
            }
        }
    }
}
