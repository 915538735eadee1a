/*
 * Connects the e-mail side of the add-in to Outlook: it answers ribbon and context-menu callbacks
 * for mail items, routes clicks to import, GDPR, attachment and convert-to actions, and prepares
 * outgoing mail for tracking when it is sent. Ribbon state comes from callbacks such as
 * GetVisible, GetEnabled and GetPressed, which rely on GetItemVisible, on ExecuteAction against
 * the inspector and on lookups in the item store. wnd_WindowUpdate invalidates the controls so
 * Outlook asks those callbacks again; it does nothing until RibbonOnLoad has stored ribbonUI. On
 * send, OutlookApplication_ItemSend leads through TrackSentMail to ShowTrackingDialog, which
 * writes user properties such as SaveItem onto the mail; AddEmailToBcc then adds the current user
 * as BCC unless tracking was declined.
 */
namespace jalsaRen.Core.Office.Addins.EmailsAddin
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Helpers;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.GUI.Helpers;
    using jalsaRen.Core.Helpers;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Licence;
    using jalsaRen.Core.Licence.Enumerations;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.OutlookAccess.Exceptions;
    using jalsaRen.Core.OutlookAccess.Extensions;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using jalsaRen.Core.OutlookStub;
    using jalsaRen.Core.OutlookStub.Helpers;
    using jalsaRen.Core.Resources;
    using jalsaRen.Core.Office.Base;
    using jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base;
    using jalsaRen.Core.Office.Addins.EmailsAddin.Dialogs;
    using jalsaRen.Core.Office.Import;
    using jalsaRen.Core.Office.ItemManagers;
    using jalsaRen.Core.Office.Wrappers;

    using jalsaRenResources = jalsaRen.Resources;
    using OutlookImportThread = jalsaRen.Core.Office.Import.OutlookImportThread;
    using OutlookInterop = Microsoft.Office.Interop.Outlook;
    using jalsaRen.Core.Office.Controllers.Base;

    using DevExpress.XtraEditors;

    // General Note for Outlook Shims: Only COM visible members should be exposed!
    [ComVisible(false)]
    public class Connect : ConnectBase
    {
        #region Private Fields

        /// <summary>
        /// Set by CreateItemManager and kept so that AddEmailToBcc and OnImportNewEmails reach the
        /// same manager that was handed to the base class; while it is null, AddEmailToBcc does
        /// nothing.
        /// </summary>
        private EmailItemManager itemManager;

        #endregion

        #region Private Consts

        /// <summary>
        /// Button Import Email.
        /// </summary>
        private const string BUTTON_IMPORT_MAIL = "btnImportMail";

        /// <summary>
        /// Button save attachments.
        /// </summary>
        private const string BUTTON_SAVE_ATTACHMENTS = "btnSaveAttachments";

        /// <summary>
        /// Button GDPR relevant.
        /// </summary>
        private const string BUTTON_GDPR_RELEVANT = "btnGdprRelevant";

        /// <summary>
        /// Button save to lead.
        /// </summary>
        private const string BUTTON_CONVERT_TO_LEAD = "btnConvertEmailToLead";

        /// <summary>
        /// Button save to project.
        /// </summary>
        private const string BUTTON_CONVERT_TO_PROJECT = "btnConvertEmailToProject";

        /// <summary>
        /// Button save to contact.
        /// </summary>
        private const string BUTTON_CONVERT_TO_CONTACT = "btnConvertEmailToContact";

        /// <summary>
        /// Button save to journal.
        /// </summary>
        private const string BUTTON_CONVERT_TO_JOURNAL = "btnConvertEmailToJournal";

        /// <summary>
        /// Button save to task.
        /// </summary>
        private const string BUTTON_CONVERT_TO_TASK = "btnConvertEmailToTask";

        /// <summary>
        /// Menu item Import mail
        /// </summary>
        private const string MENU_IMPORT_MAIL = "mniImportMail";

        /// <summary>
        /// Menu item Save attachments
        /// </summary>
        private const string MENU_SAVE_ATTACHMENTS = "mniSaveAttachments";

        /// <summary>
        /// Menu item GDPR relevant
        /// </summary>
        private const string MENU_GDPR_RELEVANT = "mniGdprRelevant";

        /// <summary>
        /// Menu item Convert to lead
        /// </summary>
        private const string MENU_CONVERT_TO_LEAD = "mniConvertEmailToLead";

        /// <summary>
        /// Menu item Convert to project
        /// </summary>
        private const string MENU_CONVERT_TO_PROJECT = "mniConvertEmailToProject";

        /// <summary>
        /// Menu item Convert to contact
        /// </summary>
        private const string MENU_CONVERT_TO_CONTACT = "mniConvertEmailToContact";

        /// <summary>
        /// Menu item Convert to journal
        /// </summary>
        private const string MENU_CONVERT_TO_JOURNAL = "mniConvertEmailToJournal";

        /// <summary>
        /// Menu item Convert to task
        /// </summary>
        private const string MENU_CONVERT_TO_TASK = "mniConvertEmailToTask";

        /// <summary>
        /// Menu item Save attachment
        /// </summary>
        private const string MENU_ATTACHMENT_SAVE = "mniSaveAttachment";

        #endregion

        #region Public Constructors

        /// <summary>
        /// Both objects go straight to ConnectBase; this class adds no construction state of its
        /// own, and itemManager stays null until CreateItemManager runs.
        /// </summary>
        public Connect(jalsaRen.Core.OutlookAccess.Application application, OutlookInterop.Explorer mainExplorer) : base(application, mainExplorer)
        {
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// GetMenuVisible compares the current folder's default item type with this value, so
        /// context-menu entries show only in mail folders, with convert-to-task also allowed in
        /// task folders.
        /// </summary>
        protected override OutlookInterop.OlItemType ItemType => OutlookInterop.OlItemType.olMailItem;

        /// <summary>
        /// ContextMenuButton_Click appends .GdprRelevant to this prefix to find the GDPR context
        /// button in contextMenuButtons and read its current pressed state.
        /// </summary>
        protected override string ContextMenuPrefix => "ContextMenuEmails";

        #endregion

        #region Protected Methods

        /// <summary>
        /// Overriden to perform checks for new "editable" e-mails in Office 2013.
        /// </summary>
        protected override void OnNewInspector(Inspector inspector)
        {     
            // Only Office 2013 gets the extra filtering; under any other version every inspector
            // goes to the base handler unchanged.
            if (outlookApplication.OutlookVersionType == OfficeVersionType.Office2013)
            {
                // The using block disposes the wrapper before base.OnNewInspector runs; an item
                // that is not a mail casts to null and leaves without base handling.
                using (var item = inspector.GetCurrentItem() as MailItem)
                {
                    if (item == null)
                    {
                        return;
                    }

                    // A mail that is still new, and so open for editing, returns here, so under
                    // Office 2013 the base handler only sees inspectors of existing mail.
                    if (item.IsNew) // New, editable inspector
                    {
                        return;
                    }
                }
            }

            base.OnNewInspector(inspector);
        }

        protected override ItemManagerBase CreateItemManager(jalsaRen.Core.OutlookAccess.Application outlookApplication, OutlookWindowsManager windowManager)
        {
            // The manager is stored in the field as well as returned, because AddEmailToBcc and
            // OnImportNewEmails use it directly.
            this.itemManager = new EmailItemManager(outlookApplication, windowManager);
            return this.itemManager;
        }

        protected override WindowWrapperBase CreateWindow(Inspector inspector, ItemManagerBase itemManager, FormManager formManager, AttachControllerBase attachController)
        {
            // Mail inspectors are wrapped in EmailWindowWrapper rather than a generic wrapper,
            // with the same item manager, form manager and attach controller passed through.
            return new EmailWindowWrapper(inspector, itemManager, formManager, attachController);
        }

        protected override WindowWrapperBase GetWindow(Inspector inspector, ItemBase item, ItemManagerBase itemManager, FormManager formManager, AttachControllerBase attachController)
        {
            // Items that are not mail and mail that has not been sent both get null, so only sent
            // mail reaches the base lookup.
            var mail = item as MailItem;
            if (mail == null)
            {
                return null;
            }

            if (!mail.Sent)
            {
                return null;
            }

            return base.GetWindow(inspector, item, itemManager, formManager, attachController);
        }

        #endregion

        #region Base Implementation
        protected override void wnd_WindowUpdate(object sender, EventArgs e)
        {
            // ribbonUI is assigned in RibbonOnLoad; before that there is nothing to invalidate and
            // the update is ignored.
            if (ribbonUI != null)
            {
                // Invalidating a control makes Outlook call its label, enabled, pressed and
                // visible callbacks again, so the eight inspector buttons and the four GTD buttons
                // reflect the window as it is now.
                new string[] 
                {
                    Connect.BUTTON_IMPORT_MAIL,
                    Connect.BUTTON_SAVE_ATTACHMENTS,
                    Connect.BUTTON_GDPR_RELEVANT,
                    Connect.BUTTON_CONVERT_TO_LEAD,
                    Connect.BUTTON_CONVERT_TO_PROJECT,
                    Connect.BUTTON_CONVERT_TO_CONTACT,
                    Connect.BUTTON_CONVERT_TO_JOURNAL,
                    Connect.BUTTON_CONVERT_TO_TASK,
                    Connect.GTD_CATEGORIZE_BUTTON,
                    Connect.GTD_CUSTOM_BUTTON,
                    Connect.GTD_TODAY_BUTTON,
                    Connect.GTD_TOMORROW_BUTTON,
                }.ForEach(x => this.ribbonUI.InvalidateControl(x));
            }
        }

        /// <summary>
        /// Handles an outgoing item: nothing happens until the database is ready, and TrackSentMail
        /// runs only when PushDeliveryTimeMessage returns false and the loaded licence does not
        /// restrict automatic e-mail tracking. Exceptions do not leave this method: COM failures
        /// are logged, any other failure goes to ErrorForm.
        /// </summary>
        private void OutlookApplication_ItemSend(object item, ref bool cancel)
        {
            try
            {
                if (!(ApplicationSettings.IsDatabaseReady))
                {
                    return;
                }

                // The wrapper is disposed by the using block; anything that does not wrap to a
                // MailItem gives null and is ignored.
                using (var mailItem = outlookApplication.GetWrapperObject(item, false) as MailItem)
                {
                    if (mailItem == null)
                    {
                        return;
                    }
                                        
                    // A true result skips tracking entirely, but the changed-check and save below
                    // still run.
                    if (!MessageBatch.PushDeliveryTimeMessage(mailItem))
                    {
                        if (!FormManager.Instance.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(
                            Functionality.EmailsAutomaticTracking))
                        {
                            this.TrackSentMail(mailItem);
                        }
                    }

                    // The tracking steps write user properties onto the mail; it is saved here
                    // only when IsChanged reports a change, so an untouched mail gets no extra
                    // save.
                    if (!mailItem.IsChanged)
                    {
                        return;
                    }

                    mailItem.Save();
                }
            }
            catch (COMException ex)
            {
                Logger.LogError("Unable to display Tracking dialog", ex);
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(null, "Unable to display Tracking dialog", ex);
            }
        }

        /// <summary>
        /// Decides whether a sent mail should be offered for tracking and prepares it for that;
        /// each early return logs its reason at debug level. Order matters: the guid and profile
        /// properties are set and saved before the account checks, so they persist even when the
        /// mail is skipped afterwards.
        /// </summary>
        private void TrackSentMail(MailItem mailItem)
        {
            // Candidates depend on the three outgoing-mail settings for companies, contacts and
            // users; an empty array together with a mail that lacks the CreatedFromeWay property
            // ends tracking at the next check.
            var trackingCandidates =
                    OutlookStub.Utility.GetOutgoingMailCandidates(
                        FormManager.Instance.ItemStore,
                        ApplicationSettings.SavingOutgoingMailsEnableToCompanies,
                        ApplicationSettings.SavingOutgoingMailsEnableToContacts,
                        ApplicationSettings.SavingOutgoingMailsEnableToUsers,
                        true);
            
            // Null means the property is absent; both false and true count as present, but only
            // true lets an existing guid be kept below.
            bool? createdFromeWay = mailItem.GetBooleanUserProperty("CreatedFromeWay");
            if (createdFromeWay == null && trackingCandidates.Length == 0)
            {
                Logger.LogDebug($"Sent e-mail '{mailItem.FileAs}' won't be saved, because there are no candidates and the e-mail was not created from jalsaRen-CRM");
                return;
            }

            if (!FormManager.Instance.PermissionsManager.CanCreateItemsInModule("Emails"))
            {
                Logger.LogDebug($"Sent e-mail '{mailItem.FileAs}' won't be saved, because current user does not have permissions to create e-mails");
                return;
            }

            // A null index is treated as empty, giving length 0; hasHeader becomes true only above
            // 44 characters, so a 54-character index forces a new guid even on a mail whose
            // CreatedFromeWay is true.
            string conversationIndex = (mailItem.ConversationIndex ?? String.Empty);
            bool hasHeader = conversationIndex.Length > 44;
            // The existing guid is kept only when the mail has one, its conversation index is at
            // most 44 characters and CreatedFromeWay is true; every other combination assigns a
            // fresh guid.
            if (!mailItem.ItemGuid.HasValue || hasHeader || createdFromeWay == null || createdFromeWay.Value == false)
            {
                try
                {
                    // Assigning the guid can throw BillingInformationNotGuidException when
                    // BillingInformation holds a value that is not a guid; the mail is then left
                    // untracked and nothing below runs.
                    mailItem.ItemGuid = Data.OutlookItem.CreateNewGuid();
                }
                catch (BillingInformationNotGuidException ex)
                {
                    Logger.LogDebug($"Sent e-mail '{mailItem.FileAs}' won't be saved, because it contains invalid data '{ex.BillingInformation}' in the BillingInformation field");
                    return;
                }
            }
            
            // UserProfileGuid ties the mail to the current profile, and SentMailGuid copies the
            // guid settled on above, so both match ItemGuid at the moment of saving.
            mailItem.SetStringUserProperty("UserProfileGuid", ApplicationSettings.UserProfileGuid);

            mailItem.SetGuidUserProperty("SentMailGuid", mailItem.ItemGuid);
 
            // Saving here persists the guid and both properties before any later check can return.
            mailItem.Save();
            
            // The property is read again after saving; only mail whose CreatedFromeWay is true has
            // UseTnef switched off.
            if (mailItem.GetBooleanUserProperty("CreatedFromeWay") == true)
            {
                mailItem.UseTnef = false;
            }

            // Mail sent through an account that is not tracked stops here, after the properties
            // above were already saved.
            if (!mailItem.IsSendUsingTrackedAccount())
            {
                Logger.LogDebug($"Sent e-mail '{mailItem.FileAs}' won't be saved, because it is not sent from tracked account");
                return;
            }

            // When the default account sends through a cached Exchange store and the current user
            // is among the recipients, SaveItem is set to false and neither the SMTP header nor
            // the dialog is used.
            if (this.IsSendUsingExchangeCachedMode(mailItem) && this.IsUserEmailInRecipients(mailItem))
            {
                mailItem.SetBooleanUserProperty("SaveItem", false);
                Logger.LogDebug($"Sent e-mail '{mailItem.FileAs}' won't be saved, because it is being sent to the current user itself and the Exchange mailbox is used");
                return;
            }

            // The SMTP header is added only to mail that passed every check above and is about to
            // reach the tracking dialog.
            mailItem.AddSmtpHeader();

            // saveCorrection is passed as an out parameter, so the dialog method's first
            // assignment of true is already visible here; if the dialog then throws, the finally
            // block still adds the BCC.
            var saveCorrection = false;
            try
            {
                this.ShowTrackingDialog(mailItem, trackingCandidates, out saveCorrection);
            }
            finally
            {
                // It stays true when the dialog is confirmed, closed with any result other than
                // Cancel, or skipped because the window is hidden; it is false after Cancel or
                // when no relation candidate was found.
                if (saveCorrection)
                {
                    this.AddEmailToBcc(mailItem);
                }
            }
        }


        /// <summary>
        /// True when the current user's SMTP address is among the mail's addresses;
        /// ~RecipientType.Originator is the bitwise complement of that flag, so every type other
        /// than the originator is requested, and an empty list gives false without comparing.
        /// </summary>
        private bool IsUserEmailInRecipients(MailItem mail)
        {
            var emailAddresses = mail.GetRecipientsEmailAddresses(~RecipientType.Originator);
            if (emailAddresses.IsEmpty())
            {
                return false;
            }

            return emailAddresses.Contains(this.outlookApplication.CurrentUserSmtpAddress);
        }

        /// <summary>
        /// Works out which stored item the sent mail belongs to, shows TrackEmailDialog owned by
        /// the visible mail window and copies the user's choices onto the mail as user properties;
        /// trackEmail tells TrackSentMail whether the BCC step should run.
        /// </summary>
        private void ShowTrackingDialog(MailItem mailItem, CandidateFolderInfo[] candidates, out bool trackEmail)
        {
            trackEmail = true;
            var itemStore = FormManager.Instance.ItemStore;
            // Recipients are resolved as outgoing addresses; CheckEmailForRelationsCandidates
            // matches them against the candidates and returns a matching value through item, which
            // is used below to predefine an active lead or project.
            var recipients = mailItem.GetEmailAddressForTracking(itemStore, OutlookAccess.MailDirection.Outgoing);
            var hasRelation = OutlookStub.Utility.CheckEmailForRelationsCandidates(recipients, candidates, itemStore, out var item);

            // Without any relation the dialog is never shown; an empty recipient list also shows a
            // message, because no address could be resolved.
            if (!hasRelation)
            {
                if (recipients.IsEmpty())
                {
                    MessageBoxHelper.Inform(
                       StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(),
                       "CANNOT_RESOLVE_RECIPIENT_ADDRESS"), MessageBoxButtons.OK);
                }

                Logger.LogDebug($"Tracking dialog for sent e-mail '{mailItem.FileAs}' won't be displayed, because no candidates has been found");
                trackEmail = false;
                return;
            }

            // Finds the stored mail that this one continues: the parent part of the conversation
            // index is looked up among stored mails, and an empty index or parent leaves
            // parentStoredMailGuid null.
            var parentStoredMailGuid = (Guid?)null;
            var parentConversationIndex = mailItem.ConversationIndex;
            var emailsHelper = new EmailsHelper(itemStore);
            if (!String.IsNullOrEmpty(parentConversationIndex))
            {
                string parentIndex = EmailsHelper.GetParentConversationIndex(parentConversationIndex);
                if (!String.IsNullOrEmpty(parentIndex))
                {
                    parentStoredMailGuid = emailsHelper.GetStoredMailGuidByConversationIndex(parentIndex);
                }
            }

            // The superior item is chosen in priority order: an explicit LinkWithNew-ItemId
            // property on the mail, then the superior item of the stored parent mail, then, when
            // the global setting allows it and item is not empty, the first active project or lead
            // for the matched value and recipients.
            var superiorItemID = mailItem.GetGuidUserProperty("LinkWithNew-ItemId");
            var superiorItemFolder = mailItem.GetStringUserProperty("LinkWithNew-Folder");
            if (!superiorItemID.HasValue && parentStoredMailGuid.HasValue)
            {
                emailsHelper.GetSuperiorItemInfoByMailItemId(parentStoredMailGuid.Value, out superiorItemID, out superiorItemFolder);
            }

            if (!superiorItemID.HasValue &&
                !string.IsNullOrEmpty(item) &&
                FormManager.Instance.GlobalSettingsManager.PredefineActiveLeadOrProjectWhenSendingEmail)
            {
                superiorItemID = emailsHelper.GetFirstActiveProjectOrLead(item, recipients, out superiorItemFolder);
            }

            // Both the inspector and the dialog are disposed when this block ends, whichever
            // return path is taken.
            using (var inspector = mailItem.GetInspector())
            {
                using (var dialog = new TrackEmailDialog(FormManager.Instance.ItemStore, mailItem))
                {
                    dialog.Initialize();  

                    // The superior item is preselected only when its folder passes
                    // IsSuperiorItemFolder; an id whose folder fails that test is not shown, but
                    // it is still compared with the user's choice after OK.
                    if (superiorItemID.HasValue && EmailsHelper.IsSuperiorItemFolder(superiorItemFolder))
                    {
                        dialog.SetSuperiorItem(superiorItemID.Value, superiorItemFolder);
                    }

                    // Categories are preselected from the stored parent mail; a null guid is
                    // passed on when there is no parent.
                    dialog.SelectMailCategories(parentStoredMailGuid, true);
                    // From major version 15 onward, with an inline response active, the explorer
                    // handle owns the dialog; otherwise the inspector window does.
                    var parentWindowHandle =
                        OfficeUtils.OfficeMajorVersion >= 15 && this.outlookApplication.IsActiveInlineResponse ?
                        this.outlookApplication.ActiveExplorerHandle : inspector.Handle;
                    
                    // A hidden owner window means no dialog: trackEmail keeps its initial true and
                    // nothing else is written to the mail.
                    if (!APIWrapper.IsWindowVisible(parentWindowHandle))
                    {
                        Logger.LogDebug($"Tracking dialog for sent e-mail '{mailItem.FileAs}' won't be displayed, because the e-mail window is not visible");
                        return;
                    }
                    
                    var dialogResult = dialog.ShowDialog(new WindowWrapper(parentWindowHandle));

                    // Cancel clears trackEmail and sets SaveItem to false; any result other than
                    // Cancel or OK leaves the mail untouched and trackEmail true.
                    if (dialogResult == DialogResult.Cancel)
                    {
                        trackEmail = false;
                        mailItem.SetBooleanUserProperty("SaveItem", false);
                    }
                    else if (dialogResult == DialogResult.OK)
                    {
                        // OK sets SaveItem to true and copies the dialog's superior item,
                        // categories, GDPR flag and follow-up date onto the mail.
                        mailItem.SetBooleanUserProperty("SaveItem", true);
                        var itemId = dialog.SuperiorItemIdentifier;
                        var folderName = dialog.SuperiorItemFolderName;
                        if (itemId.HasValue && !string.IsNullOrEmpty(folderName))
                        {
                            // When the user picks a different superior item than the predefined
                            // one and the global setting asks for it, the predefined one is kept
                            // as a general link; for example, predefined project A and chosen lead
                            // B give a general link to A and import info for B.
                            if (superiorItemID.HasValue && superiorItemID.Value != itemId.Value && new GlobalSettingsManager(itemStore, null).CreateGeneralRelationWhenDirectionalRelationIsRemoved)
                            {
                                mailItem.SetGeneralLinkWithNewItem(superiorItemID.Value, superiorItemFolder); 
                            }
                            
                            // The chosen superior item is stored only when both its id and its
                            // folder name are present.
                            mailItem.SetSuperiorItemInfoForImport(itemId.Value, folderName);
                        }

                        AddCategories(mailItem, dialog.GetSelectedCategories());
                        mailItem.SetBooleanUserProperty("IsGdprRelevant", dialog.IsGdprRelevant);
                        // FollowUpDate is written only when the dialog has a value, so no empty
                        // follow-up property is set.
                        if (dialog.FollowUpDate != null)
                        {
                            mailItem.SetDateTimeUserProperty("FollowUpDate", dialog.FollowUpDate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the category guids joined with semicolons in LinkWithNew-Categories and adds each
        /// category name to the mail; two categories with guids g1 and g2 give the property value
        /// "g1;g2". An empty array writes nothing.
        /// </summary>
        private void AddCategories(MailItem mailItem, EmailCategoryBoxBase.CategoryItemInfo[] categories)
        {
            if (categories.IsEmpty())
            {
                return;
            }

            var categoryIDs = categories.Select(category => category.CategoryGuid).ToArray();
            var categoryNames = categories.Select(category => category.Name).ToArray();
            
            mailItem.SetStringUserProperty("LinkWithNew-Categories", string.Join(";", categoryIDs));
            Array.ForEach(categoryNames, category =>
                {
                    mailItem.AddCategory(category);
                });

        }

        /// <summary>
        /// Both conditions must hold: the mail's store is in Exchange cached mode and the mail is
        /// sent through the default account.
        /// </summary>
        private bool IsSendUsingExchangeCachedMode(MailItem mailItem)
        {
            return mailItem.IsStoreInExchangeCachedMode() && mailItem.IsSendUsingDefaultAccount();
       }

        /// <summary>
        /// Adds the current user to BCC only when an item manager exists, the mail is sent through
        /// the default account of a cached Exchange store and the tracking rule has been created;
        /// if any of these is missing, the recipients stay unchanged.
        /// </summary>
        private void AddEmailToBcc(MailItem mailItem)
        {
            if (this.itemManager == null)
            {
                return;
            }
            
            if (!this.IsSendUsingExchangeCachedMode(mailItem))
            {
                return;
            }

            if (!ApplicationSettings.TrackingRuleCreated)
            {
                return;
            }

            mailItem.AddEmailToBcc(this.outlookApplication.CurrentUserAddress, this.outlookApplication.CurrentUserSmtpAddress);
        }

        /// <summary>
        /// Only the mail read ribbon gets custom XML, with the GTD panel appended at the end; every
        /// other ribbon id gets null.
        /// </summary>
        public override string GetCustomUI(string ribbonId)
        {
            if (ribbonId == "Microsoft.Outlook.Mail.Read")
            {
                string customUI = jalsaRen.Core.Office.jalsaRenResources.LoadStringFromResource(this.GetType(), "AddinEmailRibbon.xml");
                AddinsHelper.AddGtdPanel(ref customUI, AddinsHelper.GtdSeparatorPosition.AtTheEnd);
                return customUI;
            }

            return null;
        }

        public override void RibbonOnLoad(Core.Office.Interop.Ribbon.IRibbonUI ribbon)
        {
            // Stores the ribbon so that wnd_WindowUpdate and RibbonOnAction can invalidate
            // controls later.
            this.ribbonUI = ribbon;
        }

        /// <summary>
        /// Maps context-menu tags to localized labels; convert-to-task gets a different label when
        /// the current folder's default item type is task.
        /// </summary>
        public override string GetMenuLabel(string tag)
        {
            switch (tag)
            {
                case MENU_IMPORT_MAIL:
                    return this.GetResourceString("TRACK_IN_JALSAREN");
                case MENU_SAVE_ATTACHMENTS:
                    return this.GetResourceString("SAVE_ATTACHMENTS");
                case MENU_GDPR_RELEVANT:
                    return this.GetResourceString("GDPR_RELEVANT");
                case MENU_CONVERT_TO_LEAD:
                    return this.GetResourceString("CONVERT_TO_LEAD");
                case MENU_CONVERT_TO_PROJECT:
                    return this.GetResourceString("CONVERT_TO_PROJECT");
                case MENU_CONVERT_TO_CONTACT:
                    return this.GetResourceString("CONVERT_TO_CONTACT");
                case MENU_CONVERT_TO_JOURNAL:
                    return this.GetResourceString("CONVERT_TO_JOURNAL");
                case MENU_CONVERT_TO_TASK:
                    var isTaskModule = this.outlookApplication.GetCurrentFolderDefaultItemType() == OutlookInterop.OlItemType.olTaskItem;
                    return this.GetResourceString(isTaskModule ? "CONVERT_TO_JALSAREN_CRM_TASK" : "CONVERT_TO_TASK");
                case MENU_ATTACHMENT_SAVE:
                    return this.GetResourceString("SAVE_ATTACHMENT");
            }

            return null;
        }

        /// <summary>
        /// Labels for the inspector buttons; unlike the context-menu version, convert-to-task
        /// always uses the same label here.
        /// </summary>
        public override string GetInspectorLabel(Inspector inspector, string tag)
        {
            switch (tag)
            {
                case BUTTON_IMPORT_MAIL:
                    return this.GetResourceString("TRACK_IN_JALSAREN");
                case BUTTON_SAVE_ATTACHMENTS:
                    return this.GetResourceString("SAVE_ATTACHMENTS");
                case BUTTON_GDPR_RELEVANT:
                    return this.GetResourceString("GDPR_RELEVANT");
                case BUTTON_CONVERT_TO_LEAD:
                    return this.GetResourceString("CONVERT_TO_LEAD");
                case BUTTON_CONVERT_TO_PROJECT:
                    return this.GetResourceString("CONVERT_TO_PROJECT");
                case BUTTON_CONVERT_TO_CONTACT:
                    return this.GetResourceString("CONVERT_TO_CONTACT");
                case BUTTON_CONVERT_TO_JOURNAL:
                    return this.GetResourceString("CONVERT_TO_JOURNAL");
                case BUTTON_CONVERT_TO_TASK:
                    return this.GetResourceString("CONVERT_TO_TASK");
            }

            return null;
        }

        /// <summary>
        /// Supertips for the inspector buttons; the import tip is translated through the GUI
        /// resource manager type, the others come from this add-in's strings.
        /// </summary>
        public override string GetSupertip(string tag)
        {
            switch (tag)
            {
                case BUTTON_IMPORT_MAIL:
                    return jalsaRen.Core.Office.jalsaRenResources.Translate(typeof(Core.GUI.ResourceManager), "Save2eWaySuperTip");
                case BUTTON_SAVE_ATTACHMENTS:
                    return this.GetResourceString("SAVE_ATTACHMENTS_TIP");
                case BUTTON_GDPR_RELEVANT:
                    return this.GetResourceString("GDPR_RELEVANT_TIP");
                case BUTTON_CONVERT_TO_LEAD:
                    return this.GetResourceString("CONVERT_TO_LEAD_TIP");
                case BUTTON_CONVERT_TO_PROJECT:
                    return this.GetResourceString("CONVERT_TO_PROJECT_TIP");
                case BUTTON_CONVERT_TO_CONTACT:
                    return this.GetResourceString("CONVERT_TO_CONTACT_TIP");
                case BUTTON_CONVERT_TO_JOURNAL:
                    return this.GetResourceString("CONVERT_TO_JOURNAL_TIP");
                case BUTTON_CONVERT_TO_TASK:
                    return this.GetResourceString("CONVERT_TO_TASK_TIP");
            }

            return null;
        }

        /// <summary>
        /// Pressed state of the GDPR context item, judged from the first selected mail only: false
        /// unless the database and agent are ready, the mail has a hash, a stored mail matches that
        /// hash and the stored mail is GDPR relevant. Other tags give null.
        /// </summary>
        public override bool? GetMenuPressed(Selection selection, string tag)
        {
            if (tag == MENU_GDPR_RELEVANT)
            {
                if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
                {
                    return false;
                }

                var emails = selection.GetItems<MailItem>();
                if (emails.IsEmpty())
                {
                    return false;
                }

                var hash = emails.First().Hash;
                if (String.IsNullOrEmpty(hash))
                {
                    return false;
                }

                var guid = new EmailsHelper(FormManager.Instance.ItemStore).GetStoredMailGuidByHash(hash);
                if (!guid.HasValue)
                {
                    return false;
                }

                return Library.IsGdprRelevant(FormManager.Instance.ItemStore, new ItemIdentificator(guid.Value, "Emails"));
            }

            return null;
        }

        public override bool? GetPressed(Inspector inspector, string tag)
        {
            // Checked once per call; the && in each case short-circuits, so ExecuteAction is never
            // called for an inspector whose wrapper is not loaded.
            var wrapperLoaded = IsWrapperLoaded(inspector);
            switch (tag)
            {
                case BUTTON_IMPORT_MAIL:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CheckRelation));
                case BUTTON_GDPR_RELEVANT:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.IsGdprRelevant));
            }

            return null;
        }

        public override bool? GetEnabled(Inspector inspector, string tag)
        {
            var wrapperLoaded = IsWrapperLoaded(inspector);
            switch (tag)
            {
                case BUTTON_IMPORT_MAIL:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanSave2eWay));
                case BUTTON_SAVE_ATTACHMENTS:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanSaveEmailAttachment));
                case BUTTON_GDPR_RELEVANT:
                    // The GDPR button needs the loaded wrapper and CanSave2eWay first, and then
                    // the GDPR rules for the inspector's current mail decide.
                    if (!wrapperLoaded || !Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanSave2eWay)))
                    {
                        return false;
                    }
                    
                    return GeneralDataProtectionRulesHelper.IsGdprEnabledForEmailItem(FormManager.Instance.ItemStore, FormManager.Instance.PermissionsManager, 
                        FormManager.Instance.ControlPermissions, (MailItem)inspector.GetCurrentItem());
                case BUTTON_CONVERT_TO_LEAD:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanConvertToLead));
                case BUTTON_CONVERT_TO_PROJECT:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanConvertToProject));
                case BUTTON_CONVERT_TO_CONTACT:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanConvertToContact));
                case BUTTON_CONVERT_TO_JOURNAL:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanConvertToJournal));
                case BUTTON_CONVERT_TO_TASK:
                    return wrapperLoaded && Convert.ToBoolean(ExecuteAction(inspector, jalsaRenActions.CanConvertToTask));
            }

            return null;
        }

        /// <summary>
        /// Context-menu enabled states: each convert item needs an importable selection and
        /// permission to create items in its target module, while saving a single attachment only
        /// needs the database and agent.
        /// </summary>
        public override bool? GetMenuEnabled(Selection selection, string tag)
        {
            switch (tag)
            {
                case MENU_IMPORT_MAIL:
                    return this.CanImportSelectedEmailItems(selection);
                case MENU_GDPR_RELEVANT:
                    return this.GetGdprContextMenuEnabledState(selection);
                case MENU_CONVERT_TO_LEAD:
                    return this.CanImportSelectedEmailItems(selection) && this.CanCreateNewItemInModule("Leads");
                case MENU_CONVERT_TO_PROJECT:
                    return this.CanImportSelectedEmailItems(selection) && this.CanCreateNewItemInModule("Projects");
                case MENU_CONVERT_TO_CONTACT:
                    return this.CanImportSelectedEmailItems(selection) && this.CanCreateNewItemInModule("Contacts");
                case MENU_CONVERT_TO_JOURNAL:
                    return this.CanImportSelectedEmailItems(selection) && this.CanCreateNewItemInModule("Journal");
                case MENU_CONVERT_TO_TASK:
                    return this.CanImportSelectedEmailItems(selection) && this.CanCreateNewItemInModule("Tasks");
                case MENU_SAVE_ATTACHMENTS:
                    return this.GetSaveAttachmentsMenuEnabledState(selection);
                case MENU_ATTACHMENT_SAVE:
                    return WindowManager.IsDatabaseReadyAndIsAgentRunning();
            }

            return null;
        }

        public override bool? GetVisible(Inspector inspector, string tag)
        {
            return GetItemVisible(tag);
        }

        public override bool? GetMenuVisible(string tag, Selection selection)
        {
            // With more than one item selected, every entry except import and single-attachment
            // save is hidden, whatever the other rules say.
            if (selection.Count > 1)
            {
                switch (tag)
                {
                    case MENU_SAVE_ATTACHMENTS:
                    case MENU_GDPR_RELEVANT:
                    case MENU_CONVERT_TO_LEAD:
                    case MENU_CONVERT_TO_PROJECT:
                    case MENU_CONVERT_TO_CONTACT:
                    case MENU_CONVERT_TO_JOURNAL:
                    case MENU_CONVERT_TO_TASK:
                        return false;
                }
            }

            var isVisible = GetItemVisible(tag);

            // A null or false from GetItemVisible is returned unchanged; only true goes on to the
            // folder check.
            if (isVisible != true)
            {
                return isVisible;
            }
            
            // In a task folder convert-to-task stays visible while, for example, import is hidden,
            // because that folder's default type is not mail.
            return this.outlookApplication.GetCurrentFolderDefaultItemType() == this.ItemType ||
                (
                    tag == MENU_CONVERT_TO_TASK &&
                    this.outlookApplication.GetCurrentFolderDefaultItemType() == OutlookInterop.OlItemType.olTaskItem
                );
        }

        public override void RibbonOnMenuAction(Selection selection, string tag, bool pressed = false)
        {
            switch (tag)
            {
                case MENU_IMPORT_MAIL:
                    OnImportMail(selection);
                    break;

                case MENU_SAVE_ATTACHMENTS:
                    OnSaveAttachment(selection);
                    break;

                case MENU_ATTACHMENT_SAVE:
                    OnAttachmentSave(selection);
                    break;

                case MENU_GDPR_RELEVANT:
                    OnMarkAsGdprRelevant(selection, pressed);
                    break;

                case MENU_CONVERT_TO_LEAD:
                    OnConvertToOutlookItem(selection, "Leads");
                    break;
                case MENU_CONVERT_TO_PROJECT:
                    OnConvertToOutlookItem(selection, "Projects");
                    break;
                case MENU_CONVERT_TO_CONTACT:
                    OnConvertToOutlookItem(selection, "Contacts");
                    break;
                case MENU_CONVERT_TO_JOURNAL:
                    OnConvertToOutlookItem(selection, "Journal");
                    break;
                case MENU_CONVERT_TO_TASK:
                    OnConvertToOutlookItem(selection, "Tasks");
                    break;
            }
        }

        public override void RibbonOnAction(Inspector inspector, string tag, bool pressed = false)
        {
            switch (tag)
            {
                // Pressing adds a relation and, when a superior item id comes back, offers to open
                // it; a null id returns early and skips the invalidation at the end of this case.
                case BUTTON_IMPORT_MAIL:
                    if (pressed)
                    {
                        var superiorItemId = (Guid?)ExecuteAction(inspector, jalsaRenActions.AddNewRelation);
                        if (superiorItemId == null)
                        {
                            return;
                        }

                        if (MessageBoxHelper.Ask(GetOutlookStubResourceString("EmailsImportSuccessReport_Co1"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            jalsaRen.Core.WindowManager.OpenWindow("Emails", superiorItemId.Value);
                        }
                    }
                    else
                    {
                        // Releasing the button removes the relation; for a stored mail that is
                        // GDPR relevant the user must confirm first, and the GDPR button is
                        // refreshed only when removal took place.
                        var isGdprRelevant = false;
                        using (var mailItem = (MailItem)inspector.GetCurrentItem())
                        {
                            var guid = new EmailsHelper(FormManager.Instance.ItemStore).GetStoredMailGuidByHash(mailItem.Hash);
                            isGdprRelevant = guid.HasValue && Library.IsGdprRelevant(FormManager.Instance.ItemStore, new ItemIdentificator(guid.Value, "Emails"));
                        }

                        if (!isGdprRelevant || (isGdprRelevant && MessageBoxHelper.Ask(GetOutlookStubResourceString("OnGdprEmailBeingRemoved"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes))
                        {
                            ExecuteAction(inspector, jalsaRenActions.RemoveRelation);
                            ribbonUI.InvalidateControl(BUTTON_GDPR_RELEVANT);
                        }
                    }
                    ribbonUI.InvalidateControl(BUTTON_IMPORT_MAIL);
                    break;
                case BUTTON_SAVE_ATTACHMENTS:
                    ExecuteAction(inspector, jalsaRenActions.SaveEmailAttachments);
                    break;

                case BUTTON_GDPR_RELEVANT:
                    SetGdprFlagOnEmail(inspector, pressed);
                    break;

                // Lead and project conversions refresh the import button afterwards; contact,
                // journal and task conversions do not.
                case BUTTON_CONVERT_TO_LEAD:
                    ExecuteAction(inspector, jalsaRenActions.ConvertToLead);
                    ribbonUI.InvalidateControl(BUTTON_IMPORT_MAIL);
                    break;
                case BUTTON_CONVERT_TO_PROJECT:
                    ExecuteAction(inspector, jalsaRenActions.ConvertToProject);
                    ribbonUI.InvalidateControl(BUTTON_IMPORT_MAIL);
                    break;
                case BUTTON_CONVERT_TO_CONTACT:
                    ExecuteAction(inspector, jalsaRenActions.ConvertToContact);
                    break;
                case BUTTON_CONVERT_TO_JOURNAL:
                    ExecuteAction(inspector, jalsaRenActions.ConvertToJournal);
                    break;
                case BUTTON_CONVERT_TO_TASK:
                    ExecuteAction(inspector, jalsaRenActions.ConvertToTask);
                    break;
            }
        }

        /// <summary>
        /// Inspector buttons use 32-pixel icons, except the convert-to lead, project, contact and
        /// journal buttons, which share 16-pixel icons with their menu items; every context-menu
        /// item uses 16 pixels.
        /// </summary>
        public override Image GetImage(string tag)
        {
            switch (tag)
            {
                case BUTTON_IMPORT_MAIL: 
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("SaveToeWay", jalsaRenResources.IconSizes.Size32);
                case BUTTON_SAVE_ATTACHMENTS:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("SaveAttachments", jalsaRenResources.IconSizes.Size32);
                case BUTTON_GDPR_RELEVANT:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("Gdpr", jalsaRenResources.IconSizes.Size32);
                case BUTTON_CONVERT_TO_LEAD:
                case MENU_CONVERT_TO_LEAD:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("ConvertToLead", jalsaRenResources.IconSizes.Size16);
                case BUTTON_CONVERT_TO_PROJECT:
                case MENU_CONVERT_TO_PROJECT:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("ConvertToProject", jalsaRenResources.IconSizes.Size16);
                case BUTTON_CONVERT_TO_CONTACT:
                case MENU_CONVERT_TO_CONTACT:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("ConvertToContact", jalsaRenResources.IconSizes.Size16);
                case BUTTON_CONVERT_TO_JOURNAL:
                case MENU_CONVERT_TO_JOURNAL:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("ConvertToJournal", jalsaRenResources.IconSizes.Size16);
                case BUTTON_CONVERT_TO_TASK:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("ConvertToTask", jalsaRenResources.IconSizes.Size32);
                case MENU_CONVERT_TO_TASK:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("ConvertToTask", jalsaRenResources.IconSizes.Size16);
                case MENU_IMPORT_MAIL:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("SaveToeWay", jalsaRenResources.IconSizes.Size16);
                case MENU_SAVE_ATTACHMENTS:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("SaveAttachments", jalsaRenResources.IconSizes.Size16);
                case MENU_ATTACHMENT_SAVE:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("SaveToeWay", jalsaRenResources.IconSizes.Size16);
                case MENU_GDPR_RELEVANT:
                    return jalsaRenResources.ResourceManager.Instance.GetIconAsBitmap("Gdpr", jalsaRenResources.IconSizes.Size16);
            }

            return null;
        }


        /// <summary>
        /// Adds the add-in's buttons to a classic context command bar; control 478 is looked up
        /// only for its Index, which places each new button, and when it is not found nothing is
        /// added.
        /// </summary>
        public override void CreateContextMenu(Microsoft.Office.Core.CommandBar commandBar, Selection selection)
        {
            var navigationButtonRecharge = this.navigationControlsBuilder.FindControl(commandBar, 478);

            if (navigationButtonRecharge == null)
            {
                return;
            }

            var buttons = new Dictionary<string, Microsoft.Office.Core.CommandBarButton>();
            // importMail becomes true only when the Emails button exists and the selection can be
            // imported; every convert button ANDs it in, so all of them stay disabled when the
            // Emails module is not accessible.
            bool importMail = false;

            if (AddinsHelper.IsModuleAccessible("Emails", false))
            {
                buttons.Add("buttonEmail", this.CreateContextMenuButton(commandBar, "TRACK_IN_JALSAREN", "AddEmail", "SaveToeWay", navigationButtonRecharge.Index));
                buttons["buttonEmail"].Enabled = importMail = this.CanImportSelectedEmailItems(selection);
            }

            if (AddinsHelper.IsModuleAccessible("Documents", false))
            {
                buttons.Add("buttonAttachment", this.CreateContextMenuButton(commandBar, "SAVE_ATTACHMENTS", "SaveAttachment", "SaveAttachments", navigationButtonRecharge.Index));
                buttons["buttonAttachment"].Enabled = this.GetSaveAttachmentsMenuEnabledState(selection);
            }

            if (AddinsHelper.IsModuleAccessible("Emails", false))
            {
                buttons.Add("buttonGdpr", this.CreateContextMenuButton(commandBar, "GDPR_RELEVANT", "GdprRelevant", "Gdpr", navigationButtonRecharge.Index));
                // Visibility follows the GDPR rules for e-mails; the group start and enabled state
                // are set only for a visible button, while the check state is set either way.
                buttons["buttonGdpr"].Visible = GeneralDataProtectionRulesHelper.IsGdprOptionVisibleForItem(FormManager.Instance.ItemStore, FormManager.Instance.ControlPermissions, "Emails");
                if (buttons["buttonGdpr"].Visible)
                {
                    buttons["buttonGdpr"].BeginGroup = true;
                    buttons["buttonGdpr"].Enabled = this.GetGdprContextMenuEnabledState(selection);
                }

                buttons["buttonGdpr"].State = this.GetGdprContextMenuCheckState(selection);
            }

            // A licence restriction applies only when a licence manager exists; with none,
            // DependentOnFunctionality gives false and the convert buttons are offered.
            var licenseManager = LicenseKeyLocalStorage.Manager;
            bool DependentOnFunctionality(Functionality functionality)
            {
                return licenseManager != null && licenseManager.IsFunctionalityRestrictedByLicense(functionality);
            }

            if (AddinsHelper.IsModuleAccessible("Tasks", false) && !DependentOnFunctionality(Functionality.ConvertEmailToTask))
            {
                buttons.Add("buttonTask", this.CreateContextMenuButton(commandBar, "CONVERT_TO_TASK", "ConvertToTask", "ConvertToTask", navigationButtonRecharge.Index));
                buttons["buttonTask"].Enabled &= importMail && CanCreateNewItemInModule("Tasks");
            }

            if (AddinsHelper.IsModuleAccessible("Leads", false) && !DependentOnFunctionality(Functionality.ConvertEmailToDeal))
            {
                buttons.Add("buttonLead", this.CreateContextMenuButton(commandBar, "CONVERT_TO_LEAD", "ConvertToLead", "ConvertToLead", navigationButtonRecharge.Index));
                buttons["buttonLead"].Enabled &= importMail && CanCreateNewItemInModule("Leads");
            }

            if (AddinsHelper.IsModuleAccessible("Projects", false) && !DependentOnFunctionality(Functionality.ConvertEmailToProject))
            {
                buttons.Add("buttonProject", this.CreateContextMenuButton(commandBar, "CONVERT_TO_PROJECT", "ConvertToProject", "ConvertToProject", navigationButtonRecharge.Index));
                buttons["buttonProject"].Enabled &= importMail && CanCreateNewItemInModule("Projects");
            }

            if (AddinsHelper.IsModuleAccessible("Contacts", false) && !DependentOnFunctionality(Functionality.ConvertEmailToContact))
            {
                buttons.Add("buttonContact", this.CreateContextMenuButton(commandBar, "CONVERT_TO_CONTACT", "ConvertToContact", "ConvertToContact", navigationButtonRecharge.Index));
                buttons["buttonContact"].Enabled &= importMail && CanCreateNewItemInModule("Contacts");
            }

            // Journal has no licence check, unlike the other convert buttons.
            if (AddinsHelper.IsModuleAccessible("Journal", false))
            {
                buttons.Add("buttonJournal", this.CreateContextMenuButton(commandBar, "CONVERT_TO_JOURNAL", "ConvertToJournal", "ConvertToJournal", navigationButtonRecharge.Index));
                buttons["buttonJournal"].Enabled &= importMail && CanCreateNewItemInModule("Journal");
            }

            if (buttons.IsEmpty())
            {
                return;
            }

            // The first convert button found starts a group, and so does the button returned by
            // First, separating the add-in's block from the existing items.
            var convertToButton = buttons.FirstOrDefault(x => x.Value.Tag.StartsWith("ConvertTo")).Value;

            if (convertToButton != null)
            {
                convertToButton.BeginGroup = true;
            }
            buttons.First().Value.BeginGroup = true;
        }

        /// <summary>
        /// Gets enabled state of the save attachments menu
        /// </summary>
        /// <param name="selection">List of selected mails</param>
        /// <returns>True if all selected mails have attachments</returns>
        private bool GetSaveAttachmentsMenuEnabledState(Selection selection)
        {
            if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
            {
                return false;
            }

            var emails = selection.GetItems<MailItem>();
            if (emails.IsEmpty())
            {
                return false;
            }

            // A single mail without attachments disables the item for the whole selection.
            foreach (var mailItem in emails)
            {
                if (mailItem.AttachmentsCount == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets enabled state of the GDPR relevant menu
        /// </summary>
        /// <param name="selection">List of selected mails</param>
        /// <returns>True if GDPR is enabled for all selected mails</returns>
        private bool GetGdprContextMenuEnabledState(Selection selection)
        {
            if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
            {
                return false;
            }

            var emails = selection.GetItems<MailItem>();
            if (emails.IsEmpty())
            {
                return false;
            }

            // A single mail for which GDPR is not enabled disables the item for the whole
            // selection.
            foreach (var mailItem in emails)
            {
                if (!GeneralDataProtectionRulesHelper.IsGdprEnabledForEmailItem(FormManager.Instance.ItemStore, FormManager.Instance.PermissionsManager, FormManager.Instance.ControlPermissions, mailItem))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets state of check box for GDPR relevant menu
        /// </summary>
        /// <param name="selection">List of selected mails</param>
        /// <returns>State of check box</returns>
        private Microsoft.Office.Core.MsoButtonState GetGdprContextMenuCheckState(Selection selection)
        {
            if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
            {
                return Microsoft.Office.Core.MsoButtonState.msoButtonUp;
            }

            var emails = selection.GetItems<MailItem>();
            if (emails.IsEmpty())
            {
                return Microsoft.Office.Core.MsoButtonState.msoButtonUp;
            }

            // One helper serves the whole loop; the button shows pressed only when every selected
            // mail is stored and GDPR relevant.
            EmailsHelper helper = new EmailsHelper(FormManager.Instance.ItemStore);
            foreach (var mailItem in emails)
            {
                var guid = helper.GetStoredMailGuidByHash(mailItem.Hash);
                if (!guid.HasValue)
                {
                    return Microsoft.Office.Core.MsoButtonState.msoButtonUp; // Selected item does not exist
                }

                if (!Library.IsGdprRelevant(FormManager.Instance.ItemStore, new ItemIdentificator(guid.Value, "Emails")))
                {
                    return Microsoft.Office.Core.MsoButtonState.msoButtonUp; // Button will be pressed only if all selected items are GDPR relevant
                }
            }

            return Microsoft.Office.Core.MsoButtonState.msoButtonDown;
        }

        /// <summary>
        /// Returns the module permission check as it is; folderName is a module name such as Leads
        /// or Tasks.
        /// </summary>
        private bool CanCreateNewItemInModule(string folderName)
        {            
            // Is user allowed to create new items.
            if (!FormManager.Instance.PermissionsManager.CanCreateItemsInModule(folderName))
            {
                return false;
            }

            return true;
        }

        private void OnImportMail(Selection selection)
        {
            // Hands all selected mails to OutlookImportThread.AddEmails inside
            // ExecuteWithClientVersion under the ImportFromOutlook tag.
            FormManager.Instance.ItemStore.ExecuteWithClientVersion(
                "ImportFromOutlook",
                itemStore =>
                {
                    OutlookImportThread.Instance.AddEmails(this.outlookApplication, itemStore, selection.GetItemsAsArray<MailItem>());

                });
            
        }

        private void OnMarkAsGdprRelevant(Selection selection, bool pressed)
        {
            // Computed before AddEmails is called: true when any selected mail has no stored
            // counterpart for its hash, and passed along with the pressed state. A new
            // EmailsHelper is made for each mail.
            var newEmailItemWouldBeImported = 
                selection.GetItemsAsArray<MailItem>()
                         .Any(x => !new EmailsHelper(FormManager.Instance.ItemStore)
                                        .GetStoredMailGuidByHash(x.Hash)
                                        .HasValue);

            FormManager.Instance.ItemStore.ExecuteWithClientVersion(
                "ImportFromOutlook",
                itemStore =>
                {
                    OutlookImportThread.Instance.AddEmails(
                        this.outlookApplication,
                        itemStore,
                        selection.GetItemsAsArray<MailItem>(),
                        pressed,
                        newEmailItemWouldBeImported);
                });
        }

        private void OnConvertToOutlookItem(Selection selection, string folderName)
        {
            // Only the first selected mail is converted, under a wait cursor; an empty selection
            // does nothing.
            GUI.Common.Design.DisplayWaitCursor(
                () =>
                {
                    var items = selection.GetItems<MailItem>();
                    if (items.IsEmpty())
                    {
                        return;
                    }

                    new ConvertToHelper(FormManager.Instance.ItemStore, FormManager.Instance.PermissionsManager).TryConvertTo(
                        items.First(), folderName);
                });
        }

        private void OnSaveAttachment(Selection selection)
        {
            var emails = selection.GetItems<MailItem>();
            if (emails.IsEmpty())
            {
                return;
            }

            // The dialog is shown for the first selected mail only.
            var email = emails.First();
            if (email == null)
            {
                return;
            }

            SaveAttachments.ShowDialog(email, FormManager.Instance.ItemStore);
        }

        /// <summary>
        /// Saves the selected attachments into a new temp folder and passes the files to
        /// DocumentImporterWithProgress, owned by the active explorer window; any exception goes to
        /// ErrorForm instead of Outlook.
        /// </summary>
        private void OnAttachmentSave(Selection attachmentsSelection)
        {
            try
            {
                var tempPath = FileSystem.GetRandomTempFilePath(null);
                if (!System.IO.Directory.Exists(tempPath))
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                var attachments = new List<string>();
                foreach (OutlookInterop.Attachment attachment in attachmentsSelection) 
                {
                    // Duplicate names get a counter before the extension; the counter starts at 1
                    // and is raised before use, so a second report.pdf becomes "report (2).pdf"
                    // and a third "report (3).pdf".
                    var originalFileName = FileSystem.RemoveInvalidCharacters(attachment.FileName);
                    var fileName = originalFileName;
                    int counter = 1;
                    while (attachments.Contains(fileName))
                    {
                        counter++;
                        fileName = string.Format("{0} ({1}){2}", System.IO.Path.GetFileNameWithoutExtension(originalFileName), counter, System.IO.Path.GetExtension(originalFileName));
                    }
                        attachment.SaveAsFile(System.IO.Path.Combine(tempPath, fileName));
                    attachments.Add(fileName);
                }

                // A selection with no attachments ends here, leaving the new temp folder empty and
                // starting no import.
                if (attachments.IsEmpty())
                {
                    return;
                }
                var wrapper = new WindowWrapper(this.outlookApplication.ActiveExplorerHandle);
                // Keys are full paths inside the temp folder, and every value starts as false.
                var files = attachments
                    .ToDictionary(
                        x => System.IO.Path.Combine(tempPath, x),
                        y => false);


                using (DocumentImporterWithProgress documentsImporter = new DocumentImporterWithProgress(
                    wrapper,
                    FormManager.Instance.ItemStore,
                    files))
                {
                    documentsImporter.Save();
                }
            }
            catch (Exception e)
            {
                ErrorForm.DumpException("RibbonOnMenuAction failed", e);
            }
        }

        public override void ContextMenuButton_Click(string buttonIdentifier, Selection selection)
        {
            try
            {
                switch (buttonIdentifier)
                {
                    case "AddEmail":
                        OnImportMail(selection);
                        break;
                    case "SaveAttachment":
                        OnSaveAttachment(selection);
                        break;
                    case "GdprRelevant":
                        // The click toggles: a button shown pressed sends false, any other state
                        // sends true.
                        this.contextMenuButtons.TryGetValue(this.ContextMenuPrefix + ".GdprRelevant", out var gdprButton);
                        bool gdprPressed = gdprButton.State != Microsoft.Office.Core.MsoButtonState.msoButtonDown;
                        OnMarkAsGdprRelevant(selection, gdprPressed);
                        break;
                    case "ConvertToTask":
                        OnConvertToOutlookItem(selection, "Tasks");
                        break;
                    case "ConvertToLead":
                        OnConvertToOutlookItem(selection, "Leads");
                        break;
                    case "ConvertToContact":
                        OnConvertToOutlookItem(selection, "Contacts");
                        break;
                    case "ConvertToProject":
                        OnConvertToOutlookItem(selection, "Projects");
                        break;
                    case "ConvertToJournal":
                        OnConvertToOutlookItem(selection, "Journal");
                        break;

                }
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException("Unhandled exception in the ContextMenuButton_Click method", ex);
            }
        }

        #endregion

        /// <summary>
        /// Shared visibility rules for inspector buttons and context items with the same purpose:
        /// each convert option needs its target module, the Emails module and, except journal, an
        /// unrestricted licence; GDPR needs a synchronized application, the global GDPR setting and
        /// the GDPR visibility rule for e-mails. Unknown tags give null.
        /// </summary>
        private bool? GetItemVisible(string tag)
        {
            switch (tag)
            {
                case MENU_ATTACHMENT_SAVE:
                case MENU_SAVE_ATTACHMENTS:
                case BUTTON_SAVE_ATTACHMENTS:
                    return AddinsHelper.IsModuleAccessible("Documents", false);
                case MENU_CONVERT_TO_LEAD:
                case BUTTON_CONVERT_TO_LEAD:
                    return AddinsHelper.IsModuleAccessible("Leads", false) && !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ConvertEmailToDeal) && AddinsHelper.IsModuleAccessible("Emails", false);
                case MENU_CONVERT_TO_PROJECT:
                case BUTTON_CONVERT_TO_PROJECT:
                    return AddinsHelper.IsModuleAccessible("Projects", false) && !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ConvertEmailToProject) && AddinsHelper.IsModuleAccessible("Emails", false);
                case MENU_CONVERT_TO_CONTACT:
                case BUTTON_CONVERT_TO_CONTACT:
                    return AddinsHelper.IsModuleAccessible("Contacts", false) && !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ConvertEmailToContact) && AddinsHelper.IsModuleAccessible("Emails", false);
                case MENU_CONVERT_TO_JOURNAL:
                case BUTTON_CONVERT_TO_JOURNAL:
                    return AddinsHelper.IsModuleAccessible("Journal", false) && AddinsHelper.IsModuleAccessible("Emails", false);
                case MENU_CONVERT_TO_TASK:
                case BUTTON_CONVERT_TO_TASK:
                    return AddinsHelper.IsModuleAccessible("Tasks", false) && !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ConvertEmailToTask) && AddinsHelper.IsModuleAccessible("Emails", false);
                case MENU_GDPR_RELEVANT:
                case BUTTON_GDPR_RELEVANT:
                    if (!ApplicationSettings.Synchronized || !new GlobalSettingsManager(FormManager.Instance.ItemStore, null).ApplyGeneralDataProtectionRules)
                    {
                        return false;
                    }

                    var formManager = FormManager.Instance;
                    return GeneralDataProtectionRulesHelper.IsGdprOptionVisibleForItem(formManager.ItemStore, formManager.ControlPermissions, "Emails");
                case MENU_IMPORT_MAIL:
                case BUTTON_IMPORT_MAIL:
                    return AddinsHelper.IsModuleAccessible("Emails", false);
            }

            return null;
        }

        /// <summary>
        /// Marks current email as GDPR relevant
        /// </summary>
        /// <param name="inspector">Inspector to work with</param>
        /// <param name="pressed">If "GDPR relevant" option is pressed</param>
        private void SetGdprFlagOnEmail(Inspector inspector, bool pressed = false)
        {
            // emailIsExisting becomes true when no stored mail matches the hash, and the
            // open-window question below is asked only in that case and only when AddNewRelation
            // returns an id.
            var emailIsExisting = false;
            using (var mailItem = (MailItem)inspector.GetCurrentItem())
            {
                emailIsExisting = !new EmailsHelper(FormManager.Instance.ItemStore).GetStoredMailGuidByHash(mailItem.Hash).HasValue;
            }

            // The pressed state goes to AddNewRelation as the GdprRelevant save parameter.
            var saveParameters = new System.Collections.Hashtable { { "GdprRelevant", pressed } };
            var superiorItemId = ExecuteAction(inspector, jalsaRenActions.AddNewRelation, saveParameters) as Guid?;

            if (!emailIsExisting || superiorItemId == null)
            {
                return;
            }

            if (MessageBoxHelper.Ask(GetOutlookStubResourceString("EmailsImportSuccessReport_Co1"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                jalsaRen.Core.WindowManager.OpenWindow("Emails", superiorItemId.Value);
            }
        }

        /// <summary>
        /// Returns if GDPR option panel should be visible
        /// </summary>
        /// <param name="inspector">Inspector to work with</param>
        /// <returns>True if panel should be visible, false if not</returns>
        public override bool? GetGdprSeparatorVisible(Inspector inspector)
        {
            // The separator is hidden whenever the global GDPR setting is off; otherwise it
            // follows the GDPR rules for the current mail.
            if (!new GlobalSettingsManager(FormManager.Instance.ItemStore, null).ApplyGeneralDataProtectionRules)
            {
                return false;
            }

            var formManager = FormManager.Instance;
            var mail = (MailItem)inspector.GetCurrentItem();

            return GeneralDataProtectionRulesHelper.IsGdprEnabledForEmailItem(formManager.ItemStore, formManager.PermissionsManager, formManager.ControlPermissions, mail);
        }
        /// <summary>
        /// Gets string resource for outlook stub
        /// </summary>
        /// <param name="translateKey">Key to resource</param>
        /// <returns>String in current user language</returns>
        private string GetOutlookStubResourceString(string translateKey)
        {
            // Strings come from the assembly containing OutlookImportManager, not from this
            // add-in's assembly.
            return Resources.StaticCachedResourceStringManager.GetResourceString(
                typeof(OutlookImportManager).Assembly,
                translateKey);
        }

        private void OnImportNewEmails(object sender, EventArgs e)
        {
            // ImportNewEmails is run through AgentLoader on the GUI thread instead of on the
            // caller's thread.
            AgentLoader.ExecuteActionInGuiThread(this.itemManager.ImportNewEmails);
        }
    }
}
