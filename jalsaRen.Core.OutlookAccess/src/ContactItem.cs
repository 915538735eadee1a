/*
 * Wraps an Outlook contact item for the synchronization layer and decides whether the contact may
 * be imported, synchronized or removed. Contact data is read and written through the Outlook
 * object. Guarded reads and writes (e-mail addresses, Body, named fields) go through a Redemption
 * SafeContactItem, which is created on first use. Setters that change the Outlook item set
 * IsChanged. The sync decisions combine licence and folder permissions from ItemBaseHelper,
 * application settings, the Exchange Online state of the default store, and a per-contact boolean
 * user property named "jalsaRen" read through IsAutoSyncEnabled. CanSynchronize is the shared gate
 * behind the synchronize-from, synchronize-to, is-synchronized and remove checks.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Redemption;
using Logger = jalsaRen.Core.Logger;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Folders;
using System.IO;

using ContactItem = Microsoft.Office.Interop.Outlook.ContactItem;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using Exception = System.Exception;
using COMException = System.Runtime.InteropServices.COMException;
using jalsaRen.Core.OutlookAccess.Extensions;

namespace jalsaRen.Core.OutlookAccess
{
    public class ContactItem : ItemBase, jalsaRen.Core.OutlookAccess.Interfaces.IOutlookSynchronizableItem, jalsaRen.Core.OutlookAccess.Interfaces.IContactItem
    {
        /// <summary>
        /// Created on first use of the SafeContactItem property and bound to m_oContactItem, then
        /// reused for the life of this wrapper.
        /// </summary>
        private Redemption.SafeContactItem safeContactItem;
        /// <summary>
        /// The Outlook contact this wrapper acts on. It is set once in the constructor and also
        /// returned as OutlookObject.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.ContactItem m_oContactItem;
        private const long PR_EMS_AB_PROXY_ADDRESSES = 0x800f101eL;
        private const int PR_EMAIL = 0x39FE001E;

        /// <summary>
        /// Passes the _ContactItem interface type to the base class and forwards isFromInspector
        /// unchanged.
        /// </summary>
        internal ContactItem(Application application, Microsoft.Office.Interop.Outlook.ContactItem oContactItem, bool isFromInspector)
            : base(application, typeof(Microsoft.Office.Interop.Outlook._ContactItem), isFromInspector)
        {
            this.m_oContactItem = oContactItem;
        }

        protected override void OnWrite(ref bool Cancel)
        {
        }

        ~ContactItem()
        {
            // Runs the non-disposing cleanup path when the object is finalized without an explicit
            // Dispose.
            this.Dispose(false);
        }

        public override OlDefaultFolders DefaultFolder
        {
            get
            {
                return OlDefaultFolders.olFolderContacts;
            }
        }

        public override void Display(bool modal)
        {
            m_oContactItem.Display(modal);
        }

        public override string EntryID
        {
            get
            {
                // Reads through OutlookObject, which returns the same m_oContactItem the other
                // members use.
                return ((Microsoft.Office.Interop.Outlook.ContactItem)this.OutlookObject).EntryID;
            }
        }

        public override FolderBase GetParentFolder()
        {
            // A contact without a Parent yields null instead of a folder wrapper. Otherwise the
            // parent is cast to MAPIFolder and wrapped by FolderWrapperFactory.
            if (m_oContactItem.Parent == null)
            {
                return null;
            }
            else
            {
                return FolderWrapperFactory.GetFolder(this.OutlookApplication, m_oContactItem.Parent as Microsoft.Office.Interop.Outlook.MAPIFolder);
            }
        }

        public override string FileAs
        {
            get
            {
                return m_oContactItem.FileAs;
            }
        }

        protected override object OutlookObject
        {
            get
            {
                return m_oContactItem;
            }
        }

        public string Email1Address
        {
            get
            {
                // Each of the three e-mail slots passes its own address, address type, entry id
                // and named-property id to GetEmailAddress. Email2Address and Email3Address below
                // differ only in slot and id.
                return GetEmailAddress(this.SafeContactItem.Email1Address, this.SafeContactItem.Email1AddressType,
                    this.SafeContactItem.Email1EntryID, 0x8084);
            }
        }

        public string Email2Address
        {
            get
            {
                return GetEmailAddress(this.SafeContactItem.Email2Address, this.SafeContactItem.Email2AddressType,
                    this.SafeContactItem.Email2EntryID, 0x8094);
            }
        }

        public string Email3Address
        {
            get
            {
                return GetEmailAddress(this.SafeContactItem.Email3Address, this.SafeContactItem.Email3AddressType,
                    this.SafeContactItem.Email3EntryID, 0x80A4);
            }
        }

        public byte[] ProfilePicture
        {
            get
            {
                // Without a picture, no attachment lookup is made and the getter returns null.
                if (!m_oContactItem.HasPicture)
                {
                    return null;
                }

                var attachments = m_oContactItem.Attachments;
                Microsoft.Office.Interop.Outlook.Attachment attachment = null;
                RDOAttachment rdoAttachment = null;
                try
                {
                    // The picture comes from the attachment named ContactPicture.jpg. Its bytes
                    // are read through the Redemption attachment's AsArray.
                    attachment = attachments["ContactPicture.jpg"];
                    if (attachment == null)
                    {
                        return null;
                    }

                    rdoAttachment = (RDOAttachment)this.OutlookApplication.GetRdoObjectFromOutlookObject(attachment);
                    return (byte[])rdoAttachment.AsArray;
                }
                finally
                {
                    // Releases run in reverse order of acquisition on every path, including the
                    // early null return, where rdoAttachment is still null.
                    InteropUtils.ReleaseComObject(rdoAttachment);
                    InteropUtils.ReleaseComObject(attachment);
                    InteropUtils.ReleaseComObject(attachments);
                }
            }

            set
            {
                // Null clears the picture. When there is none, the setter returns before IsChanged
                // is touched.
                if (value == null)
                {
                    if (!m_oContactItem.HasPicture)
                    {
                        return;
                    }

                    m_oContactItem.RemovePicture();
                }
                else
                {
                    // AddPicture takes a file path, so the bytes are first written to a temporary
                    // file.
                    var path = FileSystem.GetRandomTempFilePath(null);
                    File.WriteAllBytes(path, value);

                    try
                    {
                        m_oContactItem.AddPicture(path);
                    }
                    catch (Exception ex)
                    {
                        // A failed AddPicture is logged, and the setter returns without marking
                        // the item changed.
                        Logger.LogError($"Picture could not be added to Outlook contact with ItemGUID = '{ItemGuid}'", ex);
                        return;
                    }
                }

                // Reached after a removal or a successful add.
                IsChanged = true;
            }
        }

        public override string GetRelatedItemValue(jalsaRen.Core.Interfaces.ILocalItemStore itemStore, jalsaRen.Core.Xml.SynchronizationSettings.OutlookField fieldInfo, jalsaRen.Core.Data.OutlookItem item)
        {
            var baseValue = base.GetRelatedItemValue(itemStore, fieldInfo, item);
            // When the base lookup gives null or empty, the value falls back to the item's Company
            // field.
            return string.IsNullOrEmpty(baseValue) ? item.GetString("Company") : baseValue;
        }

        public override bool IsValidItemType(object item)
        {
            // Compares the COM type name reported by Visual Basic's TypeName, so any object whose
            // type name is ContactItem is accepted.
            return Information.TypeName(item) == "ContactItem";
        }

        protected override void OnSave()
        {
            m_oContactItem.Save();
        }

        public override void Close(OlInspectorClose saveMode)
        {
            m_oContactItem.Close(saveMode);
        }

        public override void Remove()
        {
            m_oContactItem.Delete();
        }

        public override void Move(FolderBase folder)
        {
            m_oContactItem.Move(folder.MAPIFolder);
        }

        public override bool TryReadSecuredProperty(string outlookFieldName, out object value)
        {
            // Looks up the named property on the ISafeContactItem interface of the Redemption
            // wrapper. The boolean result tells whether the property was read.
            return ReflectionHelper.GetPublicPropertyValue<object>(this.SafeContactItem, typeof(ISafeContactItem), outlookFieldName, out value);
        }

        private string GetEmailAddress(string emailAddress, string emailAddressType, string emailAddressEntryId,
            int originalDisplayNamePropertyId)
        {
            // Only Exchange entries (type "EX") need translation. Any other type, such as "SMTP",
            // returns the stored address as is.
            if (emailAddressType != "EX")
            {
                return emailAddress;
            }

            // An Exchange slot with neither an address nor an entry id is treated as empty.
            if (string.IsNullOrEmpty(emailAddress) && string.IsNullOrEmpty(emailAddressEntryId))
            {
                return null;
            }

            // Resolves the slot's named-property id within the given property set to a tag and
            // reads that field from the item. A non-empty value is returned before any address
            // lookup.
            var id = this.SafeContactItem.GetIDsFromNames("{00062004-0000-0000-C000-000000000046}", originalDisplayNamePropertyId);
            var result = (string)this.SafeContactItem.Fields[id];
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            // Last resort: the application resolves the slot's entry id to an SMTP address.
            return this.OutlookApplication.GetSmtpAddress(emailAddressEntryId);
        }

        public override bool SetSecuredProperty(string outlookFieldName, object propertyValue)
        {
            // Only Body is written, and it goes through the Redemption wrapper. Returning false
            // for any other field tells the caller it was not handled here. A null value is
            // written as a null body.
            if (outlookFieldName != "Body")
            {
                return false;
            }

            this.SafeContactItem.Body = propertyValue != null ? propertyValue.ToString() : null;
            return true;
        }

        public override string BillingInformation
        {
            get
            {
                return m_oContactItem.BillingInformation;
            }

            set
            {
                m_oContactItem.BillingInformation = value;
                IsChanged = true;
            }
        }

        public override string  Categories
        {
            get
            {
                return m_oContactItem.Categories;
            }

            protected set
            {
                // Categories are never written on IMAP stores; the write is skipped without
                // marking the item changed.
                if (this.IsStoreImap())
                {
                    return;
                }

                // An unchanged value returns early, so IsChanged stays as it was.
                if (m_oContactItem.Categories == value)
                {
                    return;
                }

                m_oContactItem.Categories = value;
                IsChanged = true;
            }
        }

        public override Importance Importance
        {
            get
            {
                // Converts between the two importance enums by numeric value, in both the getter
                // and the setter.
                return (Importance)m_oContactItem.Importance;
            }

            set
            {
                m_oContactItem.Importance = (Microsoft.Office.Interop.Outlook.OlImportance)value;
                IsChanged = true;
            }
        }

        public override OlSensitivity Sensitivity
        {
            get
            {
                return m_oContactItem.Sensitivity;
            }
        }

        public override string FolderName
        {
            get
            {
                // Fixed folder name used as the key for the licence and permission checks in
                // ItemBaseHelper and Library.
                return ("Contacts");
            }
        }

        public override Inspector GetInspector()
        {
            return new Inspector(this.OutlookApplication, m_oContactItem.GetInspector);
        }

        public bool IsSynchronizationWithOutlookEnabled(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore)
        {
            // Three gates apply in order: the licence permits export or sync for Contacts, the
            // contact is in the default folder, and new-item synchronization is enabled.
            if (!ItemBaseHelper.IsExportOrSynchronizationAllowed(itemStore, this.FolderName))
            {
                return false;
            }

            if (!this.IsInDefaultFolder())
            {
                return false;
            }

            return ItemBaseHelper.IsNewItemSynchronizationWithOutlookEnabled(this.OutlookApplication, itemStore, (Interfaces.IItemBase)this);
        }

        public bool IsSynchronizedWithOutlook(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore)
        {
            // Applies the same rule as the synchronize checks, with isDelete false.
            return CanSynchronize(itemStore, false);
        }

        public bool IsImportToOutlookEnabled(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore)
        {
            if (!ItemBaseHelper.IsExportOrSynchronizationAllowed(itemStore, this.FolderName))
            {
                return false;
            }

            return this.IsImportEnabled(itemStore);
        }

        public bool IsImportEnabled(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore)
        {
            // Import is offered only when the contact is not already auto-synchronized, the
            // database and agent are ready, and full automatic synchronization is off. If all
            // three hold, the licence decides.
            if (IsAutoSyncEnabled)
            {
                return false;
            }

            if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
            {
                return false;
            }

            if (ApplicationSettings.IsFullAutomaticSynchronizationAllowed)
            {
                return false;
            }

            return Library.IsImportItemToOutlookPermitted(itemStore, FolderName);
        }

        public override bool CanImport(PermissionsManager permissionsManager)
        {
            // Contacts are importable whatever the permissions manager holds.
            return true;
        }

        public override bool CanSynchronizeFromOutlook(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore)
        {
            // The base class check must pass before the contact-specific rule in CanSynchronize
            // applies. CanSynchronizeToOutlook below follows the same pattern.
            if (!base.CanSynchronizeFromOutlook(itemStore))
            {
                return false;
            }

            return CanSynchronize(itemStore);
        }

        /// <summary>
        /// Nothing syncs without licence permission, or when the default store runs in Exchange
        /// Online mode. If full automatic synchronization is allowed, the contact syncs unless a
        /// new-contact or private-contact setting excludes it. Otherwise the per-contact
        /// IsAutoSyncEnabled flag decides.
        /// </summary>
        private bool CanSynchronize(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, bool isDelete = false)
        {
            if (!ItemBaseHelper.IsExportOrSynchronizationAllowed(itemStore, this.FolderName))
            {
                return false;
            }

            if (this.OutlookApplication.IsDefaultStoreInExchangeOnlineMode())
            {
                return false;
            }

            if (ApplicationSettings.IsFullAutomaticSynchronizationAllowed)
            {
                // Example: full sync allowed, DoNotSyncNewContactsFromOutlook set, and isDelete
                // false. A contact never imported returns false here, and the private-contact
                // check is not reached on this path.
                if (!isDelete && ApplicationSettings.DoNotSyncNewContactsFromOutlook)
                {
                    return IsImported(itemStore);
                }

                // Reached for deletes, or when new contacts may sync. Private contacts are then
                // excluded if DoNotSyncPrivateContacts is set.
                if (!CanSynchronizePrivateContact())
                {
                    return false;
                }

                return true;
            }

            if (IsAutoSyncEnabled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool CanSynchronizeToOutlook(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            if (!base.CanSynchronizeToOutlook(itemStore, itemGuid))
            {
                return false;
            }

            return CanSynchronize(itemStore);
        }

        public bool CanSynchronizePrivateContact()
        {
            try
            {
                // Reading Sensitivity can throw a COMException. Such a failure is logged and the
                // contact is treated as not synchronizable.
                if (IsPrivate && ApplicationSettings.DoNotSyncPrivateContacts)
                {
                    return false;
                }

                return true;
            }
            catch (COMException ex)
            {
                Logger.LogError("Unable to check whether the contact is private", ex);
                return false;
            }
        }

        public override bool CanRemoveFromOutlook(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            // Uses the delete variant, so DoNotSyncNewContactsFromOutlook does not block removal.
            // RemoveOutlookContacts must also be set.
            if (!CanSynchronize(itemStore, true))
            {
                return false;
            }

            return ApplicationSettings.RemoveOutlookContacts;
        }

        public override bool IsAutoSyncEnabled
        {
            get
            {
                // In Exchange Online mode the flag is reported off, whatever the user property
                // holds.
                if (this.OutlookApplication.IsDefaultStoreInExchangeOnlineMode())
                {
                    return false;
                }

                // The flag counts only when the contact has an ItemGuid and the "jalsaRen" user
                // property is true. A missing property counts as false.
                if (!ItemGuid.HasValue || !this.GetBooleanUserProperty("jalsaRen").GetValueOrDefault())
                {
                    return false;
                }

                // Even with the property set, the loaded licence can switch automatic contact
                // synchronization off.
                return !((UserLicenseHelper)UserLicenseLocalHelper.Instance).IsFunctionalityRestrictedByLoadedLicense(Functionality.ContactsAutomaticSynchronizationWithOutlook);
            }

            set
            {
                // Writes the same user property the getter reads. The getter can still return
                // false for its other reasons.
                this.SetBooleanUserProperty("jalsaRen", value, true);
            }
        }

        public bool IsImported(jalsaRen.Core.Interfaces.ILocalItemStore itemStore)
        {
            return ItemBaseHelper.IsItemImportedToOutlook(itemStore, this);
        }

        public bool IsPrivate
        {
            get
            {
                // Only olPrivate counts as private; every other sensitivity does not.
                return m_oContactItem.Sensitivity == Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate;
            }
        }

        public SafeContactItem SafeContactItem
        {
            get
            {
                // Returns the wrapper built on an earlier call, so all guarded access shares one
                // SafeContactItem.
                if (this.safeContactItem != null)
                {
                    return this.safeContactItem;
                }

                this.safeContactItem = RedemptionObjectBuilder.CreateSafeContactItem();
                this.safeContactItem.Item = m_oContactItem;

                return this.safeContactItem;
            }
        }
    }
}
