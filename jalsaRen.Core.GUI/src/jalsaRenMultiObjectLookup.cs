/*
 * Links the edited item to a single item taken from one of several folders (DataTables) under one
 * upper-case RelationType. InitUserPermissions must run first: it fills the permission field that
 * gates LoadItem and SaveAdditionalData and sets ReadOnly or Enabled. LoadItem scans DataTables in
 * order for an existing relation, shows it and makes the control read only if the user may not
 * remove that relation. SaveAdditionalData deletes the relations of this type in every listed
 * folder, saves the selected one as a UniqueRelation and can then save a GENERAL relation so that
 * the two previously linked items stay connected. The control also picks up a parent item when the
 * owning form reports a newly created related item.
 */
namespace jalsaRen.Core.GUI
{
    using DevExpress.Utils;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Data;
    using jalsaRen.Core.GUI.Data.Permissions;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.GUI.Helpers;
    using jalsaRen.Core.GUI.Interfaces;
    using static jalsaRen.Core.GUI.Resources;
    using jalsaRen.Core.Helpers;
    using jalsaRen.Core.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using CopyItemRelationInfo = jalsaRen.Core.Data.CopyItemRelationInfo;
    using Permissions = jalsaRen.Core.GUI.Data.Permissions.Permissions;

    /// <summary>
    /// Обеспечивает объект управления для создания связи с одним объектом из данных указанного типа.
    /// </summary>
    public class jalsaRenMultiObjectLookup :
        jalsaRenMultiObjectLookupBase,
        IFieldControl,
        IRelationControl,
        IOutlookControl
    {
        /// <summary>
        /// Designer category name shared by the attribute declarations of this control.
        /// </summary>
        private const string JALSAREN_CATEGORY = "jalsaRen";

        /// <summary>
        /// Assembly given to the constructor; the parameterless constructor passes the calling
        /// assembly.
        /// </summary>
        private readonly Assembly assembly;
        /// <summary>
        /// Order matters: LoadRelatedItemIdentificator and TryGetFolderName both stop at the first
        /// folder in this array that matches.
        /// </summary>
        private string[] dataTables;
        private string relationType;

        /// <summary>
        /// Идентификаторы папок, с которыми эта группа элементов управления может установить связь.
        /// </summary>
        [Category(JALSAREN_CATEGORY)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("List of folder names.")]
        public string[] DataTables
        {
            get { return dataTables; }
            set
            {
                // Each name is checked, and one bad name rejects the whole array while keeping the
                // previous value; a null array makes Any throw.
                if (value.Any(x => !ObjectTypeItem.IsFolderNameCorrect(x)))
                {
                    throw new InvalidOperationException("Entered data table is incorrect");
                }
                dataTables = value;
            }
        }

        /// <summary>
        /// Гets or sets type of relation.
        /// </summary>
        /// <value></value>
        [Category(JALSAREN_CATEGORY)]
        [Description("Type of the relation managed by the control")]
        [Browsable(true)]
        public virtual string RelationType
        {
            get { return relationType; }
            set
            {
                // Null is accepted and clears the type. A non-null value must equal its invariant
                // upper-case form, so "OWNER" passes and "Owner" throws, and "GENERAL" is reserved
                // for the relation that RemoveAllRelations builds.
                if (value != null)
                {
                    if (value != value.ToUpperInvariant())
                    {
                        throw new InvalidOperationException("Relation type has to be upper case");
                    }
                    if (value == "GENERAL")
                    {
                        throw new InvalidOperationException("GENERAL relation type cannot be used");
                    }
                }
                relationType = value;
            }
        }

        /// <summary>
        /// Gets or sets permission key.
        /// </summary>
        [Category(JALSAREN_CATEGORY)]
        [Description("Gets or sets permission key.")]
        [Browsable(true)]
        public override string PermissionKey { get; set; }

        /// <summary>
        /// Инициализирует новый экземпляр объекта jalsaRen.Core.Controls.jalsaRenMultiObjectLookup.
        /// </summary>
        public jalsaRenMultiObjectLookup() : this(Assembly.GetCallingAssembly()) { }

        /// <summary>
        /// Инициализирует новый экземпляр объекта jalsaRen.Core.Controls.jalsaRenMultiObjectLookup.
        /// </summary>
        /// <param name="assembly">Сборка из которой производится инициализация.</param>
        public jalsaRenMultiObjectLookup(Assembly assembly)
        {
            this.assembly = assembly;
        }

        /// <summary>
        /// Starts as Enabled until InitUserPermissions runs; LoadItem and SaveAdditionalData both
        /// read it.
        /// </summary>
        protected ControlPermissionType permission = ControlPermissionType.Enabled;
        /// <summary>
        /// Gets or sets accessibility to edit area.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible { get; set; } = true;

        /// <summary>
        /// Инициализирует разрешения в соответствии с указанной записью.
        /// </summary>
        /// <param name="diItem">Объект данных с формы редактирования.</param>
        /// <param name="isNew">True, если новый объект не был сохранен в системе jalsaRen.</param>
        public override void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            // The type is computed from the item, PermissionKey and isNew. ReadOnly sets ReadOnly,
            // Disabled clears Enabled, Enabled resets the mandatory state, and any other value
            // leaves the control unchanged.
            permission = new ControlPermissions(ItemStore).GetControlPermissionType(diItem, PermissionKey, isNew);
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (permission)
            {
                case ControlPermissionType.ReadOnly:
                    ReadOnly = true;
                    break;
                case ControlPermissionType.Disabled:
                    Enabled = false;
                    break;
                case ControlPermissionType.Enabled:
                    SetMandatoryState(null);
                    break;
            }
        }

        /// <summary>
        /// Гets permission type. Is used to determine control actions.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ControlPermissionType Permission => permission;

        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            // A disabled control only shows the not-available state, so neither RelationType nor
            // DataTables is read.
            if (permission == ControlPermissionType.Disabled)
            {
                SetItemNotAvailableState();
                return;
            }
            if (string.IsNullOrEmpty(RelationType))
            {
                throw new ArgumentException("RelationType has to be specified.");
            }

            // A found relation is shown and then checked for removal rights; no relation clears
            // EditValue.
            ItemIdentificator iWithGuid = LoadRelatedItemIdentificator(diItem);
            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (iWithGuid != null)
            {
                SetValue(iWithGuid);
                CheckRelationPermissions();
            }
            else
            {
                EditValue = null;
            }

            // Loading is not a user edit, so IsChanged is reset; SaveAdditionalData then skips an
            // unchanged existing item.
            IsChanged = false;
        }

        protected virtual ItemIdentificator LoadRelatedItemIdentificator(OutlookItem diItem)
        {
            ItemIdentificator iWithGuid = null;
            var relationsManager = new jalsaRen.Core.Data.RelationsManager(ItemStore);
            // The first folder with a related item wins: with DataTables {A, B} and relations in
            // both, the item from A is returned.
            foreach (string folderName in DataTables)
            {
                iWithGuid = relationsManager.GetSingleRelatedItemIdentificator(diItem.ItemGuid, RelationType, folderName, false);
                if (iWithGuid != null) { break; }
            }
            return iWithGuid;
        }

        protected void CheckRelationPermissions()
        {
            // With nothing selected there is no relation to check.
            if (!IsItemSelected())
            {
                return;
            }

            // If the user may not remove the relation to the selected item, the control becomes
            // read only, so the value cannot be replaced or cleared.
            if (!Permissions.CanRemoveRelation(ItemStore,
                PermissionsManager.Create(ItemStore), OutlookItemContainer, SelectedItemGuid.Value, SelectedItemFolderName))
            {
                ReadOnly = true;
            }
        }

        /// <summary>
        /// Осуществляет сохранение данных в указанную запись.
        /// </summary>
        /// <param name="diItem">Объект данных с формы редактирования.</param>
        /// <returns>True - если сохранение данных осуществлено успешно.</returns>
        public override bool SaveIntoItem(OutlookItem diItem)
        {
            return base.SaveIntoItem(diItem);
        }

        /// <summary>
        /// Save additional data if neccessary.
        /// </summary>
        /// <returns></returns>
        public override bool SaveAdditionalData(OutlookItem item)
        {
            // Nothing is written when the user cannot edit, or when the item already exists and
            // the value is unchanged; for a new item (DataItemCreated false) the relation is
            // written even if IsChanged is false.
            if (permission == ControlPermissionType.Disabled || permission == ControlPermissionType.ReadOnly ||
                (OutlookItemContainer.DataItemCreated && !IsChanged))
            {
                return true;
            }

            // Saving data into the database
            Relation relationsToBeCreatedInOrderToKeepOriginalRelation;
            // Old relations of this type are removed before the selected one is saved; the out
            // value is non-null only when a GENERAL relation should replace the removed link.
            RemoveAllRelations(item, out relationsToBeCreatedInOrderToKeepOriginalRelation);

            // A cleared value saves no new relation, so the old ones stay deleted.
            if (SelectedItemGuid.HasValue)
            {
                SaveRelations(item);
            }

            if (relationsToBeCreatedInOrderToKeepOriginalRelation != null)
            {
                // The GENERAL relation is saved last, after the directional relations have been
                // removed and replaced.
                relationsToBeCreatedInOrderToKeepOriginalRelation.SaveRelation(ItemStore);
            }

            // After a save the current value counts as stored.
            IsChanged = false;

            return true;
        }

        protected virtual void SaveRelations(OutlookItem item)
        {
            // The relation goes from the edited item to the selected item, with both folder names,
            // the current user's GUID and RelationType.
            var relation = new UniqueRelation(item.ItemGuid, SelectedItemGuid.Value, item.FolderName,
                 SelectedItemFolderName, permissionsManager.UserGuid, RelationType);
            relation.SaveRelation(ItemStore);
        }

        public virtual void RemoveAllRelations(OutlookItem item, out Relation relationsToBeCreatedInOrderToKeepOriginalRelation)
        {
            // Stays null unless a removed relation qualifies for a GENERAL replacement.
            relationsToBeCreatedInOrderToKeepOriginalRelation = null;
            var relationsManager = new jalsaRen.Core.Data.RelationsManager(ItemStore);
            // The global setting is read only when a new item is selected; clearing the value
            // never produces a GENERAL relation.
            bool createGeneralRelationWhenDirectionalRelationIsRemoved = SelectedItemGuid.HasValue &&
                new GlobalSettingsManager(ItemStore, permissionsManager).CreateGeneralRelationWhenDirectionalRelationIsRemoved;

            foreach (string selectedFolderName in DataTables)
            {
                // Relations are searched per folder through that folder's object type id.
                var relationItems = relationsManager.GetRelationItems(item.ItemGuid,
                    ObjectTypeItem.ObjectTypeId(ItemStore, selectedFolderName), RelationType, true);
                if (!relationItems.IsEmpty())
                {
                    relationsManager.RemoveRelations(relationItems);

                    if (createGeneralRelationWhenDirectionalRelationIsRemoved)
                    {
                        // Only the first relation item of each folder is used, and a later
                        // folder's result replaces an earlier one in the out value.
                        OutlookItem relationItem = relationItems[0];
                        var rightSideRelationItemIdentificator = new ItemIdentificator(
                            relationItem.GetGuid("ItemGUID1").Value,
                            ObjectTypeItem.ObjectTypeName(ItemStore, relationItem.GetByte("ObjectTypeID1").Value));
                        var leftSideRelationItemIdentificator = new ItemIdentificator(
                            relationItem.GetGuid("ItemGUID2").Value,
                            ObjectTypeItem.ObjectTypeName(ItemStore, relationItem.GetByte("ObjectTypeID2").Value));
                        // The other end is whichever of ItemGUID1 or ItemGUID2 differs from the
                        // edited item's GUID; if ItemGUID1 is the edited item, the ItemGUID2 side
                        // is taken.
                        ItemIdentificator itemIdentificatorOnTheOtherSideOfDirectionalRelation = OutlookItemContainer.DataItem.ItemGuid ==
                            rightSideRelationItemIdentificator.ItemGuid ? leftSideRelationItemIdentificator : rightSideRelationItemIdentificator;

                        // The GENERAL relation keeps the same ItemGUID1/ItemGUID2 order as the
                        // removed relation.
                        if (RelationsHelper.CanKeepGeneralRelationOnDirectionalRelationIsBeingRemovedBetweenItems(
                                OutlookItemContainer, itemIdentificatorOnTheOtherSideOfDirectionalRelation))
                        {
                            relationsToBeCreatedInOrderToKeepOriginalRelation = new Relation(rightSideRelationItemIdentificator,
                                leftSideRelationItemIdentificator, permissionsManager.UserGuid, "GENERAL");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Гets or sets the tool tip resource key.
        /// </summary>
        /// <value>The tool tip resource key.</value>
        [Category(JALSAREN_CATEGORY)]
        [Description("Gets or sets the tool tip resource key.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string ToolTipResourceKey { get; set; }

        public override void OnParentOutlookItemContainerChanged()
        {
            if (OutlookItemContainer != null)
            {
                // A non-null container links this control to its detail form, so new related items
                // created there reach OnNewRelatedItemCreated.
                OutlookItemContainer.ParentItemDetailForm.NewRelatedItemCreated += ParentOutlookForm_NewRelatedItemCreated;
            }
        }

        private void ParentOutlookForm_NewRelatedItemCreated(object sender, LinkEventArgs args)
        {
            OnNewRelatedItemCreated(args);
        }

        protected virtual void OnNewRelatedItemCreated(LinkEventArgs args)
        {
            // A read-only or disabled control keeps its value when a related item is created.
            if (!IsEditable)
            {
                return;
            }

            // Two cases set the value: the event carries this RelationType and a parent folder
            // from DataTables, or the parent comes from a linked data provider whose folder is in
            // DataTables, whatever the relation type. Anything else returns without touching
            // IsChanged.
            if (RelationType == args.RelationType && DataTables.Contains(args.ParentTableName))
            {
                SetValue(args.ParentItemGuid, args.ParentTableName);
            }
            else if (args.ParentItemDataProvider is LinkWithNewDataProviderOutlookItemWrapperWithParentContainer linkedItemStoreDataProvider &&
                DataTables.Contains(linkedItemStoreDataProvider.ParentItem.FolderName))
            {
                SetValue(linkedItemStoreDataProvider.ParentItem.ItemGuid, linkedItemStoreDataProvider.ParentItem.FolderName);
            }
            else
            {
                return;
            }

            // The preset value counts as unchanged; for a new item it is still saved, because
            // SaveAdditionalData writes whenever DataItemCreated is false.
            IsChanged = false;
        }

        /// <summary>
        /// Обеспечивает обработку событий при установке согласованности с ресурсами для формы.
        /// </summary>
        public override void OnResourcesProviderChanged()
        {
            // Without a resource key the current tooltip is kept.
            if (!string.IsNullOrEmpty(ToolTipResourceKey))
            {
                ToolTip = ResourcesProvider.GetFormResourceString(ToolTipResourceKey);
            }
        }

        /// <summary>
        /// Присваивает значение из внутреннего кода для элемента управления.
        /// </summary>
        /// <param name="value">Внутренний код элемента управления.</param>
        public override void SetControlValue(object value)
        {
            // folderName stays null on this path, so the value is checked against every folder in
            // DataTables.
            Guid? itemGuid = null;
            string folderName = null;

            if (value != null)
            {
                // A Guid is accepted, an ItemIdentificator leaves the control unchanged, any other
                // non-null type throws, and null clears the value through SetValue(null, null).
                if (value is Guid itemGuidValue)
                {
                    itemGuid = itemGuidValue;
                }
                else if (value is ItemIdentificator)
                {
                    return;
                }
                else
                {
                    throw new ArgumentException("Invalid type", "value");
                }
            }

            // A GUID found in no DataTables folder is logged as a warning and the current value is
            // kept.
            if (itemGuid.HasValue && IsInvalidRelationValue(itemGuid.Value, folderName))
            {
                Logger.LogWarning($"ItemGuid = '{itemGuid}' is not valid value for '{PermissionKey}' relation field.");
                return;
            }

            SetValue(itemGuid, folderName);
        }

        /// <summary>
        /// Присваивает значение из внутреннего строкового кода для элемента управления.
        /// </summary>
        /// <param name="value">Внутренний строковый код элемента управления.</param>
        public override void SetControlValueFromString(string value)
        {
            // should not be used, because the record GUID is always passed to the SetControlValue method
            SetControlValue(value.ToNullableDataType(typeof(Guid)));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Field
        {
            // Mirrors DataSourceName, and any attempt to set it throws.
            get { return DataSourceName; }
            set { throw new InvalidOperationException($"{nameof(Field)} cannot be set for jalsaRenMultiObjectLookup control."); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is filled.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is filled; otherwise, <c>false</c>.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsFilled => EditValue != null;

        /// <summary>
        /// Gets a value indicating whether this object is editable with user interaction.
        /// </summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        public override bool IsEditable => Enabled && !ReadOnly;

        public bool IsAnyRelatedFolderAccessible(IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            PermissionsManager permissionsManager = PermissionsManager.Create(itemStore);

            // True when the permissions manager built for itemStore grants access to at least one
            // DataTables module.
            if (DataTables.Any(x => permissionsManager.IsModuleAccessible(x, false)))
            {
                return true;
            }
            return false;
        }

        public virtual bool AllowAddNonRelationValue
        {
            // Always false here; derived controls may override it.
            get { return false; }
        }

        protected override void Dispose(bool disposing)
        {
            // Session, dataLayer and disposableItems are released only on explicit disposal,
            // before the base class disposes itself.
            if (disposing)
            {
                if (Session != null)
                {
                    Session.Dispose();
                }
                if (dataLayer != null)
                {
                    dataLayer.Dispose();
                }
                if (!disposableItems.IsEmpty())
                {
                    foreach (var item in disposableItems) { item.Dispose(); }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Обеспечивает реакцию на событие изменения значения элемента управления.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // After each value change the back color is refreshed according to the mandatory-field
            // rule.
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        protected override bool TryGetFolderName(Guid itemGuid, out string folderName)
        {
            // The base lookup is tried first; otherwise the first DataTables folder that contains
            // the item supplies the folder name.
            if (base.TryGetFolderName(itemGuid, out folderName))
            {
                return true;
            }

            foreach (string folder in DataTables)
            {
                if (ItemStore.ItemExists(itemGuid, folder))
                {
                    folderName = folder;
                    return true;
                }
            }

            return false;
        }

        protected override void CreateNewRelatedItemForm(string controlValue)
        {
            // The new-item form is offered exactly the DataTables folders, which
            // GetAllSupportedFolderNames returns.
            CreateNewRelatedItemForm(OutlookItemContainer, GetAllSupportedFolderNames(), controlValue);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The field hint is handled after the base key processing, on every key press.
            new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
        }

        protected override IEnumerable<string> GetAllSupportedFolderNames()
        {
            return DataTables;
        }

        public bool IsRelationUsedByControl(CopyItemRelationInfo relationInfo)
        {
            // A copied relation belongs to this control only if both its type and its folder
            // match.
            if (RelationType != relationInfo.RelationType) { return false; }
            return DataTables.Contains(relationInfo.FolderName);
        }

        public void LoadRelationInfo(CopyItemRelationInfo relationInfo)
        {
            SetValue(relationInfo);
        }

        bool IRelationControlBase.Focus()
        {
            // The explicit interface member forwards to Control.Focus.
            return Focus();
        }

        /// <summary>
        /// The interface reports the control's own Visible value.
        /// </summary>
        bool IOutlookControl.Visible => Visible;

        private bool IsInvalidRelationValue(Guid itemGuid, string folderName = null)
        {
            if (!string.IsNullOrEmpty(folderName))
            {
                return ItemStore.ItemExists(itemGuid, folderName);
            }

            // A GUID without a folder is invalid when no DataTables folder contains it; one folder
            // holding the item is enough.
            return !DataTables.Any(folder => ItemStore.ItemExists(itemGuid, folder));
        }
    }
}
