/*
 * Builds Outlook mail items from CRM data: it sends stored documents as attachments, creates plain
 * or item-linked emails, and creates emails carrying given files. Sending documents runs
 * SendDocumentsByEmail, then GetAttachments, then GetDocumentsLocalPaths. If any local file is
 * missing, DownloadItemsFromServer runs first. When more than one document is sent and the user
 * confirms, ZipAttachments runs inside a progress dialog. Every mail is shown with Display inside
 * a using block, so the wrapper is disposed once it is shown. User-facing texts are resource
 * strings from this assembly.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Resources;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
    public static class OutlookItemHelper
    {
        /// <summary>
        /// Cached once so each resource lookup in GetResourceCaption reads strings from this
        /// assembly.
        /// </summary>
        private static readonly Assembly _currentAssembly = typeof(OutlookItemHelper).Assembly;

        /// <summary>
        /// The mail is linked to the related item with the GENERAL relation type. An empty
        /// identifier array returns before any mail is created.
        /// </summary>
        public static void SendDocumentsByEmail(IWin32Window parentDialog, ILocalItemStore itemStore, Guid[] itemIdentifiers, Guid relatedItemGuid, string relatedFolderName, string recipientEmail = null)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (itemIdentifiers.IsEmpty())
                return;

            using (IMailItem mail = (IMailItem)OutlookApplicationManager.Instance.CreateAndGetItemLinked(itemStore, OlItemType.olMailItem, relatedItemGuid, relatedFolderName, Common.KnownOutlookRelations.GENERAL, false, false))
            {
                mail.To = recipientEmail;

                // GetAttachments returns null when the documents could not be downloaded.
                string[] attachments = GetAttachments(parentDialog, itemStore, itemIdentifiers);

                if (!attachments.IsEmpty())
                {
                    foreach (string attachmentPath in attachments)
                    {
                        try
                        {
                            mail.AddAttachment(attachmentPath);
                        }
                        // If file size is too big then attachment adding will fail with COMException
                        // HRESULT 0x80004005 (-2147467259)
                        // So warn user about that and exit the method.
                        catch (COMException comEx)
                        {
                            // Only this HRESULT is treated as an oversized file. Any other COM
                            // error is rethrown by the bare throw, which keeps its original stack.
                            if (comEx.ErrorCode != unchecked((int)0x80004005))
                                throw;

                            Logger.LogWarning(
                                $"Unable to add attachment '{attachmentPath}'",
                                comEx);

                            MessageBoxHelper.Warn(string.Format(GetResourceCaption("UnableToSendDocumentByEmailAttachmentSizeTooBig"), Path.GetFileName(attachmentPath)));

                            // Returning here skips Display, so the mail is never shown to the
                            // user; the using block still disposes the wrapper.
                            return;
                        }
                    }
                }

                mail.Display();
            }
        }

        /// <summary>
        /// Resolves the files to attach: either the documents' own local paths or a single zip
        /// archive of them.
        /// </summary>
        private static string[] GetAttachments(IWin32Window parentDialog, ILocalItemStore itemStore, Guid[] itemIdentifiers)
        {
            string[] documentsPaths = GetDocumentsLocalPaths(itemStore, itemIdentifiers);

            // If even one file is missing, every identifier is passed for download, not only the
            // missing ones.
            if (documentsPaths.Any(x => !System.IO.File.Exists(x)))
            {
                bool itemsDownloaded = DownloadItemsFromServer(itemStore, itemIdentifiers);

                if (!itemsDownloaded)
                    return null;
            }

            // Captured by the lambda below; it stays null unless the zip work actually runs.
            string zippedAttachmentPath = null;
            BackgroundWorkerProgressDialog.ProgressDoWorkAction doWorkAction = (reporter) =>
            {
                zippedAttachmentPath = ZipAttachments(documentsPaths);
            };

            // Single attachments will not be zipped for user comfort.
            if (itemIdentifiers.Length > 1 && DoesUserConfirmOperation(parentDialog, Common.KnownConfirmDialogNames.CONFIRM_SENDBYMAIL))
            {
                using (var progressDialog = new BackgroundWorkerProgressDialog(parentDialog, doWorkAction))
                {
                    // Cancellation is allowed but progress is not reported, since the zip call
                    // gives no intermediate progress.
                    progressDialog.SupportsCancellation = true;
                    progressDialog.ReportsProgress = false;
                    progressDialog.Run();
                }
            }

            // Example: three documents with the user answering Yes give one archive path;
            // answering No gives the three original paths.
            if (zippedAttachmentPath != null)
                return new string[] { zippedAttachmentPath };

            // These paths were computed before any download and are the same paths the download is
            // expected to fill.
            return documentsPaths;
        }

        /// <summary>
        /// Delegates to the Documents module's ToggleItemsOfflineState functionality with
        /// DeleteLocalItems set to false, and returns its success flag.
        /// </summary>
        private static bool DownloadItemsFromServer(ILocalItemStore itemStore, Guid[] itemIdentifiers)
        {
            Hashtable args = new Hashtable() {
                { "ItemStore", itemStore },
                { "ItemGuids", itemIdentifiers },
                { "DeleteLocalItems", false} };

            bool result = ModuleManager.ExecuteFunctionality(Tables.Documents, "ToggleItemsOfflineState", args);

            return result;
        }

        private static string ZipAttachments(string[] documentsPaths)
        {
            // A new GUID folder per call keeps archives apart, because every archive gets the same
            // resource-based file name.
            string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            if (!Directory.Exists(tempPath))
                Directory.CreateDirectory(tempPath);

            // The archive file name is the localized DOCUMENTS_ZIP resource string.
            string outputArchivePath = Path.Combine(tempPath, GetResourceCaption("DOCUMENTS_ZIP"));

            ZipFileManager.CompressFiles(documentsPaths, outputArchivePath);

            return outputArchivePath;
        }

        /// <summary>
        /// Unlike SendDocumentsByEmail, the relation type comes from the caller, and no attachments
        /// are added.
        /// </summary>
        public static void CreateOutlookEmail(ILocalItemStore itemStore, string recipientEmail, Guid relatedItemGuid, string relatedFolderName, string relationType)
        {
            using (IMailItem mail = (IMailItem)OutlookApplicationManager.Instance.CreateAndGetItemLinked(itemStore, OlItemType.olMailItem, relatedItemGuid, relatedFolderName, relationType, false, false))
            {
                mail.To = recipientEmail;
                mail.Display();
            }
        }

        /// <summary>
        /// Creates an email based on provided parameters.
        /// </summary>
        /// <param name="addresses">The to recipient email address.</param>
        /// <param name="subject">The subject text.</param>
        /// <param name="saveToCrm">If set to true, then the email will be linked with the related CRM item, when the save shortcut will be invoked.
        /// Otherwise, the save shortcut will allow to save the old way (save to local Outlook folder).</param>
        public static void CreateOutlookEmail(string addresses, string subject = null, bool saveToCrm = true)
        {
            if (string.IsNullOrEmpty(addresses))
            {
                throw new ArgumentNullException("addresses");
            }

            // This mail is not linked to any CRM item.
            using (jalsaRen.Core.OutlookAccess.MailItem mail = OutlookApplicationManager.Instance.CreateEmail())
            {
                mail.To = addresses;

                if (!string.IsNullOrEmpty(subject))
                {
                    mail.Subject = subject;
                }

                if (saveToCrm)
                {
                    // Marks the mail so that the save shortcut stores it to CRM, as the summary
                    // above describes.
                    mail.SetBooleanUserProperty(Core.OutlookAccess.KnownUserPropertyNames.SaveItem, true, false);
                }
                
                mail.Display();
            }
        }

        /// <summary>
        /// Single-file convenience overload: checks the path is non-empty, then wraps it in an
        /// array for the collection overload.
        /// </summary>
        public static void CreateOutlookEmailWithAttachment(ILocalItemStore itemStore, string attachmentPath, string recipientEmailAddress = null, Guid? relatedItemGuid = null, string relatedFolderName = null, string relationType = Common.KnownOutlookRelations.GENERAL)
        {
            if (string.IsNullOrEmpty(attachmentPath))
                throw new ArgumentException("Attachment path has to be provided", "attachmentPath");

            CreateOutlookEmailWithAttachment(itemStore, new string[] { attachmentPath }, recipientEmailAddress, relatedItemGuid, relatedFolderName, relationType);
        }

        public static void CreateOutlookEmailWithAttachment(ILocalItemStore itemStore, IEnumerable<string> attachmentsPaths, string recipientEmailAddress = null, Guid? relatedItemGuid = null, string relatedFolderName = null, string relationType = Common.KnownOutlookRelations.GENERAL)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (attachmentsPaths == null)
                throw new ArgumentNullException("attachmentsPaths");

            // A related identifier without its folder name cannot be linked, so the pair must be
            // supplied together.
            if (relatedItemGuid != null && string.IsNullOrEmpty(relatedFolderName))
                throw new ArgumentException("Folder name of related item has to be specified along with related item identificator.", "relatedFolderName");


            IItemBase itemBase;
            // No related identifier gives an unlinked email; otherwise the email is linked with
            // the given relation type.
            if (relatedItemGuid == null)
                itemBase = OutlookApplicationManager.Instance.CreateEmail();
            else
                itemBase = OutlookApplicationManager.Instance.CreateAndGetItemLinked(itemStore, OlItemType.olMailItem, relatedItemGuid.Value, relatedFolderName, relationType, false, false);

            // Both branches produce an item that is cast to IMailItem here and disposed at the end
            // of the block.
            using (var mail = (IMailItem)itemBase)
            {
                // Attachments are added in enumeration order. Unlike SendDocumentsByEmail, no
                // COMException is caught, so a failing file propagates to the caller.
                attachmentsPaths.ForEach((attachmentPath) => mail.AddAttachment(attachmentPath));

                // The recipient is set only when one is given, leaving To untouched otherwise.
                if (!string.IsNullOrEmpty(recipientEmailAddress))
                    mail.To = recipientEmailAddress;

                mail.Display();
            }
        }

        /// <summary>
        /// Null entries returned by LoadItems are skipped, so the result can hold fewer paths than
        /// there are identifiers.
        /// </summary>
        private static string[] GetDocumentsLocalPaths(ILocalItemStore itemStore, Guid[] itemIdentifiers)
        {
            List<string> documentsPaths = new List<string>(itemIdentifiers.Length);
            foreach (OutlookItem item in itemStore.LoadItems(itemIdentifiers, Tables.Documents))
            {
                if (item != null)
                {
                    string pathToDocument = AttachmentUtility.GetDocumentLocalPath(item);
                    documentsPaths.Add(pathToDocument);
                }
            }

            return documentsPaths.ToArray();
        }

        private static bool DoesUserConfirmOperation(IWin32Window parentDialog, string messageKey)
        {
            string messageText = GetResourceCaption(messageKey);
            // Only an explicit Yes counts as confirmation; any other answer means the files are
            // not zipped.
            return (MessageBoxHelper.Ask(parentDialog, messageText, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes);
        }

        private static string GetResourceCaption(string key)
        {
            // Resources are looked up by key in this assembly, using the cached assembly
            // reference.
            return StaticCachedResourceStringManager.GetResourceString(_currentAssembly, key);
        }
    }
}
