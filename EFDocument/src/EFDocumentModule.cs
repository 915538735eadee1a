/*
 * Connects the document module to the host: it names the "Documents" folder and table, supplies
 * the layouts and form, and answers named requests from outside through GetSupportForFunctionality
 * and ExecuteFunctionality, which read their inputs from Hashtable keys. Opening and downloading
 * share one path: OpenDocument and the LoadMostRecentDocumentAttachment overloads all end in
 * LoadDocument. LoadDocument refuses to run offline, clears the target directory of files that are
 * not in use and downloads through FileStore while reporting progress. The existence of the temp
 * file from AttachmentUtility.GetFileTempPath blocks downloads, and successful loads call
 * DataStorage.NotifyAboutDataUpdate so other views can refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using Design = jalsaRen.Core.GUI.Common.Design;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Synchronization;
using jalsaRen.Core.Licence.Restrictions;
using ProgressBar = jalsaRen.Core.GUI.Dialogs.ProgressBar;
using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;

namespace EFDocument
{
    /// <summary>
    /// File containing document module class definition.
    /// </summary>
    public class EFDocumentModule : FormModuleBase, IFormModule, IModule
    {
        /// <summary>
        /// Returns user control the layer for item detail (active under classic design - version 6.2 and prior).
        /// </summary>
        /// <value>User control which implements the layer itself.</value>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
        {
            // A new container is created on every get, so callers must not expect to receive a
            // shared instance.
            get { return new Layout.ClassicItemDetailContainer(); }
        }

        /// <summary>
        /// Returns user control the layer for item detail (active under modern version 6.3).
        /// </summary>
        /// <value>User control which implements the layer itself.</value>
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
        {
            get { return new Layout.ModernItemDetailContainer(); }
        }

        /// <summary>
        /// Creates the information describing the document module.
        /// </summary>
        protected override ModuleInformation CreateModuleInformation()
        {
            ModuleInformation mi = new ModuleInformation();
            // "Documents" is the same folder name the form constructor and every LoadItem call
            // here use; the three must agree.
            mi.Folder = "Documents";
            mi.Name = "EFDocument";
            mi.TableDefinitionFileName = "Documents.xml";
            mi.RelatedModules = new string[]{ "RevisionsHistory" };
            mi.HelpUrlShortCode = "bYrlK";
            return mi;
        }

        /// <summary>
        /// Creates the form. For exact parameters description see the base class <see cref="FormModuleBase"/>.
        /// </summary>
        /// <returns>The instance of the form.</returns>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFDocumentForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        /// <summary>
        /// The module supports some functionality which can be used from outside.
        /// </summary>
        /// <param name="parameters">Parameters for the functionality.</param>
        /// <param name="name">Required functionality.</param>
        /// <returns>Some functionality.</returns>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Only "CanCopyRecord" gets an answer, and that answer is false, so document records
            // are reported as not copyable; any other name gets null.
            switch (name)
            {
                case "CanCopyRecord":
                    return false;
                default:
                    return null;
            }
        }


        /// <summary>
        /// Executes some functionality, which is activated from outside.
        /// </summary>
        /// <param name="parameters">Parameters for the functionality.</param>
        /// <param name="name">The functionality to execute.</param>
        /// <returns><c>true</c>, if the function was executed. <c>false</c> otherwise.</returns>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            // The null check runs before the switch, so a null table throws even for names that
            // would otherwise just return false.
            if (parameters == null)
                throw new ArgumentNullException("parameters");


            switch (name)
            {
                case "ShowOpenDocumentDialog":
                    // The "ParentOutlookForm" entry must be an IDataItemDetailForm whose container
                    // is this module's Layout.ItemDetailContainerBase; with any other container
                    // type the as-cast yields null and ShowOpenDocumentDialog throws
                    // ArgumentNullException.
                    EFDocumentModule.ShowOpenDocumentDialog(((parameters["ParentOutlookForm"] as IDataItemDetailForm).ItemDetailContainer as Layout.ItemDetailContainerBase));
                    return true;
                case "ItemRemoved":
                    // Cleanup after removal always reports true, even when deleting the local
                    // files fails.
                    return RemoveAttachmentFiles(parameters);
                case "OpenAttachment":
                    return OpenAttachment(parameters);
                case "DownloadAttachment":
                    return ProcessDownloadAttachment(parameters);
                case "CheckLocalItem":
                    return IsLocalItemExistingAndItIsUpToDate(parameters);
                case "ToggleItemsOfflineState":
                    return ToggleItemsOfflineState(parameters);
                default:
                    // Unknown names report that nothing was executed.
                    return false;
            }
        }

        /// <summary>
        /// Lets the user pick the file for a document and hands its path to the container. An
        /// existing document with a stored extension may only be replaced by a file with that same
        /// extension; a cancelled dialog or a mismatch leaves the document unchanged.
        /// </summary>
        internal static void ShowOpenDocumentDialog(Layout.ItemDetailContainerBase dataItemContainer)
        {
            if (dataItemContainer == null)
                throw new ArgumentNullException("dataItemContainer");

            string extension;
            string path;

            using (var openFileDialog = new OpenFileDialog())
            {
                // Set the path from the application settings.
                string initialDirectory = ApplicationSettings.DocumentSelect_InitPath;
                // An empty setting or a folder that no longer exists is ignored, and the dialog
                // opens in its own default folder.
                if (!string.IsNullOrEmpty(initialDirectory) && System.IO.Directory.Exists(initialDirectory))
                {
                    openFileDialog.InitialDirectory = initialDirectory;
                }

                // Get the extension from the current document.
                extension = (string)dataItemContainer.DataItem["Extension"];

                // New items, or items without a stored extension, get the general filter;
                // otherwise the stored extension is formatted into the resource pattern, so only
                // that file type is offered first.
                if (!dataItemContainer.DataItemCreated || string.IsNullOrEmpty(extension))
                    openFileDialog.Filter = GetResourceCaption("FileDialogFILETYPES");
                else
                    openFileDialog.Filter = string.Format(GetResourceCaption("FileDialogExistingFileFILETYPES"), extension);

                openFileDialog.FilterIndex = 1;
                // Restores the process's current directory once the dialog closes, so browsing
                // does not change it for the rest of the application.
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Multiselect = false;

                if (!(openFileDialog.ShowDialog() == DialogResult.OK))
                    return;

                path = openFileDialog.FileName;
            }

            if (dataItemContainer.DataItemCreated && !string.IsNullOrEmpty(extension))
            {
                // GetExtension returns the extension with its dot, which is trimmed before the
                // case-insensitive comparison; for example, a stored "pdf" accepts "report.PDF"
                // ("PDF") but rejects "report.docx" ("docx") with a message.
                string newExtension = System.IO.Path.GetExtension(path).TrimStart('.');

                if (!newExtension.Equals(extension, StringComparison.CurrentCultureIgnoreCase))
                {
                    MessageBoxHelper.Inform(dataItemContainer.ParentItemDetailForm, string.Format(GetResourceCaption("ExtensionDoesntMatch"), extension), MessageBoxButtons.OK);
                    return;
                }
            }

            // Reached only after a confirmed selection and, for existing documents, a matching
            // extension.
            dataItemContainer.UpdateDocumentInformation(path);
        }

        /// <summary>
        /// Shows the document found using specified GUID.
        /// </summary>
        /// <param name="progress">Object representing progress bar.</param>
        /// <param name="itemGuid">Document GUID.</param>
        /// <param name="itemStore">Database to use to load the document item.</param>
        /// <returns><c>true</c>, if everything went OK, <c>false</c> otherwise.</returns>
        public static bool OpenDocument(IProgressBarInterface progress, Guid itemGuid, ILocalItemStore itemStore)
        {
            // The local path is built from the item GUID and the name that AttachmentUtility
            // derives from the item.
            OutlookItem item = itemStore.LoadItem(itemGuid, "Documents");
            var localPath = AttachmentUtility.GetDocumentLocalPath(item.ItemGuid, AttachmentUtility.GetDocumentName(item));

            // Downloads the most recent version if the local file is missing or out of date.
            if (!AttachmentUtility.LocalDocumentAttachmentExistsAndItIsUpToDate(itemStore, item))
                if (!LoadMostRecentDocumentAttachment(itemStore, progress, itemGuid, localPath, true))
                    return false;

            // A file already held open by another process is not opened again; the call still
            // counts as a success.
            if (FileSystem.IsFileUsedByAnotherProcess(localPath))
                return true;

            FileCommander.OpenFile(localPath, false);

            return true;
        }

        /// <summary>
        /// Loads the most revent version of the document attachment.
        /// </summary>
        /// <param name="itemStore">Local database.</param>
        /// <param name="progress">Progress.</param>
        /// <param name="item">Document item.</param>
        /// <param name="displayMessages">Indicates whether any messages should be displayed.</param>
        public static bool LoadMostRecentDocumentAttachment(ILocalItemStore itemStore, IProgressBarInterface progress, OutlookItem item, bool displayMessages)
        {
            // Without FileAs no local file name can be built, so the method logs the item GUID and
            // returns false without trying a download.
            if (String.IsNullOrEmpty(item.FileAs))
            {
                Logger.LogDebug($"Document doesn't have a name, document id is {item.ItemGuid}");
                return false;
            }
            string localPath = AttachmentUtility.GetDocumentLocalPath(item.ItemGuid, item.FileAs);
            return LoadMostRecentDocumentAttachment(itemStore, progress, item.ItemGuid, localPath, displayMessages);
        }

        /// <summary>
        /// Loads the most revent version of the document attachment.
        /// </summary>
        /// <param name="progress">Progress.</param>
        /// <param name="itemGuid">GUID of the document item.</param>
        /// <param name="path">Path where the file should be stored to.</param>
        /// <param name="displayMessages">Indicates whether any messages should be displayed.</param>
        public static bool LoadMostRecentDocumentAttachment(ILocalItemStore itemStore, IProgressBarInterface progress, Guid itemGuid, string path, bool displayMessages)
        {
            // A null revision makes LoadDocument fetch the most recent version.
            return LoadDocument(itemStore, progress, itemGuid, path, null, displayMessages);
        }

        /// <summary>
        /// Loads the document attachment.
        /// </summary>
        /// <param name="itemStore">A database helper object.</param>
        /// <param name="progress">Progress.</param>
        /// <param name="itemGuid">GUID of the document item.</param>
        /// <param name="path">Path where the file should be stored to.</param>
        /// <param name="revision">Revision to download. If null, the most recent version will be downloaded.</param>
        /// <param name="displayMessages">Indicates whether any messages should be displayed.</param>
        public static bool LoadDocument(ILocalItemStore itemStore, IProgressBarInterface progress, Guid itemGuid, string path, int? revision, bool displayMessages)
        {
            // The offline check comes first, so the offline message can be shown even when path or
            // progress is missing.
            if (ApplicationSettings.WorkOffline)
            {
                if (displayMessages)
                {
                    ShowInformationMessage("OperationCannotBeCompletedJalsarenIsOffline", true);
                }
                return false;
            }

            // The document cannot be downloaded if there is no path or no progress.
            if (string.IsNullOrEmpty(path) || progress == null)
                return false;

            // Always logs the failure; a message box is shown only when displayMessages is true.
            void HandleException(Exception ex, string messageResourceKey, bool useSharedResources = false)
            {
                Logger.LogError($"Unable to download document with ItemGUID = '{itemGuid}'", ex);

                if (!displayMessages)
                    return;

                ShowInformationMessage(messageResourceKey, useSharedResources);
            }

            try
            {
                using (var fileStore = new FileStore(itemStore))
                {
                    // Forwards each FileStore download-progress event to the caller's progress
                    // object.
                    ProgressEvent handleProgressEvent = (currentProgress, totalFileSize, fileName) => progress.UpdateProgress(currentProgress, totalFileSize, fileName);

                    var result = false;

                    // The result is set inside the wait-cursor callback, so it is captured in a
                    // local and returned after the callback has finished.
                    Design.DisplayWaitCursor(() =>
                    {
                        fileStore.OnDownloadProgress += handleProgressEvent;

                        progress.ProgressDialogInit();
                        progress.ProgressDialogShow();
                        // Lets pending UI messages run so the progress dialog can paint before the
                        // blocking work starts.
                        Application.DoEvents();
                        // Every file in the target path's directory is deleted first, so only the
                        // new download remains there; files that another process has open are
                        // skipped and stay.
                        string directory = System.IO.Path.GetDirectoryName(path);
                        if (!String.IsNullOrEmpty(directory))
                        {
                            var dInfo = new System.IO.DirectoryInfo(directory);
                            if (dInfo.Exists)
                            {
                                foreach (System.IO.FileInfo file in dInfo.GetFiles())
                                {
                                    if (FileSystem.IsFileUsedByAnotherProcess(file.FullName))
                                        continue;
                                    file.Delete();
                                }
                            }
                        }

                        // Returns the FileStore result directly; a false result is not logged or
                        // reported to the user.
                        result = fileStore.LoadAttachment(itemGuid, path, revision);
                    });

                    return result;
                }
            }
            catch (InternetConnectionException ex)
            {
                // A lost connection shows the shared offline message, the same one the WorkOffline
                // check uses.
                HandleException(ex, "OperationCannotBeCompletedJalsarenIsOffline", true);
                return false;
            }
            catch (Exception ex)
            {
                // Any other error shows the module's own generic failure message.
                HandleException(ex, "OPENING_ITEM_FAILED");
                return false;
            }
            finally
            {
                // Runs once the try block has been entered, whether the download succeeded, failed
                // or threw, so the dialog is always closed.
                progress.ProgressDialogDestroy();
            }
        }

        internal static void ShowInformationMessage(string captionKey, bool useSharedResources = false)
        {
            // Shared keys come from the common resource set; all other keys come from this
            // module's assembly.
            var message = useSharedResources
                ? StaticCachedResourceStringManager.GetSharedResourceString(captionKey)
                : GetResourceCaption(captionKey);

            MessageBoxHelper.Inform(message, MessageBoxButtons.OK);
        }

        internal static bool IsDocumentsRevisionsFunctionRestricted()
        {
            // The restriction details are discarded; only the yes/no answer is needed.
            return UserLicenseLocalHelper.Instance.IsGlobalSettingRestrictedByLoadedLicense("TrackDocumentVersions", out var _);
        }

        internal static bool IsDocumentsRevisionsFunctionRestricted(out string message)
        {
            var result = UserLicenseLocalHelper.Instance
                .IsGlobalSettingRestrictedByLoadedLicense("TrackDocumentVersions", out var restriction);

            // The message is built from the restriction that the license check returned, whatever
            // the result.
            message = restriction.GetRestrictionUserFriendlyString(LicenseRestriction.MoreInfoTypeHint.SimpleInfo);

            return result;
        }

        /// <summary>
        /// Deletes the document's local folder recursively and its temp file. Failures are only
        /// logged as warnings, and the method always returns true, so item removal goes on
        /// regardless.
        /// </summary>
        private static bool RemoveAttachmentFiles(IDictionary parameters)
        {
            Guid itemGuid = (Guid)parameters["ItemId"];
            string docLocalFolder = AttachmentUtility.GetDocumentLocalFolderPath(itemGuid);
            string tmpFilePath = AttachmentUtility.GetFileTempPath(itemGuid);

            if (Directory.Exists(docLocalFolder))
            {
                try
                {
                    Directory.Delete(docLocalFolder, true);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning("Unable to remove local document folder.",ex);

                }
                
            }
            // The temp file is left in place while another process uses it; File.Delete does
            // nothing if the file does not exist.
            if (!FileSystem.IsFileUsedByAnotherProcess(tmpFilePath))
            {
                try
                {
                    File.Delete(tmpFilePath);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning("Unable to remove temp file.", ex);
                }
            }
            return true;
        }

        private static bool LoadFilesFromServerToLocal(ILocalItemStore itemStore, Guid[] itemGuids)
        {
            // Only items whose local copy is missing or out of date are processed.
            OutlookItem[] items = FindDocumentsInOnlineMode(itemGuids, itemStore);
            foreach (OutlookItem item in items)
            {
                // An existing temp file means an upload is pending. For example, when three items
                // are toggled and one is uploading, that one is silently skipped; when only that
                // one item is toggled, the user is told and false is returned.
                if (File.Exists(AttachmentUtility.GetFileTempPath(item.ItemGuid)))
                {
                    if (items.Length == 1)
                    {
                        ShowInformationMessage("DOWNLOAD_LOCKED_BY_UPLOAD");
                        return false;
                    }
                    continue;
                }
                   
                string localDocumentPath = AttachmentUtility.GetDocumentLocalPath(item.ItemGuid, item.FileAs);
                // If the local copy is open elsewhere, CheckEditFile informs the user and the loop
                // ends: later items are not processed, items already downloaded stay, and the
                // method returns true.
                if (File.Exists(localDocumentPath) && !CheckEditFile(localDocumentPath))
                {
                    break;
                }

                // Each download gets its own centred progress bar, which is disposed afterwards;
                // the first failed download returns false, and the remaining items are not
                // attempted.
                using (ProgressBar pb = new ProgressBar {StartPosition = FormStartPosition.CenterScreen})
                {
                    bool result = LoadMostRecentDocumentAttachment(itemStore, pb, item, true);
                    if (!result) return false;
                }

                // Keeps the UI responsive between consecutive downloads.
                Application.DoEvents();
            }
            return true;
        }

        private static void DeleteLocalFiles(ILocalItemStore itemStore, Guid[] itemGuids)
        {
            OutlookItem[] items = itemStore.LoadItems(itemGuids, "Documents");
            foreach (OutlookItem item in items)
            {
                // Items whose upload is still running are skipped with a warning; all others have
                // their local folder securely deleted.
                if (AttachmentUtility.IsAttachmentUploading(item.ItemGuid))
                {
                    Logger.LogWarning($"Attachment with guid '{item.ItemGuid}' has not yet been uploaded");
                    continue; //No access to database to reset the document-reservation, otherwise deadlock can occur.
                }

                AttachmentUtility.SecureDeleteLocalDocumentFolder(itemStore, item.ItemGuid);
            }
        }

        private static bool OpenAttachment(IDictionary parameters)
        {
            Guid itemGuid = (Guid) parameters["ItemId"];
            ILocalItemStore itemStore = (ILocalItemStore)parameters["ItemStore"];

            //Check whether local file is up to date and whether it should be updated;
            var item = itemStore.LoadItem(itemGuid, "Documents");

            // Checked before opening, because OpenDocument updates the file; only then can the
            // method tell whether a download actually took place.
            bool fileMustBeLoaded = !AttachmentUtility.LocalDocumentAttachmentExistsAndItIsUpToDate(itemStore, item);

            bool result = OpenDocument(new ProgressBar(), itemGuid, itemStore);

            // Other views are notified only when a download was needed and the open succeeded,
            // since only then did the local state change.
            if (result && fileMustBeLoaded)
            {
                DataStorage.NotifyAboutDataUpdate();
            }

            return result;
        }

        /// <summary>
        /// Returns true when no other process holds the file. Otherwise it shows the remove or
        /// update message with the file name (without extension) formatted in and returns false;
        /// the remove flag only chooses which message is shown.
        /// </summary>
        private static bool CheckEditFile(string filePath, bool remove = false)
        {
            if (!FileSystem.IsFileUsedByAnotherProcess(filePath))
            {
                return true;
            }

            string resourceName = remove ? "MESSAGE_CANNOT_REMOVE" : "MESSAGE_CANNOT_UPDATE";
            string resourceText = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(EFDocumentForm)), resourceName);
            MessageBoxHelper.Inform(string.Format(resourceText, Path.GetFileNameWithoutExtension(filePath)), MessageBoxButtons.OK);
            return false;
        }

        private static bool ProcessDownloadAttachment(Hashtable parameters)
        {
            Guid itemGuid = (Guid)parameters["ItemId"];
            string secureDocumentPath = (string)parameters["Path"];

            // A pending upload blocks the download, and the user is always informed, even when
            // ShowProgress is false.
            if (File.Exists(AttachmentUtility.GetFileTempPath(itemGuid)))
            {
                ShowInformationMessage("DOWNLOAD_LOCKED_BY_UPLOAD");
                return false;
            }

            // A missing "ShowProgress" key counts as true; the flag controls the progress bar, the
            // error messages and the data-update notification alike.
            bool showProgress = !parameters.ContainsKey("ShowProgress") || (bool)parameters["ShowProgress"]; //showProgress is default true

            //Check whether local file is up to date.
            ILocalItemStore itemStore = (ILocalItemStore)parameters["ItemStore"];
            // An up-to-date local copy counts as success without downloading or notifying.
            if (AttachmentUtility.LocalDocumentAttachmentExistsAndItIsUpToDate(itemStore, itemGuid))
                return true;

            // Downloads to the caller's "Path" rather than to the path that AttachmentUtility
            // would build.
            bool result = LoadMostRecentDocumentAttachment(itemStore, new DocumentDownloadProgressBar(showProgress), itemGuid, secureDocumentPath, showProgress);

            if (showProgress && result)
            {
                DataStorage.NotifyAboutDataUpdate();
            }
            return result;
        }

        private static bool IsLocalItemExistingAndItIsUpToDate(Hashtable parameters)
        {
            var itemStore = (ILocalItemStore) parameters["ItemStore"];
            var outlookItem = (OutlookItem) parameters["OutlookItem"];
            // Answers "CheckLocalItem" with the same up-to-date test used before downloads, using
            // the item given by the caller.
            return AttachmentUtility.LocalDocumentAttachmentExistsAndItIsUpToDate(itemStore, outlookItem);
        }

        /// <summary>
        /// "DeleteLocalItems" true removes the local copies; false downloads the stale ones. The
        /// notification is sent only when this step did not report failure, so a failed download
        /// returns false without notifying.
        /// </summary>
        private static bool ToggleItemsOfflineState(Hashtable parameters)
        {
            var itemGuids = (Guid[])parameters["ItemGuids"];
            var deleteLocalItems = (bool)parameters["DeleteLocalItems"];
            var itemStore = (ILocalItemStore)parameters["ItemStore"];

            if (deleteLocalItems)
            {
                DeleteLocalFiles(itemStore, itemGuids);
            }
            else
            {
                if (!LoadFilesFromServerToLocal(itemStore, itemGuids)) return false;
            }

            DataStorage.NotifyAboutDataUpdate();
            return true;
        }

        /// <summary>
        /// Loads each GUID from "Documents" in order and keeps only the items whose local
        /// attachment is missing or not up to date.
        /// </summary>
        private static OutlookItem[] FindDocumentsInOnlineMode(Guid[] itemGuids, ILocalItemStore itemStore)
        {
            var items = new List<OutlookItem>();
            foreach (var itemGuid in itemGuids)
            {
                var outlookItem = itemStore.LoadItem(itemGuid, "Documents");
                if (!AttachmentUtility.LocalDocumentAttachmentExistsAndItIsUpToDate(itemStore, outlookItem))
                {
                    items.Add(outlookItem);
                }
            }
            return items.ToArray();
        }

        private static string GetResourceCaption(string key)
        {
            // Keys are looked up in the resources of the assembly that contains EFDocumentForm.
            return StaticCachedResourceStringManager.GetResourceString(typeof(EFDocumentForm).Assembly, key);
        }
    }
}
