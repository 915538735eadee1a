/*
 * Connects the administration window to a web service store. It fetches server info and rejects a
 * server whose version build differs from this assembly. It then creates the management store,
 * wires a token-refresh handler that reopens the authorization dialog, loads the license key and
 * enforces the legacy administration license restriction. TryInitializeItemStore must succeed
 * before ItemStore is used, since it is the only place that assigns it. Errors and license prompts
 * are shown with the main form as owner.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Internal;
using jalsaRen.Core;
using jalsaRen.Core.Administration;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.WebService;
using Drawing = System.Drawing;

namespace AdministrationApp
{
	public class LoginHelper
	{
		private readonly MainForm mainForm;

		#region Public properties

		public jalsaRenWSManagementStore ItemStore { get; private set; }

		#endregion


		#region Implicit constructor

		public LoginHelper(MainForm mainForm)
		{
			if (mainForm == null)
				throw new ArgumentNullException(nameof(mainForm));

			this.mainForm = mainForm;
		}

		#endregion


		#region Metods

		/// <summary>
		/// Returns false, without throwing, on a failed info call, a version mismatch or a declined
		/// license prompt. A null connection, or a null or empty user name, throws
		/// ArgumentNullException.
		/// </summary>
		public bool TryInitializeItemStore(Connection connection, string userName)
		{
			if (connection == null)
				throw new ArgumentNullException(nameof(connection));

			if (string.IsNullOrEmpty(userName))
				throw new ArgumentNullException(nameof(userName));

			InfoResponse infoResponse = Connection.GetInfo(connection.Url);
			if (infoResponse.ReturnCode != enReturnCode.rcSuccess)
				return false;

			Version assemblyVersion = typeof(LoginHelper).Assembly.GetName().Version;
			Version webServiceVersion = new Version(infoResponse.jalsaRenVersion);
			// ToString(3) gives major.minor.build, so 3.0.14.1234 is shown as 3.0.14 in the
			// message.
			if (!webServiceVersion.EqualsBuild(assemblyVersion))
			{
				string message = string.Format(this.GetResourceString("WarnObsoleteVersion"), assemblyVersion.ToString(3), webServiceVersion.ToString(3));
				ShowError(message);
				return false;
			}

			connection.Timeout = -1;
			ItemStore = new jalsaRenWSManagementStore(connection);

			// When the store asks for a new access token, the user is re-authorized interactively;
			// if that fails, args.Argument is left unchanged.
			ItemStore.RefreshAccessToken += (s, args) =>
			{
				AuthorizeDialogHelper dialogHelper = new AuthorizeDialogHelper(mainForm);
				if (dialogHelper.TryToAuthorize(out var accessToken, out var _, ItemStore.WebServiceBaseUrl, userName, true, false, null, false, false, mainForm, "AdministrationApp"))
				{
					args.Argument = accessToken;
				}
			};

			ItemStore.GetLicenseKey();
			if (!CheckLicenseRestriction(userName))
				return false;
			return true;
		}


		private bool CheckLicenseRestriction(string userName)
		{
			if (userName == "admin")
				return true; //until Admin are able to upgrade plan, we must allow all legacy features to use initial admin login

			// With no restriction, access is allowed without any prompt.
			if (!ItemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(Functionality.LegacyAdministration, out LicenseRestriction restriction))
				return true;

			XtraMessageBoxArgs args = new XtraMessageBoxArgs
			{
				Caption = ApplicationSettings.ApplicationName,
				Text = this.GetResourceString("LegacyAdministrationRestrictedByLicense"),
				Buttons = new[] { DialogResult.OK, DialogResult.Cancel },
				Icon = XtraMessageHelper.MessageBoxIconToIcon(MessageBoxIcon.Warning),
				Owner = mainForm
			};

			// Relabels OK as the upgrade action and widens it to fit the new text plus a
			// DPI-scaled margin on each side.
			args.Showing += (sender, e) =>
			{
				int additionalWidth = DevExpressGuiHelper.GetDpiScaledSize(8); // 8 px margin on both sides
				SimpleButton buttonOk = e.Buttons[DialogResult.OK];
				buttonOk.Text = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetSharedResourceString("UpgradePlan");
				buttonOk.Size = new Drawing.Size(buttonOk.CalcBestSize().Width + additionalWidth * 2, buttonOk.Size.Height);
			};

			DialogResult result = XtraMessageBox.Show(args);
			switch (result)
			{
				case DialogResult.OK:
					// Access is granted only if the upgrade dialog itself ends with OK.
					using (var dialog = new AdministrationAppUpgradeUserLicenseDialog(restriction))
					{
						return dialog.ShowDialog() == DialogResult.OK;
					}
				case DialogResult.Cancel:
					return false;
				default:
					throw new NotImplementedException();
			}
		}

		private void ShowError(string message)
		{
			MessageBoxHelper.ShowError(message, mainForm);
		}

		#endregion


		private class AdministrationAppUpgradeUserLicenseDialog : UpgradeUserLicenseDialog
		{
			internal AdministrationAppUpgradeUserLicenseDialog(LicenseRestriction restriction)
				: base(restriction)
			{ }

		}
	}
}
