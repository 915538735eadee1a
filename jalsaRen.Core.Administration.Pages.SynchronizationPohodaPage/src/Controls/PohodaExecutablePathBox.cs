/*
 * Edits the path to the Pohoda executable, stores it in the shared settings provider, and asks the
 * data provider, behind a busy panel, whether the executable is present. Initialize must be called
 * first; it loads the stored path and arms the check when that path is non-empty. When focus
 * leaves with a changed path, the path is stored, the dependent database connection settings are
 * cleared and a change event is raised. Then an empty path fails at once, and any other path is
 * checked. Results go to the shared status box and are raised as success or failure events, which
 * dependent controls such as the password box subscribe to.
 */
using System;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class PohodaExecutablePathBox : DevExpress.XtraEditors.TextEdit, ICheckConfigurationControl
    {
        private CheckStatusBox checkStatusBox;
        private IAdministrationInterface administrationInterface;
        private AdministrationInterfacePohodaSettingsProvider settingsProvider;
        private AdministrationInterfacePohodaDataProvider dataProvider;
        /// <summary>
        /// Arms the next UpdateCheckStatus call. Initialize sets it for a non-empty stored path and
        /// OnChange sets it on every edit. Each check that runs clears it, so repeated calls
        /// without a change skip the check.
        /// </summary>
        private bool executablePathChanged;

        public PohodaExecutablePathBox()
        {
            this.LostFocus += txtPohodaPath_LostFocus;
        }

        public event EventHandler OnConfigurationChanged;

        public event EventHandler OnSuccessfulCheck;

        public event EventHandler OnFailedCheck;

        public CheckStatusBox.CheckStatusType CheckStatus
        {
            get
            {
                return checkStatusBox.CheckStatus;
            }

            private set
            {
                checkStatusBox.CheckStatus = value;
            }
        }

        internal void Initialize(AdministrationInterfacePohodaSettingsProvider settingsProvider, AdministrationInterfacePohodaDataProvider dataProvider, IAdministrationInterface administrationInterface, CheckStatusBox checkStatusBox)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            if (dataProvider == null)
            {
                throw new ArgumentNullException(nameof(dataProvider));
            }

            if (administrationInterface == null)
            {
                throw new ArgumentNullException(nameof(administrationInterface));
            }

            if (checkStatusBox == null)
            {
                throw new ArgumentNullException(nameof(checkStatusBox));
            }

            this.settingsProvider = settingsProvider;
            this.administrationInterface = administrationInterface;
            this.dataProvider = dataProvider;
            this.checkStatusBox = checkStatusBox;

            this.EditValue = this.settingsProvider.PohodaExecutablePath;
            if (!string.IsNullOrEmpty(this.Text))
            {
                this.executablePathChanged = true;
            }
        }

        internal void UpdateCheckStatus(bool resetConfigurationCheck = false)
        {
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                // Example: with the flag cleared and no reset asked for, the call returns and
                // leaves the status as it is; passing true runs the check regardless.
                if (!resetConfigurationCheck && !this.executablePathChanged)
                {
                    return;
                }

                // Cleared before the check runs, so a failed check also disarms the flag until the
                // next change or a forced reset.
                this.executablePathChanged = false;

                if (this.CheckPohodaExecutableExistence())
                {
                    this.OnCheckPassed();
                }
                else
                {
                    // A missing executable wipes the company number and every database setting and
                    // flags unsaved changes, so settings tied to the old path are not kept.
                    this.settingsProvider.PromptToSaveChanges = true;
                    this.settingsProvider.CompanyIdentificationNumber = string.Empty;
                    this.settingsProvider.PohodaDatabaseLocation = string.Empty;
                    this.settingsProvider.PohodaDatabaseName = string.Empty;
                    this.settingsProvider.PohodaDatabaseLoginName = string.Empty;
                    this.settingsProvider.PohodaDatabasePassword = string.Empty;

                    this.OnCheckFailed();
                }
            });
        }

        private bool CheckPohodaExecutableExistence()
        {
            var result = false;
            // The lambda writes the captured local, which carries the presence result out of the
            // busy panel action.
            this.administrationInterface.ShowBusyPanelTextOnAction(() => result = this.dataProvider.CheckPohodaExecutablePresence(), null, this.GetResourceString("CheckingPohodaExecutableExistance"));
            return result;
        }

        private void txtPohodaPath_LostFocus(object sender, EventArgs e)
        {
            if (string.Equals(this.settingsProvider.PohodaExecutablePath, this.Text))
            {
                return;
            }

            // OnChange runs first because it sets executablePathChanged; without it, the
            // UpdateCheckStatus call below would return early and skip the check.
            this.OnChange();
            if (string.IsNullOrEmpty(this.Text))
            {
                // An empty path fails without asking the data provider, and only the three
                // settings OnChange nulls are reset, not the database name or company number.
                this.OnCheckFailed();
            }
            else
            {
                this.UpdateCheckStatus();
            }
        }

        private void OnChange()
        {
            this.settingsProvider.PohodaExecutablePath = this.Text;
            this.settingsProvider.PromptToSaveChanges = true;
            // Location, login and password are reset to null on every edit, while the database
            // name and company number stay until a check fails.
            this.settingsProvider.PohodaDatabaseLocation = null;
            this.settingsProvider.PohodaDatabaseLoginName = null;
            this.settingsProvider.PohodaDatabasePassword = null;
            this.executablePathChanged = true;

            this.OnConfigurationChanged?.Invoke(this, null);
        }

        private void OnCheckPassed()
        {
            this.CheckStatus = CheckStatusBox.CheckStatusType.Success;
            this.OnSuccessfulCheck?.Invoke(this, null);
        }

        private void OnCheckFailed()
        {
            this.CheckStatus = CheckStatusBox.CheckStatusType.Failed;
            // The fixed text replaces any earlier error in the status box.
            this.checkStatusBox.ErrorText = "Pohoda executable cannot be found";
            this.OnFailedCheck?.Invoke(this, null);
        }
    }
}
