/*
 * Registers the email module with the host and carries out its email actions. These are form
 * creation, answers to feature queries, and functions dispatched by string name with Hashtable
 * parameters. Every file-based action goes through LoadMail. LoadMail returns the local path of
 * the stored email and downloads the most recent attachment from the server when CheckLocalEmail
 * finds no non-empty local copy. Reply, reply-all and forward load that file into a mail item and
 * display the response window, while opening hands a temp copy to Outlook. ToggleItemsOfflineState
 * either deletes local copies or downloads the missing ones, then notifies DataStorage.
 */
namespace EFEmail
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows.Forms;
    using jalsaRen.Core;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Expressions;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Enums;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.Modules;
    using jalsaRen.Core.Modules;
    using jalsaRen.Core.Modules.Interfaces;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using jalsaRen.Core.Resources;
    using jalsaRen.Core.Xml.TableDefinition;
    using jalsaRen.Core.Extensions;
    using Layout;
    using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;
    using jalsaRen.Core.Interfaces;
    using ProgressBar = jalsaRen.Core.GUI.Dialogs.ProgressBar;
    using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;

    /// <summary>
    /// Provides a module for emails.
    /// </summary>
    public partial class EFEmailModule : FormModuleBase, IFormModule, IModule
    {
        #region public override

        /// <summary>
        /// Gets the Classic item detail layer instance.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => new ClassicItemDetailContainer();

        /// <summary>
        /// Gets the Modern item detail layer instance.
        /// </summary>
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => new ModernItemDetailContainer();

        /// <summary>
        /// Initializes module information
        /// </summary>
        /// <returns></returns>
        protected override ModuleInformation CreateModuleInformation()
        {
            // The folder name "Emails" is the same one GetMailItem requires and the one passed to
            // LoadItem and LoadItems in this class.
            return new ModuleInformation
            {
                Folder = "Emails",
                Name = "EFEmail",
                TableDefinitionFileName = "Emails.xml",
                HelpUrlShortCode = "3dcaG"
            };
        }

        /// <summary>
        /// Creates new EFEmail form instanse.
        /// </summary>
        /// <param name="itemStore"></param>
        /// <param name="formManager"></param>
        /// <param name="parameters">Form parameters.</param>
        /// <param name="itemGuid">GUID of item. Set null for creating new item.</param>
        /// <param name="isPrintOnly"></param>
        /// <returns></returns>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
		{
			// A new form is created on each call; a null itemGuid means a new item.
			return new EFEmailForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
		}

		/// <summary>
		/// Returns support for the given functionality.
		/// </summary>
		/// <param name="name">the feature for which support tis asked</param>
		/// <param name="parameters">Optional parameters for support. Depends on functionality.</param>
		/// <returns>Support result. Depends on functionality.</returns>
		public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Names not listed here return null.
            switch (name)
			{
                case "DisplayWindowInOutlook":
                    // A display question is answered with the caller's IsNew flag. A null table or
                    // a missing key makes the unboxing cast throw.
                    var isNew = (bool)parameters["IsNew"];
                    return isNew;
                case "GetEmailSuperiorItemDefinition":
                    // The superior-item table definition is loaded from this assembly under
                    // "EmailSuperiorItem.xml". Its expression formatter is built for the item
                    // store in the parameters, which is null if that entry is not an IItemStore.
                    var currentAssembly = typeof(EFEmailModule).Assembly;
                    var itemStore = parameters["ItemStore"] as IItemStore;
                    var expressionValuesFormatter = new ExpressionValuesFormatterExtended(itemStore, currentAssembly);
                    return TableDefinition.LoadTableDefinitionFromAssembly("EmailSuperiorItem.xml", currentAssembly, expressionValuesFormatter);
                case "CanCopyRecord":
                    // Not enabled during copy - it refers to uploaded email file, which would mean a general upload refactoring first
                    return false;
                default: 
					return null;
            }
        }

		/// <summary>
		/// Called when application wants to execute certain function from current module
		/// </summary>
		/// <param name="name">name of functionally, as set in XMLs. (E.g. 'Close')</param>
		/// <param name="parameters">Optional parameters for support. Depends on functionality.</param>
		/// <returns>Whether the functionality was executed</returns>
		public bool ExecuteFunctionality(string name, Hashtable parameters)
		{
			// Unknown names return false, as do most handlers when parameters is null.
			switch (name)
			{
				case "ShowEmailReply":
					return ShowEmailReply(parameters);
				case "ShowEmailReplyToAll":
					return ShowEmailReplyToAll(parameters);
				case "ShowEmailForward":
					return ShowEmailForward(parameters);
                case "OpenAttachment":
                    return OpenAttachment(parameters);
                case "CheckLocalItem":
                    // Reports whether a non-empty local email file exists. An empty unlocked file
                    // is deleted on the way.
                    return parameters != null && CheckLocalEmail((OutlookItem)parameters["OutlookItem"]);
                case "ToggleItemsOfflineState":
                    return ToggleItemsOfflineState(parameters);
            }

            return false;
        }
        #endregion public override
        #region public static
        /// <summary>
        /// Shows email reply form.
        /// </summary>
        /// <param name="itemStore"></param>
        /// <param name="outlookApplication"></param>
        /// <param name="emailItem">Item with email.</param>
        public static bool ShowEmailReply(ILocalItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem emailItem)
        {
            // GetMailItem throws ArgumentException for an item from another folder, and it returns
            // null when the file cannot be got locally or from the server. A null result is
            // reported as false.
            using (var reply = GetMailItem(itemStore, outlookApplication, emailItem))
            {
                if (reply == null)
                {
                    return false;
                }

                // The response window is displayed before both the reply item and the source mail
                // item are disposed by the using blocks.
                using (var replyReply = reply.Reply())
                {
                    replyReply.Display();
                }

                return true;
            }
        }

		/// <summary>
		/// Shows email reply to all form.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="outlookApplication"></param>
		/// <param name="emailItem">Item with email.</param>
		public static bool ShowEmailReplyToAll(ILocalItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem emailItem)
        {
            using (var reply = GetMailItem(itemStore, outlookApplication, emailItem))
            {
                if (reply == null)
                {
                    return false;
                }

                using (var forwardReply = reply.ReplyAll())
                {
                    forwardReply.Display();
                }

                return true;
            }
        }

		/// <summary>
		/// Shows email forward form.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="outlookApplication"></param>
		/// <param name="emailItem">Item with email.</param>
		public static bool ShowEmailForward(ILocalItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem emailItem)
        {
            using (var reply = GetMailItem(itemStore, outlookApplication, emailItem))
            {
                if (reply == null)
                {
                    return false;
                }

                using (var forwardReply = reply.Forward())
                {
                    forwardReply.Display();
                }

                return true;
            }
        }

		/// <summary>
		/// Shows email forward form.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="outlookApplication"></param>
		/// <param name="emailItems">Items with emails.</param>
		public static bool ShowEmailForward(ILocalItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem[] emailItems)
        {
            // All selected emails are attached to one new message. Each file is loaded with
            // forNewMessage set, so no email's offline state changes. If any file cannot be
            // loaded, false is returned before Display and the new email is disposed without being
            // shown. An empty array shows a new email with no attachments.
            using (var newEmail = OutlookApplicationManager.Instance.CreateEmail())
            {
                foreach (var emailOutlookItem in emailItems)
                {
                    var path = LoadMail(itemStore, emailOutlookItem, null, true);
                    if (string.IsNullOrEmpty(path))
                    {
                        return false;
                    }

                    newEmail.AddAttachment(path);
                }

                newEmail.Display();
            }

            return true;
        }

        /// <summary>
        /// Loads email file, if attachment does not exist locally, and opens it.
        /// </summary>
        /// <param name="itemStore"></param>
        /// <param name="emailItem">Item with email.</param>
        /// <param name="progress">Progress bar.</param>
        public static bool OpenMail(ILocalItemStore itemStore, OutlookItem emailItem, IProgressBarInterface progress = null)
        {
            // With forNewMessage false, a download made here marks the email offline.
            var path = LoadMail(itemStore, emailItem, progress, false);
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            try
            {
                // The item's "Hash" value is passed with the path so the Outlook side can identify
                // the opened mail.
                OpenMail(emailItem.GetString("Hash"), path);
            }
            catch (Exception ex)
            {
                // Any failure, including a failure in the fallback open of the stored file, is
                // logged and reported to the user with the localized OPENING_ITEM_FAILED text.
                Logger.LogError("Unable to open e-mail", ex);
                MessageBoxHelper.Inform(GetResourceString("OPENING_ITEM_FAILED"), MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>Checks if local email file still exists locally. But not empty.</summary>
        /// <param name="emailOutlookItem">Optional item with email.</param>
        /// <returns>False if files does not exist.</returns>
        public static bool CheckLocalEmail(OutlookItem emailOutlookItem)
        {
            // The local path is derived from the item by AttachmentUtility, so the same item
            // always maps to the same file.
            var path = AttachmentUtility.GetEmailLocalPath(emailOutlookItem);
            if (File.Exists(path))
            {
                var fileInfo = new FileInfo(path);
                // A zero-length file that no other process holds is treated as a broken download
                // and deleted, so the final check returns false. A zero-length file still in use
                // is kept and counts as present.
                if (fileInfo.Length == 0 && !FileSystem.IsFileUsedByAnotherProcess(path))
                {
                    File.Delete(path);
                }
            }

            return File.Exists(path);
        }

        /// <summary>
        /// Loads email file representation using Outlook Application for new email formation.
        /// </summary>
        /// <param name="itemStore"></param>
        /// <param name="outlookApplication"></param>
        /// <param name="emailItem"></param>
        private static MailItem GetMailItem(ILocalItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem emailItem)
        {
            // Only items from the Emails folder can be turned into mail items.
            if (emailItem.FolderName != "Emails")
            {
                throw new ArgumentException(@"Input parameter has to be of Emails FolderName", nameof(emailItem));
            }

            var path = LoadMail(itemStore, emailItem, null, true);
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            // A file that Outlook cannot load as a mail item gives null, the same as a missing
            // file.
            var mailItem = outlookApplication.LoadMailItemFromFile(path);
            if (mailItem == null)
            {
                return null;
            }

            return mailItem;
        }

        private static void OpenMail(string mailHash, string path)
        {
            try
            {
                // Outlook is given a temp copy rather than the stored file.
                var tempFile = FileSystem.CopyFileToTemp(path);
                OutlookApplicationManager.Instance.OpenEmailFromFile(mailHash, tempFile);
            }
            catch (IOException ex)
            {
                // Only IOException takes this fallback; other exceptions go up to the public
                // OpenMail, which logs them.
                Logger.LogError("Unable to copy email '" + path + "' to temp", ex);

                // If file copy operation fails, an original one will be used
                OutlookApplicationManager.Instance.OpenEmailFromFile(mailHash, path);
            }
        }

        /// <summary>
        /// Path of the email file, downloaded from the server first when it is not stored locally.
        /// A file loaded only to be attached to a new message leaves the email's offline state as
        /// it is; one loaded to be opened or kept offline marks the email offline.
        /// </summary>
        private static string LoadMail(ILocalItemStore itemStore, OutlookItem emailItem, IProgressBarInterface progress, bool forNewMessage)
        {
            // The path is computed first because it is both the early result and the download
            // target.
            var path = AttachmentUtility.GetEmailLocalPath(emailItem);
            if (CheckLocalEmail(emailItem))
            {
                return path;
            }

            // In offline mode no download is tried, so an email without a local copy gives null.
            if (ApplicationSettings.WorkOffline)
            {
                return null;
            }

            try
            {
                // The target folder may not exist yet for an email that has never been downloaded.
                FileSystem.CreateDirectoryForFile(path);
                using (var fileStore = new jalsaRen.Core.Synchronization.FileStore(itemStore))
                {
                    if (progress != null)
                    {
                        // Download progress is forwarded to the caller's dialog, which is
                        // initialized and shown before the transfer starts; the finally block
                        // destroys it on success, failure and exception alike.
                        fileStore.OnDownloadProgress += (currentProgress, totalFileSize, fileName) => progress.UpdateProgress(currentProgress, totalFileSize, fileName);
                        progress.ProgressDialogInit();
                        progress.ProgressDialogShow();
                    }

                    // The server's most recent attachment for the item is written to path, and a
                    // false result gives null.
                    if (!fileStore.LoadMostRecentAttachment(emailItem.ItemGuid, path))
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during directory creation or download is logged with the target
                // path and turned into a null result.
                Logger.LogError("Unable to download e-mail to '" + path + "'", ex);
                return null;
            }
            finally
            {
                progress?.ProgressDialogDestroy();
            }

            // The offline state is set only after a real download and only when the file is meant
            // to be opened or kept. A file that was already local returned earlier and leaves the
            // state unchanged.
            if (!forNewMessage)
            {
                AttachmentUtility.UpdateEmailOfflineState(itemStore, emailItem.ItemGuid, jalsaRen.Core.Enums.OfflineDocumentsStates.OFFLINE);
            }

            return path;
        }

        private static string GetResourceString(string key)
        {
            // Strings come from this module's assembly, found through the EFEmailForm type it
            // contains.
            return StaticCachedResourceStringManager.GetResourceString(typeof(EFEmailForm).Assembly, key);
        }
        #endregion public static

        #region private

        /// <summary>
        /// Requires an ItemStore and SelectedItemsIdentifiers entry. It returns false when either
        /// the parameters or the identifiers are null, or when the item does not load. More than
        /// one selected item throws NotImplementedException, and an empty array makes First() throw
        /// InvalidOperationException. True is returned once the static reply helper has been
        /// called, whatever that helper returned.
        /// </summary>
        private bool ShowEmailReply(Hashtable parameters)
        {
            if (parameters == null)
            {
                return false;
            }

            var selectedItemsIdentifiers = (ItemIdentificator[])parameters["SelectedItemsIdentifiers"];
            var itemStore = (ILocalItemStore)parameters["ItemStore"];
            if (selectedItemsIdentifiers == null)
            {
                return false;
            }

            if (selectedItemsIdentifiers.Length > 1)
            {
                throw new NotImplementedException("Email reply could be called only for one item at a time");
            }

            // The single identifier is resolved through the item store; null means the item no
            // longer exists locally.
            var selectedItem = itemStore.LoadItem(selectedItemsIdentifiers.First());
            if (selectedItem == null)
            {
                return false;
            }

            ShowEmailReply(itemStore, OutlookApplicationManager.Instance, selectedItem);
            return true;
        }

        /// <summary>
        /// Same parameter rules as the single reply: one selected item only, and more than one
        /// throws. The displayed window is a reply to all.
        /// </summary>
        private bool ShowEmailReplyToAll(Hashtable parameters)
        {
            if (parameters == null)
            {
                return false;
            }

            var selectedItemsIdentifiers = (ItemIdentificator[])parameters["SelectedItemsIdentifiers"];
            var itemStore = (ILocalItemStore)parameters["ItemStore"];
            if (selectedItemsIdentifiers == null)
            {
                return false;
            }

            if (selectedItemsIdentifiers.Length > 1)
            {
                throw new NotImplementedException("Email reply could be called only for one item at a time");
            }

            var selectedItem = itemStore.LoadItem(selectedItemsIdentifiers.First());
            if (selectedItem == null)
            {
                return false;
            }

            ShowEmailReplyToAll(itemStore, OutlookApplicationManager.Instance, selectedItem);
            return true;
        }

        /// <summary>
        /// One selected item is forwarded on its own. Any other count loads all items and attaches
        /// their files to one new message. An empty array takes the multi-item branch, where
        /// First() throws InvalidOperationException.
        /// </summary>
        private bool ShowEmailForward(Hashtable parameters)
        {
            if (parameters == null)
            {
                return false;
            }

            var itemStore = (ILocalItemStore)parameters["ItemStore"];

            var selectedItemsIdentifiers = (ItemIdentificator[])parameters["SelectedItemsIdentifiers"];
            if (selectedItemsIdentifiers == null)
            {
                return false;
            }

            if (selectedItemsIdentifiers.Length == 1)
            {
                var selectedItem = itemStore.LoadItem(selectedItemsIdentifiers.First());
                if (selectedItem == null)
                {
                    return false;
                }

                ShowEmailForward(itemStore, OutlookApplicationManager.Instance, selectedItem);
            }
            else
            {
                // Every GUID is loaded from the folder of the first identifier, so all selected
                // items are expected to share that folder.
                var selectedItems = itemStore.LoadItems(selectedItemsIdentifiers.Select(x => x.ItemGuid).ToArray(), selectedItemsIdentifiers.First().FolderName);
                ShowEmailForward(itemStore, OutlookApplicationManager.Instance, selectedItems);
            }

            return true;
        }

        private bool OpenAttachment(Hashtable parameters)
        {
            if (parameters == null)
            {
                return true;
            }

            // A standalone progress dialog is used here because no form is supplied.
            var progress = new ProgressBar();
            var itemId = (Guid)parameters["ItemId"];
            var itemStore = (ILocalItemStore)parameters["ItemStore"];
            // The item is loaded by its ItemId from the Emails folder.
            var emailItem = itemStore.LoadItem(itemId, "Emails");
            // The check runs before opening, because OpenMail may create the file. If no valid
            // local copy exists, a successful open means a download took place. Example: no file
            // beforehand, then the open succeeds, so DataStorage is notified.
            var hasDownloaded = !CheckLocalEmail(emailItem);
            var result = OpenMail(itemStore, emailItem, progress);
            if (result && hasDownloaded)
            {
                // Opening has led to email download
                DataStorage.NotifyAboutDataUpdate();
            }

            return result;
        }

        /// <summary>
        /// Requires ItemGuids, DeleteLocalItems and ItemStore in the parameters. Missing entries
        /// make the casts throw.
        /// </summary>
        private bool ToggleItemsOfflineState(Hashtable parameters)
        {
            if (parameters == null)
            {
                return false;
            }

            var itemGuids = (Guid[])parameters["ItemGuids"];
            var deleteLocalItems = (bool)parameters["DeleteLocalItems"];
            var itemStore = (ILocalItemStore)parameters["ItemStore"];

            var itemsToToggle = itemStore.LoadItems(itemGuids, "Emails");
            // In delete mode, emails whose attachment is still uploading are skipped with a
            // warning so their only copy is kept. The others are removed with
            // SecureDeleteLocalEmail.
            if (deleteLocalItems)
            {
                foreach (var outlookItem in itemsToToggle)
                {
                    if (AttachmentUtility.IsAttachmentUploading(outlookItem.ItemGuid))
                    {
                        Logger.LogWarning($"Attachment with guid '{outlookItem.ItemGuid}' has not yet been uploaded");
                        continue;
                    }

                    AttachmentUtility.SecureDeleteLocalEmail(itemStore, outlookItem);
                }

                DataStorage.NotifyAboutDataUpdate();
                return true;
            }

            // In download mode, only emails without a valid local copy are fetched. Each one gets
            // its own centered progress dialog and is marked offline on success. The first failed
            // download stops the loop, yet DataStorage is still notified and true is returned.
            var itemsToDownload = FindEmailsInOnlineMode(itemsToToggle);
            foreach (var emailOutlookItem in itemsToDownload)
            {
                using (var progress = new ProgressBar
                {
                    StartPosition = FormStartPosition.CenterScreen
                })
                {
                    var path = LoadMail(itemStore, emailOutlookItem, progress, false);
                    if (string.IsNullOrEmpty(path))
                    {
                        break;
                    }
                }

                // Pending window messages are processed between downloads so the UI stays
                // responsive during a long batch.
                System.Windows.Forms.Application.DoEvents();
            }

            DataStorage.NotifyAboutDataUpdate();
            return true;
        }

        /// <summary>
        /// Returns the emails lacking a valid local copy, in input order. Empty local files are
        /// deleted as a side effect of the check.
        /// </summary>
        private static OutlookItem[] FindEmailsInOnlineMode(OutlookItem[] emailOutlookItems)
        {
            var items = new List<OutlookItem>();
            foreach (var emailOutlookItem in emailOutlookItems)
            {
                if (!CheckLocalEmail(emailOutlookItem))
                {
                    items.Add(emailOutlookItem);
                }
            }

            return items.ToArray();
        }
        #endregion private

        /// <summary>
        /// Gets editor form instance supporting input layout type.
        /// </summary>
        /// <param name="layoutType"></param>
        /// <returns>Item detail container.</returns>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            // Explicit interface members forward to the base class implementations.
            return GetItemDetailContainer(layoutType);
        }

        /// <summary>
        /// Gets information about module.
        /// </summary>
        ModuleInformation IModule.ModuleInformation => ModuleInformation;
    }
}
