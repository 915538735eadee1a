/*
 * Provides the status bar field for a record's owner. It is an underlined field whose context menu
 * offers to open the owner's Users record or to choose a new owner. Opening runs under a wait
 * cursor through the form manager. The nested edit item enables itself only after a chain of
 * editability, module, column and private-item checks. On click it lets the user pick a user in a
 * browse dialog and writes the chosen identifier into the form's OwnerGUID field.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors
{
    using System.Collections.Generic;
    using System.Windows;
    using jalsaRen.Core.Extensions;
    using Extensions;
    using jalsaRen.Core.GUI.Extensions;
    using GUI.Dialogs;
    using GUI.Interfaces;
    using GUI.WPF.Forms.Models.MenuItemDescriptors;

    using Interfaces;
    using Licence.Enumerations;


    using Data = jalsaRen.Core.Data;
    using SD = System.Drawing;
    using WF = System.Windows.Forms;
    using WM = System.Windows.Media;

    internal class OwnerStatusBarItemDescriptor : StatusBarFieldDescriptor
    {
        #region Private Fields

        #region Readonly

        private readonly IDataItemDetailForm dataItemDetailForm;

        #endregion

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Passing TextDecorations.Underline makes the base report a hand cursor for this field.
        /// </summary>
        public OwnerStatusBarItemDescriptor(IDataItemDetailForm dataItemDetailForm, Xml.TableDefinition.TableColumn statusBarField)
            : base(dataItemDetailForm, statusBarField, TextDecorations.Underline)
        {
            this.dataItemDetailForm = dataItemDetailForm;
        }

        /// <summary>
        /// Yields two items in fixed order: Open first, then Edit.
        /// </summary>
        protected override IEnumerable<MenuItemDescriptor> CreateContextItems()
        {
            yield return new MenuItemDescriptor("MI_OwnerOpen", "Open", this.OnOpenOwnerMenuItemClick);

            yield return new EditOwnerMenuItemDescriptor(this.dataItemDetailForm);
        }

        #endregion

        #region Methods

        private void OnOpenOwnerMenuItemClick()
        {
            // OwnerGuid is read at click time, so the current owner is opened even if it changed
            // after the menu was built.
            GUI.Common.Design.DisplayWaitCursor(() => this.dataItemDetailForm.FormManager.OpenRecord(this.dataItemDetailForm.DataItem.OwnerGuid, "Users", true));
        }

        #endregion

        /// <summary>
        /// Menu item that changes the owner. Whether it is enabled comes from IsEnabled, and its
        /// click runs through its own Command.
        /// </summary>
        private class EditOwnerMenuItemDescriptor : MenuItemDescriptor
        {
            #region Private Fields

            #region Readonly

            private readonly IDataItemDetailForm dataItemDetailForm;

            #endregion

            #endregion

            #region Constructors and Destructors

            internal EditOwnerMenuItemDescriptor(IDataItemDetailForm dataItemDetailForm)
                : base("MI_OwnerEdit")
            {
                if (dataItemDetailForm == null)
                {
                    throw new System.ArgumentNullException(nameof(dataItemDetailForm));
                }

                this.dataItemDetailForm = dataItemDetailForm;
            }

            /// <summary>
            /// The checks run in order and return false at the first failure. The form must be
            /// editable. The Create and Edit module rules for the folder must both be other than
            /// mprNone. A Create rule of mprOwn also needs an already created item. The OwnerGUID
            /// column permission must not be None. After that, a non-private item is enabled. A
            /// private item is enabled only when the store has a relation of the folder's user
            /// relation type between it and the current user.
            /// </summary>
            protected override bool IsEnabled()
            {
                if (!this.dataItemDetailForm.IsEditable())
                {
                    return false;
                }

                Data.Permissions.ModulePermissionRule addPermission =
                    this.dataItemDetailForm.PermissionsManager.RequestModulePermissionRule(Data.Permissions.ModulePermission.Create, this.dataItemDetailForm.FolderName);

                Data.Permissions.ModulePermissionRule updatePermission =
                    this.dataItemDetailForm.PermissionsManager.RequestModulePermissionRule(Data.Permissions.ModulePermission.Edit, this.dataItemDetailForm.FolderName);

                if (addPermission == Data.Permissions.ModulePermissionRule.mprNone ||
                    updatePermission == Data.Permissions.ModulePermissionRule.mprNone
                   )
                {
                    return false;
                }

                if (addPermission == Data.Permissions.ModulePermissionRule.mprOwn && !this.dataItemDetailForm.DataItemCreated)
                {
                    return false;
                }

                Data.Permissions.ColumnPermissionType column =
                    this.dataItemDetailForm.PermissionsManager.RequestColumnPermission(this.dataItemDetailForm.DataItem.FolderName, "OwnerGUID");

                if (column == Data.Permissions.ColumnPermissionType.None)
                {
                    return false;
                }

                // A missing Private value reads as false, so such items skip the relation lookup.
                bool privateItem = this.dataItemDetailForm.DataItem.GetBoolean("Private", false).Value;

                if (!privateItem)
                {
                    return true;
                }

                System.Guid myGuid = this.dataItemDetailForm.PermissionsManager.UserItem.ItemGuid;

                string relationType = jalsaRen.Core.Data.RelationsManager.GetUsersRelationRelationType(this.dataItemDetailForm.DataItem.FolderName);

                return this.dataItemDetailForm.ItemStore.IsRelationPresent(this.dataItemDetailForm.ItemGuid, myGuid, relationType);
            }

            protected override Command CreateCommnad()
            {
                return new Command(this.OnEditOwnerMenuItemClick);
            }

            /// <summary>
            /// Ignores the requested name and always uses the Edit image.
            /// </summary>
            protected override WM.ImageSource CreateImageSource(string imageResourceName = null)
            {
                return base.CreateImageSource("Edit");
            }

            #endregion

            #region Methods

            private void OnEditOwnerMenuItemClick()
            {
                // Permission is checked again at click time against the data item itself, not only
                // against the folder rule used for enabling.
                if (!this.dataItemDetailForm.PermissionsManager.RequestModulePermission(Data.Permissions.ModulePermission.Create, this.dataItemDetailForm.DataItem))
                {
                    return;
                }

                System.Guid newOwnerGuid;

                // Browses the Users folder. The using block disposes the dialog on every path,
                // including cancel.
                using (var searchDialog = new jalsaRenBrowseDialog("Users", this.dataItemDetailForm.ItemStore, false, BrowseDialogDoubleClickBehavior.SelectAndClose))
                {
                    if (searchDialog.ShowDialog(this.dataItemDetailForm) != WF.DialogResult.OK)
                    {
                        return;
                    }

                    // Only the first selected identifier is used.
                    newOwnerGuid = searchDialog.SelectedItemIdentifiers[0];
                }

                // Writing through the form's indexer puts the new owner into the edited record.
                // Nothing in this method saves it.
                this.dataItemDetailForm["OwnerGUID"] = newOwnerGuid;
            }

            #endregion
        }
    }
}
