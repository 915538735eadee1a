/*
 * Abstract lookup for choosing an item's superior item, built on MultiObjectLookupBase.
 * InitializeControl stores the owning dialog and initializes the base lookup with the derived
 * DatabaseObjectDescriptor. It then disables the detail button and applies the user's control
 * permissions. A value chosen in the popup is accepted only if relation validation passes for its
 * folder. When ParentWindowHandle is set, the popup form is made owned by that window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Office.Controls
{
    public abstract class SuperiorItemControlBase : MultiObjectLookupBase
    {
        #region Nested classes
        /// <summary>
        /// Popup form whose FormContainsFocus is true in every case, whichever window holds focus.
        /// </summary>
        private class OutlookWindowHostedPopupGridLookUpEditForm : GridLookUpEditBase.jalsaRenPopupGridLookUpEditForm
        {
            public OutlookWindowHostedPopupGridLookUpEditForm(GridLookUpEditBase ownerEdit)
                : base(ownerEdit)
            {
            }

            public override bool FormContainsFocus
            {
                get { return true; }
            }
        }
        #endregion

        #region Private data
        private IDataItemContainer parentDialog;
        /// <summary>
        /// Set by InitUserPermissions; it keeps its default value when no parent dialog is given.
        /// </summary>
        protected ControlPermissionType permission;
        #endregion

        #region Constructor
        public SuperiorItemControlBase()
            : base()
        {
            CloseUp += OnSuperiorItemCloseUp;
        }
        #endregion

        #region Methods

        #region Public
        public override String GetStringValue()
        {
            // Null, empty or default values give null instead of the base's string form.
            return EditValue.IsNullOrEmptyOrDefault() ? null : base.GetStringValue();
        }
        #endregion

        /// <summary>
        /// The superior item lookup of an Outlook window is no field of an item form and has no mandatory
        /// rule, so there is nothing to validate or show.
        /// </summary>
        protected override void ValidateMandatoryRule()
        {
        }

        #region Private
        void OnSuperiorItemCloseUp(object sender, CloseUpEventArgs e)
        {
            // A rejected close stays rejected; an accepted one may still be turned down below.
            if (!e.AcceptValue) return;

            var id = (Guid?) e.Value;
            string folderName;
            // Validation runs only for a non-null id whose folder name can be resolved; otherwise
            // the value is accepted as is.
            if (id.HasValue && TryGetFolderName(id.Value, out folderName))
            {
                e.AcceptValue = ControlValidationHelper.ValidateRelationControl(ItemStore, this, id.Value, folderName);
            }
        }
        #endregion 

        #region Protected
        protected abstract Type DatabaseObjectDescriptor { get; }

        protected override void CreateNewRelatedItemForm(string controlValue)
        {
            // Offers every folder returned by GetAllSupportedFolderNames for the new item and
            // passes along the stored dialog and the control value.
            CreateNewRelatedItemForm(parentDialog, GetAllSupportedFolderNames(), controlValue);
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            var popupForm = new OutlookWindowHostedPopupGridLookUpEditForm(this);

            if (popupForm == null) return null;

            // Setting GWL_HWNDPARENT gives the popup an owner window. With a zero handle, the form
            // keeps its default owner.
            if (ParentWindowHandle != IntPtr.Zero)
            {
                // GWL_HWNDPARENT
                APIWrapper.SetWindowLong(popupForm.Handle, APIWrapper.GWL_HWNDPARENT, ParentWindowHandle);
            }

            return popupForm;
        }

        public virtual void InitializeControl(IDataItemContainer parentDialog, IUserLicenseLocalItemStore localItemStore, string valueColumn, string displayColumn, TableView tableView, string orderByColumn)
        {
            this.parentDialog = parentDialog;

            base.InitializeControl(localItemStore, DatabaseObjectDescriptor, valueColumn, displayColumn, tableView, orderByColumn);

            Properties.UpdateDetailButtonState(false); // disable Detail button by default

            // Without a parent dialog, no permissions are resolved and the control keeps its
            // default state.
            if (parentDialog != null)
            {
                InitUserPermissions(localItemStore, parentDialog);
            }
        }

        void InitUserPermissions(IUserLicenseLocalItemStore itemStore, IDataItemContainer itemContainer)
        {
            var itemPassedToPermissionsResolver = itemContainer.DataItem ??
                // A fake item is created to help resolving correct permissions as we can't provide just a folder name
                OutlookItem.CreateFakeItem(itemContainer.FolderName, itemStore.UserGuid);

            permission = new ControlPermissions(itemStore).GetControlPermissionType(
                itemPassedToPermissionsResolver, PermissionKey, itemPassedToPermissionsResolver.IsFakeItem);

            // Disabled turns the whole control off, and ReadOnly blocks value changes and new
            // items; any other permission leaves the control as initialized.
            switch (permission)
            {
                case ControlPermissionType.Disabled:
                    Enabled = false;
                    break;

                case ControlPermissionType.ReadOnly:
                    AllowCreateNewItems = false;
                    ReadOnly = true;
                    break;
            }
        }

        protected override System.Collections.Generic.IEnumerable<string> GetAllSupportedFolderNames()
        {
            // Takes folder names from the image items of the ItemID column and keeps those for
            // which no module reports support for DisplayWindowInOutlook with IsNew true.
            // Convert.ToBoolean turns a null answer into false, so such folders are kept.
            return TableView.GetColumn("ItemID")
                .ImageItems.Select(x => x.Value)
                .Where(x => !Convert.ToBoolean(ModuleManager.GetSupportForFunctionality(
                    x,
                    "DisplayWindowInOutlook",
                    new System.Collections.Hashtable {
                        { "ItemStore", ItemStore },
                        { "IsNew", true }
                    })));
        }
        #endregion // Protected

        #endregion
    }
}
