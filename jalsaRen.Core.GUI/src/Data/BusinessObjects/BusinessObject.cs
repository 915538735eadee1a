using System;
using System.Linq;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Extensions;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;

namespace jalsaRen.Core.GUI.Data.BusinessObjects {
    /// <summary>
    /// Represents the Outlook item. Used for editing of this item.
    /// </summary>
    [Serializable]
    public class BusinessObject : OutlookItem {
        /// <summary>
        /// Item storage that we work with.
        /// </summary>
        protected readonly IUserLicenseLocalItemStore itemStore;

        /// <summary>
        /// Both are created once in each public constructor; the protected parameterless
        /// constructor leaves them and itemStore null.
        /// </summary>
        protected readonly ControlPermissions controlPermissions;
        protected readonly ActionsExecutor actionsExecutor;

        /// <summary>
        /// Indicates if current item is new.
        /// </summary>
        public bool IsNewItem {
            get {
                return isNewItem;
            }
        }
        /// <summary>
        /// New until LoadFromDatabase succeeds; permission checks treat new and existing items
        /// differently.
        /// </summary>
        protected bool isNewItem = true;

        /// <summary>
        /// This flag suspends the validation process of a business object. 
        /// Useful while copying one business object to another to supress premature validation.
        /// </summary>
        protected bool suspendValidation;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObject"/> class.
        /// <see cref="BusinessObject.LoadFromDatabase"/> should be explicitly called.
        /// </summary>
        protected BusinessObject() :
            base(0) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObject"/> class.
        /// <see cref="BusinessObject.LoadFromDatabase"/> should be explicitly called.
        /// </summary>
        /// <param name="itemStore">Item store that should be used.</param>
        public BusinessObject(IUserLicenseLocalItemStore itemStore) :
            base(0) {
            // Every later field check and permission lookup depends on the item store, so a
            // missing one fails at construction.
            if (itemStore == null) {
                throw new ArgumentNullException("itemStore");
            }
            this.itemStore = itemStore;
            controlPermissions = new ControlPermissions(this.itemStore);
            // A bare item store gets a plain executor, while a container gets a form executor;
            // subclasses may override either factory.
            actionsExecutor = CreateActionsExecutor(this.itemStore);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObject"/> class.
        /// <see cref="BusinessObject.LoadFromDatabase"/> should be explicitly called.
        /// </summary>
        /// <param name="outlookItemContainer">Outlook container that should be used.
        /// Item store will be retrieved from container.</param>
        public BusinessObject(IOutlookItemContainer outlookItemContainer) :
            base(0) {
            if (outlookItemContainer == null) {
                throw new ArgumentNullException("outlookItemContainer");
            }
            if (outlookItemContainer.ItemStore == null) {
                throw new ArgumentNullException("ItemStore");
            }
            itemStore = outlookItemContainer.ItemStore;
            controlPermissions = new ControlPermissions(this.itemStore);
            // The container's item store is used, so it must be present as well as the container.
            actionsExecutor = CreateFormActionsExecutor(outlookItemContainer);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObject"/> class
        /// for specific item with specific item store.
        /// </summary>
        /// <param name="itemGuid">Guid of the item.</param>
        /// <param name="folderName">Name of the Outlook folder.</param>
        /// <param name="itemStore">Item store that should be used.</param>
        public BusinessObject(Guid itemGuid, string folderName,
            IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, folderName, 0) {
            // An empty folder name is rejected as well as null, because items are loaded by GUID
            // and folder name.
            if (string.IsNullOrEmpty(folderName)) {
                throw new ArgumentNullException("folderName");
            }
            if (itemStore == null) {
                throw new ArgumentNullException("itemStore");
            }
            this.itemStore = itemStore;
            controlPermissions = new ControlPermissions(this.itemStore);
            actionsExecutor = CreateActionsExecutor(this.itemStore);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObject"/> class
        /// for specific item with specific Outlook container.
        /// </summary>
        /// <param name="itemGuid">Guid of the item.</param>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="outlookItemContainer">Outlook container that should be used.
        /// Item store will be retrieved from container.</param>
        public BusinessObject(Guid itemGuid, string folderName,
            IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, folderName, 0) {
            if (string.IsNullOrEmpty(folderName)) {
                throw new ArgumentNullException("folderName");
            }
            if (outlookItemContainer == null) {
                throw new ArgumentNullException("outlookItemContainer");
            }
            if (outlookItemContainer.ItemStore == null) {
                throw new ArgumentNullException("ItemStore");
            }
            itemStore = outlookItemContainer.ItemStore;
            controlPermissions = new ControlPermissions(this.itemStore);
            actionsExecutor = CreateFormActionsExecutor(outlookItemContainer);
        }

        /// <summary>
        /// Creates the actions executor for the given ItemStore, called in the constructor
        /// </summary>
        /// <param name="itemStore">The item storage.</param>
        /// <returns>Instance of <see cref="ActionsExecutor"/> class</returns>
        protected virtual ActionsExecutor CreateActionsExecutor(IUserLicenseLocalItemStore itemStore) {
            return new ActionsExecutor(itemStore, this);
        }

        /// <summary>
        /// Creates the actions executor for the given OutlookItemContainer, called in the constructor
        /// </summary>
        /// <param name="outlookItemContainer">The outlook item container.</param>
        /// <returns>Instance of <see cref="ActionsExecutor"/> class, or derived type <see cref="OutlookFormActionsExecutor"/></returns>
        protected virtual ActionsExecutor CreateFormActionsExecutor(IOutlookItemContainer outlookItemContainer) {
            return new OutlookFormActionsExecutor(outlookItemContainer, this);
        }

        /// <summary>
        /// Loads the item from database.
        /// </summary>
        public void LoadFromDatabase() {
            // Just load the base item and copy all data to current item
            OutlookItem outlookItem = itemStore.LoadItem(ItemGuid, FolderName);
            // Loading a GUID that the store does not hold throws instead of leaving a half-filled
            // object.
            if (outlookItem == null) {
                throw new InvalidOperationException(
                    string.Format("Item with GUID '{0}' not found", ItemGuid));
            }

            // Validation is suspended while copying so stored values, even those now invalid or
            // empty mandatory ones, load without rejection or change events.
            suspendValidation = true;

            try {
                outlookItem.CopyTo(this);
            }
            finally {
                // Reset in finally so a failing copy does not leave validation switched off.
                suspendValidation = false;
            }

            // Set only after a successful copy; if copying throws, the item still counts as new.
            isNewItem = false;
        }

        /// <summary>
        /// Loads item from database and calls OnAfterLoad method afterwords.
        /// </summary>
        public void LoadFromDatabaseAndInitialize() {
            LoadFromDatabase();
            OnAfterLoad();
        }

        /// <summary>
        /// When the target is a business object, its validation is suspended for the copy and
        /// turned back on afterwards even if the copy fails.
        /// </summary>
        public override void CopyTo(OutlookItem targetItem) {
            try {
                var targetItemBO = targetItem as BusinessObject;
                if (targetItemBO != null) {
                    targetItemBO.suspendValidation = true;
                }
                base.CopyTo(targetItem);
            }
            finally {
                var targetItemBO = targetItem as BusinessObject;
                if (targetItemBO != null) {
                    targetItemBO.suspendValidation = false;
                }
            }
        }

        /// <summary>
        /// Converts this <see cref="BusinessObject"/> to <see cref="OutlookItem"/>.
        /// </summary>
        public OutlookItem GetOutlookItem() {
            // A plain OutlookItem target has no validation, so every field is copied as is.
            var outlookItem = new OutlookItem(ItemGuid, FolderName);
            CopyTo(outlookItem);
            return outlookItem;
        }

        /// <summary>
        /// Checks whether the given value can be set to the field
        /// using field validation rules.
        /// </summary>
        /// <param name="fieldName">The name of the field to set values
        /// to. Could be a regular field or an enumeration field or a UserProperty field (post-fixed by "_U")</param>
        /// <param name="itemType">The type of the value that will be set to the field (if null, type will be
        /// determined by the <paramref name="itemValue"/>).</param>
        /// <param name="itemValue">The value that should be assigned to the field. Note that
        /// not all types could be assigned to the field (see comment for <see cref="SetFieldValue"/>
        /// </param>
        /// <returns>True if the value can be set, False otherwise.</returns>
        public bool TrySetFieldValue(string fieldName, Type itemType = null, object itemValue = null) {
            // While suspended, values are written without validation and without raising
            // OnFieldValueChanged.
            if (suspendValidation) {
                base.SetFieldValue(fieldName, itemType, itemValue);
                return true;
            }

            // A rejected value leaves the field unchanged and raises no change notification.
            if (!Validate(fieldName, itemValue)) {
                return false;
            }
            // Store previous value of the field to further comparison in
            // FieldValueHasBeenChanged event handler.

            object oldValue = this[fieldName];

            // The old value is read before writing so change handlers can compare both.
            base.SetFieldValue(fieldName, itemType, itemValue);

            // New value has been assigned to the field - let's call the function which might do something useful with this information

            OnFieldValueChanged(fieldName, itemValue, oldValue);
            return true;
        }

        /// <summary>
        /// Sets the specified value to the field. Value t he field, the fieldName of which
        /// we should pass in. "Field" could be a regular field or an enumeration field
        /// or a UserProperty field (post-fixed by "_U").
        /// Type of the value:
        /// 1. For fields of regular types - any type (except Decimal) and null
        /// 2. For Decimal fields -  Double, Float and null
        /// 3. For Boolean fields -  Boolean and null
        /// 4. For DateTime fields - DateTime and null
        /// 5. For Identifier enumerations - Guid and null
        /// 6. For UserProperty fields - one of the types mentioned above
        /// </summary>
        /// <param name="fieldName">The name of the field to set values
        /// to. Could be a regular field or an enumeration field or a UserProperty field (post-fixed by "_U")</param>
        /// <param name="itemType">The type of the value that will be se to the field (if null, type will be
        /// determined by the <paramref name="itemValue"/>).</param>
        /// <param name="itemValue">The value that should be assigned to the field. Note that
        /// not all types could be assigned to the field (see comment for this method).</param>
        public override sealed void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null) {
            // Sealed so every assignment goes through validation; a rejected value is silently
            // dropped, and callers needing the result should use TrySetFieldValue.
            TrySetFieldValue(fieldName, itemType, itemValue);
        }

        /// <summary>
        /// Gets type of Mandatory for line on Form
        /// </summary>
        /// <param name="fieldName">The field name</param>
        public virtual ColumnMandatoryType GetFieldMandatoryType(string fieldName) {
            return controlPermissions.GetControlMandatoryType(FolderName, fieldName);
        }

        /// <summary>
        /// Returns true if field has property Mandatory set
        /// </summary>
        /// <returns>If field is Mandatory</returns>
        public bool IsFieldMandatory(string fieldName) {
            ColumnMandatoryType mandatory;

            mandatory = GetFieldMandatoryType(fieldName);

            // Any mandatory type not listed here throws, so a new enum member must be added to
            // this switch.
            switch (mandatory) {
                case ColumnMandatoryType.None:
                case ColumnMandatoryType.Optional:
                    return false;
                case ColumnMandatoryType.Unique:
                case ColumnMandatoryType.Mandatory:
                    return true;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Determines whether the specified field is read-only.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <returns>
        ///   <c>true</c> if the specified field is read-only; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsFieldReadOnly(string fieldName) {
            // Null or empty names throw rather than being treated as editable.
            if (string.IsNullOrEmpty(fieldName)) {
                throw new ArgumentNullException("fieldName");
            }

            if (base.IsFieldReadOnly(fieldName)) {
                return true;
            }

            // System columns skip the private-item and control permission checks and are editable
            // unless the base says otherwise.
            if (itemStore.IsSystemColumn(fieldName)) {
                return false;
            }

            if (fieldName == Fields.Private) {
                // The private flag is locked when the user may not edit private items, before the
                // general control permissions are consulted.
                var isPrivatePermission = PrivateItemHelper.CanUserEditPrivateItem(this.itemStore, this);
                if (!isPrivatePermission) {
                    return true;
                }
            }

            ControlPermissionType type = controlPermissions.GetControlPermissionType(this, fieldName, isNewItem);

            // Hidden fields are treated as read-only too, so they cannot be edited.
            if (type == ControlPermissionType.Disabled || type == ControlPermissionType.ReadOnly) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Invokes all specified OnValueChanged actions.
        /// </summary>
        /// <param name="actions">The actions.</param>
        public void InvokeOnValueChangedActions(jalsaRen.Core.Xml.Actions.Action[] actions) {
            actionsExecutor.InvokeActions(actions, ActionEventType.OnValueChanged);
        }

        /// <summary>
        /// Validates all the fields in the <see cref="BusinessObject"/> instance.
        /// </summary>
        /// <param name="displayOptionalMessages">Whether messages of a non-critical nature are also displayed.</param>
        /// <returns>True if validation passed, False otherwise.</returns>
        public virtual bool Validate(bool displayOptionalMessages = true) {
            // The base accepts everything; derived classes call this first and add their own
            // checks.
            return true;
        }

        /// <summary>
        /// Called after the <see cref="BusinessObject"/> is loaded from the database.
        /// </summary>
        public virtual void OnAfterLoad() {
        }

        /// <summary>
        /// Called after the <see cref="BusinessObject"/> is saved to a database. Useful for reloading 
        /// necessary NewOutlookItems and fill in the fields with new values.
        /// </summary>
        public virtual void OnAfterSave() {
        }

        /// <summary>
        /// Called before the <see cref="BusinessObject"/> is saved to a database.
        /// </summary>
        /// <returns>True if the saving should continue, False otherwise.</returns>
        public virtual bool OnBeforeSave() {
            return true;
        }

        /// <summary>
        /// Called after the <see cref="BusinessObject"/> is removed in a database.
        /// </summary>
        public virtual void OnAfterRemove() {
        }

        /// <summary>
        /// Called after the <see cref="BusinessObject"/> is refreshed in a database.
        /// </summary>
        public virtual void OnAfterRefresh() {
        }

        /// <summary>
        /// Returns a copy of <see cref="OutlookItem"/>. Required due to Object.MemberwiseClone().
        /// </summary>
        protected override OutlookItem CreateItemForCopy() {
            // The copy uses the plain constructor with this item store, so a copy made through the
            // base never keeps a form executor.
            return new BusinessObject(ItemGuid, FolderName, itemStore);
        }

        /// <summary>
        /// Returns a copy of this <see cref="OutlookItem"/> transforming it to BusinessObject if needed.
        /// </summary>
        public override sealed OutlookItem Copy() {
            var copy = (BusinessObject)base.Copy();
            // The copy runs the after-load hook as a freshly loaded item would.
            copy.OnAfterLoad();

            return copy;
        }

        /// <summary>
        /// Converts the outlook item to internal <see cref="OutlookItem"/>.
        /// </summary>
        public OutlookItem CopyToOutlookItem() {
            OutlookItem helperItem = new OutlookItem(ItemGuid, FolderName);
            CopyTo(helperItem);
            return helperItem;
        }

        /// <summary>
        /// Only empty or default values can fail here; any non-empty value passes, and empty passes
        /// when the field is not mandatory or the check is suppressed.
        /// </summary>
        public virtual bool Validate(string fieldName, object itemValue, bool suppressMandatoryRuleCheck = false) {
            if (!itemValue.IsNullOrEmptyOrDefault()) {
                return true;
            }

            if (suppressMandatoryRuleCheck) {
                return true;
            }

            return !IsFieldMandatory(fieldName);
        }

        /// <summary>
        /// Called when a field value has been changed.
        /// </summary>
        /// <param name="fieldName">The name of the field.</param>
        /// <param name="newValue">The new value of the field.</param>
        /// <param name="oldValue">The old value of the field.</param>
        protected virtual void OnFieldValueChanged(string fieldName, object newValue, object oldValue) {
        }

        /// <summary>
        /// Validates that the field is of the proper type and between 0 and 1.
        /// </summary>
        /// <param name="fieldName">The name of the field that should be validated.</param>
        /// <param name="value">The value that should be validated.</param>
        protected bool ValidatePercentField(string fieldName, object value) {
            // Null passes, so an empty percentage is left to the mandatory rule.
            if (value == null) {
                return true;
            }

            IComparable compValue;
            switch (value) {
                case decimal _:
                case double _:
                case float _:
                case int _:
                    compValue = (IComparable) value;
                    break;
                // Strings are accepted only when they parse to a decimal; other types are logged
                // and rejected.
                case string strValue when strValue.ToNullableDecimal().HasValue:
                    compValue = strValue.ToNullableDecimal().Value;
                    break;
                default:
                    Logger.LogWarning(fieldName + " value is of '" + value.GetType().Name + "' data type which is invalid.");
                    return false;
            }

            // Bounds are converted to the value's own type so CompareTo works; 0.5 passes, 1.2 and
            // -0.1 fail, and an int passes only as 0 or 1.
            return (compValue.CompareTo(Convert.ChangeType(0, compValue.GetType())) >= 0
                && compValue.CompareTo(Convert.ChangeType(1, compValue.GetType())) <= 0)
                ;
        }
    }
}
