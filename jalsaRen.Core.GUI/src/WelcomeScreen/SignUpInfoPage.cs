/*
 * Collects sign-up details on a welcome-screen page and refuses to move on until the e-mail
 * address is valid, a country is chosen and the licence box is ticked. Every value is read live
 * from its editor, with text trimmed. The country combo holds CountryItem entries, so both the
 * code and the display name come from the selected item. The owning WelcomeScreen serves only as
 * the owner of the warnings that ValidatePage shows.
 */
using System;
using System.Globalization;
using System.Linq;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	/// <summary>
	/// Who signs up: name, e-mail, phone, company and country, the consent to tips by e-mail and
	/// the acceptance of the licence agreement (EULA).
	/// </summary>
	public class SignUpInfoPage : WelcomeScreenPageBase
	{
		/// <summary>
		/// This is null only when the protected designer constructor is used on its own; the public
		/// constructor rejects null.
		/// </summary>
		private readonly Dialogs.WelcomeScreen welcomeScreen;

		private TextEdit txtFirstName;
		private TextEdit txtLastName;
		private TextEdit txtEmail;
		private TextEdit txtPhone;
		private TextEdit txtCompany;
		private ComboBoxEdit cboCountry;
		private CheckEdit chkSendTips;
		private CheckEdit chkAcceptEula;

		/// <summary>
		/// For the designer only.
		/// </summary>
		protected SignUpInfoPage()
		{
			InitializeComponent();
		}

		public SignUpInfoPage(Dialogs.WelcomeScreen welcomeScreen)
			: this()
		{
			// The chained this() builds the controls first, and only then is a null argument
			// rejected with ArgumentNullException.
			this.welcomeScreen = welcomeScreen ?? throw new ArgumentNullException(nameof(welcomeScreen));
		}

		public override string HeaderTranslationKey => "SignUpInfoPageHeader";

		public override string HeaderDescriptionTranslationKey => "SignUpInfoPageHeaderText";

		/// <summary>
		/// Set from the sign-up page's choice (free version or trial) before this page is shown.
		/// </summary>
		public bool IsFreeVersion { get; set; }

		public string FirstName => txtFirstName.Text?.Trim();

		public string LastName => txtLastName.Text?.Trim();

		public string Email => txtEmail.Text?.Trim();

		public string Phone => txtPhone.Text?.Trim();

		public string Company => txtCompany.Text?.Trim();

		/// <summary>
		/// Null while no country is selected; ValidatePage relies on this to require a country.
		/// </summary>
		public string CountryCode => (cboCountry.SelectedItem as CountryItem)?.Code;

		public string CountryText => (cboCountry.SelectedItem as CountryItem)?.Name;

		public bool SendTips => chkSendTips.Checked;

		/// <summary>
		/// The licence agreement the user accepted.
		/// </summary>
		public string AcceptedEulaUrl => chkAcceptEula.Checked ? ResourceManager.GetResourceString("EulaUrl") : null;

		/// <summary>
		/// The checks run in a fixed order and stop at the first failure, showing one warning and
		/// focusing that editor. For example, a bad e-mail together with no country shows only the
		/// e-mail warning.
		/// </summary>
		public override bool ValidatePage()
		{
			if (!DataValidator.IsEmailAddressValid(Email))
			{
				MessageBoxHelper.Warn(welcomeScreen, ResourceManager.GetResourceString("InvalidEmailAddress"));
				txtEmail.Focus();
				return false;
			}

			if (CountryCode == null)
			{
				MessageBoxHelper.Warn(welcomeScreen, ResourceManager.GetResourceString("CountryIsMandatory"));
				cboCountry.Focus();
				return false;
			}

			if (!chkAcceptEula.Checked)
			{
				MessageBoxHelper.Warn(welcomeScreen, ResourceManager.GetResourceString("EulaNotAccepted"));
				chkAcceptEula.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Countries come from the regions of all specific cultures, grouped by two-letter code. A
		/// region shared by several cultures therefore appears once, with the display name of the
		/// first culture in its group, and the list is sorted by that name. Typing is disabled, so
		/// only listed countries can be picked. Neither check box starts ticked.
		/// </summary>
		private void InitializeComponent()
		{
			txtFirstName = new TextEdit();
			txtLastName = new TextEdit();
			txtEmail = new TextEdit();
			txtPhone = new TextEdit();
			txtCompany = new TextEdit();
			cboCountry = new ComboBoxEdit();
			chkSendTips = new CheckEdit { Text = ResourceManager.GetResourceString("SignUpInfoPageSendTips") };
			chkAcceptEula = new CheckEdit { Text = ResourceManager.GetResourceString("SignUpInfoPageAcceptEula") };

			cboCountry.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cboCountry.Properties.Items.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures)
				.Select(x => new RegionInfo(x.Name))
				.GroupBy(x => x.TwoLetterISORegionName)
				.Select(x => new CountryItem(x.Key, x.First().DisplayName))
				.OrderBy(x => x.Name)
				.ToArray());

			var layout = WelcomeScreenPageLayout.Create(8);
			WelcomeScreenPageLayout.AddRow(layout, 0, "FirstName", txtFirstName);
			WelcomeScreenPageLayout.AddRow(layout, 1, "LastName", txtLastName);
			WelcomeScreenPageLayout.AddRow(layout, 2, "Email", txtEmail);
			WelcomeScreenPageLayout.AddRow(layout, 3, "Phone", txtPhone);
			WelcomeScreenPageLayout.AddRow(layout, 4, "Company", txtCompany);
			WelcomeScreenPageLayout.AddRow(layout, 5, "Country", cboCountry);
			WelcomeScreenPageLayout.AddRow(layout, 6, null, chkSendTips);
			WelcomeScreenPageLayout.AddRow(layout, 7, null, chkAcceptEula);

			SuspendLayout();
			Controls.Add(layout);
			Name = "SignUpInfoPage";
			ResumeLayout(false);
		}

		private sealed class CountryItem
		{
			public CountryItem(string code, string name)
			{
				Code = code;
				Name = name;
			}

			public string Code { get; }

			public string Name { get; }

			/// <summary>
			/// The combo shows Name through ToString, while Code stays on the item for CountryCode.
			/// </summary>
			public override string ToString() => Name;
		}
	}
}
