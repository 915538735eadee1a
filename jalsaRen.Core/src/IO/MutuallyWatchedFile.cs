/*
 * Keeps one file shared between processes in step. Every read, write and touch runs while holding
 * a named semaphore derived from the file path, with this instance's FileSystemWatcher switched
 * off for that time. Changes made elsewhere reach the watcher, which rereads the whole file and
 * raises FileChanged with its bytes, or with null when the file is gone; local writes and touches
 * raise FileChanged directly. Reads and writes throw IOException when SafeFileReaderWriter cannot
 * finish within IO_TIMEOUT.
 */
using System;
using System.IO;
using jalsaRen.Core.Threading;

namespace jalsaRen.Core.IO
{
    public class MutuallyWatchedFile
    {
        /// <summary>
        /// Handlers receive the full file content, not a difference; a reread after deletion passes
        /// null.
        /// </summary>
        public delegate void WatchedFileChangedHandler(byte[] fileContent);

        public event WatchedFileChangedHandler FileChanged;
        private const int IO_TIMEOUT = 1000;

        private readonly string filePath;
        private readonly FileSystemWatcher systemWatcher;

        /// <summary>
        /// Each instance for the same path, in this or another process, computes the same name and
        /// so shares one semaphore; paths that differ only in letter case or spelling get different
        /// names.
        /// </summary>
        private string SemaphoreName
        {
            get { return string.Format("MutuallyWatchedFile_{0}", StableHash(filePath)); }
        }

        /// <summary>
        /// A fixed polynomial hash is used because string.GetHashCode is not guaranteed to match
        /// across processes. Unchecked lets it wrap and go negative; for "ab" it is 17·31 + 97 =
        /// 624, then 624·31 + 98 = 19442.
        /// </summary>
        private static int StableHash(string value)
        {
            unchecked
            {
                int hash = 17;
                foreach (char c in value)
                {
                    hash = hash * 31 + c;
                }
                return hash;
            }
        }

        public MutuallyWatchedFile(string directoryPath, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("'fileName' cannot be null or empty.", "fileName");
            }

            if (!Directory.Exists(directoryPath))
            {
                throw new ArgumentException("The directory '" + directoryPath + "' does not exist.");
            }

            filePath = Path.Combine(directoryPath, fileName);

            systemWatcher = new FileSystemWatcher(directoryPath, fileName);
            systemWatcher.EnableRaisingEvents = true;
            // LastAccess is included so that a touch from another instance, which changes only the
            // access time, still reaches this watcher.
            systemWatcher.NotifyFilter = NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            systemWatcher.Created += OnSystemWatcherChangeNotifies;
            systemWatcher.Deleted += OnSystemWatcherChangeNotifies;
            systemWatcher.Changed += OnSystemWatcherChangeNotifies;
            systemWatcher.Error += OnSystemWatcherErrorNotifies;
        }

        private void OnSystemWatcherChangeNotifies(object sender, FileSystemEventArgs e)
        {
            // Raised on a watcher thread, where an IOException would end the process; a reread
            // that fails is left to the next notification.
            try
            {
                OnSystemWatcherNotifies();
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// A watcher error, such as an overflowed event buffer that may lose changes, is answered
        /// with a full reread.
        /// </summary>
        private void OnSystemWatcherErrorNotifies(object sender, ErrorEventArgs e)
        {
            OnSystemWatcherChangeNotifies(sender, null);
        }

        private void OnSystemWatcherNotifies()
        {
            // Deleted events land here too; the read then finds no file and handlers get null.
            var content = ReadFileExclusively();
            if (this.FileChanged != null)
            {
                this.FileChanged(content);
            }
        }

        public byte[] ReadFileExclusively()
        {
            using (OpenExclusiveness())
            {
                if (!File.Exists(filePath))
                {
                    return null;
                }

                var safeFileReaderWriter = new SafeFileReaderWriter(filePath, FileMode.Open, FileAccess.Read);
                FileStream readedStream = null;

                try
                {
                    if (!safeFileReaderWriter.TryReadFileStream(IO_TIMEOUT, out readedStream))
                    {
                        throw new IOException("Repeatedly read from file '" + filePath + "'.");
                    }

                    var sourceArray = new byte[readedStream.Length];

                    readedStream.Read(sourceArray, 0, (int)readedStream.Length);
                    readedStream.Close();

                    return sourceArray;
                }
                finally
                {
                    if (readedStream != null)
                    {
                        readedStream.Dispose();
                    }
                }
            }
        }

        public void WriteFileExclusively(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            using (OpenExclusiveness())
            {
                // FileMode.Create replaces any existing content rather than appending.
                var safeFileReaderWriter = new SafeFileReaderWriter(filePath, FileMode.Create, FileAccess.Write);

                using (var stream = new MemoryStream(bytes))
                {
                    if (!safeFileReaderWriter.TryWriteFileStream(IO_TIMEOUT, stream))
                    {
                        throw new IOException("Repeatedly cannot write to file '" + filePath + "'.");
                    }
                }
            }

            // Raised only after the semaphore is released and the watcher is back on, on the
            // caller's thread; other instances learn of the write through their own watchers,
            // while this one's watcher was off during the write.
            if (this.FileChanged != null)
            {
                this.FileChanged(bytes);
            }
        }

        /// <summary>
        /// Signals other instances without altering content by updating only the file's last access
        /// time.
        /// </summary>
        public void TouchFileExclusively()
        {
            using (OpenExclusiveness())
            {
                if (File.Exists(filePath))
                {
                    File.SetLastAccessTime(filePath, DateTime.Now);
                }
            }

            // Called after the using block because the reread takes the same semaphore again; a
            // semaphore is not reentrant, so taking it while still held could block this thread.
            OnSystemWatcherNotifies();
        }

        private ExclusivenessHolder OpenExclusiveness()
        {
            bool exists;
            // The exists flag is not used; the holder has already waited on the semaphore when
            // this returns.
            return new ExclusivenessHolder(systemWatcher, Semaphore.GetNamedSemaphore(SemaphoreName, out exists, 1));
        }

        /// <summary>
        /// Scope of exclusive access, meant for a using block so Dispose runs even when the read or
        /// write throws. The constructor switches the watcher off before waiting, so this
        /// instance's own changes are not reported back to it; Dispose releases first and then
        /// turns watching back on.
        /// </summary>
        private class ExclusivenessHolder : IDisposable
        {
            private readonly FileSystemWatcher watcher;
            private readonly System.Threading.Semaphore semaphore;

            internal ExclusivenessHolder(FileSystemWatcher watcher, System.Threading.Semaphore semaphore)
            {
                this.watcher = watcher ?? throw new ArgumentNullException("watcher");
                this.semaphore = semaphore ?? throw new ArgumentNullException("semaphore");

                this.watcher.EnableRaisingEvents = false;
                this.semaphore.WaitOne();
            }

            public void Dispose()
            {
                semaphore.Release();
                watcher.EnableRaisingEvents = true;
            }
        }
    }
}
