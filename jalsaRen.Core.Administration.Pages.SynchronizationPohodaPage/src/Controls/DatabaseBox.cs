/*
 * A button-only combo editor that shows the configured Pohoda connection string, with the password
 * masked, and keeps a connection check status in a shared CheckStatusBox. Initialize must run
 * first: it stores the providers and subscribes to the parent control's three events. After that,
 * this box follows the parent. A parent configuration change rebuilds the text and marks this box
 * Failed. A parent success or failure enables or disables the box and re-runs the check. The
 * editor button opens PohodaConnectionDialog for the accounting unit selected in the parent list.
 * Each outcome is passed on through this box's own events, which are raised with null event args.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Dialogs;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Interfaces;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class DatabaseBox : ComboBoxEdit, Interfaces.ICheckConfigurationControl
    {
        /// <summary>
        /// Format placeholders are, in order: server location, database name, login name and
        /// password; the password slot always receives the mask, never the stored password.
        /// </summary>
        private const string SQL_CONNECTION_STRING_TRUSTED_CONNECTION = "Server={0};Database={1};Trusted_Connection=True;";
        private const string SQL_CONNECTION_STRING = "Server={0};Database={1};User Id={2};Password={3};";
        private const string ACCESS_CONNECTION_STRING_TRUSTED_CONNECTION = "Data Source={0};Persist Security Info=False;";
        private const string ACCESS_CONNECTION_STRING = "Data Source={0};Database Password={1};";

        public event EventHandler OnConfigurationChanged;
        public event EventHandler OnSuccessfulCheck;
        public event EventHandler OnFailedCheck;

        /// <summary>
        /// Reads and writes go straight to the shared status box, so this property cannot be used
        /// before Initialize has supplied it.
        /// </summary>
        public CheckStatusBox.CheckStatusType CheckStatus
        {
            get { return _checkStatusBox.CheckStatus; }
            private set
            {
                _checkStatusBox.CheckStatus = value;
            }
        }

        private AdministrationInterfacePohodaSettingsProvider _settingsprovider;
        private AdministrationInterfacePohodaDataProvider _dataprovider;
        private jalsaRen.Core.Administration.AdministrationPage.IAdministrationInterface _administrationinterface;
        private Interfaces.ICheckConfigurationControl _parentControl;
        private CheckStatusBox _checkStatusBox;

        public DatabaseBox()
        {
            // A single editor button is the only way to edit the value: the hidden text editor
            // means the text cannot be typed.
            Properties.Buttons.AddRange(new[] { new EditorButton() });
            Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            ButtonClick += txtDatabase_ButtonClick;
        }

        internal void Initialize(AdministrationInterfacePohodaSettingsProvider settingsProvider, AdministrationInterfacePohodaDataProvider dataProvider, jalsaRen.Core.Administration.AdministrationPage.IAdministrationInterface administrationInterface, Interfaces.ICheckConfigurationControl parentControl, CheckStatusBox checkStatusBox)
        {
            if (settingsProvider == null)
                throw new ArgumentNullException("settingsProvider");
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");
            if (administrationInterface == null)
                throw new ArgumentNullException("administrationInterface");
            if (parentControl == null)
                throw new ArgumentNullException("parentControl");
            if (checkStatusBox == null)
                throw new ArgumentNullException("checkStatusBox");

            _settingsprovider = settingsProvider;
            _dataprovider = dataProvider;
            _administrationinterface = administrationInterface;
            _parentControl = parentControl;
            _checkStatusBox = checkStatusBox;

            _parentControl.OnConfigurationChanged += parentControl_OnConfigurationChanged;
            _parentControl.OnSuccessfulCheck += parentControl_OnSuccessfulCheck;
            _parentControl.OnFailedCheck += parentControl_OnFailedCheck;

            // The text is built last because UpdateConnectionString reads the settings provider
            // assigned above.
            UpdateConnectionString();
        }

        /// <summary>
        /// While the parent's status is Failed, the &amp;&amp; stops the connection attempt and the
        /// check fails at once; otherwise the result of a real connection attempt decides it.
        /// </summary>
        internal void UpdateCheckStatus()
        {
            if (_parentControl.CheckStatus != CheckStatusBox.CheckStatusType.Failed && CheckDatabaseConnection())
                OnCheckPassed();
            else
                OnCheckFailed();
        }

        /// <summary>
        /// An SqlAdHocDistributedQueriesDisabledException counts as an ordinary failed check. Any
        /// other exception reaches the caller.
        /// </summary>
        private bool CheckDatabaseConnection()
        {
            try
            {
                return PohodaConnectionDialog.CheckDatabaseConnection(_dataprovider, _administrationinterface);
            }
            catch (SqlAdHocDistributedQueriesDisabledException)
            {
                return false;
            }
        }

        internal DialogResult ShowPohodaDatabaseConfiguration(PohodaAccountantUnit accountingUnit)
        {
            // With no database name on the unit, no dialog is shown and the caller receives
            // Cancel.
            if (string.IsNullOrEmpty(accountingUnit.DatabaseName))
                return DialogResult.Cancel;

            DialogResult result;

            using (var dialog = new PohodaConnectionDialog(_settingsprovider, _dataprovider, _administrationinterface, accountingUnit.DatabaseName))
            {
                result = dialog.ShowDialog();
            }

            // OK raises OnConfigurationChanged (status Failed) and then OnSuccessfulCheck (status
            // Success), so listeners see both in that order. The end status is Success without
            // CheckDatabaseConnection being called.
            if (result == DialogResult.OK)
            {
                OnChange();
                OnCheckPassed();
            }

            return result;
        }

        /// <summary>
        /// A changed configuration is unverified until it is checked again, so the status drops to
        /// Failed before listeners are told.
        /// </summary>
        private void OnChange()
        {
            UpdateConnectionString();

            CheckStatus = CheckStatusBox.CheckStatusType.Failed;

            if (OnConfigurationChanged != null)
                OnConfigurationChanged(this, null);
        }

        private void OnCheckPassed()
        {
            CheckStatus = CheckStatusBox.CheckStatusType.Success;

            if (OnSuccessfulCheck != null)
                OnSuccessfulCheck(this, null);
        }

        private void OnCheckFailed()
        {
            CheckStatus = CheckStatusBox.CheckStatusType.Failed;
            _checkStatusBox.ErrorText = "Pohoda database connection cannot be established";
            if (OnFailedCheck != null)
                OnFailedCheck(this, null);
        }

        /// <summary>
        /// Example: name "Pohoda", location "srv", login "user" gives
        /// "Server=srv;Database=Pohoda;User Id=user;Password=********;". A name such as "Data.MDB"
        /// selects the Access format instead.
        /// </summary>
        private void UpdateConnectionString()
        {
            string text;

            string mask = "********";

            // A null name gives false through ??. The lowercasing makes ".MDB" match as well.
            var isAccessConn = _settingsprovider.PohodaDatabaseName?.ToLower().EndsWith(".mdb") ?? false;

            // The password-bearing formats are used when either the password or the name is
            // non-empty; the trusted formats are used only when both are empty.
            if (!string.IsNullOrEmpty(_settingsprovider.PohodaDatabasePassword) || !string.IsNullOrEmpty(_settingsprovider.PohodaDatabaseName))
            {
                if (isAccessConn)
                {
                    text = string.Format(ACCESS_CONNECTION_STRING, _settingsprovider.PohodaDatabaseName, mask);
                }
                else
                {
                    text = string.Format(SQL_CONNECTION_STRING, _settingsprovider.PohodaDatabaseLocation, _settingsprovider.PohodaDatabaseName, _settingsprovider.PohodaDatabaseLoginName, mask);
                }
            }

            else
            {
                if (isAccessConn)
                {
                    text = string.Format(ACCESS_CONNECTION_STRING_TRUSTED_CONNECTION, _settingsprovider.PohodaDatabaseName);
                }
                else
                {
                    text = string.Format(SQL_CONNECTION_STRING_TRUSTED_CONNECTION, _settingsprovider.PohodaDatabaseLocation, _settingsprovider.PohodaDatabaseName);
                }
            }

            Text = text;
        }

        private void parentControl_OnConfigurationChanged(object sender, EventArgs e)
        {
            OnChange();
        }

        /// <summary>
        /// A passing parent re-enables this box, but its own status still comes from a fresh check.
        /// </summary>
        private void parentControl_OnSuccessfulCheck(object sender, EventArgs e)
        {
            Enabled = true;
            UpdateCheckStatus();
        }
        private void parentControl_OnFailedCheck(object sender, EventArgs e)
        {
            // The box is disabled, and the re-check then fails without connecting whenever the
            // parent's status is Failed.
            Enabled = false;
            UpdateCheckStatus();
        }

        private void txtDatabase_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The button is usable only when the parent is an AccountingUnitListBox; any other
            // parent throws InvalidOperationException.
            var accountantListbox = _parentControl as AccountingUnitListBox;

            if (accountantListbox == null)
                throw new InvalidOperationException("ParentControl is not of type AccountingUnitListBox");

            ShowPohodaDatabaseConfiguration(accountantListbox.SelectedItem);
        }
    }
}
