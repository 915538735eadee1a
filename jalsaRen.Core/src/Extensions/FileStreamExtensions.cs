using System.IO;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for FileStreamExtensions.
    /// </summary>
    public static class FileStreamExtensions
    {
        /// <summary>
        /// Copies the bytes between the current and the specified stream.
        /// </summary>
        /// <param name="input">The current stream.</param>
        /// <param name="output">The specified stream to copy to.</param>
        public static void CopyTo(this Stream input, Stream output)
        {
            // On .NET 4.5 the instance Stream.CopyTo takes priority over this extension, so this
            // runs only when called as a static method. Copies from the current position until
            // Read returns 0. Neither stream is flushed or rewound.
            var buffer = new byte[4096];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) != 0)
            {
                output.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Reads specified stream and returns array of bytes.
        /// </summary>
        /// <param name="stream">Stream.</param>
        /// <returns>Byte array</returns>
        public static byte[] ReadAllBytes(this Stream stream)
        {
            var ms = stream as MemoryStream;

            if (ms != null)
            {
                // ToArray returns the whole buffer whatever the current position, while the copy
                // path below reads only from the position onwards.
                return ms.ToArray();
            }

            using (var target = new MemoryStream())
            {
                stream.CopyTo(target);
                return target.ToArray();
            }
        }
    }
}
