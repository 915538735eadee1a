/*
 * A fixed dialog with two masked text boxes. OK has no DialogResult of its own, so the dialog
 * stays open until OK() passes the length and match checks. OK() then stores Password and sets
 * DialogResult, which closes the dialog. Cancel closes it directly.
 */
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.UsersPage
{
	/// <summary>
	/// Asks twice for a user's new password. Password is set only when OK passes the length and
	/// match checks; after Cancel it stays null.
	/// </summary>
	public class UserDetailPasswordDialog : DialogBase
	{
		/// <summary>
		/// Set by the caller; with 0, an empty password passes the length check.
		/// </summary>
		private readonly int minimumPasswordLength;
		private readonly TextBox txtPassword1 = new TextBox { UseSystemPasswordChar = true };
		private readonly TextBox txtPassword2 = new TextBox { UseSystemPasswordChar = true };

		public UserDetailPasswordDialog(string userName, int minimumPasswordLength)
		{
			this.minimumPasswordLength = minimumPasswordLength;
			Text = (this.GetResourceString("SetPassword") ?? "Password") + " - " + userName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(300, 110);

			var lblNewPassword = new Label { Text = this.GetResourceString("NewPassword") ?? "New password" };
			var lblConfirmPassword = new Label { Text = this.GetResourceString("ConfirmPassword") ?? "Confirm password" };
			lblNewPassword.SetBounds(12, 15, 110, 20);
			lblConfirmPassword.SetBounds(12, 45, 110, 20);
			txtPassword1.SetBounds(128, 12, 160, 22);
			txtPassword2.SetBounds(128, 42, 160, 22);
			// No DialogResult here, so pressing OK or Enter only runs the checks, and a failed
			// check keeps the dialog open.
			var btnOk = new Button { Text = "OK" };
			var btnCancel = new Button { Text = this.GetResourceString("Cancel") ?? "Cancel", DialogResult = DialogResult.Cancel };
			btnOk.SetBounds(132, 78, 75, 23);
			btnCancel.SetBounds(213, 78, 75, 23);
			btnOk.Click += (s, e) => OK();
			Controls.AddRange(new Control[] { lblNewPassword, txtPassword1, lblConfirmPassword, txtPassword2, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		public string Password { get; private set; }

		private void OK()
		{
			// Only the first box is measured; the match check below brings the second to the same
			// length. With a minimum of 8, for example, "abc" shows "Password must contain at
			// least 8 characters."
			if (txtPassword1.Text.Length < minimumPasswordLength)
			{
				MessageBoxHelper.ShowWarning(string.Format(this.GetResourceString("WarnPasswordTooShort") ?? "Password must contain at least {0} characters.", minimumPasswordLength), this);
				return;
			}

			// String inequality here is ordinal and case-sensitive, so "Abc" and "abc" do not
			// match.
			if (txtPassword1.Text != txtPassword2.Text)
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnPasswordsDoNotMatch") ?? "Passwords don't match.", this);
				return;
			}

			Password = txtPassword1.Text;
			// Setting DialogResult on the modal dialog closes it with OK.
			DialogResult = DialogResult.OK;
		}
	}
}
