/*
 * Watches a folder of trigger definition files, including its subfolders, and re-raises the
 * FileSystemWatcher's events as its own, with itself as the sender. File name and last-write
 * changes are reported as created, deleted, modified or renamed. A watcher error, such as an
 * internal buffer overflow, is reported as ReloadNecessary so listeners can rescan everything.
 * Nothing is raised until Watch is set to true.
 */
using System;
using System.IO;

namespace jalsaRen.Core.Triggers
{
    public sealed class TriggerDefinitionFilesWatcher
    {
        private readonly FileSystemWatcher directoryWatcher;
        private readonly string jobDefinitionsDirectoryPath;
        
        /// <summary>
        /// Maps straight to EnableRaisingEvents, which is false after construction, so callers must
        /// set it to true before any event is delivered.
        /// </summary>
        public bool Watch
        {
            get
            {
                return directoryWatcher.EnableRaisingEvents;
            }
            set
            {
                directoryWatcher.EnableRaisingEvents = value;
            }
        }

        public event FileSystemEventHandler DefinitionFileCreated;
        public event FileSystemEventHandler DefinitionFileDeleted;
        public event FileSystemEventHandler DefinitionFileModified;
        public event EventHandler<EventArgs> ReloadNecessary;
        public event RenamedEventHandler DefinitionFileRenamed;

        public TriggerDefinitionFilesWatcher(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            if(!Directory.Exists(path))
            {
                throw new ArgumentException("The specified path to folder with triggers is not valid. No directory found at '" + path + "'.", "path");
            }

            this.jobDefinitionsDirectoryPath = path;
            
            this.directoryWatcher = new FileSystemWatcher();
            this.directoryWatcher.IncludeSubdirectories = true;
            // Only file name and last-write changes are reported; with no Filter set, files of
            // every type in the tree are included.
            this.directoryWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;

            this.directoryWatcher.Created += this.DirectoryWatcher_OnCreated;
            this.directoryWatcher.Changed += this.DirectoryWatcher_OnModified;
            this.directoryWatcher.Deleted += this.DirectoryWatcher_OnDeleted;
            this.directoryWatcher.Renamed += this.DirectoryWatcher_OnRenamed;
            this.directoryWatcher.Error += this.DirectoryWatcher_OnTooManyChanges;

            directoryWatcher.Path = path;
        }

        private void DirectoryWatcher_OnCreated(object sender, FileSystemEventArgs e)
        {
            // The delegate is copied to a local so that a handler removed on another thread
            // between the null check and the call can't lead to a null invocation;
            // FileSystemWatcher raises its events on thread-pool threads.
            var handler = DefinitionFileCreated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void DirectoryWatcher_OnDeleted(object sender, FileSystemEventArgs e)
        {
            var handler = this.DefinitionFileDeleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void DirectoryWatcher_OnModified(object sender, FileSystemEventArgs e)
        {
            var handler = this.DefinitionFileModified;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The error details are dropped, so listeners only learn that the tracked state may be
        /// incomplete.
        /// </summary>
        private void DirectoryWatcher_OnTooManyChanges(object sender, ErrorEventArgs e)
        {
            var handler = this.ReloadNecessary;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void DirectoryWatcher_OnRenamed(object sender, RenamedEventArgs e)
        {
            var handler = this.DefinitionFileRenamed;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
