/*
 * Loads a preview image for a file. It tries the Windows shell thumbnail first, then decodes the
 * file directly when it has a common raster extension. A false result means neither route produced
 * an image, and the out value is left null.
 */
using System;
using System.Drawing;
using System.IO;
using jalsaRen.Core.Extensions;
using Microsoft.WindowsAPICodePack.Shell;

namespace jalsaRen.Core.Helpers
{
    public class ImagePreviewHelper : ImagePreviewHelperBase
    {
        public static bool TryGetImageFromFile(string path, out Image image)
        {
            if (TryGetImageUsingShell(path, out image))
                return true;

            if (IsFileFormatSupported(path))
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // The file is copied into memory and decoded from there, so the file handle is
                    // released when the using block ends. GDI+ needs its source stream for the
                    // life of the image, which is why the memory stream stays undisposed.
                    var memory = new MemoryStream();
                    stream.CopyTo(memory);
                    memory.Position = 0;
                    // Here, unlike the shell route, read or decode errors are not caught and reach
                    // the caller.
                    image = Image.FromStream(memory);
                }

                return true;
            }

            return false;
        }

        private static bool TryGetImageUsingShell(string path, out Image image)
        {
            image = null;

            try
            {
                using (var shellFile = ShellFile.FromFilePath(path))
                {
                    if (shellFile == null)
                        return false;

                    // ThumbnailOnly asks for a real thumbnail and not an icon; if none exists, the
                    // exception is caught below.
                    shellFile.Thumbnail.FormatOption = ShellThumbnailFormatOption.ThumbnailOnly;
                    image = shellFile.Thumbnail.ExtraLargeBitmap;

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Every shell failure is logged at debug level and returns false, so the
                // direct-decode fallback still runs.
                Logger.LogDebug("Unable to get preview image from file '" + path + "' using shell", ex);
                return false;
            }
        }

        private static bool IsFileFormatSupported(string path)
        {
            // The extension is lowercased, so ".JPG" matches; a path with no extension gives an
            // empty string and returns false.
            var fileExtension = Path.GetExtension(path).ToLower();
            switch (fileExtension)
            {
                case ".gif":
                case ".jpeg":
                case ".jpg":
                case ".bmp":
                case ".tiff":
                case ".tif":
                case ".png":
                    return true;

                default:
                    return false;
            }
        }
    }
}
