/*
 * Imports Outlook mail and contact items into a local item store, links imported emails to
 * companies, contacts and users that share an address, and removes contacts on request. Each
 * public entry point checks its input and permissions and wraps the raw COM object through
 * OutlookAccess.Application. It then creates the store record through Utility and, in a finally
 * block, calls Marshal.ReleaseComObject until the object's count reaches zero. The _itemStore
 * field carries every import, search and delete, and is disposed with the instance. The
 * progressDialog field is created and closed around each online upload, and the progress callback
 * reads it to report a percentage and an abort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.CachedDataInterface.FileConflicts;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Forms;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Outlook;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.OutlookSynchronization;

namespace jalsaRen.Core.OutlookStub
{
    /// <summary>
    /// Methods for working with local data.
    /// </summary>
    public class ActionsThread : IDisposable
    {
        /// <summary>
        /// Created only in online mode and set back to null in the same finally block that closes
        /// it, in both AddEmails and AddSingleEmail.
        /// </summary>
        ProgressDialog progressDialog;

        /// <summary>
        /// LoadSettingFromRegistry reads every automatic-saving option from this key. It is a
        /// public, writable field, so changing it redirects later reads by this instance.
        /// RemoveContact passes the same path as a literal and is not affected.
        /// </summary>
        public string REGISTRY_PATH_USER_JALSAREN_SETTINGS = @"Software\Memos\jalsaRen Outlook Client\jalsaRenSettings";

        /// <summary>
        /// A CachedItemStore over the local store, built with a null remote store. It is shared by
        /// all methods here and released in Dispose.
        /// </summary>
        private readonly ILocalItemStore _itemStore = new CachedItemStore(DataStorage.GetLocalItemStore(), (IRemoteItemStore)null);

        /// <summary>
        /// Initialises class ActionsThread.
        /// </summary>
        public ActionsThread()
        {
            // Style and culture are applied before any dialog or resource string is created by
            // this instance.
            Design.SetCurrentStyle();
            ApplicationSettings.SetCurrentCulture();
        }

        /// <summary> 
        /// Add selected emails to current store.
        /// </summary>
        /// <param name="selectedItems">Selection containing emails to be added.</param>
        public void AddEmails(object selectedItems)
        {
            // Both checks run before the try block, so returning here skips the release of
            // selectedItems done in finally.
            if (!Utility.CheckItem(selectedItems))
            {
                return;
            }
            if (!Utility.CheckPermissions(ItemStoreTables.Emails, null))
            {
                return;
            }
            // Read once for the whole batch. When offline mode is on, no progress dialog is shown
            // for any email.
            bool isOfflineMode = ApplicationSettings.EnableOfflineWorkWithEmails();
            try
            {
                // The as-cast gives null for any other object type and the method returns, though
                // the finally block still releases selectedItems.
                Microsoft.Office.Interop.Outlook.Selection selection = selectedItems as Microsoft.Office.Interop.Outlook.Selection;
                if (selection == null)
                {
                    return;
                }

                // The two counters feed the import report. createdEmails keeps the store records
                // so they can be opened afterwards.
                int itemsCreated = 0;
                int itemsCreationFailed = 0;
                List<OutlookItem> createdEmails = new List<OutlookItem>();
                // Outlook collections are 1-based, so for a selection of three items i takes the
                // values 1, 2 and 3.
                for (int i = 1; i <= selection.Count; i++)
                {
                    // A null result is treated as a non-email entry in the selection.
                    MailItem item = OutlookAccess.Application.GetMailItem(selection[i]);
                    if (item != null)
                    {
                        try
                        {
                            if (!isOfflineMode)
                            {
                                // A fresh dialog is made for each email and closed in the finally
                                // below, so at most one is open at a time. DoEvents lets the form
                                // paint before the save work starts.
                                progressDialog = new ProgressDialog();
                                progressDialog.Text = ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "UPLOADING_EMAIL_TITLE");
                                progressDialog.ProgressText = ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "UPLOADING_EMAIL_TEXT");
                                progressDialog.Show();
                                System.Windows.Forms.Application.DoEvents();
                            }
                            // Creates the store record first, because its ItemID determines the
                            // file paths the email is saved to.
                            OutlookItem emailItem = CreateMailItem(item);

                            string localFilePath = null;

                            localFilePath = ApplicationSettings.GetEmailLocalPath(emailItem.ItemID);
                            item.SaveAs(localFilePath);                                

                            // A second copy goes to the temporary local store path only when the
                            // application is not the single version. Both paths are keyed by the
                            // same ItemID.
                            if (!ApplicationSettings.IsSingleVersion())
                            {

                                localFilePath = ApplicationSettings.GetTmpLocalStorePath(emailItem.ItemID);
                                item.SaveAs(localFilePath);
                            }
                            // Reached only when record creation and every SaveAs succeed. Any
                            // exception skips this and counts a failure instead.
                            createdEmails.Add(emailItem);
                            itemsCreated++;

                        }
                        catch (Exception)
                        {
                            // The exception is swallowed so one bad email does not stop the rest
                            // of the selection.
                            itemsCreationFailed++;
                        }
                        finally
                        {
                            // Runs whether the item succeeded or failed, so each dialog is closed
                            // before the next item starts.
                            if (!isOfflineMode)
                            {
                                if (progressDialog != null)
                                {
                                    progressDialog.Close();
                                }
                                progressDialog = null;
                            }
                        }
                    }
                    else
                    {
                        // A non-email in first position shows a message and the loop goes on.
                        // Non-emails at later positions count as failures. For a selection of
                        // note, mail, note, the message is shown once, with 1 created and 1
                        // failed.
                        if (i == 1)
                        {
                            GUI.MessageBox.ShowText(null, string.Format(ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "SelectedItemIsNot"), ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "EmailItem")), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            itemsCreationFailed++;
                        }
                    }
                    if (item != null)
                    {
                        // Runs on success and failure alike, since per-item exceptions are caught
                        // above.
                        item.Dispose();
                    }
                }

                // When the report returns true, each email in createdEmails is opened through
                // OpenItem. With nothing created, the list is empty and nothing opens.
                if (Utility.ShowImportReportMessage(ItemStoreTables.Emails, itemsCreationFailed, itemsCreated) == true)
                {
                    foreach (OutlookItem item in createdEmails)
                    {
                        OpenItem(item);
                    }
                }
            }
            catch (Exception e)
            {
                // Catches exceptions outside the per-item handling, such as from reading the
                // selection. These end the whole import.
                ErrorForm.DumpException(null, "Import of emails failed.", e);
            }
            finally
            {
                while (Marshal.ReleaseComObject(selectedItems) > 0) ;
                // ReleaseComObject returns the remaining reference count, so the loop above
                // repeats until none remain. The parameter is then cleared.
                selectedItems = null;
            }
        }


        /// <summary> 
        /// Add single item to local database.
        /// </summary>
        /// <param name="mail">The COM object to be added.</param>
        /// <param name="mailDirection">The direction of the mail.</param>
        public bool AddSingleEmail(object mail, MailDirection mailDirection)
        {
            // Each option is an integer and counts as enabled only when it equals 1; the default
            // passed for a missing value is 0. The Add flags govern sent mail and the Receive
            // flags govern received mail, each for companies, contacts and users.
            bool AddToCompanies = Convert.ToInt32(LoadSettingFromRegistry("SavingOutgoingMailsEnableToCompanies", 0)) == 1 ? true : false;
            bool AddToContacts = Convert.ToInt32(LoadSettingFromRegistry("SavingOutgoingMailsEnableToContacts", 0)) == 1 ? true : false;
            bool AddToUsers = Convert.ToInt32(LoadSettingFromRegistry("SavingOutgoingMailsEnableToUsers", 0)) == 1 ? true : false;

            bool ReceiveToCompanies = Convert.ToInt32(LoadSettingFromRegistry("SavingIncomingMailsEnableAutoFromCompanies", 0)) == 1 ? true : false;
            bool ReceiveToContacts = Convert.ToInt32(LoadSettingFromRegistry("SavingIncomingMailsEnableAutoFromContacts", 0)) == 1 ? true : false;
            bool ReceiveToUsers = Convert.ToInt32(LoadSettingFromRegistry("SavingIncomingMailsEnableAutoFromUsers", 0)) == 1 ? true : false;

            //return if nothing to automatically synchronize
            if (mailDirection == MailDirection.Receive && (!ReceiveToCompanies && !ReceiveToContacts && !ReceiveToUsers))
            {
                return false;
            }
            // For MailDirection.Editor neither early return applies, so an editor mail continues
            // even with every option off.
            if (mailDirection == MailDirection.Send && (!AddToCompanies && !AddToContacts && !AddToUsers))
            {
                return false;
            }
            // Sets the message shown when creation is forbidden. For Editor, item stays null and
            // checkPermissions stays false, and CheckPermissions receives those values.
            string item = null;
            var checkPermissions = false;
            switch (mailDirection)
            {
                case MailDirection.Receive:
                    item = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_RECEIVED_ITEMS_CREATION_FORBIDDEN");
                    checkPermissions = true;
                    break;
                case MailDirection.Send:
                    item = LangResource.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_SENT_ITEMS_CREATION_FORBIDDEN");
                    checkPermissions = true;
                    break;
            }
            // A null mail returns false before the try block, so nothing is released for it.
            if (mail == null || !Utility.CheckPermissions(ItemStoreTables.Emails, item, checkPermissions))
            {
                return false;
            }
            bool isOfflineMode = ApplicationSettings.EnableOfflineWorkWithEmails();
            try
            {
                // When this gives null, all work is skipped. The finally block still runs, with no
                // dialog to close, and releases mail.
                MailItem olMail = OutlookAccess.Application.GetMailItem(mail, mailDirection);
                if (olMail != null)
                {
                    // Read before the record is created. These are the candidate addresses matched
                    // against companies, contacts and users.
                    IList<string> emailAddresses = olMail.EmailAddress;

                    if (!isOfflineMode)
                    {
                        progressDialog = new ProgressDialog();
                        progressDialog.Text = ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "UPLOADING_EMAIL_TITLE");
                        progressDialog.ProgressText = ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "UPLOADING_EMAIL_TEXT");
                        progressDialog.Show();
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // The record is added to the store right away. For Receive and Send it is
                    // deleted below if no relation gets made.
                    OutlookItem diMail = CreateMailItem(olMail);

                    bool relationsCreated = false;

                    // Always true for Receive and Send, because the early returns require at least
                    // one flag for that direction. Always false for Editor, so editor mail gets no
                    // relations.
                    if (mailDirection == MailDirection.Receive && (ReceiveToCompanies || ReceiveToContacts || ReceiveToUsers) ||
                        mailDirection == MailDirection.Send && (AddToCompanies || AddToContacts || AddToUsers))
                    {
                        if (emailAddresses != null)
                        {
                            // Holds the owner's own address, trimmed and uppercased, so the owner
                            // is not linked as a user relation to their own mail.
                            string localUserEmail = null;
                            if (ReceiveToUsers || AddToUsers)
                            {
                                string localUserId = diMail["OwnerGUID"].ToString();
                                // Looks up the owner's user record by ItemID in braces, excluding
                                // deleted rows. Single quotes in the ID are doubled for the
                                // filter, so ab'c becomes ab''c.
                                OutlookItem[] items = _itemStore.SearchItems(string.Format("[ItemID] = '{{{0}}}' AND ItemState <> {1}", localUserId.Replace("'", "''"), (int)ItemState.Deleted), ItemStoreTables.Users);
                                if (items != null && items.Length > 0)
                                {
                                    // Email1Address is preferred. Email2Address is used only when
                                    // the first is null.
                                    localUserEmail = items[0]["Email1Address"] != null ? items[0]["Email1Address"].ToString() : null;

                                    if (localUserEmail == null)
                                    {
                                        localUserEmail = items[0]["Email2Address"] != null ? items[0]["Email2Address"].ToString() : null;
                                    }
                                    if (localUserEmail != null)
                                    {
                                        localUserEmail = localUserEmail.Trim().ToUpperInvariant();
                                    }
                                }
                            }

                            foreach (string current in emailAddresses)
                            {
                                // Strips whitespace and then single quotes, so ' 'abc' ' becomes
                                // abc. Addresses left empty are skipped.
                                string currentEmailAddress = current.Trim().Trim(new char[] { '\'' });
                                if (currentEmailAddress.Length > 0)
                                {
                                    if (mailDirection == MailDirection.Receive && ReceiveToCompanies ||
                                        mailDirection == MailDirection.Send && AddToCompanies)
                                    {
                                        // Like the |= below, this keeps relationsCreated set
                                        // across addresses, so a company match on an earlier
                                        // address is not lost.
                                        relationsCreated |= CreateEmailRelation(diMail, currentEmailAddress, ItemStoreTables.Companies);
                                    }
                                    // Contact relations are tried independently of the company
                                    // result and accumulate the same way.
                                    if (mailDirection == MailDirection.Receive && ReceiveToContacts ||
                                        mailDirection == MailDirection.Send && AddToContacts)
                                    {
                                        relationsCreated |= CreateEmailRelation(diMail, currentEmailAddress, ItemStoreTables.Contacts);
                                    }
                                    if (mailDirection == MailDirection.Receive && ReceiveToUsers ||
                                        mailDirection == MailDirection.Send && AddToUsers)
                                    {
                                        // When the address matches the owner's, no user relation
                                        // is created but relationsCreated is set true, so the mail
                                        // is kept as if linked. Both sides are uppercased
                                        // invariantly, making the comparison case-insensitive.
                                        bool doCreate = true;

                                        if (localUserEmail != null &&
                                            currentEmailAddress.ToUpperInvariant().Equals(localUserEmail))
                                        {
                                            doCreate = false;
                                        }

                                        if (doCreate)
                                            relationsCreated |= CreateEmailRelation(diMail, currentEmailAddress, ItemStoreTables.Users);
                                        else
                                            relationsCreated = true;

                                    }
                                }
                            }
                        }
                    }

                    if (mailDirection == MailDirection.Editor)
                    {
                        // Editor mail is opened in its own window right after the record is
                        // created.
                        WindowManager.OpenWindow(ItemStoreTables.Emails, diMail.ItemID);
                    }
                    else if (mailDirection != MailDirection.Editor)
                    {
                        if (mailDirection == MailDirection.Receive || mailDirection == MailDirection.Send)
                        {
                            // Received or sent mail that linked to nothing is removed from the
                            // store again. Only mail tied to at least one item remains.
                            if (!relationsCreated)
                            {
                                _itemStore.DeleteItem(diMail.ItemID, diMail.ParentID);
                            }
                        }
                        //ask about saving only if we haven't just failed with creating relation (there is no sense to save in Offline mode sent mail if relations weren't created)
                        if (mailDirection == MailDirection.Send)
                        {
                            if (relationsCreated)
                            {
                                // The stored integer is cast to AssigningOutgoingMails, with 0 as
                                // the default when the value is absent. Only the Manually value
                                // asks the user.
                                AssigningOutgoingMails assignToRelation = (AssigningOutgoingMails)Convert.ToInt32(LoadSettingFromRegistry("AssigningOutgoingMails", 0));
                                if (assignToRelation == AssigningOutgoingMails.Manually)
                                {
                                    // Always true here, since a sent mail only gets this far with
                                    // at least one Add flag set.
                                    if (AddToCompanies || AddToContacts || AddToUsers)
                                    {
                                        string msg = ResourceManager.GetResourceString(GetType().Assembly, "SAVEQUESTION_NEW_MAIL_RECEIVED");
                                        string subj = olMail.Subject;
                                        msg = string.Format(msg, subj, emailAddresses);
                                        if (GUI.MessageBox.ShowUnlocalized(msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        {
                                            // A No answer deletes the record and disposes the
                                            // mail, then returns true. The finally block still
                                            // closes the dialog and releases mail.
                                            _itemStore.DeleteItem(diMail.ItemID, diMail.ParentID);
                                            olMail.Dispose();
                                            return true;
                                        }
                                    }
                                }

                            }
                        }
                    }

                    // Files are written only in offline mode and only for mail that was kept:
                    // Editor mail always, and received or sent mail only with relations. Unlike
                    // AddEmails, both the local path and the temporary path are always written.
                    if (mailDirection == MailDirection.Editor || ((mailDirection == MailDirection.Receive || mailDirection == MailDirection.Send) && relationsCreated))
                    {
                        if (isOfflineMode)
                        {
                            string itemPath = null;

                            itemPath = ApplicationSettings.GetEmailLocalPath(diMail.ItemID);
                            olMail.SaveAs(itemPath);

                            itemPath = ApplicationSettings.GetTmpLocalStorePath(diMail.ItemID);
                            olMail.SaveAs(itemPath);
                        }
                    }

                    olMail.Dispose();
                }
            }
            catch (Exception e)
            {
                // Any exception is reported here, and the method falls through to return false.
                ErrorForm.DumpException(null, "Importing email operation failed.", e);
            }
            finally
            {
                // Mirrors the dialog setup: a dialog can exist only when not in offline mode.
                if (!isOfflineMode)
                {
                    if (progressDialog != null)
                    {
                        progressDialog.Close();
                    }
                    progressDialog = null;
                }

                while (Marshal.ReleaseComObject(mail) > 0) ;
                mail = null;
            }
            // True is returned only when the user declined saving a sent mail. Every other path,
            // including failures, returns false.
            return false;
        }

        /// <summary>
        /// Creates the relation.
        /// </summary>
        /// <param name="diEmail">The email item.</param>
        /// <param name="item2EmailOrName">The email address or name of the related item.</param>
        /// <param name="item2Parent">The table of the related item.</param>
        /// <returns></returns>
        private bool CreateEmailRelation(OutlookItem diEmail, string item2EmailOrName, string item2Parent)
        {
           // Tries six fields in order, and the short-circuit && stops at the first success. For
           // example, a match on Email1Address tries Email, then succeeds on Email1Address, and
           // the last four fields are never tried. Returns false only when all six fail.
           if (!RelationsUtility.CreateRelationsWithItem(diEmail, _itemStore, item2EmailOrName, "Email", item2Parent)
                && !RelationsUtility.CreateRelationsWithItem(diEmail, _itemStore, item2EmailOrName, "Email1Address", item2Parent)
                && !RelationsUtility.CreateRelationsWithItem(diEmail, _itemStore, item2EmailOrName, "Email2Address", item2Parent)
                && !RelationsUtility.CreateRelationsWithItem(diEmail, _itemStore, item2EmailOrName, "EmailAddress1", item2Parent)
                && !RelationsUtility.CreateRelationsWithItem(diEmail, _itemStore, item2EmailOrName, "EmailAddress2", item2Parent)
                && !RelationsUtility.CreateRelationsWithItem(diEmail, _itemStore, item2EmailOrName, "FileAs", item2Parent)
                )
            {
                return false;
            }

            return true;
        }

        /// <summary> 
        /// Add specified OutlookItem contents to database.
        /// </summary>
        /// <param name="selectedItems">Selection the contacts to be added.</param>
        public void AddContacts(object selectedItems)
        {
            // Follows the same flow as AddEmails but without a progress dialog or file saving. The
            // early returns here also skip the release in finally.
            if (!Utility.CheckItem(selectedItems))
            {
                return;
            }
            if (!Utility.CheckPermissions(ItemStoreTables.Contacts, null))
            {
                return;
            }
            try
            {
                Microsoft.Office.Interop.Outlook.Selection selection = selectedItems as Microsoft.Office.Interop.Outlook.Selection;
                if (selection == null)
                {
                    return;
                }

                int itemsCreated = 0;
                int itemsCreationFailed = 0;
                List<OutlookItem> createdContacts = new List<OutlookItem>();
                for (int i = 1; i <= selection.Count; i++)
                {
                    // The as-cast makes any wrapper that is not a ContactItem null.
                    ContactItem item = OutlookAccess.Application.GetWrapperObject(selection[i]) as ContactItem;
                    if (item != null)
                    {
                        try
                        {
                            // The store record is created, Outlook sync info is set on it, and
                            // then the Outlook contact is saved.
                            OutlookItem diContact = Utility.GetContactItem(_itemStore, item, true);
                            Library.SetOutlookItemSyncInfo(diContact, item);
                            item.Save();

                            createdContacts.Add(diContact);
                            itemsCreated++;
                        }
                        catch (Exception)
                        {
                            itemsCreationFailed++;
                        }
                    }
                    else
                    {
                        // Unlike AddEmails, a non-contact in first position ends the whole import
                        // after the message, though finally still releases the selection.
                        // Non-contacts at later positions count as failures.
                        if (i == 1)
                        {
                            GUI.MessageBox.ShowText(null, string.Format(ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "SelectedItemIsNot"), ResourceManager.GetResourceString(Assembly.GetExecutingAssembly(), "ContactItem")), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        itemsCreationFailed++;
                    }
                    if (item != null)
                    {
                        item.Dispose();
                    }
                }

                if (Utility.ShowImportReportMessage(ItemStoreTables.Contacts, itemsCreationFailed, itemsCreated) == true)
                {
                    foreach (OutlookItem item in createdContacts)
                    {
                        OpenItem(item);
                    }
                }
            }
            catch (Exception e)
            {
                ErrorForm.DumpException(null, "Import of contacts failed.", e);
            }
            finally
            {
                while (Marshal.ReleaseComObject(selectedItems) > 0) ;
                selectedItems = null;
            }

        }

        private void OpenItem(OutlookItem diItem)
        {
            // When the remote server is not alive, CheckAgent is called before the open command is
            // sent.
            if (Remoting.Configurator.IsRemoteServerAlive() == false)
                WindowManager.CheckAgent();

            // The OpenItem command receives the record's ParentId and ItemId, so the window is
            // found by table and ID.
            Hashtable param = new Hashtable(3);
            param.Add("ParentId", diItem.ParentID);
            param.Add("ItemId", diItem.ItemID);

            FormManager frmMgr = new FormManager();

            frmMgr.ExecuteCommand(RemoteCommands.OpenItem, param);
        }

        public void RemoveContact(object contactId)
        {
            if (contactId == null)
            {
                return;
            }
            // Removal happens only when the RemoveeWayContacts user setting is true. With the
            // default false, nothing is removed.
            if (Convert.ToBoolean(ApplicationSettings.GetUserSetting(@"Software\Memos\jalsaRen Outlook Client\jalsaRenSettings", "RemoveeWayContacts", false, false)) == false)
                return;

            if (Utility.CheckPermissions(ItemStoreTables.Contacts, null) == false)
                return;

            try
            {
                string thisContactId = contactId.ToString();
                try
                {
                    // Counts non-deleted contacts with this ID first, so DeleteItem is called only
                    // for one that exists and is not already deleted. Quotes in the ID are doubled
                    // for the filter.
                    if (_itemStore.CountItems(string.Format("ItemID = '{{{0}}}' AND ItemState <> {1}", thisContactId.Replace("'", "''"), ((int)ItemState.Deleted).ToString()), ItemStoreTables.Contacts) > 0)
                    {
                        _itemStore.DeleteItem(thisContactId, ItemStoreTables.Contacts);
                    }
                }
                catch (Exception)
                {
                    // A failed lookup or delete is only logged as a warning and no dialog is
                    // shown. The outer catch handles failures outside this block.
                    Logger.LogEntry(string.Format("Cannot remove contact item by id={0}", thisContactId), LogEntryType.Warning);
                }
            }
            catch (Exception e)
            {
                ErrorForm.DumpException(null, "Remove of contacts failed.", e);
            }
        }

        public void AddSingleContact(object item)
        {
            // The null and permission checks run before the try block, so these returns skip the
            // release in finally.
            if (item == null)
            {
                return;
            }
            if (!Utility.CheckPermissions(ItemStoreTables.Contacts, null))
            {
                return;
            }

            try
            {
                ContactItem contact = OutlookAccess.Application.GetWrapperObject(item) as ContactItem;
                if (contact == null)
                {
                    return;
                }
                // Uses Utility.CreateItem directly, unlike AddContacts, which goes through
                // Utility.GetContactItem.
                OutlookItem diContact = Utility.CreateItem(_itemStore, contact, ItemStoreTables.Contacts);
                Library.SetOutlookItemSyncInfo(diContact, contact);
                contact.Save();
                contact.Dispose();
            }
            catch (Exception e)
            {
                ErrorForm.DumpException(null, "Importing contact operation failed.", e);
            }
            finally
            {
                while (Marshal.ReleaseComObject(item) > 0) ;
                item = null;
            }
        }

        private OutlookItem CreateMailItem(MailItem olItem)
        {
            // Every email record creation in this class passes through here, using the Emails
            // table.
            return Utility.CreateItem(_itemStore, olItem, ItemStoreTables.Emails, true);
        }

        bool fileStore_OnUploadProgress(int currentProgress, int totalFileSize, string fileName)
        {
            if (progressDialog != null)
            {
                // Converts bytes into a percentage, so 512 of 2048 gives 25. Returning false
                // signals that the user aborted the dialog. With no dialog open it always returns
                // true.
                progressDialog.CurrentProgress = (int)((float)currentProgress / (float)totalFileSize * 100);
                return !progressDialog.Aborted;
            }
            else
                return true;
        }

        public object LoadSettingFromRegistry(string key, object defaultValue)
        {
            // Reads key from the REGISTRY_PATH_USER_JALSAREN_SETTINGS path, passing defaultValue
            // on to GetUserSetting.
            return ApplicationSettings.GetUserSetting(REGISTRY_PATH_USER_JALSAREN_SETTINGS, key, defaultValue, false);
        }

        /// <summary>
        /// Dispose of the instance variables and members of this class.
        /// </summary>
        public void Dispose()
        {
            // Only the item store is released here. progressDialog is not touched.
            if (_itemStore != null)
                _itemStore.Dispose();
        }


    }
}
