/*
 * Wraps one Outlook appointment or meeting behind the ItemBase contract: reads go straight to the
 * COM item, and setters that change data mark IsChanged. The link to a superior CRM item lives in
 * three LinkWithNew user properties, the same ones Application.CreateAndGetItemLinked writes.
 * Attendees are the item's recipients, whose Exchange addresses are turned into SMTP addresses
 * through the owning Application. The Body and properties read by name go through a Redemption
 * SafeAppointmentItem that is created on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualBasic;
using Redemption;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Wraps one Outlook calendar item. Its superior CRM item is kept in the LinkWithNew user
    /// properties; attendees are the item's recipients.
    /// </summary>
    public class AppointmentItem : ItemBase, IAppointmentItem
    {
        private readonly Microsoft.Office.Interop.Outlook.AppointmentItem appointmentItem;
        private SafeAppointmentItem safeAppointmentItem;

        /// <summary>
        /// isFromInspector and the _AppointmentItem interface type go to ItemBase; the COM item is
        /// kept here and returned through OutlookObject.
        /// </summary>
        internal AppointmentItem(Application application, Microsoft.Office.Interop.Outlook.AppointmentItem appointmentItem, bool isFromInspector)
            : base(application, typeof(Microsoft.Office.Interop.Outlook._AppointmentItem), isFromInspector)
        {
            this.appointmentItem = appointmentItem;
        }

        ~AppointmentItem()
        {
            this.Dispose(false);
        }

        protected override object OutlookObject
        {
            get { return this.appointmentItem; }
        }

        public override OlDefaultFolders DefaultFolder
        {
            get { return OlDefaultFolders.olFolderCalendar; }
        }

        public override string EntryID
        {
            get { return this.appointmentItem.EntryID; }
        }

        /// <summary>
        /// The subject serves as the display name.
        /// </summary>
        public override string FileAs
        {
            get { return this.appointmentItem.Subject; }
        }

        public override string FolderName
        {
            get { return FolderBase.FolderNameCalendar; }
        }

        public override string BillingInformation
        {
            get { return this.appointmentItem.BillingInformation; }
            // Marks the item changed even when the value is the same, unlike Categories.
            set
            {
                this.appointmentItem.BillingInformation = value;
                this.IsChanged = true;
            }
        }

        public override string Categories
        {
            get { return this.appointmentItem.Categories; }
            protected set
            {
                // Categories are not written on IMAP stores. Writing the current value again is
                // skipped so it does not mark the item changed; for example, setting "Red" when
                // Categories is already "Red" does nothing.
                if (this.IsStoreImap() || this.appointmentItem.Categories == value)
                {
                    return;
                }

                this.appointmentItem.Categories = value;
                this.IsChanged = true;
            }
        }

        public override Importance Importance
        {
            get { return (Importance)this.appointmentItem.Importance; }
            // The two enums are converted by numeric value, so their members must line up; this
            // setter does not set IsChanged.
            set { this.appointmentItem.Importance = (OlImportance)value; }
        }

        public override OlSensitivity Sensitivity
        {
            get { return this.appointmentItem.Sensitivity; }
        }

        /// <summary>
        /// Calendar items are never auto-synchronized.
        /// </summary>
        public override bool IsAutoSyncEnabled
        {
            get { return false; }
            // Assigning always throws NotSupportedException.
            set { throw new NotSupportedException("Cannot save AutoSync state into the Appointment item"); }
        }

        public Guid? SuperiorItemGuid
        {
            // Stored in the LinkWithNew_ItemId user property; null means no superior GUID is
            // recorded.
            get { return this.GetGuidUserProperty(OutlookItemUserProperties.LinkWithNew_ItemId); }
            set { this.SetGuidUserProperty(OutlookItemUserProperties.LinkWithNew_ItemId, value); }
        }

        public string SuperiorFolderName
        {
            get { return this.GetStringUserProperty(OutlookItemUserProperties.LinkWithNew_Folder); }
            set { this.SetStringUserProperty(OutlookItemUserProperties.LinkWithNew_Folder, value); }
        }

        public void RemoveSuperiorItemInformation()
        {
            // Clears all three link properties, including the relation type, which has no property
            // of its own here.
            this.SuperiorItemGuid = null;
            this.SuperiorFolderName = null;
            this.SetStringUserProperty(OutlookItemUserProperties.LinkWithNew_RelationType, null);
        }

        /// <summary>
        /// A meeting (an appointment with invited attendees) is assigned by its organizer.
        /// </summary>
        public bool IsAssigned
        {
            // Any status other than olNonMeeting counts, so a received or canceled meeting is
            // assigned too.
            get { return this.appointmentItem.MeetingStatus != OlMeetingStatus.olNonMeeting; }
        }

        /// <summary>
        /// Attendees with their SMTP address and meeting response.
        /// </summary>
        public IList<RecipientInfo> Recipients
        {
            get
            {
                // A fresh snapshot is built on every read. Each Recipient is released right after
                // its address and response are copied, so the list entries hold no COM references.
                var result = new List<RecipientInfo>();
                var recipients = this.appointmentItem.Recipients;
                try
                {
                    foreach (Recipient recipient in recipients)
                    {
                        result.Add(new RecipientInfo { Email = this.GetSmtpAddress(recipient), ResponseStatus = recipient.MeetingResponseStatus });
                        InteropUtils.ReleaseComObject(recipient);
                    }
                }
                finally
                {
                    InteropUtils.ReleaseComObject(recipients);
                }

                return result;
            }
        }

        public void UpdateRecipientStatus(string email, OlResponseStatus status)
        {
            var recipients = this.appointmentItem.Recipients;
            try
            {
                // Every recipient whose SMTP address matches, ignoring case, gets the status.
                // IsChanged is set only when a status actually differs, and nothing is saved here.
                foreach (Recipient recipient in recipients)
                {
                    if (string.Equals(this.GetSmtpAddress(recipient), email, StringComparison.OrdinalIgnoreCase) && recipient.MeetingResponseStatus != status)
                    {
                        recipient.MeetingResponseStatus = status;
                        this.IsChanged = true;
                    }
                }
            }
            finally
            {
                InteropUtils.ReleaseComObject(recipients);
            }
        }

        /// <summary>
        /// Adds the address as a required attendee, which makes the appointment a meeting.
        /// </summary>
        public void InviteUser(string email)
        {
            // Reading Recipients resolves every attendee's address, so this duplicate check is a
            // full pass; an address already present, in any case, is not added again.
            if (this.Recipients.Any(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            var recipients = this.appointmentItem.Recipients;
            Recipient recipient = null;
            try
            {
                recipient = recipients.Add(email);
                // Recipient.Type is an int, hence the cast.
                recipient.Type = (int)OlMeetingRecipientType.olRequired;
                recipient.Resolve();
                // Setting olMeeting turns the appointment into a meeting, so IsAssigned then
                // returns true.
                this.appointmentItem.MeetingStatus = OlMeetingStatus.olMeeting;
                this.IsChanged = true;
            }
            finally
            {
                InteropUtils.ReleaseComObject(recipient);
                InteropUtils.ReleaseComObject(recipients);
            }
        }

        /// <summary>
        /// Adds the category named by the folder's module caption.
        /// </summary>
        public void AddCalendarCategory(string folderName, string resourceKey)
        {
            // The caption comes from the module's resources, and ItemBase.AddCategory adds it.
            this.AddCategory(ModuleManager.GetModuleResourceString(folderName, resourceKey));
        }

        public bool IsInTrackedFolder()
        {
            using (var folder = this.GetParentFolder())
            {
                // Only the mailboxes' default calendars count, so an appointment in any other
                // calendar folder, or one with no folder parent, gives false. The parent wrapper
                // is disposed afterwards.
                return folder != null && this.OutlookApplication.GetTrackedCalendarIdentifiers().Contains(folder.EntryID);
            }
        }

        public override void Display(bool modal)
        {
            this.appointmentItem.Display(modal);
        }

        public override FolderBase GetParentFolder()
        {
            // A parent that is not a folder gives null.
            var parent = this.appointmentItem.Parent as MAPIFolder;
            return parent == null ? null : FolderWrapperFactory.GetFolder(this.OutlookApplication, parent);
        }

        public override Inspector GetInspector()
        {
            return new Inspector(this.OutlookApplication, this.appointmentItem.GetInspector);
        }

        public override bool IsValidItemType(object item)
        {
            // TypeName gives the COM object's class name, so only Outlook appointment objects
            // pass.
            return Information.TypeName(item) == "AppointmentItem";
        }

        public override void Close(OlInspectorClose saveMode)
        {
            this.appointmentItem.Close(saveMode);
        }

        public override void Remove()
        {
            this.appointmentItem.Delete();
        }

        public override void Move(FolderBase folder)
        {
            this.appointmentItem.Move(folder.MAPIFolder);
        }

        public override bool CanImport(PermissionsManager permissionsManager)
        {
            // Permission is checked for the Calendar module, since FolderName is fixed to it.
            return permissionsManager.CanCreateItemsInModule(this.FolderName);
        }

        public override bool TryReadSecuredProperty(string outlookFieldName, out object value)
        {
            // The named property is looked up on ISafeAppointmentItem by reflection and read from
            // the Redemption wrapper.
            return ReflectionHelper.GetPublicPropertyValue<object>(this.SafeAppointmentItem, typeof(ISafeAppointmentItem), outlookFieldName, out value);
        }

        public override bool SetSecuredProperty(string outlookFieldName, object propertyValue)
        {
            // Only Body can be written this way; any other name returns false without a change,
            // and a null value writes a null body.
            if (outlookFieldName != "Body")
            {
                return false;
            }

            this.SafeAppointmentItem.Body = propertyValue?.ToString();
            return true;
        }

        protected override void OnSave()
        {
            this.appointmentItem.Save();
        }

        /// <summary>
        /// Nothing is done on write, and Cancel is left as it is.
        /// </summary>
        protected override void OnWrite(ref bool Cancel)
        {
        }

        public SafeAppointmentItem SafeAppointmentItem
        {
            get
            {
                // Created once and bound to this item; later reads reuse it.
                if (this.safeAppointmentItem == null)
                {
                    this.safeAppointmentItem = RedemptionObjectBuilder.CreateSafeAppointmentItem();
                    this.safeAppointmentItem.Item = this.appointmentItem;
                }

                return this.safeAppointmentItem;
            }
        }

        private string GetSmtpAddress(Recipient recipient)
        {
            var addressEntry = recipient.AddressEntry;
            try
            {
                // Exchange recipients (type EX) are resolved to SMTP through the application by
                // the recipient's entry ID. Any other type returns Recipient.Address unchanged,
                // for example an SMTP recipient's plain address.
                return addressEntry != null && addressEntry.Type == "EX" ? this.OutlookApplication.GetSmtpAddress(recipient.EntryID) : recipient.Address;
            }
            finally
            {
                InteropUtils.ReleaseComObject(addressEntry);
            }
        }
    }
}
