using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Office.Addins;
using jalsaRen.Core.Office.Import;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;
using Microsoft.Office.Core;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WindowManager = jalsaRen.Core.WindowManager;
using Application = jalsaRen.Core.OutlookAccess.Application;
using OutlookImportType = jalsaRen.Core.OutlookStub.OutlookImportType;
using Inspector = jalsaRen.Core.OutlookAccess.Inspector;
using OutlookImportThread = jalsaRen.Core.Office.Import.OutlookImportThread;

namespace jalsaRen.Core.Office.Base
{
    /// <summary>
    /// Provides base behavior for record connectors that allows to synchronize items with Outlook
    /// </summary>
    /// <typeparam name="T">The type of synchronized item</typeparam>
    [ComVisible(false)]
    public abstract class SynchronizableItemConnectBase<T> : ConnectBase where T : ItemBase, IOutlookSynchronizableItem
    {
        #region Constants

        /// <summary>Save item to jalsaRen button tag.</summary>
        protected const string BUTTON_SAVE_TO_JALSAREN = "btnImportItem";

        /// <summary>Synchronize with jalsaRen button tag.</summary>
        protected const string BUTTON_SYNCRONIZE_WITH_JALSAREN = "btnSynchronizeItem";

        /// <summary>Open in jalsaRen button tag.</summary>
        protected const string BUTTON_OPEN_IN_JALSAREN = "btnOpenIneWayItem";

        /// <summary>Save item to jalsaRen menu tag.</summary>
        protected const string MENU_SAVE_TO_JALSAREN = "mniImportItem";

        /// <summary>Synchronize with jalsaRen menu tag.</summary>
        protected const string MENU_SYNCRONIZE_WITH_JALSAREN = "mniSynchronizeItem";

        /// <summary>Open in jalsaRen menu tag.</summary>
        protected const string MENU_OPEN_IN_JALSAREN = "mniOpenItemIneWay";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Import type
        /// </summary>
        protected abstract OutlookImportType ImportType { get; }

        /// <summary>Gets the name of the item folder.</summary>
        protected abstract string FolderName { get; }

        /// <summary>
        /// Gets a value indicating whether automatic synchronization is allowed or not.
        /// </summary>
        protected abstract bool IsAutomaticSynchronizationAllowed { get; }

        #endregion Properties

        #region .Ctors

        /// <summary>Initializes a new instance of the SynchronizableItemConnect class.</summary>
        /// <param name="application">Wrapper around the Outlook application.</param>
        /// <param name="mainExplorer">The main explorer.</param>
        public SynchronizableItemConnectBase(Application application, Microsoft.Office.Interop.Outlook.Explorer mainExplorer)
            : base(application, mainExplorer)
        {
        }

        #endregion .Ctors

        #region Abstract Methods

        /// <summary>
        /// Creates the context menu save to jalsaRen button.
        /// </summary>
        /// <returns>The menu button or null</returns>
        protected abstract CommandBarButton CreateContexMenuSaveToeWayButton(CommandBar commandBar, int position);

        #endregion Abstract Methods

        #region ConnectBase Implementation

        /// <summary>
        /// Handles the window update event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void wnd_WindowUpdate(object sender, EventArgs e)
        {
            // The ribbon may not be loaded yet when a window update arrives, so invalidation is
            // skipped until ribbonUI is assigned.
            if (this.ribbonUI != null)
            {
                // Invalidating makes the ribbon call GetEnabled, GetVisible and GetPressed again
                // for these three buttons.
                this.ribbonUI.InvalidateControl(BUTTON_SYNCRONIZE_WITH_JALSAREN);
                this.ribbonUI.InvalidateControl(BUTTON_SAVE_TO_JALSAREN);
                this.ribbonUI.InvalidateControl(BUTTON_OPEN_IN_JALSAREN);
            }
        }

        /// <summary>Handles the ribbon button 'onAction' event.</summary>
        /// <param name="inspector">The inspector.</param>
        /// <param name="tag">The identificator of the control.</param>
        /// <param name="pressed">The button pressed value.</param>
        public override void RibbonOnAction(Inspector inspector, string tag, bool pressed = false)
        {
            switch (tag)
            {
                // Save item to jalsaRen button
                case BUTTON_SAVE_TO_JALSAREN:
                    this.ExecuteAction(inspector, jalsaRenActions.ImportItemToOutlook);
                    // Saving can create the CRM record, so the open button is refreshed because
                    // its enabled state depends on the record existing.
                    this.ribbonUI.InvalidateControl(BUTTON_OPEN_IN_JALSAREN);
                    break;
                case BUTTON_SYNCRONIZE_WITH_JALSAREN:
                    // When the licence restricts synchronization the button stays enabled (see
                    // GetEnabled) so that a click can offer the upgrade dialog instead of syncing.
                    if (IsSynchronizationFunctionalityRestrictedByLicence(out LicenseRestriction restriction))
                    {
                        // Refreshes the toggle so it does not stay pressed after the click, since
                        // GetPressed returns false while restricted.
                        this.ribbonUI.InvalidateControl(BUTTON_SYNCRONIZE_WITH_JALSAREN);
                        UpgradeUserLicenseDialog.Show(restriction, dialogResult =>
                        {
                            // The callback runs after the dialog closes; only an OK result
                            // continues.
                            if (dialogResult != DialogResult.OK)
                            {
                                return;
                            }
                            // For task items the action is never retried after the dialog, even
                            // when the licence was upgraded.
                            if (typeof(T) == typeof(TaskItem))
                            {
                                return;
                            }
                            // The licence is checked again because the dialog may not have lifted
                            // the restriction; retrying while still restricted would show the
                            // dialog again in a loop.
                            if (IsSynchronizationFunctionalityRestrictedByLicence(out LicenseRestriction _))
                            {
                                return;
                            }

                            // Re-enters this handler with the same tag, so the unrestricted branch
                            // now performs the synchronization.
                            this.RibbonOnAction(inspector, tag, pressed);
                        });
                    }
                    else if (!(bool)this.ExecuteAction(inspector, jalsaRenActions.SynchronizeItemWithOutlook))
                    {
                        this.ribbonUI.InvalidateControl(BUTTON_SYNCRONIZE_WITH_JALSAREN);
                    }
                    else
                    {
                        // After a successful toggle the save button is refreshed, since its
                        // enabled state depends on the item's synchronization state.
                        this.ribbonUI.InvalidateControl(BUTTON_SAVE_TO_JALSAREN);
                    }

                    // Runs on every synchronize path, including the restricted one, because
                    // synchronization can create or link the CRM record.
                    this.ribbonUI.InvalidateControl(BUTTON_OPEN_IN_JALSAREN);
                    break;
                // Open item in jalsaRen button
                case BUTTON_OPEN_IN_JALSAREN:

                    this.ExecuteAction(inspector, jalsaRenActions.OpenIneWay);
                    break;
            }
        }

        /// <summary>Handles the ribbon menu item 'onAction' event.</summary>
        /// <param name="selection">Selected item</param>
        /// <param name="tag">The identificator of the control.</param>
        /// <param name="pressed">The button pressed value.</param>
        public override void RibbonOnMenuAction(Selection selection, string tag, bool pressed = false)
        {
            switch (tag)
            {
                // synchronize with jalsaRen menu
                case MENU_SYNCRONIZE_WITH_JALSAREN:

                    // Unlike the ribbon button, the menu path shows the upgrade dialog without any
                    // callback, so nothing is retried after an upgrade.
                    if (IsSynchronizationFunctionalityRestrictedByLicence(out LicenseRestriction restriction))
                    {
                        UpgradeUserLicenseDialog.Show(restriction);
                        return;
                    }

                    this.SyncronizeItems(selection);
                    break;

                // open in jalsaRen menu
                case MENU_OPEN_IN_JALSAREN:

                    this.OpenIneWay(selection);
                    break;
            }
        }

        /// <summary>Gets the value indicating if the control should be visible.</summary>
        /// <param name="inspector">The inspector.</param>
        /// <param name="tag">The identificator of the control.</param>
        public override bool? GetVisible(Inspector inspector, string tag)
        {
            return this.GetItemVisible(tag);
        }

        /// <summary>Retrieves the value of whether the specified context menu item should be visible.</summary>
        /// <param name="tag">The identificator of the control.</param>
        /// <param name="selection">The selected item.</param>
        public override bool? GetMenuVisible(string tag, Selection selection)
        {
            return this.GetItemVisible(tag);
        }

        /// <summary>Gets the value indicating if the control should be enabled.</summary>
        /// <param name="inspector">The inspector.</param>
        /// <param name="tag">The identificator of the control.</param>
        public override bool? GetEnabled(Inspector inspector, string tag)
        {
            switch (tag)
            {
                case BUTTON_SAVE_TO_JALSAREN:
                case BUTTON_SYNCRONIZE_WITH_JALSAREN:
                case BUTTON_OPEN_IN_JALSAREN:
                {
                    // Until the inspector wrapper is loaded there is no item to inspect, so all
                    // three buttons stay disabled.
                    if (!this.IsWrapperLoaded(inspector))
                    {
                        return false;
                    }
                    // The item is disposed at the end of the block, so it must not be kept beyond
                    // the evaluation below.
                    using (var item = inspector.GetCurrentItem() as T)
                    {
                        if (item == null)
                        {
                            return false;
                        }

                        return tag switch
                        {
                            BUTTON_SAVE_TO_JALSAREN => item.IsImportEnabled(FormManager.Instance.ItemStore),
                            BUTTON_SYNCRONIZE_WITH_JALSAREN => IsSynchronizationFunctionalityRestrictedByLicence() || item.IsSynchronizationWithOutlookEnabled(FormManager.Instance.ItemStore),
                            BUTTON_OPEN_IN_JALSAREN => (item.ItemGuid.HasValue) && (FormManager.Instance.ItemStore.ItemExists(item.ItemGuid.Value, item.FolderName)),
                            _ => throw new InvalidOperationException()
                        };
                    }
                }
            }

            // Null is returned for tags this class does not handle.
            return null;
        }

        /// <summary>Retrieves the value of whether the specified context menu item should be enabled.</summary>
        /// <param name="selection">The selected item.</param>
        /// <param name="tag">The identificator of the control.</param>
        public override bool? GetMenuEnabled(Selection selection, string tag)
        {
            switch (tag)
            {
                case MENU_SAVE_TO_JALSAREN:
                    return this.GetImportItemMenuItemEnabledState(selection);
                case MENU_SYNCRONIZE_WITH_JALSAREN:
                    return this.GetSynchronizeItemMenuItemEnabledState(selection);
                case MENU_OPEN_IN_JALSAREN:
                    return this.GetOpenIneWayItemMenuItemEnabledState(selection);
                default:
                    return null;
            }
        }

        /// <summary>Retrieves the pressed state for a button on a custom Fluent Ribbon user interface.</summary>
        /// <param name="inspector">The inspector.</param>
        /// <param name="tag">The identificator of the control.</param>
        public override bool? GetPressed(Inspector inspector, string tag)
        {
            switch (tag)
            {
                case BUTTON_SYNCRONIZE_WITH_JALSAREN:
                    // While restricted the toggle is always shown unpressed, whatever the stored
                    // state is.
                    if (IsSynchronizationFunctionalityRestrictedByLicence(out _))
                    {
                        return false;
                    }
                    // A null action result is treated as not synchronized.
                    return ((bool?)this.ExecuteAction(inspector, jalsaRenActions.IsItemSynchronizedWithOutlook)).GetValueOrDefault(false);
                default:
                    return null;
            }
        }

        /// <summary>Retrieves the pressed state for a context menu item.</summary>
        /// <param name="tag">The identificator of the control.</param>
        /// <param name="selection">The selected item.</param>
        public override bool? GetMenuPressed(Selection selection, string tag)
        {
            if (tag == MENU_SYNCRONIZE_WITH_JALSAREN)
            {
                if (IsSynchronizationFunctionalityRestrictedByLicence(out _))
                {
                    return false;
                }

                // An empty selection gives true, because IsAllItemsSynchronized finds no item that
                // fails the check.
                return this.IsAllItemsSynchronized(selection);
            }

            return null;
        }

        /// <summary>Gets the image.</summary>
        /// <param name="tag">The identificator of the control.</param>
        public override Image GetImage(string tag)
        {
            switch (tag)
            {
                case BUTTON_SAVE_TO_JALSAREN:

                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("SaveToeWay", jalsaRen.Resources.IconSizes.Size32);

                case BUTTON_SYNCRONIZE_WITH_JALSAREN:

                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("Synchronize", jalsaRen.Resources.IconSizes.Size32);

                case MENU_SAVE_TO_JALSAREN:

                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("SaveToeWay", jalsaRen.Resources.IconSizes.Size16);

                case BUTTON_OPEN_IN_JALSAREN:
                case MENU_OPEN_IN_JALSAREN:

                    return jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("OpenIneWay", jalsaRen.Resources.IconSizes.Size16);

                // sync menu icon shouldn't be used -> special case
                default:

                    return null;
            }
        }

        /// <summary>Gets the "Label" string for a context menu item.</summary>
        /// <param name="tag">The identificator of the control.</param>
        public override string GetMenuLabel(string tag)
        {
            return this.GetItemLabel(tag);
        }

        /// <summary>Retrieves the "Label" attribute for a menu ribbon control.</summary>
        /// <param name="inspector">The inspector.</param>
        /// <param name="tag">The identificator of the control.</param>
        public override string GetInspectorLabel(Inspector inspector, string tag)
        {
            return this.GetItemLabel(tag);
        }

        /// <summary>Gets the supertip text for a control.</summary>
        /// <param name="tag">The identificator of the control.</param>
        public override string GetSupertip(string tag)
        {
            switch (tag)
            {
                case BUTTON_SAVE_TO_JALSAREN:

                    return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "SAVE_TO_JALSAREN_SUPERTIP");

                case BUTTON_SYNCRONIZE_WITH_JALSAREN:
                    if (IsSynchronizationFunctionalityRestrictedByLicence(out var restriction))
                    {
                        // When restricted, the supertip explains the restriction instead of
                        // describing the feature.
                        return restriction.GetRestrictionUserFriendlyString();
                    }
                    return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "SYNC_ITEM_WITH_JALSAREN_SUPERTIP");

                case BUTTON_OPEN_IN_JALSAREN:

                    return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "OPEN_IN_JALSAREN");
            }

            return null;
        }

        /// <summary>Creates controls of the context menu.</summary>
        public override void CreateContextMenu(CommandBar commandBar, Selection selection)
        {
            // Menu items are added only when every selected item is of this connector's type; a
            // mixed selection adds none.
            if (selection.Any(x => Information.TypeName(x) != ItemTypeName))
            {
                return;
            }

            // The new buttons are placed at the index of the existing control found by this id; if
            // that control is missing, none are added.
            var itemToAdd = this.navigationControlsBuilder.FindControl(commandBar, 478);
            if (itemToAdd == null)
            {
                return;
            }

            // All three buttons are inserted at the same index, so each later one pushes the
            // earlier ones down.
            var addEmailToeWayButton = CreateContexMenuSaveToeWayButton(commandBar, itemToAdd.Index);
            var addSyncToeWayButton = this.CreateContexMenuSyncToeWayButton(commandBar, itemToAdd.Index);
            this.CreateContexMenuOpenIneWayButton(commandBar, itemToAdd.Index);
            // The separator goes above the first of our buttons. The save button may be null, so
            // the sync button then starts the group. The sync button is never null here.
            if (addEmailToeWayButton != null)
            {
                addEmailToeWayButton.BeginGroup = true;
            }
            else
            {
                addSyncToeWayButton.BeginGroup = true;
            }
        }

        /// <summary>
        /// Method creates the context menu button for windows that contains items to which email messages can be attached.
        /// </summary>
        /// <returns>The menu button or null</returns>
        private CommandBarButton CreateContexMenuOpenIneWayButton(CommandBar commandBar, int position)
        {
            var openIneWayButton = this.CreateContextMenuButton(
                commandBar,
                "OPEN_IN_JALSAREN",
                "OpenIneWay",
                "OpenIneWay",
                position);
            using (var selectedItems = outlookApplication.GetSelection())
            {
                // Without a selection the open button is disabled instead of being evaluated.
                openIneWayButton.Enabled = selectedItems != null && this.GetOpenIneWayItemMenuItemEnabledState(selectedItems);
                return openIneWayButton;
            }
        }

        /// <summary>
        /// Method creates the context menu synchronize button for windows that contains items to which email messages can be attached.
        /// </summary>
        /// <returns>The menu button or null</returns>
        private CommandBarButton CreateContexMenuSyncToeWayButton(CommandBar commandBar, int position)
        {
            var syncToeWayButton = this.CreateContextMenuButton(
                commandBar,
                "SYNC_ITEM_WITH_JALSAREN",
                "SyncContactsWithJalsaren",
                null,
                position);

            using (var selectedItems = outlookApplication.GetSelection())
            {
                if (selectedItems == null)
                {
                    syncToeWayButton.Enabled = false;
                    return syncToeWayButton;
                }
                // The button shows as pressed only when every selected item already counts as
                // synchronized.
                syncToeWayButton.State = this.IsAllItemsSynchronized(selectedItems)
                    ? MsoButtonState.msoButtonDown
                    : MsoButtonState.msoButtonUp;
                syncToeWayButton.Enabled = this.GetSynchronizeItemMenuItemEnabledState(selectedItems);
                return syncToeWayButton;
            }
        }

        /// <summary>Occu
        /// rs if the important button from the context menu is clicked.</summary>
        /// <param name="buttonIdentifier">The clicked button identicator.</param>
        /// <param name="selection">The object containing all selected items into the active explorer.</param>
        public override void ContextMenuButton_Click(string buttonIdentifier, Selection selection)
        {
            // Exceptions are caught and dumped so that no error escapes from the Office click
            // callback.
            try
            {
                switch (buttonIdentifier)
                {
                    case "SyncContactsWithJalsaren":

                        this.SyncronizeItems(selection);
                        break;
                    case "OpenIneWay":

                        this.OpenIneWay(selection);
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException("Unhandled exception in the ContextMenuButton_Click method", ex);
            }
        }

        #endregion ConnectBase Implementation

        #region Utility Methods

        /// <summary>Synchronize items with the jalsaRen.</summary>
        /// <param name="selection">The selected items.</param>
        protected void SyncronizeItems(Selection selection)
        {
            var selectedItems = selection.GetItemsAsArray<T>();
            // An empty typed selection does nothing, which also avoids starting an empty import.
            if (selectedItems.IsEmpty())
            {
                return;
            }

            // Is was the regular click (not a context menu "autosycn" click)
            // The selected items are based on if ALL already synchronized
            bool enable = !this.IsAllItemsSynchronized(selection);

            // Let's import selected items to the jalsaRen if any of them has been synchronized yet
            // Other possibility is passing if statement and import only items that is being enabled to be synchronized
            if (enable)
            {
                // The import is queued on the shared import thread and is not awaited, so it may
                // run after the loop below has already saved the flags.
                FormManager.Instance.ItemStore.ExecuteWithClientVersion("ImportFromOutlook", (itemStore) =>
                 OutlookImportThread.Instance.Add(
                     outlookApplication,
                     itemStore,
                     selectedItems,
                     new Hashtable(),
                     true,
                     false,
                     true,
                     this.ImportType));
            }

            // Save the selected items to a database to accomplish synchronization
            foreach (var item in selectedItems)
            {
                // Only items whose flag actually changes are saved and run their triggers, so
                // items already in the target state are left alone.
                if (!item.IsAutoSyncEnabled.Equals(enable))
                {
                    item.IsAutoSyncEnabled = enable;
                    item.Save();

                    // Executes save to outlook service triggers
                    if (item.ItemGuid.HasValue)
                    {
                        var itemStore = FormManager.Instance.ItemStore;
                        // Triggers run only for items linked to a CRM record that can still be
                        // loaded; a missing record is skipped without error.
                        var jalsaRenItem = itemStore.LoadItem(item.ItemGuid.Value, item.FolderName);

                        if (jalsaRenItem != null)
                        {
                            ((IOutlookItemStore)itemStore).ExecuteSaveToOutlookTriggers(jalsaRenItem, outlookApplication);
                        }
                    }
                }
            }
        }

        /// <summary>Opens jalsaRen form</summary>
        /// <param name="selection">The selected item.</param>
        protected void OpenIneWay(Selection selection)
        {
            // The whole loop runs under the wait cursor; a window opens only for items whose CRM
            // record still exists.
            GUI.Common.Design.DisplayWaitCursor(
                () =>
                {
                    var items = selection.GetItems<T>();
                    if (items.IsEmpty())
                    {
                        return;
                    }
                    var itemStore = FormManager.Instance.ItemStore;
                    foreach (var item in items)
                    {
                        if (item.ItemGuid.HasValue && itemStore.ItemExists(item.ItemGuid.Value, item.FolderName))
                        {
                            WindowManager.OpenWindow(item.FolderName, item.ItemGuid.Value, null);
                        }
                    }
                });
        }

        /// <summary>
        /// Determines if selected item is imported to jalsaRen CRM
        /// </summary>
        /// <returns>True if item exists in jalsaren</returns>
        protected bool GetOpenIneWayItemMenuItemEnabledState(Selection selection)
        {
            if (!this.GetMenuItemEnabledState(selection))
            {
                return false;
            }

            foreach (var item in selection.GetItems<T>())
            {
                if (item.IsImported(FormManager.Instance.ItemStore))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether the synchronize menu item should be enabled.
        /// </summary>
        /// <param name="selection">The object containing all selected items into the active explorer.</param>
        /// <returns>True if synchronize item is enabled</returns>
        protected virtual bool GetSynchronizeItemMenuItemEnabledState(Selection selection)
        {
            // The export permission is checked first, so a missing permission disables the item
            // even when the licence is restricted.
            if (!FormManager.Instance.ControlPermissions.IsExportEnabled(this.FolderName))
            {
                return false;
            }

            if (!this.GetMenuItemEnabledState(selection))
            {
                return false;
            }

            // A licence restriction leaves the item enabled so that the click can show the upgrade
            // dialog; the checks that follow are skipped.
            if (IsSynchronizationFunctionalityRestrictedByLicence(out _))
            {
                return true;
            }

            if (!Library.IsImportItemToOutlookPermitted(FormManager.Instance.ItemStore, this.FolderName))
            {
                return false;
            }

            // With automatic synchronization, once everything is already imported there is nothing
            // left to toggle, so the item is disabled.
            if (this.IsAutomaticSynchronizationAllowed && this.IsAllItemsSynchronized(selection))
            {
                return false;
            }

            // The item is disabled while the default store is in Exchange Online mode.
            return !outlookApplication.IsDefaultStoreInExchangeOnlineMode();
        }

        /// <summary>
        /// Determines whether the import item menu item should be enabled.
        /// </summary>
        /// <param name="selection">The object containing all selected items into the active explorer.</param>
        /// <returns>True if import item button is enabled</returns>
        protected bool GetImportItemMenuItemEnabledState(Selection selection)
        {
            if (!this.GetMenuItemEnabledState(selection))
            {
                return false;
            }

            if (!Library.IsImportItemToOutlookPermitted(FormManager.Instance.ItemStore, this.FolderName))
            {
                return false;
            }

            // Manual import is offered only when automatic synchronization is off.
            if (this.IsAutomaticSynchronizationAllowed)
            {
                return false;
            }

            return !this.IsAllItemsSynchronized(selection);
        }

        private bool GetMenuItemEnabledState(Selection selection)
        {
            if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
            {
                return false;
            }

            // At least one item of type T is enough here; the later checks look only at items of
            // type T.
            return selection.IsAnyOfType<T>();
        }

        /// <summary>Determines whether the command is enabled based on an item selection.</summary>
        /// <param name="tag">Idetificator of the item.</param>
        /// <returns>True if the item should be visible</returns>
        private bool? GetItemVisible(string tag)
        {
            switch (tag)
            {
                case MENU_SAVE_TO_JALSAREN:
                case MENU_SYNCRONIZE_WITH_JALSAREN:

                    // Menu items are shown only when the current folder's default item type
                    // matches this connector.
                    if (outlookApplication.GetCurrentFolderDefaultItemType() != this.ItemType)
                    {
                        return false;
                    }
                    // Features blocked by the licence are hidden, unless the settings say
                    // restricted features should still be shown.
                    if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence && IsSynchronizationFunctionalityRestrictedByLicence())
                    {
                        return false;
                    }
                    return AddinsHelper.IsModuleAccessible(this.FolderName);

                case MENU_OPEN_IN_JALSAREN:

                    if (outlookApplication.GetCurrentFolderDefaultItemType() != this.ItemType)
                    {
                        return false;
                    }

                    return AddinsHelper.IsModuleAccessible(this.FolderName);

                case BUTTON_SAVE_TO_JALSAREN:
                case BUTTON_SYNCRONIZE_WITH_JALSAREN:
                    if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence && IsSynchronizationFunctionalityRestrictedByLicence())
                    {
                        return false;
                    }
                    // After the licence check these buttons fall through to the same module
                    // accessibility check as the group and the open button.
                    goto case "jalsaRenGroup";

                case "jalsaRenGroup":
                case BUTTON_OPEN_IN_JALSAREN:
                    return AddinsHelper.IsModuleAccessible(this.FolderName);
            }

            return null;
        }

        /// <summary>Retrieves the values that determines the buttons cpation..</summary>
        /// <param name="tag">Idetificator of the item.</param>
        private string GetItemLabel(string tag)
        {
            switch (tag)
            {
                case MENU_SAVE_TO_JALSAREN:
                case BUTTON_SAVE_TO_JALSAREN:

                    return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "SAVE_TO_JALSAREN");

                case MENU_SYNCRONIZE_WITH_JALSAREN:

                    if (IsSynchronizationFunctionalityRestrictedByLicence(out var restriction))
                    {
                        // The restricted menu label adds the upgrade hint to the normal label; the
                        // ribbon button label never carries the hint.
                        return $"{StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "SYNC_ITEM_WITH_JALSAREN")} {restriction.GetUpgradeToRequiredEditionString()}";
                    }
                    goto case BUTTON_SYNCRONIZE_WITH_JALSAREN;

                case BUTTON_SYNCRONIZE_WITH_JALSAREN:
                    return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "SYNC_ITEM_WITH_JALSAREN");

                case MENU_OPEN_IN_JALSAREN:
                case BUTTON_OPEN_IN_JALSAREN:

                    return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "OPEN_IN_JALSAREN");
            }

            return null;
        }

        private static bool IsSynchronizationFunctionalityRestrictedByLicence()
        {
            return IsSynchronizationFunctionalityRestrictedByLicence(out _);
        }

        private static bool IsSynchronizationFunctionalityRestrictedByLicence(out LicenseRestriction restriction)
        {
            // Only contact and task items are tied to a licence functionality; any other T is
            // never restricted.
            if (typeof(T) == typeof(ContactItem))
            {
                return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ContactsAutomaticSynchronizationWithOutlook, out restriction);
            }
            if (typeof(T) == typeof(TaskItem))
            {
                return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TasksAutomaticSynchronizationWithOutlook, out restriction);
            }

            restriction = null;
            return false;
        }

        /// <summary>
        /// Determines if all selected items are synchronized.
        /// if not, all selected items will be synchronized.
        /// Otherwise it will be desynchronized.
        /// </summary>
        /// <param name="selectedItems">The collection of selected items.</param>
        protected bool IsAllItemsSynchronized(Selection selectedItems)
        {
            if (selectedItems == null)
            {
                return false;
            }

            // Items not of type T are skipped, so an empty or fully foreign selection counts as
            // all synchronized.
            foreach (var item in selectedItems.GetItems<T>())
            {
                // With automatic synchronization, being imported counts as synchronized; without
                // it, the item's auto-sync flag decides.
                if (this.IsAutomaticSynchronizationAllowed)
                {
                    if (!item.IsImported(FormManager.Instance.ItemStore))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!item.IsAutoSyncEnabled)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion Utility Methods
    }
}
