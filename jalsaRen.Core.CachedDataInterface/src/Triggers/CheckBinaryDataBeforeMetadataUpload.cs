/*
 * Makes sure the binary attachment of a document or email is fully present on the remote store
 * before its metadata goes up. If it is not, the trigger throws BinaryDataNotReadyException. The
 * expected revision is 1, unless document version tracking is on. In that case it is the latest
 * recorded revision, moved up by one when the file's write time differs from that revision's
 * record. Before each failure, CheckFileInTemp puts a copy of the local file at the temp path.
 * Other folders are rejected at once.
 */
using System;
using System.IO;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  public class CheckBinaryDataBeforeMetadataUpload : TriggerActionBase
  {
    public CheckBinaryDataBeforeMetadataUpload(TriggerDefinition triggerDefinition)
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
    {
      if (item.FolderName != "Documents" && item.FolderName != "Emails")
      {
        throw new InvalidOperationException("Invalid item provided");
      }

      // Revision 1 is kept for emails, and for documents when TrackDocumentVersions is off.
      var revision = 1;
      var globalSettings = new GlobalSettingsManager(itemStore);
      if (item.FolderName == "Documents" && globalSettings.TrackDocumentVersions)
      {
        // A null result from the procedure falls back to revision 1.
        revision = Convert.ToInt32(itemStore.ExecuteScalar("jalsaRenSPLocal_GetLatestDocumentRevision", item.ItemGuid) ?? 1);
        var sourceRevision = itemStore.SearchItems("Revision = @Revision AND DocumentGUID = @DocumentGUID", "RevisionsHistory",
          new[] { new DbQueryParameter("@Revision", revision), new DbQueryParameter("@DocumentGUID", item.ItemGuid) });

        // Example: the latest revision is 3 and its FileLastWriteTime differs from the item's
        // LastWriteTime. If the license does not restrict TrackDocumentVersions, revision 4 is
        // expected. If the times match, revision 3 is checked.
        if (!sourceRevision.IsEmpty())
        {
          var latestRevisionWriteDateTime = sourceRevision[0].GetDateTime("FileLastWriteTime");
          var currentWriteDateTime = item.GetDateTime("LastWriteTime");
          if (latestRevisionWriteDateTime != currentWriteDateTime && !itemStore.UserLicenseHelper.IsGlobalSettingRestrictedByLoadedLicense("TrackDocumentVersions"))
          {
            revision++;
          }
        }
      }

      // A missing attachment for the expected revision means the binary upload has not reached the
      // server yet.
      if (!remoteStore.IsAttachmentPresent(item.ItemGuid, revision))
      {
        CheckFileInTemp(item);
        throw new BinaryDataNotReadyException(string.Format("Attachment '{0}' in revision '{1}' not found", item.ItemGuid, revision));
      }

      bool isCompressed;
      var attachmentSize = remoteStore.GetAttachmentSize(item.ItemGuid, revision, out isCompressed);
      var attachmentUploadedSize = remoteStore.GetAttachmentUploadedSize(item.ItemGuid, revision);

      // A size mismatch means the upload is still in progress. For example, 10 000 bytes expected
      // and 4 096 uploaded fails here.
      if (attachmentSize != attachmentUploadedSize)
      {
        CheckFileInTemp(item);
        throw new BinaryDataNotReadyException(string.Format("Attachment '{0}' in revision '{1}' not completely uploaded", item.ItemGuid, revision));
      }
    }

    /// <summary>
    /// Returns if the temp copy already exists. Otherwise it copies the document or email from its
    /// local path to the temp path. If the local file is missing, it throws
    /// InvalidOperationException, which then replaces the BinaryDataNotReadyException the caller
    /// was about to throw.
    /// </summary>
    private void CheckFileInTemp(OutlookItem item)
    {
      var tempPath = AttachmentUtility.GetFileTempPath(item.ItemGuid, false);
      if (File.Exists(tempPath))
      {
        return;
      }

      string path;
      switch (item.FolderName)
      {
        case "Documents":
          path = AttachmentUtility.GetDocumentLocalPath(item);
          break;
        case "Emails":
          path = AttachmentUtility.GetEmailLocalPath(item);
          break;
        default:
          throw new InvalidOperationException("Invalid folder name '" + item.FolderName + "'");
      }

      if (!File.Exists(path))
      {
        throw new InvalidOperationException(string.Format("Item with GUID '{0}' was not found in '{1}'", item.ItemGuid, path));
      }

      FileSystem.CopyFile(path, tempPath, false);
    }
  }
}
