/*
 * Lets the user pick a Pohoda accounting unit from a combo box that stays hidden behind a reload
 * link until the units are loaded through PohodaSynchronizationManager. Initialize supplies the
 * manager, settings provider, busy-panel host, a parent check control and a CheckStatusBox, and
 * must run before the control loads, because OnLoad calls UpdateCheckStatus, which reads the
 * parent. The control follows the parent's check. When the parent fails or its configuration
 * changes, this control clears itself and the stored selection. When the parent succeeds, the
 * units are loaded, the saved database is preselected, and the result is shown in the status box
 * and raised as this control's own events. Choosing a unit writes its database name and company
 * number to the settings provider, unless a different company was already synchronized.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Interfaces;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models;
using jalsaRen.Core.Api.Pohoda;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ButtonPredefines = DevExpress.XtraEditors.Controls.ButtonPredefines;
using ChangingEventArgs = DevExpress.XtraEditors.Controls.ChangingEventArgs;
using OpenLinkEventArgs = DevExpress.XtraEditors.Controls.OpenLinkEventArgs;

using MessageBoxHelper = jalsaRen.Core.Administration.AdministrationPage.MessageBoxHelper;
namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal partial class AccountingUnitListBox : XtraUserControl, ICheckConfigurationControl
    {
        #region Events

        /// <summary>
        /// Raised after a newly chosen unit has been saved, or after a configuration change in the
        /// parent has cleared this control.
        /// </summary>
        public event EventHandler OnConfigurationChanged;

        public event EventHandler OnSuccessfulCheck;

        public event EventHandler OnFailedCheck;

        #endregion Events

        #region Properties and Fields

        /// <summary>
        /// Reads and writes the shared CheckStatusBox, so it throws NullReferenceException until
        /// Initialize has supplied the box.
        /// </summary>
        public CheckStatusBox.CheckStatusType CheckStatus
        {
            get => checkStatusBox.CheckStatus;
            private set => checkStatusBox.CheckStatus = value;
        }

        /// <summary>
        /// Throws if Initialize has not run. Some methods read the settingsProvider field directly
        /// and so do not go through this check.
        /// </summary>
        private AdministrationInterfacePohodaSettingsProvider SettingsProvider
        {
            get
            {
                if (settingsProvider == null)
                {
                    throw new InvalidOperationException("Control initialization was not done properly");
                }

                return settingsProvider;
            }
        }

        private bool IsAccountingUnitsFilled => cmbAccounting.Properties.Items.Count > 0;

        /// <summary>
        /// The link and the combo have the same location and size, so this switches which one the
        /// user sees. The combo's visibility doubles as the loaded flag.
        /// </summary>
        private bool IsAccountingUnitsLoaded
        {
            get => cmbAccounting.Visible;
            set
            {
                linkLoadList.Visible = !value;
                cmbAccounting.Visible = value;
            }
        }

        /// <summary>
        /// Returns null while the link is showing or the list is empty, so a leftover combo
        /// selection is not reported after Clear or ClearCache hide the combo.
        /// </summary>
        public PohodaAccountantUnit SelectedItem
        {
            get
            {
                if (!IsAccountingUnitsLoaded || !IsAccountingUnitsFilled)
                {
                    return null;
                }

                return cmbAccounting.SelectedItem as PohodaAccountantUnit;
            }
        }

        private PohodaSynchronizationManager SynchronizationManager
        {
            get
            {
                if (synchronizationManager == null)
                {
                    throw new ArgumentNullException(nameof(synchronizationManager));
                }

                return synchronizationManager;
            }
        }
        #endregion Properties and Fields

        #region Temporary variables

        private PohodaSynchronizationManager synchronizationManager;
        private AdministrationInterfacePohodaSettingsProvider settingsProvider;
        private IAdministrationInterface administrationInterface;
        /// <summary>
        /// Units built from the last loaded table, in table order.
        /// IsAccountingUnitAvailableForSynchronization searches this list, not the sorted combo
        /// items.
        /// </summary>
        private readonly List<PohodaAccountantUnit> accountingUnits = new List<PohodaAccountantUnit>();
        /// <summary>
        /// While true, both combo edit handlers return at once, so changes made to the combo in
        /// code do not save settings or raise OnConfigurationChanged.
        /// </summary>
        private bool supressOnChangeActions;
        private ICheckConfigurationControl parentControl;
        private CheckStatusBox checkStatusBox;
        /// <summary>
        /// Cached result of GetAccountingUnitsList. While it has rows, TryLoadAccountingUnits
        /// reports success without calling the manager. Clear and ClearCache reset it to null.
        /// </summary>
        private DataTable accountingUnitsList;
        /// <summary>
        /// Set in OnLoad. Until then, UpdateCheckStatus neither fills the combo nor reports a
        /// failure.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// List of accounting unit database names, which are already used with this jalsaRen instance.
        /// </summary>
        private string[] usedAccountingUnitsDatabases;

        #endregion Temporary variables

        public AccountingUnitListBox()
        {
            InitializeComponent();

            // Start with the reload link shown and the combo hidden.
            IsAccountingUnitsLoaded = false;
        }

        public void Initialize(PohodaSynchronizationManager synchronizationManager, AdministrationInterfacePohodaSettingsProvider settingsProvider,
            IAdministrationInterface administrationInterface, ICheckConfigurationControl parentControl, CheckStatusBox checkStatusBox)
        {
            if (synchronizationManager == null)
            {
                throw new ArgumentNullException(nameof(synchronizationManager));
            }

            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            if (administrationInterface == null)
            {
                throw new ArgumentNullException(nameof(administrationInterface));
            }

            if (parentControl == null)
            {
                throw new ArgumentNullException(nameof(parentControl));
            }

            if (checkStatusBox == null)
            {
                throw new ArgumentNullException(nameof(checkStatusBox));
            }

            this.synchronizationManager = synchronizationManager;
            this.settingsProvider = settingsProvider;
            this.parentControl = parentControl;
            this.checkStatusBox = checkStatusBox;
            this.administrationInterface = administrationInterface;

            // From here on, each check result from the parent re-runs this control's check, or
            // clears it.
            this.parentControl.OnConfigurationChanged += parentControl_OnConfigurationChanged;
            this.parentControl.OnSuccessfulCheck += parentControl_OnSuccessfulCheck;
            this.parentControl.OnFailedCheck += parentControl_OnFailedCheck;

            administrationInterface.ShowBusyPanelTextOnAction(() => { InitializeUsedAccountingUnits(); }, resourceKey: null, this.GetResourceString("CheckingPreviouslyUsedAccountingUnits"));
        }

        private void InitializeUsedAccountingUnits()
        {
            // Each row's first column holds one database name already used by this instance. An
            // empty table leaves the array as it was.
            DataTable usedAccountingUnitsDatabasesTable = settingsProvider.ItemStore.ExecuteProcedure("jalsaRenSP_GetAllUsedPohodaAccountingUnits").GetDataTable();

            if (usedAccountingUnitsDatabasesTable.IsEmpty())
            {
                return;
            }

            List<string> list = new List<string>();

            foreach (DataRow row in usedAccountingUnitsDatabasesTable.Rows)
            {
                // The as cast yields null for DBNull or for any non-string value.
                list.Add(row[0] as string);
            }
            usedAccountingUnitsDatabases = list.ToArray();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
            {
                return;
            }

            isLoaded = true;

            UpdateCheckStatus();
        }

        /// <summary>
        /// Hands the combo to DevExpress layout so that the combo's size constraints drive this
        /// control's sizing. Returns null while disposing or when the proxy is switched off.
        /// </summary>
        protected override DevExpress.Utils.Controls.IXtraResizableControl GetInnerIXtraResizableControl()
        {
            if (Disposing || !EnableIXtraResizeableControlInterfaceProxy)
            {
                return null;
            }

            return cmbAccounting;
        }

        #region Methods

        private bool TryLoadAccountingUnits()
        {

            return TryLoadAccountingUnits(out _);

        }

        /// <summary>
        /// Loads the units list once and caches it. The load runs in a local function under a busy
        /// panel. That function records its outcome in captured variables, which are read after the
        /// panel returns. On failure, OnCheckFailed has already shown the message in the status
        /// box, and the same text is returned through errorMessage.
        /// </summary>
        internal bool TryLoadAccountingUnits(out string errorMessage)
        {
            #region Temporary variables

            errorMessage = null;

            // A cached table with rows counts as success and leaves errorMessage null and the
            // status box untouched.
            if (accountingUnitsList.IsEmpty() == false)
            {
                return true;
            }

            // Suppresses the combo handlers until FillAccountingUnitsList repopulates the list and
            // clears this flag again.
            supressOnChangeActions = true;
            var result = CheckStatusBox.CheckStatusType.Failed;
            string errorMsg = null;

            #endregion Temporary variables
            void LoadAccountinUnits()
            {
                try
                {
                    accountingUnitsList = SynchronizationManager.GetAccountingUnitsList();

                    result = CheckStatusBox.CheckStatusType.Success;
                }
                catch (UserFriendlyMessageExceptionBase ex)
                {
                    Logger.LogError(errorMsg = ex.UserFriendlyMessage, ex);

                    OnCheckFailed(errorMsg);
                }
                catch (Exception ex)
                {
                    errorMsg = this.GetResourceString("ErrorPohodaAccountingUnitsCouldNotBeLoaded");

                    // Appends the text after the first colon, skipping the colon and one more
                    // character. For "Login failed: timeout", the colon is at index 12, so the
                    // substring starts at 14 and "timeout" is appended after a comma.
                    if (ex.Message.IndexOf(":") > 0)
                    {
                        errorMsg = errorMsg + ", " + ex.Message.Substring(ex.Message.IndexOf(":") + 2);
                    }

                    Logger.LogError(errorMsg, ex);

                    OnCheckFailed(errorMsg);
                }
            }

            administrationInterface.ShowBusyPanelTextOnAction(LoadAccountinUnits, resourceKey: null, this.GetResourceString("LoadingAccountingUnits"));

            errorMessage = errorMsg;

            // On failure this sets Failed again, which keeps the error text already set by
            // OnCheckFailed.
            CheckStatus = result;
            return result != CheckStatusBox.CheckStatusType.Failed;
        }

        private void FillAccountingUnitsList()
        {
            if (IsAccountingUnitsLoaded)
            {
                // fix for #272947 - sometimes DevEx validation library is loaded twice and FillAccountingUnitsList is called second time
                // just trying to fix this with check if cmbAccounting is not yet visible => list has not been filled yet
                return;
            }

            // Both the combo items and the unit list are rebuilt from the cached table, so a
            // repeated fill does not duplicate entries.
            cmbAccounting.Properties.Items.Clear();
            accountingUnits.Clear();

            if (accountingUnitsList.IsEmpty())
            {
                return;
            }

            foreach (DataRow row in accountingUnitsList.Rows)
            {
                accountingUnits.Add(new PohodaAccountantUnit(row));
            }

            var items = cmbAccounting.Properties.Items;
            {
                // Sorted by display text with the current-culture comparer. The saved database
                // name is then selected while the suppress flag is still set, so restoring it
                // neither saves settings again nor raises a change.
                items.AddRange(accountingUnits.OrderBy(x => x.ToString(), AdministrationPageBase.CurrentCultureStringComparer).ToArray());
                SelectItem(SettingsProvider.PohodaDatabaseName);
                cmbAccounting.ReadOnly = !IsAccountingUnitsFilled;
                IsAccountingUnitsLoaded = true;
                supressOnChangeActions = false;
            }
        }

        private void UpdateCheckStatus()
        {
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                if (parentControl.CheckStatus != CheckStatusBox.CheckStatusType.Failed && TryLoadAccountingUnits())
                {
                    if (isLoaded)
                    {
                        // SafeInvoke runs the fill on the control's thread, where the combo items
                        // must be changed.
                        this.SafeInvoke(new MethodInvoker(FillAccountingUnitsList));
                    }

                    // Success needs a selection, and a selection exists only if the saved database
                    // name matched a loaded unit.
                    if (SelectedItem != null)
                    {
                        OnCheckPassed();
                        return;
                    }
                }

                // Reached when the parent failed, loading failed, or nothing is selected.
                if (isLoaded)
                {
                    OnCheckFailed(null);
                }
            });
        }

        private void OnChange()
        {
            OnConfigurationChanged?.Invoke(this, null);
        }

        /// <summary>
        /// Starts at Success, which clears the tooltip. It then drops to Warning with the locked
        /// tooltip when the database connects but CheckDatabaseStatus returns false. A failed
        /// connection still ends in Success here. OnSuccessfulCheck is raised in every case.
        /// </summary>
        private void OnCheckPassed()
        {
            CheckStatus = CheckStatusBox.CheckStatusType.Success;

            if (SynchronizationManager.CheckDatabaseConnection())
            {
                if (!SynchronizationManager.CheckDatabaseStatus())
                {
                    CheckStatus = CheckStatusBox.CheckStatusType.Warning;
                    checkStatusBox.ErrorText = this.GetResourceString("AccountingUnitIsLockedToolTip");
                }
            }

            OnSuccessfulCheck?.Invoke(this, null);
        }

        private void OnCheckFailed(string message = null)
        {
            // A failure without its own message gets the not-selected warning only when nothing is
            // selected. Otherwise the tooltip takes the given message, which may be null.
            if (string.IsNullOrEmpty(message) && SelectedItem == null)
            {
                message = this.GetResourceString("WarnAccountingUnitIsNotSelected");
            }

            CheckStatus = CheckStatusBox.CheckStatusType.Failed;
            checkStatusBox.ErrorText = message;
            OnFailedCheck?.Invoke(this, null);
        }

        public void Clear()
        {
            // Setting EditValue to null below would otherwise go through the edit handlers and
            // save settings again.
            supressOnChangeActions = true;
            try
            {
                accountingUnitsList = null;
                // With no argument, SaveSettings writes empty strings, dropping the stored
                // database name and company number.
                SaveSettings();
                cmbAccounting.EditValue = null;
                cmbAccounting.Properties.Items.Clear();
                cmbAccounting.ReadOnly = true;
                IsAccountingUnitsLoaded = false;
            }
            finally
            {
                supressOnChangeActions = false;
            }
        }

        /// <summary>
        /// Unlike Clear, this keeps the stored settings and the combo items. It only makes the next
        /// load call the manager again and the next fill rebuild the list.
        /// </summary>
        internal void ClearCache()
        {
            accountingUnitsList = null;
            IsAccountingUnitsLoaded = false;
        }

        #endregion Methods

        #region Helper methods

        /// <summary>
        /// Matches on DatabaseName, not on display text. If no item matches, the current selection
        /// is left as it is.
        /// </summary>
        private void SelectItem(string itemText)
        {
            if (cmbAccounting.Properties.Items.IsEmpty())
            {
                return;
            }

            foreach (PohodaAccountantUnit item in cmbAccounting.Properties.Items)
            {
                if (item.DatabaseName == itemText)
                {
                    cmbAccounting.SelectedItem = item;
                    return;
                }
            }
        }

        private void SaveSettings(PohodaAccountantUnit accountingUnit = null)
        {
            // Empty strings, not null, are stored when no unit is given.
            string databaseName = string.Empty;
            string companyIdentificationNumber = string.Empty;

            if (accountingUnit != null)
            {
                databaseName = accountingUnit.DatabaseName;
                companyIdentificationNumber = accountingUnit.CompanyIdentificationNumber;
            }

            SettingsProvider.PohodaDatabaseName = databaseName;
            SettingsProvider.CompanyIdentificationNumber = companyIdentificationNumber;
        }

        /// <summary>
        /// Checks if <paramref name="accountingUnit"/> can be synchronized, because this instance of jalsaRen was already used to synchronize with another company.
        /// </summary>
        private bool IsAccountingUnitAvailableForSynchronization(PohodaAccountantUnit accountingUnit)
        {
            if (accountingUnit == null)
            {
                return false;
            }

            if (usedAccountingUnitsDatabases.IsEmpty())
            {
                return true;
            }

            // Get any accounting unit database that is in list of the used one.
            var usedAccountingUnit = accountingUnits.FirstOrDefault(x => usedAccountingUnitsDatabases.Contains(x.DatabaseName));

            if (usedAccountingUnit == null)
            {
                // No problematic units were found
                return true;
            }

            // Only the first loaded unit whose database is in the used list is compared. Example:
            // the used list holds DB_A, and the loaded units are A (DB_A, company number 111) and
            // B (DB_B, company number 222). Choosing B finds A; 222 differs from 111, so the
            // result is false. Choosing A returns true.
            if (usedAccountingUnit.CompanyIdentificationNumber != accountingUnit.CompanyIdentificationNumber)
            {
                return false;
            }
            else
            {
                if (usedAccountingUnit.CompanyName != accountingUnit.CompanyName)
                {
                    // This scenario should be highly unlikely. This unit has same ICO as original one.
                    // Its mean, that was a change for company name. We can warn user.
                    Logger.LogWarning("Company names between accounting units does not match");
                }
            }

            return true;
        }
        #endregion Helper methods

        #region Event handlers

        /// <summary>
        /// The parent's settings changed, so the loaded list and the stored selection no longer
        /// apply. The change is passed on to this control's listeners.
        /// </summary>
        private void parentControl_OnConfigurationChanged(object sender, EventArgs e)
        {
            Clear();
            OnChange();
        }

        private void parentControl_OnSuccessfulCheck(object sender, EventArgs e)
        {
            cmbAccounting.Enabled = linkLoadList.Enabled = true;
            UpdateCheckStatus();
        }

        /// <summary>
        /// Disables both editors and clears the selection. The following UpdateCheckStatus skips
        /// loading because the parent is Failed, and once loaded it reports this control as failed.
        /// </summary>
        private void parentControl_OnFailedCheck(object sender, EventArgs e)
        {
            cmbAccounting.Enabled = linkLoadList.Enabled = false;
            Clear();
            UpdateCheckStatus();
        }

        private void cmbAccounting_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (supressOnChangeActions)
            {
                return;
            }

            // A unit from another company is refused with a warning, and the combo keeps its old
            // value.
            if (IsAccountingUnitAvailableForSynchronization(e.NewValue as PohodaAccountantUnit) == false)
            {
                MessageBoxHelper.ShowWarning(this.GetResourceString("WarnSynchronizationOfMoreThanOneCompanies"));
                e.Cancel = true;

                return;
            }

            // Settings are written before the change is committed. A value that is not a unit,
            // such as null, is then rejected, and the old unit is saved back.
            SaveSettings(e.NewValue as PohodaAccountantUnit);

            if (e.NewValue is PohodaAccountantUnit)
            {
                return;
            }

            e.Cancel = true;

            SaveSettings(e.OldValue as PohodaAccountantUnit);
        }

        /// <summary>
        /// Runs after the change is committed. It saves the selection, resets the last-synchronized
        /// marker and raises OnConfigurationChanged. It then re-runs the success path only when the
        /// parent is not failed and a unit is selected.
        /// </summary>
        private void cmbAccounting_EditValueChanged(object sender, EventArgs e)
        {
            if (supressOnChangeActions)
            {
                return;
            }

            SaveSettings(SelectedItem);

            settingsProvider.ResetLastSynchronized();

            OnChange();

            if (parentControl.CheckStatus == CheckStatusBox.CheckStatusType.Failed || SelectedItem == null)
            {
                return;
            }

            OnCheckPassed();
        }

        /// <summary>
        /// Clicking the link loads the units, or reuses the cached table, then fills the combo,
        /// which also swaps the link for the combo.
        /// </summary>
        private void linkLoadList_OpenLink(object sender, OpenLinkEventArgs e)
        {
            if (TryLoadAccountingUnits() == false)
            {
                return;
            }

            FillAccountingUnitsList();
        }

        #endregion Event handlers
    }
}
