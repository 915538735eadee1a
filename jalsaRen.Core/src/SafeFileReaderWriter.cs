/*
 * Opens, reads or writes one file by handing each operation to TryRepeatAction, inherited from
 * SafeFileOperations, as a lambda. Each lambda stores its result in a local, which is then copied
 * to the out parameter, and each method returns TryRepeatAction's bool.
 */
using System;
using System.IO;

namespace jalsaRen.Core
{
    public class SafeFileReaderWriter : SafeFileOperations
    {
        private readonly FileMode fileMode;
        private readonly FileAccess fileAccess;

        public SafeFileReaderWriter(string filePath, FileMode fileMode, FileAccess fileAccess) :
            base(filePath)
        {
            this.fileMode = fileMode;
            this.fileAccess = fileAccess;
        }

        public bool TryReadFileStream(int timeout, out FileStream fileStream)
        {
            FileStream returnFileStream = null;
            // Out parameters cannot be captured by a lambda, hence the local. The stream uses the
            // constructor's mode and access, and the caller owns and must dispose it.
            bool isOpened = TryRepeatAction(timeout, () => returnFileStream = new FileStream(this.FilePath, this.fileMode, fileAccess));
            fileStream = returnFileStream;
            return isOpened;
        }

        public bool TryReadAllText(out string text, int timeout = 500)
        {
            string returnText = null;
            // Reads the whole file with File.ReadAllText, ignoring the constructor's mode and
            // access.
            bool isOpened = TryRepeatAction(timeout, () => returnText = File.ReadAllText(FilePath));
            text = returnText;
            return isOpened;
        }

        public bool TryWriteFileStream(int timeout, Stream writeFileStream)
        {
            return TryRepeatAction(timeout, () =>
            {
                // Writing always uses FileMode.Create, which truncates an existing file,
                // regardless of the constructor's mode and access. Copying starts at
                // writeFileStream's current position.
                using (var fileStream = new FileStream(FilePath, FileMode.Create, FileAccess.Write))
                {
                    writeFileStream.CopyTo(fileStream);
                }
            });
        }
    }
}
