/*
 * Abstract lookup for picking related items inside the outlook item forms.
 * InitializeOutlookControl must run first: it stores the item store, container and resources
 * provider, requires TableDefinitionXml, ValueMember and DisplayMember, and loads a table
 * definition for the container's folder whose default view is passed to the base
 * InitializeControl. SaveIntoItem checks that the selected item still exists before validating the
 * relation. OpenItem opens the selected record and refreshes the lookup after that form saves.
 * Subclasses supply the permission, loading and value-setting members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Base
{
    public abstract class jalsaRenMultiObjectLookupBase : MultiObjectLookupBase, IOutlookControl, IIsChanged
    {
        private IResourcesProvider resourcesProvider;
        private IOutlookItemContainer outlookItemContainer;

        #region IOutlookControl

        public abstract bool IsEditable { get; }

        public abstract ControlPermissionType Permission { get; }

        public abstract void InitUserPermissions(OutlookItem diItem, bool isNew);

        public abstract void LoadItem(OutlookItem item, bool isUpdating);

        public abstract bool SaveAdditionalData(OutlookItem item);

        public abstract void SetControlValue(object value);

        public abstract void SetControlValueFromString(string value);

        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;

                // enable/disable detail button
                var detailButton = Properties.Buttons[1];
                // Only a button of ellipsis kind at index 1 is toggled: read-only disables it and
                // editable enables it again.
                if (detailButton.Kind == ButtonPredefines.Ellipsis)
                {
                    detailButton.Enabled = !value;
                }
            }
        }

        bool IOutlookControl.Visible
        {
            get
            {
                return Visible;
            }
        }

        #endregion IOutlookControl

        [Category("jalsaRen")]
        [Description("Gets or sets the table definition file name.")]
        [Browsable(true)]
        [DefaultValue(null)]
        public string TableDefinitionXml { get; set; }

        [Category("jalsaRen")]
        [Browsable(false)]
        public Type DatabaseObjectDescriptor
        {
            get
            {
                // Resolved from DatabaseObjectDescriptorType on every read, so changing that
                // property changes this type.
                return DatabaseObjectDescriptorHelper.GetDatabaseObjectDescriptorType(DatabaseObjectDescriptorType);
            }
        }

        [Category("jalsaRen")]
        [Description("Gets or sets the database object type.")]
        [DefaultValue(null)]
        public DatabaseObjectDescriptorType DatabaseObjectDescriptorType { get; set; }

        [Category("jalsaRen")]
        [Description("Gets or sets the value member.")]
        [Browsable(true)]
        [DefaultValue(null)]
        public string ValueMember { get; set; }

        [Category("jalsaRen")]
        [DefaultValue(null)]
        public string OrderByColumn { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsFilled
        {
            get
            {
                // True whenever the base reports a selected item.
                return IsItemSelected();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IResourcesProvider ResourcesProvider
        {
            get
            {
                return resourcesProvider;
            }
            protected set
            {
                resourcesProvider = value;
                // The hook runs after the field is set, so an override sees the new provider.
                OnResourcesProviderChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IOutlookItemContainer OutlookItemContainer
        {
            get
            {
                return outlookItemContainer;
            }
            protected set
            {
                outlookItemContainer = value;
                OnParentOutlookItemContainerChanged();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IUserLicenseLocalItemStore ItemStore { get; protected set; }

        public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            // The setters fire the two virtual change hooks here, before the checks below, so the
            // hooks run even when a check then throws.
            ItemStore = itemStore;
            OutlookItemContainer = outlookItemContainer;
            ResourcesProvider = resourcesProvider;

            if (string.IsNullOrEmpty(TableDefinitionXml))
            {
                throw new InvalidOperationException("TableDefinitionXml cannot be null");
            }

            if (string.IsNullOrEmpty(ValueMember))
            {
                throw new InvalidOperationException("ValueMember cannot be null");
            }

            if (string.IsNullOrEmpty(DisplayMember))
            {
                throw new InvalidOperationException("DisplayMember cannot be null");
            }

            // The folder and the permissions manager come from the container and its item store,
            // not from the itemStore argument.
            var folderName = outlookItemContainer.ParentItemDetailForm.FolderName;
            var td = outlookItemContainer.FormManager.GetTableDefinition(outlookItemContainer.ItemStore, PermissionsManager.Create(outlookItemContainer.ItemStore), outlookItemContainer.ItemStore.UserLicenseHelper, folderName, TableDefinitionXml);

            // OrderByColumn falls back to DisplayMember, so with OrderByColumn null and
            // DisplayMember "Name" the list is ordered by "Name".
            base.InitializeControl(ItemStore, DatabaseObjectDescriptor, ValueMember, DisplayMember, td.DefaultView, OrderByColumn ?? DisplayMember);
            Properties.UpdateDetailButtonState(false);
        }

        /// <summary>
        /// Sets the mandatory state by permissions.
        /// </summary>
        /// <param name="forcedMandatoryType">Forced control mandatory type.</param>
        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            // A forced type wins; otherwise the state is read from permissions for the container's
            // folder and PermissionKey, and the back colour is then updated to match.
            MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, PermissionKey);

            ValidateMandatoryRule();
        }

        /// <summary>
        /// Validate and visualize mandatory rule.
        /// </summary>
        protected override void ValidateMandatoryRule()
        {
            // Replaces the base check with a back-colour update from the mandatory rule.
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        public virtual void OnParentOutlookItemContainerChanged()
        {
        }

        public virtual void OnResourcesProviderChanged()
        {
        }

        public virtual void SetDefaultValue()
        {
            // The default value is always null.
            SetControlValue(null);
        }

        public void SetControlBackColor(Color color)
        {
            BackColor = color;
        }

        public virtual bool SaveIntoItem(OutlookItem item)
        {
            var itemGuid = SelectedItemGuid;
            var folderName = SelectedItemFolderName;

            // With no selected guid or folder, this returns true and skips both the existence
            // check and the relation validation.
            if (!itemGuid.HasValue || string.IsNullOrEmpty(folderName))
            {
                return true;
            }

            // Matches the selected item by its guid and excludes rows whose ItemState is the
            // integer value of Deleted.
            var filter = string.Format("ItemID = '{0}' AND ItemState <> {1}", itemGuid, (int)ItemState.Deleted);

            // Any count other than exactly one, whether zero or a duplicate, informs the user and
            // reloads the list; saving still continues with the relation validation below.
            if (ItemStore.CountItems(filter, folderName) != 1)
            {
                MessageBoxHelper.Inform(this, string.Format(ResourceManager.GetResourceString("COULD_NOT_SAVE_NOT_EXISTING_RECORD"), SelectedText), MessageBoxButtons.OK);
                ReloadData();
            }

            return ControlValidationHelper.ValidateRelationControl(ItemStore, this);
        }

        public void LockItem(bool performLockAction = true)
        {
            // Going through ReadOnly also enables or disables the detail button, and the mandatory
            // colouring is then refreshed.
            ReadOnly = performLockAction;
            ValidateMandatoryRule();
        }

        protected override void OpenItem()
        {
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                // Without a selected guid, an error with the control text, edit value, parent item
                // and folder is logged and nothing is opened; the edit value part is left out when
                // EditValue is null.
                if (!SelectedItemGuid.HasValue)
                {
                    Logger.LogError(string.Format(
                        "Item with name '{0}' {1} related to item with {2} from folder '{3}' could not be opened, {4} gives no value.",
                        Text,
                        EditValue != null ? string.Format("(ItemGuid = '{0}')", EditValue) : null,
                        string.Format("ItemGUID = '{0}'", OutlookItemContainer.ItemGuid),
                        OutlookItemContainer.FolderName,
                        nameof(SelectedItemGuid)));

                    return;
                }

                var openedForm = OutlookItemContainer.FormManager.OpenRecord(SelectedItemGuid.Value, SelectedItemFolderName, true);
                // A null form means nothing was opened, so no refresh handler is attached.
                if (openedForm == null)
                {
                    return;
                }

                // refresh view after form is saved
                openedForm.AfterSaved += delegate (object sender, SaveItemEventArgs e)
                {
                    // The opened form can save after this control has gone, so the handler does
                    // nothing then.
                    if (IsDisposed || IsDisposing)
                    {
                        return;
                    }

                    // Reloads the data and clears the cached display texts so any changes made in
                    // the opened form are shown.
                    DataSource.Refresh();
                    Properties.ResetDisplayTextCache(true);
                };
            });
        }
    }
}
