/*
 * Links a data item to one item picked from any of several folders, where an XML definition maps
 * each folder to its own Guid column and is cached per form namespace. LoadItem shows the first
 * definition column that holds a value and remembers that column, and OnLookUpEditValueChanged
 * switches the remembered column when the user picks an item from another folder. SaveIntoItem
 * clears every definition column and writes the value into the remembered column;
 * SaveAdditionalData then creates a general relation to the selected item. Disabled or read-only
 * permission set by InitUserPermissions makes SaveAdditionalData, and SaveIntoItem for an already
 * created item, return true without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.GUI;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Xml;
using System.ServiceModel;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data.Permissions;

namespace jalsaRen.Core.GUI
{
    public class jalsaRenMultiObjectLookupSecondEdition : jalsaRenMultiObjectLookupBase, IFieldControl, IIsChanged, IOutlookControl, IPermissionEnabledControl
    {
        /// <summary>
        /// Args of the last new-related-item event seen while editable; SaveAdditionalData uses
        /// them to skip creating a relation the parent already made.
        /// </summary>
        private LinkEventArgs newRelatedItemArgs;
        /// <summary>
        /// Shared by every instance and keyed by "FormNamespace.DefinitionXml", so forms in one
        /// namespace naming the same file reuse one loaded definition.
        /// </summary>
        private static readonly Dictionary<string, MultiObjectLookupDefinition> _definitions = new Dictionary<string, MultiObjectLookupDefinition>();
        /// <summary>
        /// Definition column that SaveIntoItem writes EditValue into; set by LoadItem and by a
        /// lookup selection, null after an empty selection.
        /// </summary>
        private string currentColumnName;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible { get; set; } = true;

        /// <summary>
        /// Gets or sets permission key.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets or sets permission key.")]
        [Browsable(true)]
        public override string PermissionKey { get; set; }

        /// <summary>
        /// Resource name relative to the hosting form's namespace: a form in namespace A.B with
        /// "X.xml" loads "A.B.X.xml" from the form's assembly.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets or sets the definition file name.")]
        [Browsable(true)]
        public string DefinitionXml { get; set; }

        /// <summary>
        /// Gets or sets the permission type for the object lookup to current user.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ControlPermissionType Permission
        {
            get
            {
                return permission;
            }
        }
        /// <summary>
        /// Stays Enabled when PermissionKey is empty, because InitUserPermissions returns before
        /// changing it, so both save paths then write normally.
        /// </summary>
        protected ControlPermissionType permission = ControlPermissionType.Enabled;
        public override void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            if (string.IsNullOrEmpty(PermissionKey))
            {
                return;
            }
            var rules = new ControlPermissions(ItemStore);
            permission = rules.GetControlPermissionType(diItem, PermissionKey, isNew);

            // Disabled turns the control off, ReadOnly also blocks creating new items, and Enabled
            // reapplies the mandatory state; any other value leaves the control unchanged.
            switch (permission)
            {
                case ControlPermissionType.Disabled:
                    Enabled = false;
                    break;
                case ControlPermissionType.ReadOnly:
                    AllowCreateNewItems = false;
                    ReadOnly = true;
                    break;
                case ControlPermissionType.Enabled:
                    SetMandatoryState(null);
                    break;
            }
        }

        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            // Definition order decides: if two columns are filled, the one listed first is shown;
            // if none is, EditValue and currentColumnName keep their previous values.
            foreach (MultiObjectLookupItemType itemType in GetDefinition().MultiObjectLookupItemTypes)
            {
                if (diItem[itemType.Column] != null)
                {
                    currentColumnName = itemType.Column;
                    var value = diItem.GetGuid(itemType.Column);
                    this.SetValue(value.Value, itemType.FolderName);

                    break;
                }
            }
            // Loading is not an edit, so the save paths treat the loaded value as unchanged.
            IsChanged = false;
        }

        public override bool SaveIntoItem(OutlookItem diItem)
        {
            if (!base.SaveIntoItem(diItem))
            {
                return false;
            }

            // For an existing item with no write permission the stored columns are left untouched.
            if (OutlookItemContainer.DataItemCreated)
            {
                if (
                permission == ControlPermissionType.Disabled ||
                permission == ControlPermissionType.ReadOnly
                   )
                {
                    return true;
                }
            }

            // New items always fall through so their columns are initialized even without an edit.
            if (OutlookItemContainer.DataItemCreated && !IsChanged)
            {
                return true;
            }
            // Clearing all columns first keeps at most one column filled: switching from folder A
            // to folder B leaves A's column null.
            foreach (MultiObjectLookupItemType itemType in GetDefinition().MultiObjectLookupItemTypes)
            {
                diItem.SetFieldValue(itemType.Column, typeof(Guid), null);
            }

            // With no value every column stays cleared, which removes the link.
            if (EditValue != null)
            {
                diItem[currentColumnName] = EditValue;
            }
            return true;
        }

        #region overrides
        public override void OnParentOutlookItemContainerChanged()
        {
            if (OutlookItemContainer != null)
            {
                // Related items created from the parent detail form are routed to
                // OnNewRelatedItemCreated.
                OutlookItemContainer.ParentItemDetailForm.NewRelatedItemCreated += this.ParentOutlookForm_NewRelatedItemCreated;
            }
            
        }

        public override bool IsEditable
        {
            get { return Enabled && !ReadOnly; }
        }


        public override void OnResourcesProviderChanged()
        {
            if (!string.IsNullOrEmpty(ToolTipResourceKey))
            {
                ToolTip = ResourcesProvider.GetFormResourceString(ToolTipResourceKey);
            }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            // Recolors the control by the mandatory rule after each value change, so clearing a
            // mandatory value is shown at once.
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        private void ParentOutlookForm_NewRelatedItemCreated(object sender, LinkEventArgs args)
        {
            OnNewRelatedItemCreated(sender, args);
        }

        /// <summary>
        /// The args are stored before the folder check, so SaveAdditionalData sees them even when
        /// the parent folder is not supported. A taken value is marked unchanged, so for an
        /// existing item both save paths skip it because the parent already holds that relation.
        /// </summary>
        protected virtual void OnNewRelatedItemCreated(object sender, LinkEventArgs args)
        {
            if (!IsEditable)
            {
                return;
            }
            newRelatedItemArgs = args;

            if (!CanSetValueFromThisFolder(args.ParentTableName))
            {
                return;
            }

            SetValue(args.ParentItemGuid, args.ParentTableName);
            IsChanged = false;
        }

        protected bool CanSetValueFromThisFolder(string folderName)
        {
            // Exact, case-sensitive match against the definition's folder names.
            return Array.Exists(GetDefinition().MultiObjectLookupItemTypes, x => x.FolderName == folderName);
        }
        #endregion

        #region IFieldControl Members
        /// <summary>
        /// Field cannot be set. Use DataSourceName property instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Field
        {
            get
            {
                // Reading returns DataSourceName; the setter always throws so the field can only
                // come from DataSourceName.
                return DataSourceName;
            }
            set
            {
                throw new InvalidOperationException("Field cannot be set for jalsaRenMultiObjectLookup control.");
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsFilled
        {
            get { return EditValue != null; }
        }

        #endregion

        /// <summary>
        /// Gets or sets the tool tip resource key.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Gets or sets the tool tip resource key.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string ToolTipResourceKey { get; set; }

        #region Helpers

        /// <summary>
        /// Find folder name by item guid
        /// </summary>
        /// <param name="itemGuid">Item guid</param>
        /// <returns>Null if folder name not found</returns>
        private string FindFolderName(Guid itemGuid)
        {
            // Tries loading the guid from each folder in definition order, one store load per
            // folder until a folder returns the item.
            foreach (MultiObjectLookupItemType itemType in GetDefinition().MultiObjectLookupItemTypes)
            {
                OutlookItem item = ItemStore.LoadItem(itemGuid, itemType.FolderName);
                if (item != null)
                {
                    return itemType.FolderName;
                }
            }

            return null;
        }

        private void SetCurrentItemInfo(Guid itemGuid)
        {
            EditValue = itemGuid;
        }

        /// <summary>
        /// Returns the text before the first underscore, e.g. "Contact_Guid" gives "Contact"; a
        /// name with no underscore is returned whole.
        /// </summary>
        private string GetFolderName(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return null;
            }

            string[] parts = columnName.Split('_');

            return parts[0];
        }

        /// <summary>
        /// Needs the control to be hosted on a form, because the form's type supplies both the
        /// namespace prefix and the assembly holding the resource.
        /// </summary>
        private MultiObjectLookupDefinition GetDefinition()
        {
            Type type = FindForm().GetType();
            string definitionFile = type.Namespace + "." + DefinitionXml;
            
            MultiObjectLookupDefinition definition;
            if (_definitions.TryGetValue(definitionFile, out definition))
            {
                return definition;
            }

            // Loaded only on a cache miss and stored under the same key, so later calls from any
            // instance reuse it.
            definition = MultiObjectLookupDefinition.LoadMultiObjectLookupItemTypeAssembly(definitionFile, type.Assembly);
            _definitions.Add(definitionFile, definition);

            return definition;
        }
        #endregion

        protected override void OnLookUpEditValueChanged(System.EventArgs e)
        {
            base.OnLookUpEditValueChanged(e);
            // An empty folder means nothing is selected, so no column is current.
            string folderName = SelectedItemFolderName;
            if (string.IsNullOrEmpty(folderName))
            {
                currentColumnName = null;
                return;
            }

            // The first item type with the selected folder wins; if none matches,
            // currentColumnName keeps its previous value.
            foreach (MultiObjectLookupItemType itemType in GetDefinition().MultiObjectLookupItemTypes)
            {
                if (!string.IsNullOrEmpty(folderName) && folderName.Equals(itemType.FolderName))
                {
                    currentColumnName = itemType.Column;
                    break;
                }
            }
            
        }

        /// <summary>
        /// Lets the container mark the control unchanged after it saves, as LoadItem does.
        /// </summary>
        void IIsChanged.MakeNotChanged()
        {
            IsChanged = false;
        }

        bool IOutlookControl.Visible
        {
            get { return Visible; }
        }

        /// <summary>
        /// Save into item additional data
        /// </summary>
        /// <param name="item">Current outlook item</param>
        /// <returns>If saved successfully returns true, otherwise false</returns>
        public override bool SaveAdditionalData(OutlookItem item)
        {
            // Unlike SaveIntoItem, this check applies to new items too, so no relation is created
            // without write permission.
            if (permission == ControlPermissionType.Disabled ||
                permission == ControlPermissionType.ReadOnly)
            {
                return true;
            }

            if (OutlookItemContainer.DataItemCreated && !IsChanged)
            {
                return true;
            }

            try
            {
                if (newRelatedItemArgs != null)
                {
                    // A GENERAL relation raised from the selected folder to this item's folder
                    // already exists, so creating another would duplicate it.
                    string relType = newRelatedItemArgs.RelationType;
                    string parentTable = newRelatedItemArgs.ParentTableName;
                    string childTable = newRelatedItemArgs.ChildTableName;

                    // if item is in edit mode and relation already exists
                    if (relType == "GENERAL" &&
                        parentTable == SelectedItemFolderName &&
                        childTable == item.FolderName)
                    {
                        return true;
                    }
                }

                // if no value is set, do not create new relation. don't break the old one
                if (EditValue != null)
                {
                    // Assumes SelectedItemGuid holds a value whenever EditValue is set.
                    new RelationsCreator(ItemStore).CreateGeneralRelation(item.ItemGuid, SelectedItemGuid.Value, item.FolderName, SelectedItemFolderName);
                }
                return true;
            }
            finally
            {
                // Reset even if relation creation throws, so the next save does not retry unless
                // the value changes again.
                IsChanged = false;
            }

        }

        public override void SetControlValue(object value)
        {
            // A null value also fails this check and throws, so clearing the control has to go
            // through EditValue.
            if (!(value is Guid))
            {
                throw new ArgumentException("Invalid type", "value");
            }

            SetCurrentItemInfo((Guid)value);
        }

        public override void SetControlValueFromString(string value)
        {
            // If the string converts to null rather than a Guid, SetControlValue throws.
            SetControlValue(value.ToNullableDataType(typeof(Guid)));
        }

        /// <summary>
        /// Gets all supported folder (object types)
        /// </summary>
        /// <returns>All supported folder</returns>
        protected override IEnumerable<string> GetAllSupportedFolderNames()
        {
            // Folder names come back in definition order, one per item type, duplicates included.
            var definition = GetDefinition();
            var folders = new List<string>(definition.MultiObjectLookupItemTypes.Length);
            Array.ForEach(definition.MultiObjectLookupItemTypes, x => folders.Add(x.FolderName));
            return folders;
        }

        protected override void CreateNewRelatedItemForm(string controlValue)
        {
            // Creating a related item from this control's value is not supported and always
            // throws.
            throw new NotSupportedException();
        }
    }

}
