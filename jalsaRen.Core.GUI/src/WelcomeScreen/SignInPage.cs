using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.WebService;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	/// <summary>
	/// Sign-in to an existing account: web service address, user name and password. Leaving the
	/// page checks the credentials against the web service; the answer may demand a new password.
	/// </summary>
	public class SignInPage : WelcomeScreenPageBase
	{
		private readonly Dialogs.WelcomeScreen welcomeScreen;

		private TextEdit txtWebService;
		private TextEdit txtUserName;
		private TextEdit txtPassword;
		private CheckEdit chkRememberPassword;

		/// <summary>
		/// For the designer only.
		/// </summary>
		protected SignInPage()
		{
			InitializeComponent();
		}

		public SignInPage(Dialogs.WelcomeScreen welcomeScreen)
			: this()
		{
			this.welcomeScreen = welcomeScreen ?? throw new ArgumentNullException(nameof(welcomeScreen));
		}

		public override string HeaderTranslationKey => "SignInPageHeader";

		public override string HeaderDescriptionTranslationKey => "SignInPageHeaderText";

		public string WebService => txtWebService.Text?.Trim();

		public string UserName => txtUserName.Text?.Trim();

		public string Password => txtPassword.Text;

		public bool RememberPassword { get => chkRememberPassword.Checked; set => chkRememberPassword.Checked = value; }

		/// <summary>
		/// What the web service told about itself at the last successful check.
		/// </summary>
		public ServiceInfo WebServiceInfo { get; private set; }

		public bool IsPasswordChangeForced { get; private set; }

		public override bool ValidatePage()
		{
			string userName = UserName;
			bool valid = SignUpHelper.CheckLoginCredentials(welcomeScreen, WebService, ref userName, Password, out ServiceInfo serviceInfo, out bool isPasswordChangeForced);
			WebServiceInfo = serviceInfo;
			IsPasswordChangeForced = isPasswordChangeForced;
			return valid;
		}

		/// <summary>
		/// Changes the password of the account; on success the new password is the one signed in with.
		/// </summary>
		public bool ChangeUserAccountPassword(string newPassword, out string errorMessage)
		{
			if (!new SignInHelper(welcomeScreen).ChangeUserAccountPassword(WebService, UserName, Password, newPassword, out errorMessage))
			{
				return false;
			}

			txtPassword.Text = newPassword;
			IsPasswordChangeForced = false;
			return true;
		}

		private void InitializeComponent()
		{
			txtWebService = new TextEdit();
			txtUserName = new TextEdit();
			txtPassword = new TextEdit();
			chkRememberPassword = new CheckEdit();
			txtPassword.Properties.UseSystemPasswordChar = true;
			chkRememberPassword.Text = ResourceManager.GetResourceString("RememberPassword");

			var layout = WelcomeScreenPageLayout.Create(4);
			WelcomeScreenPageLayout.AddRow(layout, 0, "WebServiceAddress", txtWebService);
			WelcomeScreenPageLayout.AddRow(layout, 1, "UserName", txtUserName);
			WelcomeScreenPageLayout.AddRow(layout, 2, "Password", txtPassword);
			WelcomeScreenPageLayout.AddRow(layout, 3, null, chkRememberPassword);

			SuspendLayout();
			Controls.Add(layout);
			Name = "SignInPage";
			ResumeLayout(false);
		}
	}
}
