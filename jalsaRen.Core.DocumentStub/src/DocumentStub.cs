/*
 * Takes an open Word document or Excel workbook from the caller and stores it as an item in the
 * "Documents" folder of a locally cached item store. SaveDocument is the entry point. It wraps the
 * Office object and tries to read an existing document's ID from the name of the folder the file
 * sits in. It then either overwrites that document (ReplaceDocument) or creates a new one
 * (SaveNewDocument), and asks the user which when an editable match exists. The store and
 * permissions manager built in the constructor are shared by every step, and the store is disposed
 * with this object.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.VisualBasic;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.DocumentStub
{
    public class DocumentStub : DisposableObject
    {
        /// <summary>
        /// Cached store created for the given client version; this object owns it and disposes it
        /// in Dispose.
        /// </summary>
        private readonly IUserLicenseLocalItemStore itemStore;
        /// <summary>
        /// Built from the same store; supplies the current user's GUID for the audit fields and
        /// answers the create and edit permission checks.
        /// </summary>
        private readonly PermissionsManager permissionsManager;


        public DocumentStub(string clientVersion)
        {
            itemStore = new jalsaRen.Core.CachedDataInterface.CachedItemStore(false, null, null, clientVersion);
            permissionsManager = PermissionsManager.Create(itemStore);
        }

        /// <summary>
        /// Chooses the wrapper by the COM object's runtime type; any object that is neither a Word
        /// document nor an Excel workbook throws, and the message names its type.
        /// </summary>
        private static ItemWrapper CreateOfficeItem(object selectedItem)
        {
            if (selectedItem is Word.Document)
            {
                return new WordWrapper(selectedItem);
            }

            if (selectedItem is Excel.Workbook)
            {
                return new ExcelWrapper(selectedItem);
            }

            throw new NotImplementedException("Unknown item type '" + Information.TypeName(selectedItem) + "'");
        }

        /// <summary>
        /// Reads the last segment of the file's directory and returns it as a GUID if it parses as
        /// one; a file at ...\{guid}\Report.docx yields that guid, while C:\Docs\Report.docx yields
        /// null because "Docs" is not a GUID. Only a backslash is looked for as the separator.
        /// </summary>
        private static Guid? GetGuidFromPath(string fileName)
        {
            string guidStr = null;
            string dirName = Path.GetDirectoryName(fileName) ?? string.Empty;

            int lastIndexOfSlash = dirName.LastIndexOf(@"\");
            if (lastIndexOfSlash >= 0 && dirName.Length > lastIndexOfSlash)
            {
                guidStr = dirName.Substring(lastIndexOfSlash + 1);
            }

            return Utility.IsGuid(guidStr) ? new Guid(guidStr) : (Guid?)null;
        }

        /// <summary>
        /// Overwrites an existing document item with the current Office file. Nothing happens while
        /// an upload of that item's attachment is still running, and if the wrapper's save leaves
        /// no file on disk the item is left unchanged.
        /// </summary>
        private void ReplaceDocument(ItemWrapper itemWrapper, OutlookItem item)
        {
            if (AttachmentUtility.IsAttachmentUploading(item.ItemGuid))
            {
                MessageBoxHelper.Inform(
                    StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(DocumentStub)),
                                                                        "CantUploadFile"));
                return;
            }

            GUI.Common.Design.DisplayWaitCursor(
                delegate
                {
                    string tempFile = itemWrapper.SaveFile();
                    if (!File.Exists(tempFile))
                    {
                        return;
                    }

                    // The audit fields are set before FillDocumentInfo and SaveItem, so the single
                    // save persists both the new timestamps and the refreshed file info.
                    item["ItemChanged"] = DateTimeOffset.Now;
                    item["ModifiedByGUID"] = permissionsManager.UserGuid;
                    FileSystem.CopyToTemp(item.ItemGuid, tempFile);



                    FileSystem.FillDocumentInfo(tempFile, item);
                    itemStore.SaveItem(item);
                });
        }

        /// <summary>
        /// Creates a new document item from the Office file. The file name joins the document name
        /// and extension, so "Report" and "docx" give "Report.docx", while an empty extension
        /// leaves just "Report". Without a user-chosen name the wrapper's title is used. Creator,
        /// owner and last modifier are all set to the current user.
        /// </summary>
        private void SaveNewDocument(ItemWrapper itemWrapper, string userDefinedDocumentName = null, bool isGdprRelevant = false)
        {
            GUI.Common.Design.DisplayWaitCursor(
                delegate
                {
                    string extension = itemWrapper.GetExtension();
                    string documentName = userDefinedDocumentName ?? itemWrapper.GetDocumentTitle();
                    string fileName = documentName + (!string.IsNullOrEmpty(extension) ? "." + extension : string.Empty);

                    OutlookItem item = new OutlookItem("Documents");
                    item["FileAs"] = fileName;
                    item["DocName"] = documentName;
                    item["Extension"] = extension;
                    item["ItemCreated"] = DateTimeOffset.Now;
                    item["ItemChanged"] = DateTimeOffset.Now;
                    item["CreatedByGUID"] = permissionsManager.UserGuid;
                    item["OwnerGUID"] = permissionsManager.UserGuid;
                    item["ModifiedByGUID"] = permissionsManager.UserGuid;
                    item["GDPR"] = isGdprRelevant;
                    // The local path depends on the new item's GUID, so the item is created first.
                    // SaveFileAs returns the path actually written, and that path replaces the
                    // planned one for the later steps.
                    string downloadTempFile = AttachmentUtility.GetDocumentLocalPath(item.ItemGuid, fileName);
                    downloadTempFile = itemWrapper.SaveFileAs(downloadTempFile);


                    FileSystem.FillDocumentInfo(downloadTempFile, item);
                    FileSystem.CopyToTemp(item.ItemGuid, downloadTempFile);
                    // Once the item is saved it is marked offline, related to the current user and
                    // opened in its window, in that order.
                    itemStore.SaveItem(item);
                    AttachmentUtility.SetAttachmentOfflineState(itemStore, item.ItemGuid, item.FolderName, OfflineDocumentsStates.OFFLINE);
                    new RelationWithCurrentUserCreator(itemStore).Create(item);
                    WindowManager.OpenWindow(item.FolderName, item.ItemGuid);
                });
        }

        /// <summary>
        /// Entry point for storing an Office object. The finally block disposes the wrapper and
        /// releases the COM object through InteropUtils on every path, including the early returns.
        /// </summary>
        public void SaveDocument(object selectedItem)
        {
            ItemWrapper itemWrapper = null;
            try
            {
                // Stops with a message while the local database or agent is not available, before
                // any wrapper is created.
                if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
                {
                    MessageBoxHelper.Inform(ResourceManager.GetResourceString("UPLOADING_DOCUMENT_OFFLINE_DATABASE"));
                    return;
                }

                if (selectedItem == null)
                {
                    return;
                }

                itemWrapper = CreateOfficeItem(selectedItem);
                if (itemWrapper == null)
                {
                    return;
                }

                // A document counts as already stored only when the file has a path and its parent
                // folder name is a GUID found as an ItemID in the Documents folder; otherwise the
                // new-document dialog below is shown.
                Guid? docGuid = null;
                if (itemWrapper.GetPath() != null)
                {
                    docGuid = GetGuidFromPath(itemWrapper.GetFileName());
                }

                OutlookItem[] existingDocument = null;
                if (docGuid != null)
                {
                    var parameters = new DbQueryParameter("@ItemID", docGuid.Value).ConvertToArray();
                    existingDocument = itemStore.SearchItems("ItemID = @ItemID", "Documents", parameters);
                }

                if (existingDocument != null && existingDocument.Length > 0)
                {
                    // When editing is not allowed the user may still save a copy. "No" ends here,
                    // and any other answer falls through to the name dialog below and creates a
                    // new document.
                    if (!CanEditDocument(existingDocument[0]))
                    {
                        DialogResult result = MessageBoxHelper.Ask(
                            this.GetResourceString("ItemEditForbiddenCreateNewDocumentPrompt"),
                            MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                        if (result == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Cancel saves nothing. In both this branch and the one above, "No"
                        // creates a copy without asking for a name or the data-protection flag.
                        switch (MessageBoxHelper.AskYesNoCancel(ResourceManager.GetResourceString("SaveOrOverwrite")))
                        {
                            case DialogResult.Yes:
                                ReplaceDocument(itemWrapper, existingDocument[0]);
                                break;
                            case DialogResult.No:
                                if (!permissionsManager.CanCreateItemsInModule("Documents"))
                                {
                                    MessageBoxHelper.Warn(ResourceManager.GetResourceString("ITEM_CREATION_FORBIDDEN"));
                                    break;
                                }

                                SaveNewDocument(itemWrapper);
                                break;
                        }

                        return;
                    }
                }

                // Reached for files with no matching stored document, and when a non-editable
                // match was confirmed above. The dialog is prefilled with the wrapper's title, and
                // the create permission is checked only after the user confirms it.
                using (EDDocumentForm form = new EDDocumentForm(itemStore)
                {
                    DocumentName = itemWrapper.GetDocumentTitle()
                })
                {
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    string documentName = form.DocumentName;
                    bool isGdprRelevant = form.IsGdprRelevant;

                    if (!permissionsManager.CanCreateItemsInModule("Documents"))
                    {
                        MessageBoxHelper.Warn(ResourceManager.GetResourceString("ITEM_CREATION_FORBIDDEN"));
                        return;
                    }

                    SaveNewDocument(itemWrapper, documentName, isGdprRelevant);
                }
            }
            finally
            {
                itemWrapper?.Dispose();
                InteropUtils.ReleaseComObject(selectedItem);
            }
        }

        /// <summary>
        /// Editing needs the module edit permission for this item and no workflow lock on it; the
        /// lock lookup runs only when the permission is granted.
        /// </summary>
        private bool CanEditDocument(OutlookItem document)
        {
            if (!permissionsManager.RequestModulePermission(
                ModulePermission.mpEdit, document))
            {
                return false;
            }

            return !BasicWorkflowManager.IsItemLocked(itemStore, document.ItemGuid);
        }

        /// <summary>
        /// Disposes only the item store; the Office objects are released per call in SaveDocument.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (itemStore != null)
                {
                    itemStore.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
