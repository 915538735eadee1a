/*
 * Decides whether locally cached document and email attachment files can still be used, builds
 * their paths under the configured documents, emails and upload folders, and records each item's
 * offline state in the local item store through stored procedures. A cached document counts as
 * current only when two checks pass: a revision check against a hidden version file beside it, and
 * a size and write-time check. Either check deletes the stale file as a side effect, and a
 * revision mismatch removes the whole document folder, so callers must treat false as "file gone".
 * Files another process holds open are reported as current and are skipped by SecureDeleteFiles.
 * CreateVersionFile writes the number that later revision checks compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    public static class AttachmentUtility
    {
        /// <summary>
        /// Suffix of the unencrypted upload copy, {guid}.tmp under ApplicationSettings.UploadPath;
        /// IsAttachmentUploading treats the presence of that file as an upload in progress.
        /// </summary>
        public const string TEMP_DOCUMENT_EXTENSION = ".tmp";
        /// <summary>
        /// Suffix used instead of .tmp when GetFileTempPath is asked for the encrypted copy.
        /// </summary>
        public const string ENCRYPTED_TEMP_DOCUMENT_EXTENSION = ".tmpx";
        /// <summary>
        /// Used two ways: as the whole file name of the hidden version file inside a document
        /// folder (Documents\{guid}\.version), and as the suffix of {guid}.version in the upload
        /// folder.
        /// </summary>
        public const string DOCUMENT_VERSION_EXTENSION = ".version";

        /// <summary>
        /// Loads the document from the "Documents" folder first; a missing item yields false
        /// without touching the disk.
        /// </summary>
        public static bool LocalDocumentAttachmentExistsAndItIsUpToDate(ILocalItemStore itemStore, Guid documentGuid)
        {
            var document = itemStore.LoadItem(documentGuid, "Documents");

            return document != null && LocalDocumentAttachmentExistsAndItIsUpToDate(itemStore, document);
        }

        /// <summary>
        /// Returns true for a locked file without checking it further. Otherwise the revision check
        /// runs first and the write-time check second, and both always run, so a file failing both
        /// is handled by each. An item with no name or no resolvable path is reported as missing.
        /// </summary>
        public static bool LocalDocumentAttachmentExistsAndItIsUpToDate(ILocalItemStore itemStore, OutlookItem document)
        {
            string documentName = GetDocumentName(document);
            if (string.IsNullOrEmpty(documentName))
            {
                Logger.LogWarning($"Document doesn't have a name, document id is {document.ItemGuid}");
                return false;
            }
            var filePath = GetDocumentLocalPath(document.ItemGuid, documentName);
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            if (File.Exists(filePath))
            {
                if (FileSystem.IsFileUsedByAnotherProcess(filePath))
                {
                    return true;
                }

                // The revision is read lazily, only if versioning is on and the version file
                // parses; a null result from the store counts as revision 1.
                Func<int> getDocumentRevision = () => Convert.ToInt32(itemStore.ExecuteScalar("jalsaRenSPLocal_GetLatestDocumentRevision", new object[] { document.ItemGuid }) ?? 1);
                // DocSize must be stored as a long when present, because unboxing to long fails
                // for other numeric types; a missing size becomes 0, which fails the size check
                // for any non-empty file.
                Int64 fileSize = (long)(document["DocSize"] ?? 0L);
                DateTime? lastWriteTime = document["LastWriteTime"] as DateTime?;
                var fileIsUpToDateUsingLastVersion = FileIsUpToDateUsingRevision(itemStore, document.ItemGuid, filePath, getDocumentRevision);
                var fileIsUpToDateUsingLastWriteDate = FileIsUpToDateUsingLastWriteTime(filePath, fileSize, lastWriteTime);
                return fileIsUpToDateUsingLastVersion && fileIsUpToDateUsingLastWriteDate;
            }

            return false;
        }

        /// <summary>
        /// Same check as the document overload, but for a file at a caller-given path, with the
        /// revision, size and write time supplied directly instead of read from the store; the
        /// version file is looked for in the folder of filePath.
        /// </summary>
        public static bool RevisionTempAttachmentExistsAndValid(ILocalItemStore itemStore, Guid itemGuid, string filePath, int revision, Int64 fileSize, DateTime? lastWriteTime)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }

            if (FileSystem.IsFileUsedByAnotherProcess(filePath))
            {
                return true;
            }

            // Wraps the known revision so FileIsUpToDateUsingRevision treats both callers alike.
            Func<int> getRevision = () => revision;
            var fileIsUpToDateUsingLastVersion = FileIsUpToDateUsingRevision(itemStore, itemGuid, filePath, getRevision);
            var fileIsUpToDateUsingLastWriteDate = FileIsUpToDateUsingLastWriteTime(filePath, fileSize, lastWriteTime);
            return fileIsUpToDateUsingLastVersion && fileIsUpToDateUsingLastWriteDate;
        }

        /// <summary>
        /// Compares the file on disk with the size and write time recorded for the item and deletes
        /// it on any mismatch. Working offline skips the comparison and reports the file as
        /// current, even if it does not exist.
        /// </summary>
        private static bool FileIsUpToDateUsingLastWriteTime(string filePath, Int64 fileSize, DateTime? lastWriteTime)
        {
            if (ApplicationSettings.WorkOffline)
            {
                return true;
            }
            if (!File.Exists(filePath))
            {
                return false;
            }
            // check sum is not working because of encryption
            // also Math.Round is necessary, because two different dates files from slq and windows explorer somehow round milliseconds
            // and the result are timestamps that differ in milisecons
            var fi = new FileInfo(filePath);
            // if size of files is different, then delete it from the disk
            if (fileSize != fi.Length)
            {
                // A size mismatch deletes the file unless another process holds it, and returns
                // false either way.
                SecureDeleteFiles(filePath);
                return false;
            }
            // With no recorded write time only the size is compared.
            if (lastWriteTime != null)
            {
                // Both times become whole seconds counted from DateTime's zero tick, so 12.4 s and
                // 12.3 s past a minute both round to 12 and match, while 12.4 s and 12.6 s round
                // to 12 and 13 and differ. The recorded time must be local like
                // FileInfo.LastWriteTime, because Ticks are compared regardless of DateTime.Kind.
                double fileTimeStamp = Math.Round(new TimeSpan(fi.LastWriteTime.Ticks).TotalSeconds);
                double lastWriteDate = Math.Round(new TimeSpan(((DateTime)lastWriteTime).Ticks).TotalSeconds);

                // if time stamps differ, then delete it from the disk
                if (fileTimeStamp != lastWriteDate)
                {
                    SecureDeleteFiles(filePath);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true at once when the global TrackDocumentVersions setting is off. Otherwise it
        /// compares the number in the version file next to filePath with revisionSelector's value.
        /// A missing version file deletes the file unless an upload temp file exists, an unparsable
        /// one deletes the file, and a different number removes the whole local document folder and
        /// marks the document FILE_NOT_FOUND.
        /// </summary>
        private static bool FileIsUpToDateUsingRevision(ILocalItemStore itemStore, Guid itemGuid, string filePath, Func<int> revisionSelector)
        {
            bool documentVersioningEnabled = new GlobalSettingsManager(itemStore).TrackDocumentVersions;
            if (!documentVersioningEnabled)
            {
                return true;
            }

            var directory = Path.GetDirectoryName(filePath);
            string versionFilePath = GetDocumentVersionLocalPath(itemGuid, directory);
            if (!File.Exists(versionFilePath))
            {
                // While {guid}.tmp exists in the upload folder, the file is kept even without a
                // version file.
                if (IsAttachmentUploading(itemGuid))
                {
                    return true;
                }

                SecureDeleteFiles(filePath);
                return false;
            }
            var text = File.ReadAllText(versionFilePath);
            Int32 version;
            if (!Int32.TryParse(text, out version))
            {
                SecureDeleteFiles(filePath);
                return false;
            }
            var currentVersion = revisionSelector.Invoke();
            // Example: the version file holds 3 and the selector returns 4, so the local document
            // folder is removed and false is returned.
            if (version != currentVersion)
            {
                // The folder removed is Documents\{itemGuid}, derived from the guid, not from the
                // folder of filePath.
                SecureDeleteLocalDocumentFolder(itemStore, itemGuid);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the version file only when AutoKeepOfflineMyBinaryData is on; with documentFolder
        /// null it goes to the default document folder for documentGuid.
        /// </summary>
        public static void CreateVersionFileByDocumentGuid(IItemStore itemStore, Guid documentGuid, int revision, string documentFolder = null)
        {
            bool autoKeepOfflineMyBinaryData = new GlobalSettingsManager(itemStore).AutoKeepOfflineMyBinaryData;
            if (!autoKeepOfflineMyBinaryData)
            {
                return;
            }
            var versionFilePath = GetDocumentVersionLocalPath(documentGuid, documentFolder);
            CreateVersionFile(versionFilePath, revision);
        }

        /// <summary>
        /// Replaces any existing version file with one holding the revision as decimal text,
        /// creating the folder first, and marks it hidden.
        /// </summary>
        public static void CreateVersionFile(string versionFilePath, int revision)
        {
            if (File.Exists(versionFilePath))
            {
                // Deleting first matters because the previous file was left hidden, and
                // File.WriteAllText will not overwrite a hidden file on Windows.
                File.Delete(versionFilePath);
            }

            FileSystem.CreateDirectoryForFile(versionFilePath);
            // Example: revision 7 writes the text "7", which FileIsUpToDateUsingRevision later
            // parses with Int32.TryParse.
            File.WriteAllText(versionFilePath, revision.ToString());

            var versionFileInfo = new FileInfo(versionFilePath);
            versionFileInfo.Attributes = versionFileInfo.Attributes | FileAttributes.Hidden;
        }

        /// <summary>
        /// Copies fileName to Documents\{guid}\{FileAs} and returns that path. It returns null
        /// without copying when keeping files offline is neither forced nor enabled in the global
        /// settings.
        /// </summary>
        public static string CopyFileToDocumentLocalFolder(ILocalItemStore itemStore, string fileName, OutlookItem item, bool forceKeepOffline = false)
        {
            bool autoKeepOfflineMyBinaryData = new GlobalSettingsManager(itemStore).AutoKeepOfflineMyBinaryData;
            if (!forceKeepOffline && !autoKeepOfflineMyBinaryData)
            {
                return null;
            }
            var fileLocalPath = GetDocumentLocalPath(item.ItemGuid, item.FileAs);
            FileSystem.CopyFileWithAttributes(fileName, fileLocalPath, true);
            return fileLocalPath;
        }

        /// <summary> Removes directory on the path containing document. IF cannot delete the directory, it is only logged.</summary>
        public static void SecureDeleteLocalDocumentFolder(ILocalItemStore itemStore, Guid itemGuid)
        {
            var directoryPath = GetDocumentLocalFolderPath(itemGuid);
            if (!Directory.Exists(directoryPath))
            {
                return;
            }
            try
            {
                Directory.Delete(directoryPath, true);
                // The offline state is set only after the folder is gone; a failure in either step
                // is logged and not rethrown.
                UpdateDocumentOfflineState(itemStore, itemGuid, OfflineDocumentsStates.FILE_NOT_FOUND);
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Unable to remove local document folder '" + directoryPath + "'", ex);
            }
        }

        /// <summary>
        /// Removes the email given from local file system. It resets the Offline State only when the file is successfully removed.
        /// </summary>
        public static void SecureDeleteLocalEmail(ILocalItemStore itemStore, OutlookItem emailItem)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (emailItem == null)
            {
                throw new ArgumentNullException(nameof(emailItem));
            }

            // Path building throws for a non-email item or an unsupported extension, and that
            // exception reaches the caller rather than the log.
            var emailFilePath = GetEmailLocalPath(emailItem);
            // A missing or locked file is left alone and its offline state is not changed.
            if (!File.Exists(emailFilePath) || FileSystem.IsFileUsedByAnotherProcess(emailFilePath))
            {
                return;
            }

            try
            {
                File.Delete(emailFilePath);
                UpdateEmailOfflineState(itemStore, emailItem.ItemGuid, OfflineDocumentsStates.FILE_NOT_FOUND);
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Unable to remove local e-mail file '" + emailFilePath + "'", ex);
            }
        }

        /// <summary>
        /// Deletes each existing file that no other process holds; missing and locked files are
        /// skipped silently, while an exception from File.Delete itself propagates and stops the
        /// loop.
        /// </summary>
        public static void SecureDeleteFiles(params string[] filePaths)
        {
            foreach (var file in filePaths)
            {
                if (File.Exists(file) && !FileSystem.IsFileUsedByAnotherProcess(file))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Prefers FileAs; otherwise joins DocName and Extension with a dot, so "report" and "pdf"
        /// give "report.pdf", and an empty extension gives just "report". Extension is expected
        /// without its dot, since one is always added. Returns null for a null document or when
        /// both FileAs and DocName are null.
        /// </summary>
        public static string GetDocumentName(OutlookItem document)
        {
            if (document == null)
            {
                return null;
            }
            if (document["FileAs"] != null)
            {
                return (string)document["FileAs"];
            }
            if (document["DocName"] == null)
            {
                return null;
            }
            var extension = document.GetString("Extension");
            var docName = document.GetString("DocName");
            return string.IsNullOrEmpty(extension) ? docName : $"{docName}.{extension}";
        }
        
        public static OfflineDocumentsStates GetDocumentOfflineState(ILocalItemStore itemStore, Guid itemGuid)
        {
            var param = new object[]
                        {
                            itemGuid
                        };
            // A null result from the store maps to enum value 0.
            return (OfflineDocumentsStates)Convert.ToInt32(itemStore.ExecuteScalar("jalsaRenSPLocal_GetDocumentOfflineState", param) ?? 0);
        }

        /// <summary>
        /// Routes by folder name; any name other than "Documents" or "Emails", null included,
        /// throws InvalidOperationException.
        /// </summary>
        public static OfflineDocumentsStates GetAttachmentOfflineState(ILocalItemStore itemStore, Guid itemGuid, string folderName)
        {
            switch (folderName)
            {
                case "Documents":
                    return GetDocumentOfflineState(itemStore, itemGuid);
                case "Emails":
                    return GetEmailOfflineState(itemStore, itemGuid);
                default:
                    throw new InvalidOperationException($"Unsupported folder '{folderName}'");
            }
        }

        public static string GetAttachmentExtension(ILocalItemStore itemStore, Guid itemGuid)
        {
            var param = new object[]
                        {
                            itemGuid
                        };
            // Returns whatever string the store gives back, null included; no dot is added or
            // removed.
            var exts = (string) itemStore.ExecuteScalar("jalsaRenSPLocal_GetAttachmentExtension", param);
            return exts;
        }

        public static OfflineDocumentsStates GetEmailOfflineState(ILocalItemStore itemStore, Guid itemGuid)
        {
            var param = new object[]
            {
                itemGuid
            };
            // Same lookup as GetDocumentOfflineState but against the email procedure; null again
            // maps to value 0.
            return (OfflineDocumentsStates)Convert.ToInt32(itemStore.ExecuteScalar("jalsaRenSPLocal_GetEmailOfflineState", param) ?? 0);
        }

        public static void UpdateDocumentOfflineState(ILocalItemStore itemStore, Guid itemGuid, OfflineDocumentsStates state)
        {
            var param = new object[]
                        {
                            itemGuid, state
                        };
            // The returned value is ignored; the call matters only for its effect on the local
            // store.
            itemStore.ExecuteScalar("jalsaRenSPLocal_SetDocumentOfflineState", param);
        }

        public static void UpdateEmailOfflineState(ILocalItemStore itemStore, Guid itemGuid, OfflineDocumentsStates state)
        {
            var param = new object[] { itemGuid, state };
            itemStore.ExecuteScalar("jalsaRenSPLocal_SetEmailOfflineState", param);
        }

        /// <summary>
        /// Returns null when the guid is in neither folder.
        /// </summary>
        public static OutlookItem GetAttachmentParentItem(ILocalItemStore itemStore, Guid itemGuid)
        {
            // documents and emails share the same GUIDs. The GUID should be unique
            return itemStore.LoadItem(itemGuid, "Emails") ??
                   itemStore.LoadItem(itemGuid, "Documents");
        }

        /// <summary>
        /// Unlike GetAttachmentOfflineState, a null or empty folder name throws
        /// ArgumentNullException and an unknown one throws NotImplementedException.
        /// </summary>
        public static void SetAttachmentOfflineState(ILocalItemStore itemStore, Guid itemGuid, string folderName, OfflineDocumentsStates offlineState)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }
            switch (folderName)
            {
                case "Documents":
                    UpdateDocumentOfflineState(itemStore, itemGuid, offlineState);
                    break;
                case "Emails":
                    UpdateEmailOfflineState(itemStore, itemGuid, offlineState);
                    break;
                default:
                    throw new NotImplementedException($"Unknown FolderName '{folderName}'");
            }
        }

        /// <summary>
        /// Checks only the unencrypted .tmp file, not the .tmpx one; the call also creates the
        /// upload folder if it is missing.
        /// </summary>
        public static bool IsAttachmentUploading(Guid itemGuid)
        {
            var tempFile = GetFileTempPath(itemGuid);
            if (string.IsNullOrEmpty(tempFile))
            {
                return false;
            }
            return File.Exists(tempFile);
        }

        /// <summary>
        /// Returns false for an empty list and on the first item whose state is FILE_NOT_FOUND;
        /// every other state counts as available. tableName must be "Documents" or "Emails", or the
        /// first lookup throws.
        /// </summary>
        public static bool AreAttachmentsAvailableOffline(ILocalItemStore itemStore, string tableName, IEnumerable<Guid> itemIdentifiers)
        {
            if (itemIdentifiers.IsEmpty())
            {
                return false;
            }

            foreach (Guid itemGuid in itemIdentifiers)
            {
                if (GetAttachmentOfflineState(itemStore, itemGuid, tableName) == OfflineDocumentsStates.FILE_NOT_FOUND)
                {
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// Matched with LINQ Contains and the default string comparer, so the check is
        /// case-sensitive and ".MSG" is rejected.
        /// </summary>
        private static readonly string[] ALLOWED_EMAIL_FILE_EXTENSIONS = { ".msg", ".eml" };

        /// <summary>
        /// Accepts only items from the "Emails" folder and reads the stored EmailFileExtension,
        /// which must include its leading dot.
        /// </summary>
        public static string GetEmailLocalPath(OutlookItem emailOutlookItem)
        {
            if (emailOutlookItem == null)
            {
                throw new ArgumentNullException(nameof(emailOutlookItem));
            }
            if (emailOutlookItem.FolderName != "Emails")
            {
                throw new ArgumentException("The supplied OutlookItem is not Email item. Check the FolderName.", nameof(emailOutlookItem));
            }
            return GetEmailLocalPath(emailOutlookItem.ItemGuid, emailOutlookItem.GetString("EmailFileExtension"));
        }

        private static string GetEmailLocalPath(Guid itemGuid, string fileExtension)
        {
            if (string.IsNullOrEmpty(fileExtension))
            {
                throw new ArgumentNullException(nameof(fileExtension));
            }
            if (!ALLOWED_EMAIL_FILE_EXTENSIONS.Contains(fileExtension))
            {
                throw new ArgumentException($"The pasted email file extension '{fileExtension}' is not a valid jalsaRen email file extension. Hint: Try add a dot at the beging like this: '.eml'.", nameof(fileExtension));
            }
            // Example: extension ".eml" gives EmailsFolderPath\{guid}.eml, with the guid in its
            // default hyphenated form.
            return Path.Combine(ApplicationSettings.EmailsFolderPath, $"{itemGuid}{fileExtension}");
        }

        /// <summary>
        /// Returns full file path for file located in temporary folder on user's PC.
        /// </summary>
        /// <param name="itemGuid">Item for which to get file path</param>
        /// <param name="encrypted">True for encrypted file (server attachment)</param>
        /// <returns>Returns valid file path to item</returns>
        public static string GetFileTempPath(Guid itemGuid, bool encrypted = false)
        {
            // Creates the upload folder as a side effect, so the returned path always has an
            // existing parent.
            string uploadPath = ApplicationSettings.UploadPath;
            if (!Directory.Exists(uploadPath))
            {
                Directory.CreateDirectory(uploadPath);
            }
            // Example: encrypted=true gives UploadPath\{guid}.tmpx.
            return Path.Combine(uploadPath, itemGuid + (encrypted ? ENCRYPTED_TEMP_DOCUMENT_EXTENSION : TEMP_DOCUMENT_EXTENSION));
        }

        /// <summary>
        /// Each document gets its own folder named after its guid, which
        /// SecureDeleteLocalDocumentFolder removes as a whole.
        /// </summary>
        public static string GetDocumentLocalFolderPath(Guid itemGuid)
        {
            return Path.Combine(ApplicationSettings.DocumentsFolderPath, itemGuid.ToString());
        }

        /// <summary>
        /// Uses the FileAs property only, not the DocName and Extension fallback of
        /// GetDocumentName, and returns null when FileAs is empty; items outside "Documents" throw.
        /// </summary>
        public static string GetDocumentLocalPath(OutlookItem document)
        {
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document));
            }
            if (document.FolderName != "Documents")
            {
                throw new ArgumentException($"'{document.FolderName}' is invalid FolderName", "FolderName");
            }

            return GetDocumentLocalPath(document.ItemGuid, document.FileAs);
        }

        /// <summary>
        /// Returns null for an empty name instead of a bare folder path, and callers check for that
        /// to treat the document as absent.
        /// </summary>
        public static string GetDocumentLocalPath(Guid documentGuid, string docName)
        {
            if (string.IsNullOrEmpty(docName))
            {
                return null;
            }
            return Path.Combine(GetDocumentLocalFolderPath(documentGuid), docName);
        }
        /// <summary>
        /// When documentFolder is given, the guid is ignored and the version file is placed in that
        /// folder.
        /// </summary>
        public static string GetDocumentVersionLocalPath(Guid documentGuid, string documentFolder = null)
        {
            if (documentFolder == null)
            {
                documentFolder = GetDocumentLocalFolderPath(documentGuid);
            }
            return Path.Combine(documentFolder, DOCUMENT_VERSION_EXTENSION);
        }
        /// <summary>
        /// Unlike the document version file, this one is named {guid}.version and sits directly in
        /// the upload folder, which is created if missing.
        /// </summary>
        public static string GetFileVersionTempPath(Guid itemGuid)
        {
            if (!Directory.Exists(ApplicationSettings.UploadPath))
            {
                Directory.CreateDirectory(ApplicationSettings.UploadPath);
            }
            return Path.Combine(ApplicationSettings.UploadPath, itemGuid + DOCUMENT_VERSION_EXTENSION);
        }
    }
}
