using jalsaRen.Core.Enums;
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using OutlookItem = jalsaRen.Core.DataInterface.OutlookItem;

namespace jalsaRen.Core
{
  public class FileSystem
  {
    public static FileInfo CopyFileWithAttributes(string source, string destination, bool overwrite)
    {
      CopyFile(source, destination, overwrite);

      FileInfo sourceFileInfo = new FileInfo(source);
      FileInfo destinationFileInfo = new FileInfo(destination);

      destinationFileInfo.CreationTimeUtc = sourceFileInfo.CreationTimeUtc;
      destinationFileInfo.LastWriteTimeUtc = sourceFileInfo.LastWriteTimeUtc;

      return sourceFileInfo;
    }

    /// <summary>
    /// Copies the file like <see cref="File.Copy(string, string)"/>: an existing destination is not overwritten.
    /// </summary>
    public static void CopyFile(string source, string destination)
    {
      CopyFile(source, destination, false);
    }

    public static void CopyFile(string source, string destination, bool overwrite)
    {
      Logger.LogEntry("CopyWithFileAtributies: " + source + " -> " + destination, LogEntryType.leDebug);
      
      File.Copy(source, destination, overwrite);
      File.SetAttributes(destination, FileAttributes.Archive);
    }

    public static void FillDocInfo(string path, OutlookItem item)
    {
      if (File.Exists(path))
      {
        FileInfo fileInfo = new FileInfo(path);
        item["DocName"] = Path.GetFileNameWithoutExtension(path);
        item["Extension"] = fileInfo.Extension != null && fileInfo.Extension.Length > 0 ? fileInfo.Extension.Substring(1) : "";
        item["DocSize"] = fileInfo.Length;
        item["CreationTime"] = fileInfo.CreationTimeUtc + new TimeSpan(1, 0, 0);
        item["LastWriteTime"] = fileInfo.LastWriteTimeUtc + new TimeSpan(1, 0, 0);
      }
    }

    /// <summary>
    /// Copies the directory with its files and subdirectories; existing files are replaced only
    /// when overwrite is set.
    /// </summary>
    public static void CopyDirectory(string source, string destination, bool overwrite)
    {
      Directory.CreateDirectory(destination);
      foreach (var file in Directory.GetFiles(source))
      {
        var target = Path.Combine(destination, Path.GetFileName(file));
        if (overwrite || !File.Exists(target))
        {
          File.Copy(file, target, overwrite);
        }
      }
      foreach (var directory in Directory.GetDirectories(source))
      {
        CopyDirectory(directory, Path.Combine(destination, Path.GetFileName(directory)), overwrite);
      }
    }

    /// <summary>
    /// Creates the directory that is to hold the file, if it does not exist yet.
    /// </summary>
    public static void CreateDirectoryForFile(string filePath)
    {
      var directory = Path.GetDirectoryName(filePath);
      if (!string.IsNullOrEmpty(directory))
      {
        Directory.CreateDirectory(directory);
      }
    }

    /// <summary>
    /// Files of the directory whose extension (with its dot) equals the given one.
    /// </summary>
    public static string[] GetFilesWithExtension(string directory, string extension, SearchOption searchOption, StringComparison comparison)
    {
      return Directory.GetFiles(directory, "*", searchOption)
        .Where(file => string.Equals(Path.GetExtension(file), extension, comparison))
        .ToArray();
    }

    /// <summary>
    /// True when the file cannot be opened for exclusive use, because another process holds it.
    /// </summary>
    public static bool IsFileUsedByAnotherProcess(string filePath)
    {
      try
      {
        using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
        {
          return false;
        }
      }
      catch (IOException)
      {
        return File.Exists(filePath);
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
    }

    /// <summary>
    /// Gives every user full control over the file.
    /// </summary>
    public static void MakeFileEditableByEveryone(string filePath)
    {
      // Windows access rules do not exist under Mono on Unix (GetAccessControl throws there).
      if (Environment.OSVersion.Platform == PlatformID.Unix)
        return;
      var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
      var security = File.GetAccessControl(filePath);
      security.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));
      File.SetAccessControl(filePath, security);
    }

    /// <summary>
    /// Copies the file to a new path in the temporary folder (keeping its extension) and returns that path.
    /// </summary>
    public static string CopyFileToTemp(string filePath)
    {
      var tempFile = GetRandomTempFilePath(Path.GetExtension(filePath));
      CopyFile(filePath, tempFile, true);
      return tempFile;
    }

    /// <summary>
    /// True when the item's file can be put into the uploading temp folder: its temp file there is not held by another process.
    /// </summary>
    public static bool CanCopyFileToUploadingTempFolder(Guid itemGuid)
    {
      return !IsFileUsedByAnotherProcess(jalsaRen.Core.Data.AttachmentUtility.GetFileTempPath(itemGuid));
    }

    /// <summary>
    /// A new, not yet existing path in the temporary folder, with the given extension if any.
    /// </summary>
    public static string GetRandomTempFilePath(string extension = null)
    {
      return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + (extension ?? string.Empty));
    }

    /// <summary>
    /// A new, not yet existing path in the exports folder, with the given extension; the folder is created if missing.
    /// </summary>
    public static string GetRandomExportsFilePath(string extension)
    {
      Directory.CreateDirectory(ApplicationSettings.ExportsFolderPath);
      return Path.Combine(ApplicationSettings.ExportsFolderPath, Path.GetRandomFileName() + (extension ?? string.Empty));
    }

    /// <summary>
    /// Fills the document fields of the item (name, extension, size, times) from the file.
    /// </summary>
    public static void FillDocumentInfo(string path, jalsaRen.Core.Data.OutlookItem item)
    {
      if (File.Exists(path))
      {
        FileInfo fileInfo = new FileInfo(path);
        item["DocName"] = Path.GetFileNameWithoutExtension(path);
        item["Extension"] = fileInfo.Extension != null && fileInfo.Extension.Length > 0 ? fileInfo.Extension.Substring(1) : "";
        item["DocSize"] = fileInfo.Length;
        item["CreationTime"] = fileInfo.CreationTimeUtc + new TimeSpan(1, 0, 0);
        item["LastWriteTime"] = fileInfo.LastWriteTimeUtc + new TimeSpan(1, 0, 0);
      }
    }

    /// <summary>
    /// Keeps a copy of the item's file in the local temporary store until it is saved, so that a
    /// sudden crash does not lose it.
    /// </summary>
    public static void CopyToTemp(Guid itemGuid, string sourceFile)
    {
      var destination = GetTempStoreFilePath(itemGuid);
      CreateDirectoryForFile(destination);
      CopyFileWithAttributes(sourceFile, destination, true);
    }

    public static void DeleteFileFromTempStore(Guid itemGuid)
    {
      var path = GetTempStoreFilePath(itemGuid);
      if (File.Exists(path))
        File.Delete(path);
    }

    /// <summary>
    /// Whether the temporary store keeps a copy of the item's document (one not saved yet).
    /// </summary>
    public static bool CurrentDocumentExistsInLocalTempPath(Guid itemGuid)
    {
      return File.Exists(GetTempStoreFilePath(itemGuid));
    }

    private static string GetTempStoreFilePath(Guid itemGuid)
    {
      return Path.Combine(ApplicationSettings.ApplicationDataPath, "TmpStore", itemGuid.ToString());
    }

    /// <summary>
    /// Deletes the file when it exists.
    /// </summary>
    public static void DeleteFile(string filePath)
    {
      if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
        File.Delete(filePath);
    }

    /// <summary>
    /// Path of the lock file that marks the file as being written: "~name.lock" beside it.
    /// </summary>
    public static string GetLockFile(string filePath)
    {
      if (string.IsNullOrEmpty(filePath))
        return null;

      return Path.Combine(Path.GetDirectoryName(filePath) ?? string.Empty, "~" + Path.GetFileName(filePath) + ".lock");
    }

    /// <summary>
    /// Creates a new, empty folder in the temporary folder and gives its path.
    /// </summary>
    public static string GetRandomTempDirectoryPath()
    {
      var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(path);
      return path;
    }

    /// <summary>
    /// The name without the characters that file names cannot hold.
    /// </summary>
    public static string RemoveInvalidCharacters(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
        return fileName;

      var invalid = Path.GetInvalidFileNameChars();
      return new string(Array.FindAll(fileName.ToCharArray(), x => Array.IndexOf(invalid, x) < 0)).Trim();
    }
  }
}
