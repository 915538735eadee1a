/*
 * File helpers around System.IO: copying a file with its timestamps, filling an OutlookItem's
 * document fields from a file on disk, and keeping a per-item backup copy at the temp-store path
 * that ApplicationSettings.GetTmpLocalStorePath derives from the item ID.
 */
using System;
using System.IO;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core
{
  public class FileSystem
  {
    /// <summary>
    /// Copies through CopyFile, then puts the source's UTC creation and last-write times on the
    /// destination; returns the source's FileInfo, not the destination's.
    /// </summary>
    public static FileInfo CopyFileWithAttributes(string source, string destination, bool overwrite)
    {
      CopyFile(source, destination, overwrite);

      FileInfo sourceFileInfo = new FileInfo(source);
      FileInfo destinationFileInfo = new FileInfo(destination);

      destinationFileInfo.CreationTimeUtc = sourceFileInfo.CreationTimeUtc;
      destinationFileInfo.LastWriteTimeUtc = sourceFileInfo.LastWriteTimeUtc;

      return sourceFileInfo;
    }

    public static void CopyFile(string source, string destination, bool overwrite)
    {
      Logger.LogEntry("CopyWithFileAtributies: " + source + " -> " + destination, LogEntryType.leDebug);
      
      File.Copy(source, destination, overwrite);
      // Replaces every attribute of the copy with Archive alone, so a read-only or hidden source
      // yields a plain copy.
      File.SetAttributes(destination, FileAttributes.Archive);
    }

    public static void FillDocInfo(string path, OutlookItem item)
    {
      if (File.Exists(path))
      {
        FileInfo fileInfo = new FileInfo(path);
        item["DocName"] = Path.GetFileNameWithoutExtension(path);
        // FileInfo.Extension keeps the dot, which Substring(1) strips: report.docx gives DocName
        // report and Extension docx, and a file without an extension gives an empty string.
        item["Extension"] = fileInfo.Extension != null && fileInfo.Extension.Length > 0 ? fileInfo.Extension.Substring(1) : "";
        item["DocSize"] = fileInfo.Length;
        // Stored times are the UTC values plus one hour, e.g. a file written at 10:00 UTC is
        // stored as 11:00.
        item["CreationTime"] = fileInfo.CreationTimeUtc + new TimeSpan(1, 0, 0);
        item["LastWriteTime"] = fileInfo.LastWriteTimeUtc + new TimeSpan(1, 0, 0);
      }
    }

    public static void CopyWithAttrToTempIfNotSingleVersion(string itemID, string sourceFile)
    {
      // Backups are made only when IsSingleVersion is false, and an existing backup is
      // overwritten.
      if (!ApplicationSettings.IsSingleVersion)
      {
        //copy binary backup to tmpstore. Needed to sudden crashes.
        string destFile = ApplicationSettings.GetTmpLocalStorePath(itemID);
        FileSystem.CopyFileWithAttributes(sourceFile, destFile, true);
      }
    }

    public static void DeleteFileFromTempStore(string itemId)
    {
      string filePath = ApplicationSettings.GetTmpLocalStorePath(itemId);
      // A missing backup is ignored rather than treated as an error.
      if (File.Exists(filePath))
      {
        File.Delete(filePath);
      }

    }
  }
}
