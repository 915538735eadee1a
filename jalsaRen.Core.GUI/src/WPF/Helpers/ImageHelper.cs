/*
 * Converts a System.Drawing image into a frozen WPF BitmapImage by saving it as PNG to a memory
 * stream and decoding it from there. A null image gives null.
 */
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace jalsaRen.Core.GUI.WPF.Helpers
{
    /// <summary>
    /// Turns a GDI+ image into a WPF image source.
    /// </summary>
    internal static class ImageHelper
    {
        public static ImageSource CreateImageSource(System.Drawing.Image image)
        {
            if (image == null) return null;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                var source = new BitmapImage();
                source.BeginInit();
                // OnLoad decodes the whole stream inside EndInit, which is why the stream can be
                // disposed when the method returns.
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.StreamSource = stream;
                source.EndInit();
                // A frozen image is read-only and can be used from threads other than the one that
                // created it.
                source.Freeze();
                return source;
            }
        }
    }
}
