/*
 * Edits the Pohoda user password and, through a user name text box it is handed, the user name,
 * writing either one to the shared settings provider when focus leaves that field with a changed
 * value. Initialize must run before use. It wires up the user name box and subscribes to a parent
 * check control, so the parent's results drive this control. A parent success enables both fields
 * and a parent failure disables them. In both cases the check is redone, and it passes only if the
 * parent has not failed and the accounting list box can load its units. The result goes to the
 * shared status box and is raised again as this control's own events, and parent configuration
 * changes are forwarded too.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Interfaces;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class PasswordBox : GUI.Common.Controls.PasswordBox, ICheckConfigurationControl
    {
        private CheckStatusBox checkStatusBox;
        private TextEdit userNameControl;
        private AccountingUnitListBox accountingControl;
        /// <summary>
        /// The control whose check comes first; its status and events decide whether this control
        /// is enabled and whether its own check can pass.
        /// </summary>
        private ICheckConfigurationControl parentControl;
        private AdministrationInterfacePohodaSettingsProvider settingsProvider;

        public PasswordBox()
        {
            this.Properties.MaxLength = 50;
            this.ShowGenerateNewPasswordButton = false;

            // The handler is attached in the constructor, so it can fire before Initialize has
            // run; that is why the handler starts with a guard.
            this.LostFocus += this.txtText_LostFocus;
        }

        public event EventHandler OnConfigurationChanged;

        public event EventHandler OnSuccessfulCheck;

        public event EventHandler OnFailedCheck;

        public CheckStatusBox.CheckStatusType CheckStatus
        {
            get
            {
                // The status is held by the status box given to Initialize, not by this control,
                // so reading it before Initialize fails with a null reference.
                return this.checkStatusBox.CheckStatus;
            }

            private set
            {
                this.checkStatusBox.CheckStatus = value;
            }
        }

        internal void Initialize(AdministrationInterfacePohodaSettingsProvider settingsProvider, ICheckConfigurationControl parentControl, TextEdit userNameControl, AccountingUnitListBox accountingControl, CheckStatusBox checkStatusBox)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            if (parentControl == null)
            {
                throw new ArgumentNullException(nameof(parentControl));
            }

            if (userNameControl == null)
            {
                throw new ArgumentNullException(nameof(userNameControl));
            }

            if (accountingControl == null)
            {
                throw new ArgumentNullException(nameof(accountingControl));
            }

            if (checkStatusBox == null)
            {
                throw new ArgumentNullException(nameof(checkStatusBox));
            }

            this.settingsProvider = settingsProvider;
            this.parentControl = parentControl;
            this.checkStatusBox = checkStatusBox;
            this.accountingControl = accountingControl;
            this.userNameControl = userNameControl;
            // The user name box has no handling of its own here; this subscription is made after
            // settingsProvider is assigned, so its handler can use the provider without a guard.
            this.userNameControl.LostFocus += this.userNameControl_LostFocus;

            // Initialize only shows the stored password and runs no check; the first check comes
            // from a parent event or an edit.
            this.EditValue = settingsProvider.PohodaUserPassword;

            this.parentControl.OnConfigurationChanged += this.parentControl_OnConfigurationChanged;
            this.parentControl.OnSuccessfulCheck += this.parentControl_OnSuccessfulCheck;
            this.parentControl.OnFailedCheck += this.parentControl_OnFailedCheck;
        }

        private void UpdateCheckStatus()
        {
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                // The && short-circuits, so when the parent has failed, no accounting units are
                // loaded and this control is marked failed too.
                if (this.parentControl.CheckStatus != CheckStatusBox.CheckStatusType.Failed && this.CheckPohodaAccess())
                {
                    this.OnCheckPassed();
                }
                else
                {
                    this.OnCheckFailed();
                }
            });
        }

        private bool CheckPohodaAccess()
        {
            var result = this.accountingControl.TryLoadAccountingUnits(out string error);
            // The error text is written whatever the result, so a later success replaces an
            // earlier message with whatever the load reports.
            this.checkStatusBox.ErrorText = error;

            return result;
        }

        private void OnChange()
        {
            // Also invoked for parent changes, so listeners of this control see a change anywhere
            // up the chain; the event args are null.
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

            this.OnFailedCheck?.Invoke(this, null);
        }

        private void parentControl_OnConfigurationChanged(object sender, EventArgs e)
        {
            this.OnChange();
        }

        private void parentControl_OnSuccessfulCheck(object sender, EventArgs e)
        {
            // The chained assignment sets Enabled on both this box and the user name box.
            this.Enabled =
            this.userNameControl.Enabled = true;
            this.UpdateCheckStatus();
        }

        private void parentControl_OnFailedCheck(object sender, EventArgs e)
        {
            this.Enabled =
            this.userNameControl.Enabled = false;
            this.UpdateCheckStatus();
        }

        private void txtText_LostFocus(object sender, EventArgs e)
        {
            if (this.settingsProvider == null)
            {
                throw new InvalidOperationException("Control initialization was not done properly");
            }

            // An unchanged value does nothing: no save prompt, no change event and no reload of
            // accounting units on each focus loss.
            if (string.Equals(this.Text, this.settingsProvider.PohodaUserPassword))
            {
                return;
            }

            // The new value is stored before the change event and the check are raised.
            this.settingsProvider.PromptToSaveChanges = true;
            this.settingsProvider.PohodaUserPassword = this.Text;

            this.OnChange();
            this.UpdateCheckStatus();
        }

        private void userNameControl_LostFocus(object sender, EventArgs e)
        {
            if (string.Equals(this.userNameControl.Text, this.settingsProvider.PohodaUserName))
            {
                return;
            }

            this.settingsProvider.PromptToSaveChanges = true;
            this.settingsProvider.PohodaUserName = this.userNameControl.Text;

            this.OnChange();
            this.UpdateCheckStatus();
        }
    }
}
