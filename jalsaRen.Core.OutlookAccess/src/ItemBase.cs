/*
 * Base for wrappers around an Outlook item COM object, giving subclasses one access path to
 * fields, user properties, categories, Redemption recipients and the copy of a CRM record into the
 * item. The string indexer tries three places in a fixed order: the subclass's secured-property
 * hooks, then a .NET property found by reflection, then a user property. Every write through the
 * wrapper sets IsChanged, and Save clears it after the subclass's OnSave. Dispose unhooks the
 * Write event if BindWriteEvent attached it and then releases OutlookObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Exception = System.Exception;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Base of the wrappers of Outlook items. Fields are read and written by their Outlook field name
    /// (secured fields through Redemption, plain ones on the Outlook object, anything else as a user
    /// property); the CRM link is the item GUID kept in BillingInformation.
    /// </summary>
    public abstract class ItemBase : DisposableObject, IItemBase, jalsaRen.Core.Interfaces.IIndexableDataItem
    {
        /// <summary>
        /// Outlook returns this date for an unset date field.
        /// </summary>
        public static readonly DateTime OfficeDateTimeUnspecified = new DateTime(4501, 1, 1);

        /// <summary>
        /// PSETID_Task property set.
        /// </summary>
        protected const string TASK_PROPERTY_BASE_GUID = "{00062003-0000-0000-C000-000000000046}";

        /// <summary>
        /// PS_PUBLIC_STRINGS property set, where the product's own named properties live.
        /// </summary>
        protected const string JALSAREN_EXTENDED_PROPERTY_BASE_GUID = "{00020329-0000-0000-C000-000000000046}";

        /// <summary>
        /// Searched first by FindOutlookProperty; the runtime type of OutlookObject is the last
        /// fallback.
        /// </summary>
        private readonly Type outlookItemType;

        protected ItemBase(IOutlookApplication application, Type outlookItemType, bool isFromInspector)
        {
            this.OutlookApplication = application ?? throw new ArgumentNullException(nameof(application));
            this.outlookItemType = outlookItemType ?? throw new ArgumentNullException(nameof(outlookItemType));
            this.IsFromInspector = isFromInspector;
        }

        #region Members the item types define

        /// <summary>
        /// The wrapped interop object. Reflection reads and writes target it, and Dispose releases
        /// it.
        /// </summary>
        protected abstract object OutlookObject { get; }
        public abstract OlDefaultFolders DefaultFolder { get; }
        public abstract string EntryID { get; }
        public abstract string FileAs { get; }
        public abstract string FolderName { get; }
        public abstract string BillingInformation { get; set; }
        public abstract string Categories { get; protected set; }
        public abstract Importance Importance { get; set; }
        public abstract OlSensitivity Sensitivity { get; }
        public abstract bool IsAutoSyncEnabled { get; set; }
        public abstract void Display(bool modal);
        public abstract FolderBase GetParentFolder();
        public abstract Inspector GetInspector();
        public abstract bool IsValidItemType(object item);
        public abstract void Close(OlInspectorClose saveMode);
        public abstract void Remove();
        public abstract void Move(FolderBase folder);
        public abstract bool CanImport(PermissionsManager permissionsManager);
        /// <summary>
        /// Hooks that the indexer tries first. A false return sends the field on to the reflection
        /// and user-property paths.
        /// </summary>
        public abstract bool TryReadSecuredProperty(string outlookFieldName, out object value);
        public abstract bool SetSecuredProperty(string outlookFieldName, object propertyValue);
        protected abstract void OnSave();
        /// <summary>
        /// Runs before the Write event in OnOutlookItemWrite and may already set Cancel.
        /// </summary>
        protected abstract void OnWrite(ref bool Cancel);

        #endregion

        /// <summary>
        /// Keeps BindWriteEvent from subscribing twice and tells Dispose whether to unsubscribe.
        /// </summary>
        private bool writeEventBound;

        /// <summary>Raised when Outlook saves the item, after <see cref="OnWrite"/>; setting Cancel stops the save.</summary>
        public event System.ComponentModel.CancelEventHandler Write;

        /// <summary>Starts listening to the Outlook item's Write event (once).</summary>
        public void BindWriteEvent()
        {
            // An object without ItemEvents_10_Event is left unbound, and the flag stays false so
            // that Dispose skips the unsubscribe.
            if (writeEventBound || !(OutlookObject is ItemEvents_10_Event events))
                return;
            events.Write += OnOutlookItemWrite;
            writeEventBound = true;
        }

        private void OnOutlookItemWrite(ref bool Cancel)
        {
            OnWrite(ref Cancel);
            // Cancel from OnWrite becomes the starting value for handlers, who can keep or reverse
            // it. For example, OnWrite sets true and a handler sets false, so the save proceeds.
            var args = new System.ComponentModel.CancelEventArgs(Cancel);
            Write?.Invoke(this, args);
            Cancel = args.Cancel;
        }

        public IOutlookApplication OutlookApplication { get; }

        /// <summary>
        /// True when the item was taken from an open inspector window.
        /// </summary>
        public bool IsFromInspector { get; }

        /// <summary>
        /// Set by every write through this wrapper, cleared by Save.
        /// </summary>
        public bool IsChanged { get; protected set; }

        public void Display()
        {
            this.Display(false);
        }

        public void Save()
        {
            // If OnSave throws, IsChanged stays set.
            this.OnSave();
            this.IsChanged = false;
        }

        /// <summary>
        /// The CRM item GUID, stored in BillingInformation; null when that holds no GUID.
        /// </summary>
        public Guid? ItemGuid
        {
            get
            {
                var billingInformation = this.BillingInformation;
                Guid guid;
                // Null or any text Guid.TryParse rejects gives null rather than an exception.
                return Guid.TryParse(billingInformation, out guid) ? guid : (Guid?)null;
            }
            set
            {
                // Null clears the link; a GUID is written in the default hyphenated 8-4-4-4-12 hex
                // form.
                this.BillingInformation = value?.ToString();
            }
        }

        /// <summary>
        /// As a data item the Outlook item is identified by its CRM GUID (empty while it has none).
        /// </summary>
        Guid jalsaRen.Core.Interfaces.IItemIdentificator.ItemGuid => this.ItemGuid.GetValueOrDefault();

        public virtual bool IsSynchronized
        {
            // Stored as the yes/no user property "jalsaRen", and a missing property reads as
            // false. Setting false writes false rather than removing the property.
            get { return this.GetBooleanUserProperty("jalsaRen").GetValueOrDefault(); }
            set { this.SetBooleanUserProperty("jalsaRen", value); }
        }

        public bool? IsTemporary
        {
            // Absent reads as null, and setting null removes the property. The CanSynchronize
            // checks treat null as not temporary.
            get { return this.GetBooleanUserProperty(OutlookItemUserProperties.IsTemporary); }
            set { this.SetBooleanUserProperty(OutlookItemUserProperties.IsTemporary, value); }
        }

        /// <summary>
        /// Whether the item was created in Outlook by the user (rather than from the CRM); kept on the
        /// item so that every wrapper of it sees the same value.
        /// </summary>
        public bool ItemLocallyOriginated
        {
            get { return this.GetBooleanUserProperty(KnownUserPropertyNames.ItemLocallyOriginated).GetValueOrDefault(); }
            set { this.SetBooleanUserProperty(KnownUserPropertyNames.ItemLocallyOriginated, value); }
        }

        /// <summary>
        /// Field of the Outlook item by its Outlook field name.
        /// </summary>
        public object this[string outlookFieldName]
        {
            get
            {
                object value;
                // Order matters: secured fields shadow Outlook properties of the same name, and
                // those shadow user properties.
                if (this.TryReadSecuredProperty(outlookFieldName, out value))
                {
                    return value;
                }

                var property = this.FindOutlookProperty(outlookFieldName);
                if (property != null)
                {
                    // The property may come from an interop interface, so the getter is invoked on
                    // OutlookObject through reflection.
                    return property.GetValue(this.OutlookObject, null);
                }

                // Null when no such user property exists.
                return this.GetOutlookItemUserPropertyValue(outlookFieldName);
            }
            set
            {
                // DBNull from data rows is treated as null on every path below.
                if (value == DBNull.Value)
                {
                    value = null;
                }

                if (this.SetSecuredProperty(outlookFieldName, value))
                {
                    this.IsChanged = true;
                    return;
                }

                var property = this.FindOutlookProperty(outlookFieldName);
                // A read-only property is not written here; the value goes on to a user property
                // of the same name.
                if (property != null && property.CanWrite)
                {
                    // ConvertValue fits the value to the property type. For example, null for a
                    // DateTime field becomes OfficeDateTimeUnspecified, and 2 for an enum property
                    // becomes the member whose value is 2.
                    property.SetValue(this.OutlookObject, ConvertValue(value, property.PropertyType), null);
                    this.IsChanged = true;
                    return;
                }

                if (value == null)
                {
                    // On the user-property path null deletes the property. IsChanged is set only
                    // when there was a property to delete.
                    this.RemoveOutlookItemUserProperty(outlookFieldName);
                    return;
                }

                // The Outlook type follows the value's CLR type, for example 3.5 gives olNumber
                // and "x" gives olText. SetOutlookItemUserProperty sets IsChanged.
                this.SetOutlookItemUserProperty(outlookFieldName, GetUserPropertyType(value), value);
            }
        }

        /// <summary>
        /// Reads a field that is served only through the secured (Redemption) item.
        /// </summary>
        protected object ReadSecuredProperty(string outlookFieldName)
        {
            object value;
            // Null when the secured path does not serve the field; no fallback path is tried.
            return this.TryReadSecuredProperty(outlookFieldName, out value) ? value : null;
        }

        #region User properties

        public object GetOutlookItemUserPropertyValue(string propertyName)
        {
            UserProperties userProperties = null;
            UserProperty userProperty = null;
            try
            {
                userProperties = this.GetUserProperties();
                // The second argument limits Find to custom properties; a missing one yields null.
                userProperty = userProperties.Find(propertyName, true);
                return userProperty?.Value;
            }
            finally
            {
                InteropUtils.ReleaseComObject(userProperty);
                InteropUtils.ReleaseComObject(userProperties);
            }
        }

        public void SetOutlookItemUserProperty(string propertyName, OlUserPropertyType propertyType, object value, bool addToFolderFields = false)
        {
            UserProperties userProperties = null;
            UserProperty userProperty = null;
            try
            {
                userProperties = this.GetUserProperties();
                // An existing property keeps its type and folder-field setting. propertyType and
                // addToFolderFields apply only when the property is created.
                userProperty = userProperties.Find(propertyName, true) ?? userProperties.Add(propertyName, propertyType, addToFolderFields, null);
                userProperty.Value = value;
                this.IsChanged = true;
            }
            finally
            {
                InteropUtils.ReleaseComObject(userProperty);
                InteropUtils.ReleaseComObject(userProperties);
            }
        }

        public void RemoveOutlookItemUserProperty(string propertyName)
        {
            UserProperties userProperties = null;
            UserProperty userProperty = null;
            try
            {
                userProperties = this.GetUserProperties();
                userProperty = userProperties.Find(propertyName, true);
                if (userProperty == null)
                {
                    return;
                }

                userProperty.Delete();
                this.IsChanged = true;
            }
            finally
            {
                InteropUtils.ReleaseComObject(userProperty);
                InteropUtils.ReleaseComObject(userProperties);
            }
        }

        /// <summary>
        /// A null value removes the property.
        /// </summary>
        public void SetBooleanUserProperty(string propertyName, bool? value, bool addToFolderFields = false)
        {
            this.SetTypedUserProperty(propertyName, OlUserPropertyType.olYesNo, value, addToFolderFields);
        }

        public void SetIntegerUserProperty(string propertyName, int? value, bool addToFolderFields = false)
        {
            this.SetTypedUserProperty(propertyName, OlUserPropertyType.olInteger, value, addToFolderFields);
        }

        public void SetStringUserProperty(string propertyName, string value, bool addToFolderFields = false)
        {
            this.SetTypedUserProperty(propertyName, OlUserPropertyType.olText, value, addToFolderFields);
        }

        /// <summary>
        /// GUIDs are kept as text, the way GetGuidUserProperty reads them.
        /// </summary>
        public void SetGuidUserProperty(string propertyName, Guid? value, bool addToFolderFields = false)
        {
            this.SetTypedUserProperty(propertyName, OlUserPropertyType.olText, value?.ToString(), addToFolderFields);
        }

        public void SetDateTimeUserProperty(string propertyName, DateTime? value, bool addToFolderFields = false)
        {
            this.SetTypedUserProperty(propertyName, OlUserPropertyType.olDateTime, value, addToFolderFields);
        }

        private void SetTypedUserProperty(string propertyName, OlUserPropertyType propertyType, object value, bool addToFolderFields)
        {
            // Null deletes instead of storing an empty value, so a later read gives null.
            if (value == null)
            {
                this.RemoveOutlookItemUserProperty(propertyName);
                return;
            }

            this.SetOutlookItemUserProperty(propertyName, propertyType, value, addToFolderFields);
        }

        private UserProperties GetUserProperties()
        {
            // Reached by reflection because OutlookObject is typed object. Callers own the
            // returned collection and release it in finally.
            return (UserProperties)this.FindOutlookProperty("UserProperties").GetValue(this.OutlookObject, null);
        }

        private static OlUserPropertyType GetUserPropertyType(object value)
        {
            // Checked in order: long maps to olInteger, and any unlisted type falls back to
            // olText.
            if (value is bool)
                return OlUserPropertyType.olYesNo;
            if (value is int || value is short || value is byte || value is long)
                return OlUserPropertyType.olInteger;
            if (value is decimal || value is double || value is float)
                return OlUserPropertyType.olNumber;
            if (value is DateTime)
                return OlUserPropertyType.olDateTime;
            return OlUserPropertyType.olText;
        }

        #endregion

        #region Store

        public string GetStoreId()
        {
            // The parent wrapper is disposed after StoreID is read, and having no parent gives
            // null.
            using (var folder = this.GetParentFolder())
            {
                return folder?.StoreID;
            }
        }

        public bool IsStoreInExchangeMode()
        {
            var storeId = this.GetStoreId();
            // Without a store ID the answer is false, and the application is not asked. The two
            // methods below follow the same rule.
            return !string.IsNullOrEmpty(storeId) && this.OutlookApplication.IsStoreInExchangeMode(storeId);
        }

        public bool IsStoreInExchangeOnlineMode()
        {
            var storeId = this.GetStoreId();
            return !string.IsNullOrEmpty(storeId) && this.OutlookApplication.IsStoreInExchangeOnlineMode(storeId);
        }

        public bool IsStoreInExchangeCachedMode()
        {
            var storeId = this.GetStoreId();
            return !string.IsNullOrEmpty(storeId) && this.OutlookApplication.IsStoreInExchangeCachedMode(storeId);
        }

        #endregion

        #region Categories

        public void AddCategory(string categoryName)
        {
            // A null list is replaced by an empty one. Contains is an exact, case-sensitive match,
            // so duplicates are not added.
            var categories = this.GetCategoriesList() ?? new List<string>();
            if (categories.Contains(categoryName))
            {
                return;
            }

            categories.Add(categoryName);
            // For example, with "A" already present, adding "B" writes "A", the delimiter and "B"
            // through the subclass's Categories setter.
            this.Categories = string.Join(IOfficeItemBaseExtensions.COMMA_DELIMITER, categories);
        }

        public void RemoveCategory(string categoryName)
        {
            var categories = this.GetCategoriesList();
            // RemoveAll drops every exact match. When nothing was removed, Categories is not
            // written at all.
            if (categories == null || categories.RemoveAll(x => x == categoryName) == 0)
            {
                return;
            }

            this.Categories = string.Join(IOfficeItemBaseExtensions.COMMA_DELIMITER, categories);
        }

        public void RemoveAllCategories()
        {
            // Null is passed to the subclass setter to clear the field.
            this.Categories = null;
        }

        #endregion

        #region Recipients

        /// <summary>
        /// Addresses of the item's recipients of the given type (all types for RecipientType.All).
        /// </summary>
        public AddressItem[] GetRecipientsAddressItems(RecipientType recipientType = RecipientType.All)
        {
            var addressItems = new List<AddressItem>();
            RDOMail rdoItem = null;
            RDORecipients recipients = null;
            try
            {
                rdoItem = this.GetRdoItem();
                // An item with no RDOMail counterpart gives an empty array.
                if (rdoItem == null)
                {
                    return addressItems.ToArray();
                }

                recipients = rdoItem.Recipients;
                foreach (RDORecipient recipient in recipients)
                {
                    try
                    {
                        AddressItem addressItem;
                        // The RecipientType is compared as an int with the Redemption recipient
                        // Type. Recipients the translator cannot resolve are left out, so the
                        // result can be shorter than the recipient list.
                        if ((recipientType == RecipientType.All || recipient.Type == (int)recipientType)
                            && this.OutlookApplication.ExchangeAddressTranslator.TryGetAddressItem(recipient, out addressItem))
                        {
                            addressItems.Add(addressItem);
                        }
                    }
                    finally
                    {
                        // Each recipient is released inside the loop, even when the translator
                        // throws.
                        InteropUtils.ReleaseComObject(recipient);
                    }
                }
            }
            finally
            {
                InteropUtils.ReleaseComObject(recipients);
                InteropUtils.ReleaseComObject(rdoItem);
            }

            return addressItems.ToArray();
        }

        public int GetRecipientsCount(RecipientType recipientType = RecipientType.All)
        {
            // Counts only recipients the translator resolves, since it reuses the address lookup.
            return this.GetRecipientsAddressItems(recipientType).Length;
        }

        /// <summary>
        /// The Redemption counterpart of the Outlook item, or null.
        /// </summary>
        protected RDOMail GetRdoItem()
        {
            return this.OutlookApplication.GetRdoObjectFromOutlookObject(this.OutlookObject) as RDOMail;
        }

        #endregion

        #region Synchronization

        public virtual bool CanSynchronizeFromOutlook(IUserLicenseLocalItemStore itemStore)
        {
            // IsTemporary != true lets both false and unset (null) through.
            return Library.IsFolderSynchronizedWithOutlook(this.FolderName) && this.IsTemporary != true;
        }

        public virtual bool CanSynchronizeToOutlook(IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            return Library.IsFolderSynchronizedWithOutlook(this.FolderName) && this.IsTemporary != true;
        }

        public virtual bool CanRemoveFromOutlook(IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            // Removal follows the same rule as synchronizing to Outlook, so a subclass that
            // overrides CanSynchronizeToOutlook changes both.
            return this.CanSynchronizeToOutlook(itemStore, itemGuid);
        }

        public bool IsBillingInformationAccessible()
        {
            try
            {
                // The read is only a probe; its value is not used.
                var billingInformation = this.BillingInformation;
                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.LogWarning("Unable to access BillingInformation", ex);
                return false;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Logger.LogWarning("Unable to access BillingInformation", ex);
                return false;
            }
        }

        /// <summary>
        /// True when the store does not let the user modify the item (PR_ACCESS lacks MAPI_ACCESS_MODIFY).
        /// </summary>
        public bool IsReadOnly()
        {
            RDOMail rdoItem = null;
            try
            {
                rdoItem = this.GetRdoItem();
                var access = rdoItem?.Fields["http://schemas.microsoft.com/mapi/proptag/0x0FF40003"];
                // No RDO item or no value gives false, meaning not read-only. For example, 2 has
                // bit 0x1 clear, so the item is read-only, while 3 has it set.
                return access != null && (Convert.ToInt32(access) & 0x1) == 0;
            }
            finally
            {
                InteropUtils.ReleaseComObject(rdoItem);
            }
        }

        /// <summary>
        /// Value of the field's related item (its FileAs), found through the field's relation.
        /// </summary>
        public virtual string GetRelatedItemValue(ILocalItemStore itemStore, OutlookField fieldInfo, OutlookItem item)
        {
            if (string.IsNullOrEmpty(fieldInfo.RelatedTable))
            {
                return null;
            }

            // The relation type defaults to GENERAL when the field names none, and only the FileAs
            // column is requested.
            var data = new Data.RelationsManager(itemStore).GetRelatedItems(item.ItemGuid, fieldInfo.RelatedTable, new[] { "FileAs" }, fieldInfo.RelationType ?? "GENERAL");
            if (!data.DataSetHasData())
            {
                return null;
            }

            // Only the first related row counts, and a non-string FileAs gives null.
            return data.GetFirstRow()["FileAs"] as string;
        }

        /// <summary>
        /// Copies the CRM record into the Outlook item, field by field as the folder's synchronization
        /// setting lists them.
        /// </summary>
        public virtual void ImportDataFromOutlookItem(OutlookItem item, IUserLicenseLocalItemStore itemStore, OutlookSynchronization synchronization = null, bool isNew = false)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // Without explicit settings, the setting is looked up by the CRM item's FolderName.
            synchronization = synchronization ?? XmlManager.SynchronizationSettings.GetOutlookSynchronizationSetting(item.FolderName);
            foreach (var field in synchronization.Fields)
            {
                // Each field is written through the indexer, so each sets IsChanged. Nothing is
                // saved here; the caller must call Save.
                this.ImportDataFromOutlookItem(field, item, itemStore, isNew);
            }
        }

        protected virtual void ImportDataFromOutlookItem(OutlookField field, OutlookItem item, IUserLicenseLocalItemStore itemStore, bool isNew)
        {
            if (!string.IsNullOrEmpty(field.RelatedTable))
            {
                // Relation fields are filled by Library.UpdateFieldFromRelation and skip the value
                // path below.
                Library.UpdateFieldFromRelation(item, itemStore, this, field);
                return;
            }

            // A field missing from the CRM record leaves the Outlook field untouched, whereas a
            // DBNull value clears it.
            if (!item.ContainsField(field.DatabaseFieldName))
            {
                return;
            }

            object value = item[field.DatabaseFieldName];
            if (value == DBNull.Value)
            {
                value = null;
            }

            // Enumeration values are kept as GUIDs in the CRM and as the value's rank (Outlook enum
            // fields) or name (text fields) in Outlook.
            if (value is Guid && !string.IsNullOrEmpty(field.EnumerationType))
            {
                // An unknown GUID gives null, which then clears the Outlook field. An enum-typed
                // Outlook property gets the Rank, and any other field gets the Name.
                var enumValueItem = new EnumerationsManager(itemStore, true).GetEnumValueItem((Guid)value);
                var property = this.FindOutlookProperty(field.OutlookFieldName);
                value = enumValueItem == null
                    ? null
                    : property != null && property.PropertyType.IsEnum ? (object)enumValueItem.Rank : enumValueItem.Name;
            }

            this[field.OutlookFieldName] = value;
        }

        #endregion

        private PropertyInfo FindOutlookProperty(string name)
        {
            // Search order is the interop type, then its interfaces, then the runtime type of
            // OutlookObject. The first match wins, and null means none.
            return this.outlookItemType.GetProperty(name)
                   ?? this.outlookItemType.GetInterfaces().Select(x => x.GetProperty(name)).FirstOrDefault(x => x != null)
                   ?? this.OutlookObject?.GetType().GetProperty(name);
        }

        private static object ConvertValue(object value, Type targetType)
        {
            // A Nullable<T> target is handled as T.
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (value == null)
            {
                // Null becomes OfficeDateTimeUnspecified for DateTime and DateTime?, the default
                // value (0, false) for non-nullable value types, and null for reference types and
                // other nullables.
                return type == typeof(DateTime) ? OfficeDateTimeUnspecified : (targetType.IsValueType && type == targetType ? Activator.CreateInstance(targetType) : null);
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type.IsEnum)
            {
                // An enum target accepts anything Convert.ToInt32 can read, for example 2 or "2".
                return Enum.ToObject(type, Convert.ToInt32(value));
            }

            // Other values go through Convert.ChangeType, for example "5" to int 5. A value that
            // is not IConvertible is passed unchanged to the property setter.
            return value is IConvertible ? Convert.ChangeType(value, type) : value;
        }

        protected override void Dispose(bool disposing)
        {
            if (!this.Disposed && disposing)
            {
                // Write is unhooked before the object is released.
                if (writeEventBound && OutlookObject is ItemEvents_10_Event events)
                    events.Write -= OnOutlookItemWrite;
                InteropUtils.ReleaseComObject(this.OutlookObject);
            }

            base.Dispose(disposing);
        }
    }
}
