/*
 * Item-form base class that adds an Outlook ribbon group with a synchronize toggle, an open button
 * and an optional import button. Each button works on the form's current item through the Outlook
 * library. Button state is refreshed after the form loads, saves or refreshes, and after each
 * synchronization change. Subclasses choose the licence functionality that guards synchronization,
 * and whether import is offered.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Resources;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.FormsCommon.Forms
{
    /// <summary>
    /// Use this class instead <see cref="OutlookForm"/> for item forms these may be synchronized (to) with Outlook.
    /// This implements synchronization functionality.
    /// </summary>
    /// <typeparam name="T">Type of specific Outlook Form. Contodo, Lead, Mail, Task etc.</typeparam>
    public partial class OutlookSynchronizableItemOutlookForm<T> : OutlookForm where T : ItemBase, IOutlookSynchronizableItem
    {
        #region Form members

        /// <summary>
        /// These three buttons are created in OnCreateAdditionalRibbonButton. The import button
        /// stays null unless AllowImportToOutlookFunctionality is true.
        /// </summary>
        BarButtonItem btnImportToOutlook;
        BarButtonItem btnSynchronizeWithOutlook;
        BarButtonItem btnOpenInOutlook;

        #endregion

        /// <summary>
        /// Defaults to false, so the import button is not created unless a subclass overrides this.
        /// </summary>
        protected virtual bool AllowImportToOutlookFunctionality
        {
            get { return false; }
        }

        #region C'tors

        public OutlookSynchronizableItemOutlookForm(
            IUserLicenseLocalItemStore itemStore,
            string folderName,
            IFormManager formManager,
            System.Collections.Hashtable parameters = null,
            Guid? itemGuid = null,
            bool isPrintOnly = false)
            : base(itemStore, folderName, formManager, parameters, itemGuid, isPrintOnly)
        {
            // Only this constructor subscribes the refresh handlers. A form built with the
            // parameterless constructor gets no button updates after save or refresh.
            AfterSaved += OnAfterSaved;
            AfterRefreshed += OnAfterRefreshed;
        }

        public OutlookSynchronizableItemOutlookForm()
        {
        }
        #endregion

        #region Properties

        protected virtual Functionality SynchronizationFunctionality
        {
            // Reading this in the base class throws, so a subclass must override it. Otherwise
            // ribbon building fails, the catch below reports the error, and no Outlook buttons are
            // created.
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region Method Overrides

        protected override void OnCreateAdditionalRibbonButton()
        {
            try
            {
                RibbonPageGroup group1 = AddNewRibbonGroup(ResourceStringManager.K_MG_SynchronizationWithOutlook);
                btnSynchronizeWithOutlook = AddNewRibbonButton(ResourceStringManager.K_MI_SynchronizeWithOutlook,
                                            "SynchronizeWithOutlook",
                                            group1,
                                            OnSynchronizeWithOutlookButtonClick,
                                            RibbonItemStyles.SmallWithText,
                                            -1,
                                            ResourceStringManager.K_MI_SynchronizeWithOutlook_TOOLTIP,
                                            SynchronizationFunctionality);
                // Check style turns the button into a toggle. Its Down state is read in the click
                // handler as the requested synchronization setting.
                btnSynchronizeWithOutlook.ButtonStyle = BarButtonStyle.Check;
                if (AllowImportToOutlookFunctionality)
                {
                    btnImportToOutlook = AddNewRibbonButton(ResourceStringManager.K_MI_ImportToOutlook,
                                            "ImportToOutlook",
                                            group1,
                                            OnImportToOutlookButtonClick,
                                            RibbonItemStyles.Large
                                            );
                }
                btnOpenInOutlook = AddNewRibbonButton(ResourceStringManager.K_MI_OpenInOutlook,
                                            "OpenInOutlook",
                                            group1,
                                            OnOpenInOutlookButtonClick,
                                            RibbonItemStyles.Large
                                            );
            }
            catch (Exception ex)
            {
                // Any failure is reported instead of being propagated, and buttons after the
                // failing call are left uncreated.
                ErrorForm.DumpException(this, "Failed to add outlook toolbar buttons.", ex);
            }
        }

        #endregion

        public override string GetFormResourceString(string translateKey)
        {
            // The Outlook button captions and tooltips are looked up in this class's own assembly.
            // All other keys go through the base form's lookup.
            if (translateKey == ResourceStringManager.K_MI_SynchronizeWithOutlook ||
                translateKey == ResourceStringManager.K_MI_SynchronizeWithOutlook_TOOLTIP ||
                translateKey == ResourceStringManager.K_MI_ImportToOutlook ||
                translateKey == ResourceStringManager.K_MI_ImportToOutlook_TOOLTIP ||
                translateKey == ResourceStringManager.K_MI_OpenInOutlook ||
                translateKey == ResourceStringManager.K_MI_OpenInOutlook_TOOLTIP
                )
            {
                return StaticCachedResourceStringManager.GetResourceString(typeof(OutlookSynchronizableItemOutlookForm<T>).Assembly, translateKey);
            }

            return base.GetFormResourceString(translateKey);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // BeginInvoke queues the update to run after OnLoad returns, so the button state is
            // computed once loading has finished.
            BeginInvoke(new MethodInvoker(UpdateOutlookRibbonButtonsState));
        }

        private void OnAfterRefreshed(object sender, RefreshFormEventArgs e)
        {
            UpdateOutlookRibbonButtonsState();
        }
        private void OnAfterSaved(object sender, FormEventArgs e)
        {
            UpdateOutlookRibbonButtonsState();
        }

        /// <summary>
        /// Hook called after each toggle, with whether an Outlook item existed beforehand and the
        /// new toggle state. Overrides should keep the button refresh done here.
        /// </summary>
        protected virtual void OnAfterSynchronizeItemWithOutlook(BusinessObject item, bool isNew, bool synchronized)
        {
            UpdateOutlookRibbonButtonsState();
        }

        private bool IsAutomaticSynchronizationdWithOutlookEnabled(string folderName)
        {
            // For contacts, the global full-automatic setting decides. For tasks, automatic sync
            // must be on and sync-on-start must be off. Any other folder throws.
            switch (FolderName)
            {
                case jalsaRen.Core.Constants.Tables.Contacts:
                    return ApplicationSettings.IsFullAutomaticSynchronizationAllowed;
                case jalsaRen.Core.Constants.Tables.Tasks:
                    return ApplicationSettings.AutomaticTaskSynchronization && !ApplicationSettings.SynchronizeTasksOnStart;
                default:
                    throw new NotSupportedException(FolderName + " is unsupported folder name.");
            }
        }

        #region Event Handlers

        private void OnImportToOutlookButtonClick(object sender, ItemClickEventArgs e)
        {
            jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
            {
                // The import runs only when the save reports success, so an item that cannot be
                // saved is never sent to Outlook.
                if (SaveItem(false, true, true))
                {
                    Library.ImportItemIntoOutlook(diItem, OutlookApplicationManager.Instance, itemStore as IOutlookItemStore);
                    UpdateOutlookRibbonButtonsState();
                }
            });
        }

        private void OnSynchronizeWithOutlookButtonClick(object sender, ItemClickEventArgs e)
        {
            // When the licence does not cover synchronization, the handler returns without
            // changing anything.
            if (ItemStore.UserLicenseHelper.ShowUpgradeLicenceWhenFunctionalityIsRestricted(SynchronizationFunctionality))
            {
                return;
            }

            jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() =>
            {
                bool isNew;
                // The existing Outlook item is looked up before the setting is changed, so isNew
                // reflects the state before this click. The using block releases the lookup result
                // straight away.
                using (var outlookItem = Library.GetBaseItem(OutlookApplicationManager.Instance, diItem))
                {
                    isNew = outlookItem == null;
                }
                // The toggle's Down state, already flipped by the click, is the value applied.
                Library.SetSynchronizeWithOutlook(OutlookApplicationManager.Instance, diItem, btnSynchronizeWithOutlook.Down, itemStore as IOutlookItemStore);
                OnAfterSynchronizeItemWithOutlook(diItem, isNew, btnSynchronizeWithOutlook.Down);
            });
        }

        private void OnOpenInOutlookButtonClick(object sender, ItemClickEventArgs e)
        {
            // Opens the current item's counterpart in Outlook, with the wait cursor shown.
            jalsaRen.Core.GUI.Common.Design.DisplayWaitCursor(() => OutlookApplicationManager.Instance.DisplayExistingItem(diItem));
        }

        #endregion
    }
}
