/*
 * Runs an Office inspector window for an item that can be synchronized with Outlook, and drives
 * its toolbar buttons for import, automatic synchronization and opening the record through
 * FormManager. Button clicks and ExecuteAction both lead into SaveItemAndImport, which saves the
 * Outlook item, checks whether the record already exists in the item store and runs a synchronous
 * import under a client-version label. SynchronizeWithOutlook toggles the item's auto-sync flag
 * and imports first when the flag is being switched on. InternalUpdateWindow refreshes the button
 * states from the item and the store. The toolbar position is copied to and from abstract nullable
 * properties, and Dispose releases the COM buttons.
 */
using System;
using System.Collections;
using Microsoft.Office.Core;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Collections;
using System.Windows.Forms;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Office.Controllers.Base;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Office.ItemManagers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Extensions;

namespace jalsaRen.Core.Office.Wrappers
{
    /// <summary>
    /// Base class for an inspector creating in office
    /// </summary>
    abstract class SynchronizableItemWindowWrapperBase<T> : WindowWrapperBase
        where T : ItemBase, IOutlookSynchronizableItem
    {
        #region Control names

        /// <summary>
        /// These button names are built once in the constructor and include WindowHandle, so each
        /// inspector window gets its own set of names.
        /// </summary>
        readonly string importButtonName;
        readonly string autoSyncButtonName;
        readonly string openInJalsaRenButtonName;

        #endregion

        #region Internal controls

        /// <summary>
        /// Both toolbar-position methods return early while this is null.
        /// </summary>
        [NonSerialized]
        protected CommandBar office2003commandBar = null;
        [NonSerialized]
        protected CommandBarButton importButton = null;
        [NonSerialized]
        protected CommandBarButton autoSyncButton = null;
        [NonSerialized]
        protected CommandBarButton openButton = null;

        #endregion

        #region Abstract properties

        protected abstract string CommandBarName { get; }

        protected abstract bool IsFullAutomaticSynchronizationAllowed { get; }

        protected abstract bool IsImportToOutlookEnabled { get; }

        /// <summary>
        /// A null value means no stored value, so LoadOffice2003ToolbarPosition leaves that
        /// coordinate of the bar as it is.
        /// </summary>
        protected abstract int? InspectorToolBarLeft { get; set; }

        protected abstract int? InspectorToolBarTop { get; set; }

        protected abstract int? InspectorToolBarRowIndex { get; set; }

        protected abstract int? InspectorToolBarPosition { get; set; }

        #endregion

        #region Other objects

        /// <summary>
        /// It is disposed only on the Dispose(true) path.
        /// </summary>
        [NonSerialized]
        protected readonly NavigationControlsBuilder navigationControlsBuilder = new NavigationControlsBuilder(false);

        #endregion


        #region Constructor

        protected SynchronizableItemWindowWrapperBase(Inspector inspector, ItemManagerBase itemManger, 
            jalsaRen.Core.GUI.Interfaces.IFormManager formManager, AttachControllerBase attachController)
            : base(inspector, itemManger, formManager, attachController)
        {
            // Set unique names
            importButtonName = String.Format("{0}.Import.{1}", CommandBarName, WindowHandle);
            // For example, a CommandBarName of "Bar" and a WindowHandle of 42 give
            // "Bar.Synchronize.42".
            autoSyncButtonName = String.Format("{0}.Synchronize.{1}", CommandBarName, WindowHandle);
            openInJalsaRenButtonName = String.Format("{0}.OpenInJalsaRen.{1}", CommandBarName, WindowHandle);

        }

        #endregion


        #region Protected methods

        protected void OpenIneWay(T item)
        {
            // The record is opened by ItemGuid.Value, so the item must already have a GUID;
            // OpenIneWay_Click checks this before calling.
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                FormManager.Instance.OpenRecord(item.ItemGuid.Value, item.FolderName, true);
            });
        }

        protected bool SynchronizeWithOutlook(T item)
        {
            // The flag is toggled, so an item with auto-sync off gets startAutoSync = true and is
            // imported before the flag changes.
            var startAutoSync = !item.IsAutoSyncEnabled;
            // The import runs while IsAutoSyncEnabled is still false, so it uses the
            // "ImportFromOutlook" label; if it fails, the flag stays unchanged and nothing is
            // saved.
            if (startAutoSync && !SaveItemAndImport(item)) 
                return false;

            item.IsAutoSyncEnabled = startAutoSync;
            // Turning auto-sync off only saves the cleared flag; no import and no triggers run.
            SaveItem(item);

            if (startAutoSync)
            {
                var jalsarenItemStore = this.formManager.ItemStore;

                // changes to sync table must be done within item create, item update and execute save trigger
                var localItem = jalsarenItemStore.LoadItem(item.ItemGuid.Value, item.FolderName);

                ((IOutlookItemStore)(object)jalsarenItemStore).ExecuteSaveToOutlookTriggers(localItem, item.OutlookApplication);
               
            }

            return true;
        }

        /// <summary>
        /// Saves and imports item
        /// </summary>
        /// <param name="item">Item to import</param>
        /// <param name="isNew">Is import new item</param>
        protected virtual bool SaveItemAndImport(T item, out bool isNew)
        {
            // isNew is set to false before any early return, so callers get false whenever the
            // save fails or there is no descriptor.
            isNew = false;
            try
            {
                SaveItem(item);
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                // #9199: señalla chyby z Outlooku (napr. "An unexpected error has occurred.")
                Logger.LogWarning("A COM exception in SaveItemAndImport() during saving item.", exc);
                MessageBoxHelper.Warn(exc.Message);
                return false;
            }

            // With no descriptor there is nothing to import, so the method reports failure without
            // a message.
            var itemDescriptor = item.GetDescriptor();
            if (itemDescriptor == null)
                return false;

            // This is computed before the import runs, so it is true only when the store had no
            // record with this GUID and folder beforehand.
            isNew = !formManager.ItemStore.ItemExists(itemDescriptor.ItemGuid.Value, item.FolderName);
            // It starts as Failed, so if the callback never runs, the method still reports
            // failure.
            var result = ImportResult.Failed;
            formManager.ItemStore.ExecuteWithClientVersion(
                item.IsAutoSyncEnabled ? "SynchronizationWithOutlook" : "ImportFromOutlook",
                itemStore =>
                {
                    result = OutlookImportManager.SynchronizeSynchronously(itemStore, itemDescriptor, item);
                }
                );
            // On failure the user is shown the import message here, so callers only need the
            // returned bool.
            if (!result.IsSuccessful())
            {
                OutlookImportManager.ShowImportFailedMessage(item, result);
                return false;
            }

            return true;
        }

        protected bool SaveItemAndImport(T item)
        {
                bool isNew;
                // Callers that do not need isNew use this overload; the result is the same.
                return SaveItemAndImport(item, out isNew);
        }

        private void SaveItem(ItemBase item)
        {
            if (!item.ItemGuid.HasValue)
            {
                item.ItemGuid = itemDescriptor.ItemGuid;
            }
            // After Save, the GUID is checked again; if it is still missing, it is assigned and
            // the item is saved a second time, so the stored item ends up with a GUID.
            item.Save();
            if (!item.ItemGuid.HasValue)
            {
                item.ItemGuid = itemDescriptor.ItemGuid;
                item.Save();
            }
        }

        #endregion

        #region Overriden methods

        /// <see cref="WindowWrapperBase.ExecuteAction"/>
        public override object ExecuteAction(jalsaRenActions action, ItemBase item, Hashtable parameters)
        {
            // Once the wrapper is disposed, every action returns null without touching the item.
            if (Disposed) 
                return null;
            
            // The as-cast yields null when the item is not of type T; the cases below then
            // dereference it.
            T typedItem = item as T;
            switch (action)
            {
                case jalsaRenActions.ImportItemToOutlook:
                    // The import result is dropped and null is returned; only the synchronize and
                    // query actions return a bool.
                    OnImportClick(typedItem);
                        break;
                case jalsaRenActions.SynchronizeItemWithOutlook:
                        return SynchronizeWithOutlook(typedItem);
                case jalsaRenActions.IsItemSynchronizedWithOutlook:
                    
                    return typedItem.IsSynchronizedWithOutlook(formManager.ItemStore);
                case jalsaRenActions.OpenIneWay:
                    OpenIneWay(typedItem);
                    break;                
                default:
                    // Any action not listed here throws, so callers must send only the four
                    // handled actions.
                    throw new Exception("The method or operation is not implemented.");
            }
            return null;
        }

        protected override void LoadOffice2003ToolbarPosition()
        {
            if (office2003commandBar == null)
                return;

            int? left = InspectorToolBarLeft;
            if (left != null)
                office2003commandBar.Left = left.Value;

            int? top = InspectorToolBarTop;
            if (top != null)
                office2003commandBar.Top = top.Value;

            int? rowIndex = InspectorToolBarRowIndex;
            if (rowIndex != null)
                office2003commandBar.RowIndex = rowIndex.Value;

            int? position = InspectorToolBarPosition;
            // The stored int is cast back to the MsoBarPosition enum;
            // SaveOffice2003ToolbarPosition stored it as (int).
            if (position != null)
                office2003commandBar.Position = (Microsoft.Office.Core.MsoBarPosition)position;

            base.LoadOffice2003ToolbarPosition();
        }

        /// <see cref="WindowWrapperBase.InternalUpdateWindow"/>
        public override void InternalUpdateWindow(ItemBase item)
        {
            // The buttons are refreshed before the base update.
            RefreshAutoSyncButtonState(item);
            RefreshOpenButtonState();
            base.InternalUpdateWindow(item);
        }

        protected virtual void RefreshAutoSyncButtonState(ItemBase item)
        {
            if (autoSyncButton == null)
                return;

            // The button shows as pressed when either the item's own flag or
            // IsFullAutomaticSynchronizationAllowed is true, even if the item's flag is off.
            autoSyncButton.State = GetButtonState(item.IsAutoSyncEnabled || IsFullAutomaticSynchronizationAllowed);
            // Whether the button is pressed and whether it can be clicked are set separately; the
            // second comes from the item and the store, and a failed cast to T throws here.
            autoSyncButton.Enabled = ((T)item).IsSynchronizationWithOutlookEnabled(formManager.ItemStore);
            
        }

        protected virtual void RefreshOpenButtonState()
        {
            if (openButton == null)
                return;

            // The open button is enabled only when the store already holds a record for this
            // window's GUID and folder; ItemGuid.Value throws if the window has no GUID.
            openButton.Enabled = formManager.ItemStore.ItemExists(ItemGuid.Value, FolderName);
        }

        protected override void SaveOffice2003ToolbarPosition()
        {
            if (office2003commandBar == null)
                return;

            // All four values are stored, so a later load restores the bar exactly.
            InspectorToolBarLeft = office2003commandBar.Left;
            InspectorToolBarTop = office2003commandBar.Top;
            InspectorToolBarRowIndex = office2003commandBar.RowIndex;
            InspectorToolBarPosition = (int)office2003commandBar.Position;
            
            base.SaveOffice2003ToolbarPosition();
        }

        #endregion

        #region Command bars event handlers

        private void OpenIneWay_Click(CommandBarButton commandBarButton, ref bool CancelDefault)
        {
            // The handler owns the item it fetched and disposes it in the finally block on every
            // path, early returns included.
            T item = GetItemBase() as T;
            try
            {
                if (item == null)
                    return;

                // An item with no GUID has never been saved, so there is no record to open.
                if (!item.ItemGuid.HasValue)
                    return;

                OpenIneWay(item);
            }
            finally
            {
                if (item != null)
                    item.Dispose();
            }
        }

        private void AutoSync_Click(CommandBarButton commandBarButton, ref bool CancelDefault)
        {
            try
            {
                T item = GetItemBase() as T;
                try
                {
                    if (item == null)
                        return;

                    // The UI is updated only when the toggle succeeded; on failure the buttons
                    // keep their state.
                    if (SynchronizeWithOutlook(item))
                    {
                        commandBarButton.State = GetButtonState(item.IsAutoSyncEnabled);
                        if (importButton != null)
                            importButton.Enabled = !item.IsAutoSyncEnabled;
                        // After a successful toggle the record exists in the store, so the open
                        // button is enabled.
                        openButton.Enabled = true;
                    }
                }
                finally
                {
                    if (item != null)
                        item.Dispose();
                }
            }
            catch (Exception exc)
            {
                // Exceptions are reported through ErrorForm so they do not escape the COM event
                // callback.
                ErrorForm.DumpException(null, "Unable to synchronize item", exc);
            }
        }

        private void Import_Click(CommandBarButton commandBarButton, ref bool CancelDefault)
        {
            try
            {
                T item = GetItemBase() as T;
                try
                {

                    if (item == null)
                        return;

                    if (OnImportClick(item))
                       openButton.Enabled = true;
                }
                finally
                {
                    if (item != null)
                        item.Dispose();
                }
            }
            catch (Exception exc)
            {
                ErrorForm.DumpException(null, "Unable to import item", exc);
            }
        }

        private bool OnImportClick(T item)
        {
            // An item with auto-sync on is not imported here and false is returned, so the caller
            // does not enable the open button.
            if (item.IsAutoSyncEnabled)
                return false;
            return SaveItemAndImport(item);
        }

        #endregion

        #region IDisposable implementation

        protected override void Dispose(bool disposing)
        {
            // The COM buttons are released on both the disposing and finalizer paths; each field
            // is set to null so it is not released twice.
            if (!Disposed)
            {
                #region Dispose COM objects

                if (autoSyncButton != null)
                {
                    InteropUtils.ReleaseComObject(autoSyncButton);
                    autoSyncButton = null;
                }
                if (importButton != null)
                {
                    InteropUtils.ReleaseComObject(importButton);
                    importButton = null;
                }
                if (openButton != null)
                {
                    InteropUtils.ReleaseComObject(openButton);
                    openButton = null;
                }

                #endregion

                if (disposing)
                {
                    #region Dispose other objects

                    // Only the managed builder waits for disposing to be true.
                    if (navigationControlsBuilder != null)
                    {
                        navigationControlsBuilder.Dispose();
                    }

                    #endregion
                }
            }

            // The base class is called even when this wrapper is already disposed, so it must
            // handle repeated calls itself.
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Looks up strings in the jalsaRen.Core.Office resources of the executing assembly,
        /// through a static cache.
        /// </summary>
        protected string TranslateResource(string resourceKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(
                System.Reflection.Assembly.GetExecutingAssembly(),
                "jalsaRen.Core.Office",
                resourceKey
                );
        }

    }
}
