/*
 * Binds a checked category drop-down to one mail item through an IItemParentControl. The parent
 * control supplies the item GUID, the folder name and the live MailItem. Initialize stores the
 * parent and loads the categories, and every category load re-applies the item's current
 * selection. A user change to the selection runs SaveCategories inside a transaction, which writes
 * group relations and Outlook categories onto the mail item and then refreshes the parent's ribbon
 * and status bar. The suspendEditValueChanged flag is shared state that stops the check changes
 * made during Initialize and RemoveSavedCategoriesFromMailItem from being saved back.
 */
using System;
using jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base;
using jalsaRen.Core.Interfaces;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Office.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.GUI;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace jalsaRen.Core.Office.Addins.EmailsAddin.Controls
{
    [ComVisible(false)]
    public class EmailCategoryBox : EmailCategoryBoxBase
    {
        #region --Member variables--
        /// <summary>
        /// Null until Initialize runs; RefreshCheckState guards against this, while the save and
        /// action paths dereference it directly.
        /// </summary>
        private IItemParentControl itemParentControl;
        /// <summary>
        /// While true, OnEditValueChanged runs only the base handler and skips saving; every place
        /// that sets it resets it in a finally block, so an exception cannot leave saving switched
        /// off.
        /// </summary>
        private bool suspendEditValueChanged;
        private System.ComponentModel.IContainer components;
        #endregion
        #region --Constructors--
        public EmailCategoryBox()
        {
            InitializeComponent();
        }
        #endregion
        #region --Public members--
        public void Initialize(IUserLicenseLocalItemStore itemStore, IItemParentControl itemParentControl)
        {
            // Raised before the base Initialize so that any edit value change it causes is not
            // treated as a user edit to save.
            suspendEditValueChanged = true;

            try
            {
                // Assigned before the base Initialize so that RefreshCheckState, if it is reached
                // during loading, finds a parent instead of only logging a warning.
                this.itemParentControl = itemParentControl;

                Initialize(itemStore);
            }
            finally
            {
                suspendEditValueChanged = false;
            }
        }

        public void Reload()
        {
            RefreshCheckState();
            Refresh();
        } 
        #endregion
        #region --Private members--
        private void RefreshCheckState()
        {
            // Without a parent there is no item GUID to read, so the checks are left as they are
            // and only a warning is logged.
            if (itemParentControl == null)
            {
                Logger.LogWarning($"Category box control check statuses could not be refreshed." +
                    $" Item parent control was not assigned, category box control was probably not initialized yet.");

                return;
            }

            // Passing false checks only the item's existing categories and adds no default ones.
            SelectMailCategories(itemParentControl.ItemGuid, false);
        }

        protected override void LoadCategoriesToCategoryBox()
        {
            base.LoadCategoriesToCategoryBox();
            // Runs after the base fills the list, so a freshly loaded list shows the current
            // item's categories rather than a blank selection.
            RefreshCheckState();
        }

        /// <summary>
        /// Removes saved categories from mail item.
        /// </summary>
        private void RemoveSavedCategoriesFromMailItem()
        {
            // An empty list has nothing to uncheck, so the mail item is not even fetched.
            if (Properties.Items.Count == 0)
                return;

            suspendEditValueChanged = true;

            try
            {
                // A null or non-MailItem result returns early; the finally block still clears the
                // flag.
                using (var mailItem = itemParentControl.GetItemBase() as MailItem)
                {
                    if (mailItem == null)
                        return;

                    foreach (var cbItem in Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>())
                    {
                        // Each checked entry loses its Outlook category, matched by Description
                        // text, and is unchecked; the raised flag keeps these unchecks from
                        // triggering a save.
                        if (cbItem.CheckState == CheckState.Checked)
                        {
                            mailItem.RemoveCategory(cbItem.Description);
                            cbItem.CheckState = CheckState.Unchecked;
                        }
                    }
                    if (mailItem.IsChanged)
                        mailItem.Save();
                } 
            }
            finally
            {
                suspendEditValueChanged = false;
            }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();

            if (suspendEditValueChanged)
                return;

            // The transaction runs on a fresh store instance that is disposed when the block ends.
            using (ILocalItemStore transactionStore = itemStore.CreateNewInstance())
            {
                new TransactionRepeater(transactionStore).RunInTransaction(() =>
                {
                    GUI.Common.Design.DisplayWaitCursor(SaveCategories);
                    return true;
                });
            }
            // Runs after the transaction block, so the ribbon and status bar reflect the saved
            // state.
            itemParentControl.RefreshRibbonControlsAndStatusBar();
        }

        private void SaveCategories()
        {
            try
            {
                var categories = GetCategories();
                // An empty category list returns before the mail item is fetched, so nothing is
                // linked or saved.
                if (categories.IsEmpty())
                    return;

                Guid userGuid = FormManager.Instance.PermissionsManager.UserGuid;

                using (var mailItem = itemParentControl.GetItemBase() as MailItem)
                {
                    if (mailItem == null)
                        return;
                    itemParentControl.OnLinkWithNew(mailItem, null);

                    // Each category is written according to its own IsChecked value; for example,
                    // with one checked and one unchecked category, the first relation is saved and
                    // added, and the second is removed.
                    foreach (var category in categories)
                        SetRelationAndMailCategory(mailItem, category, userGuid);

                    if (mailItem.IsChanged)
                        mailItem.Save();

                    itemParentControl.Update(mailItem);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Save email category failed", ex);
                // The error is logged here and rethrown, so the caller still sees the failure.
                throw;
            }
        }

        private void SetRelationAndMailCategory(MailItem mailItem, CategoryItemInfo category, Guid userGuid)
        {
            // ItemGuid.Value throws InvalidOperationException when the parent item has no GUID
            // yet.
            var relation = new UniqueRelation(itemParentControl.ItemGuid.Value, category.CategoryGuid, itemParentControl.FolderName, "Groups", userGuid, "GROUP");

            if (category.IsChecked)
            {
                relation.SaveRelation(itemStore);

                // The Outlook category is added only once the item has an EntryID; the removal
                // branch below has no such condition.
                if (mailItem.EntryID != null)
                    mailItem.AddCategory(category.Name);
            }
            else
            {
                relation.RemoveRelation(itemStore);
                mailItem.RemoveCategory(category.Name);
            }
        }
        #endregion

        internal void ExecuteAction(jalsaRenActions action, System.Collections.Hashtable parameters)
        {
            // AddNewRelation re-reads the item's categories, RemoveRelation clears them from the
            // mail item, and any other action is ignored.
            if (action == jalsaRenActions.AddNewRelation)
            {
                SelectMailCategories(itemParentControl.ItemGuid, false);
                return;
            }

            if (action == jalsaRenActions.RemoveRelation)
            {
                RemoveSavedCategoriesFromMailItem();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // EmailCategoryBox
            // 
            this.Name = "EmailCategoryBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
