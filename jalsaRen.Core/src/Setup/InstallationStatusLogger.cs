/*
 * Keeps install and update state as small text files in an Updates folder under the common
 * application data path, one file per InstallationStatusType value. GetFileName maps each type to
 * its file, SetInformation overwrites that file and GetInformation reads it back, so separate
 * processes can share state through the disk. Clear removes those files and every subfolder of
 * Updates. IsInstallationRunning treats a missing status file as an install still in progress.
 */
using jalsaRen.Core.Enums;
using System;
using System.IO;

namespace jalsaRen.Core.Setup
{
    public static class InstallationStatusLogger
    {
        /// <summary>
        /// Paths are computed once in the static constructor and never change afterwards.
        /// </summary>
        private static readonly string _updateFolderPath;
        private static readonly string _availableVersionFileName;
        private static readonly string _installationStatusFileName;
        private static readonly string _installationExitCodeFileName;
        private const string INSTALLATION_STATUS_FILE_NAME = "InstallationStatus.log";

        static InstallationStatusLogger()
        {
            _updateFolderPath = Path.Combine(ApplicationSettings.CommonApplicationDataPath, "Updates");
            _availableVersionFileName = Path.Combine(_updateFolderPath, "AvailableVersion.log");
            _installationStatusFileName = Path.Combine(_updateFolderPath, INSTALLATION_STATUS_FILE_NAME);
            _installationExitCodeFileName = Path.Combine(_updateFolderPath, "InstallationExitCode.log");
        }

        public static string UpdateFolderPath
        {
            get
            {
                return _updateFolderPath;
            }
        }

        public static void SetInformation(InstallationStatusType type, string value)
        {
            string fileName = GetFileName(type);

            if (!Directory.Exists(_updateFolderPath))
            {
                Directory.CreateDirectory(_updateFolderPath);
            }

            // Checked before writing, because after WriteAllText the file always exists;
            // permissions are widened only when this call creates the file, not on later
            // overwrites.
            bool shouldSetPermissions = !File.Exists(fileName);

            File.WriteAllText(fileName, value);

            if (shouldSetPermissions)
            {
                FileSystem.MakeFileEditableByEveryone(fileName);
            }
        }

        public static string GetInformation(InstallationStatusType type, string defaultVaule = null)
        {
            string fileName = GetFileName(type);

            // A missing file is not an error: the caller's default comes back, or null when none
            // is given.
            if (!File.Exists(fileName))
            {
                return defaultVaule;
            }

            var reader = new SafeFileReaderWriter(fileName, FileMode.Open, FileAccess.Read);

            string value;
            // A failed read throws instead of returning the default, so callers can tell a file
            // that was never written from one that exists but cannot be read.
            if (!reader.TryReadAllText(out value, 500))
            {
                throw new InvalidOperationException(string.Format("Unable to read data from the '{0}' file, because it cannot be accessed", fileName));
            }

            return value;
        }

        public static void Clear()
        {
            if (!Directory.Exists(_updateFolderPath))
            {
                return;
            }

            var updateFolder = new DirectoryInfo(_updateFolderPath);

            // Subfolders are deleted recursively; any file directly in Updates other than the
            // three status files is left in place.
            foreach (DirectoryInfo dir in updateFolder.GetDirectories())
            {
                Logger.LogDebug(string.Format("Deleting folder '{0}'...", dir.FullName));
                dir.Delete(true);
            }

            Logger.LogDebug("Deleting installation status files...");
            // File.Delete does not throw for a file that is absent, so Clear also works on a
            // partly populated folder.
            File.Delete(_availableVersionFileName);
            File.Delete(_installationStatusFileName);
            File.Delete(_installationExitCodeFileName);
        }

        public static bool IsInstallationRunning()
        {
            // Returns true until something writes the InstallationStatus file, including right
            // after Clear.
            return !File.Exists(_installationStatusFileName);
        }

        private static string GetFileName(InstallationStatusType type)
        {
            switch (type)
            {
                case InstallationStatusType.AvailableVersion:
                    return _availableVersionFileName;
                case InstallationStatusType.InstallationStatus:
                    return _installationStatusFileName;
                case InstallationStatusType.InstallationExitCode:
                    return _installationExitCodeFileName;
                default:
                    // Reached only for an enum value that has no file mapped above.
                    throw new InvalidOperationException("Unknown type");
            }
        }
    }
}
