// Stand-in for the Windows API Code Pack shell library (not the real library): written from what this
// project calls. There is no Windows shell here; thumbnails are made plainly from image files, and a file
// that is no image has no thumbnail (as a shell without a thumbnail handler for it).
using System;
using System.Drawing;
using System.IO;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public enum ShellThumbnailFormatOption { Default = 0, ThumbnailOnly = 1, IconOnly = 2 }

    public class ShellFile : IDisposable
    {
        private ShellFile(string path)
        {
            Path = path;
            Thumbnail = new ShellThumbnail(this);
        }

        public string Path { get; }

        public ShellThumbnail Thumbnail { get; }

        public static ShellFile FromFilePath(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found.", path);
            return new ShellFile(System.IO.Path.GetFullPath(path));
        }

        public void Dispose() { }
    }

    public class ShellThumbnail
    {
        private const int ExtraLargeSize = 1024;
        private readonly ShellFile file;

        internal ShellThumbnail(ShellFile file) => this.file = file;

        public ShellThumbnailFormatOption FormatOption { get; set; }

        public Bitmap ExtraLargeBitmap => GetBitmap(ExtraLargeSize);

        private Bitmap GetBitmap(int size)
        {
            if (FormatOption == ShellThumbnailFormatOption.IconOnly)
                throw new InvalidOperationException("No icon is available for '" + file.Path + "'.");
            Image image;
            try
            {
                using (var stream = new FileStream(file.Path, FileMode.Open, FileAccess.Read))
                    image = Image.FromStream(stream);
            }
            catch (ArgumentException)
            {
                throw new InvalidOperationException("No thumbnail is available for '" + file.Path + "'.");
            }
            using (image)
            {
                double scale = Math.Min(1.0, (double)size / Math.Max(image.Width, image.Height));
                return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            }
        }
    }
}
