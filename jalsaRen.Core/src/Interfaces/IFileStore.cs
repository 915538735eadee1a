using System;
using jalsaRen.Core.Data;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Represents file repository which stores file attachments.
  /// </summary>
  /// <remarks>
  /// May safely assume that the lastest revision is always store in the Attachments object.
  /// The rest revisions are available only locally as a temp files.
  /// </remarks>
  public interface IFileStore : IDisposable
  {
    /// <summary>
    /// Stores filePath as a new attachment of parentItem; returns true for success, as the load
    /// methods do.
    /// </summary>
    bool SaveNewAttachment(string filePath, OutlookItem parentItem);
    /// <summary>
    /// Loads the last uploaded revision of the client file to the working directory.
    /// </summary>
    /// <param name="filePath">full path to the destination file</param>
    /// <returns>true for success</returns>
    bool LoadMostRecentAttachment(Guid itemGuid, string filePath);
    /// <summary>
    /// Loads the last or a specific revision of the client file to the working directory.
    /// </summary>
    /// <param name="revision">revision of attachment to be loaded</param>
    /// <returns>true for success</returns>
    bool LoadAttachment(Guid itemGuid, string filePath, int? revision);
    /// <summary>
    /// revision is int? here, as in LoadAttachment and ActivateItemAttachmentRevision, while
    /// GetAttachmentUploadedSize needs an exact int.
    /// </summary>
    bool RemoveAttachment(Guid parentGuid, int? revision);
    /// <summary>
    /// Removes by parent GUID only; no revision is given.
    /// </summary>
    bool RemoveMostRecentAttachment(Guid parentGuid);
    /// <summary>
    /// Takes the parent GUID like the two removes above; all three report their result as bool.
    /// </summary>
    bool RemoveAllAttachments(Guid parentGuid);
    /// <summary>
    /// Activates a specific revision on the server.
    /// </summary>
    /// <param name="revision">revision which is wanted to be activated</param>
    /// <returns>true for success</returns>
    bool ActivateItemAttachmentRevision(Guid itemGuid, int? revision);
    /// <summary>
    /// Retrieves size of file which has been lastly uploaded.
    /// </summary>
    /// <returns>file size in bytes</returns>
    ulong GetAttachmentUploadedSize(Guid itemGuid, int revision);
    /// <summary>
    /// Returns revision number as a string with revisionFilePath withour file path and extension.
    /// </summary>
    /// <param name="revisionFilePath">File path with file name to get revision number from. I.e. [revision number].[extension]</param>
    int? GetRevisionInt(string revisionFilePath);

    /// <summary>
    /// Notification about currently uploaded amount of bytes and total file lenght.
    /// </summary>
    event ProgressEvent OnUploadProgress;
    /// <summary>
    /// Notification about currently downloaded amount of bytes from the server and total file lenght.
    /// </summary>
    event ProgressEvent OnDownloadProgress;
  }
}
