/*
 * Builds the welcome-screen page for a new database's first settings and exposes each choice as a
 * property read straight from its editor when asked. The page stores nothing itself. The editors
 * are created and filled by InitializeComponent, which the constructor runs, so the properties are
 * only valid after construction.
 */
using System.Globalization;
using System.Linq;
using DevExpress.XtraEditors;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	/// <summary>
	/// First settings of a new database: language and currency, the own company's name, address
	/// and numbers, data protection rules, e-mail tracking and sending of error logs.
	/// </summary>
	public class CustomizeSettingsPage : WelcomeScreenPageBase
	{
		private ComboBoxEdit cboLanguage;
		private ComboBoxEdit cboCurrency;
		private TextEdit txtCompany;
		private TextEdit txtStreet;
		private TextEdit txtCity;
		private TextEdit txtState;
		private TextEdit txtZip;
		private TextEdit txtIdentificationNumber;
		private TextEdit txtVatNumber;
		private CheckEdit chkApplyGdpr;
		private CheckEdit chkTrackEmails;
		private CheckEdit chkSendErrorLogs;

		public CustomizeSettingsPage()
		{
			InitializeComponent();
		}

		public override string HeaderTranslationKey => "CustomizeSettingsPageHeader";

		public override string HeaderDescriptionTranslationKey => "CustomizeSettingsPageHeaderText";

		/// <summary>
		/// Culture name of the database's language, e.g. "en".
		/// </summary>
		public string DefaultLanguage => (string)cboLanguage.SelectedItem ?? Languages.DEFAULT_LANGUAGE;

		/// <summary>
		/// ISO code of the default currency, e.g. "EUR".
		/// </summary>
		public string CurrencyCode => (string)cboCurrency.SelectedItem;

		/// <summary>
		/// This is null when the editor's Text is null; otherwise surrounding whitespace is
		/// removed, so input of only spaces gives an empty string. The other text properties follow
		/// the same rule.
		/// </summary>
		public string Company => txtCompany.Text?.Trim();

		public string Street => txtStreet.Text?.Trim();

		public string City => txtCity.Text?.Trim();

		public string State => txtState.Text?.Trim();

		public string Zip => txtZip.Text?.Trim();

		public string IdentificationNumber => txtIdentificationNumber.Text?.Trim();

		public string VatNumber => txtVatNumber.Text?.Trim();

		public bool ApplyGeneralDataProtectionRules => chkApplyGdpr.Checked;

		public bool TrackEmailsFromContacts => chkTrackEmails.Checked;

		public bool SendErrorLogs => chkSendErrorLogs.Checked;

		/// <summary>
		/// The language is preselected from the UI culture's two-letter name when
		/// Languages.LANGUAGES contains it, otherwise the default. The currency list holds the
		/// distinct, sorted ISO symbols of all specific cultures, preselected from the current
		/// region. Both combos disable typing, so only listed items can be chosen. E-mail tracking
		/// and error logs start checked, while data protection does not. The layout is created with
		/// 12 rows to match the AddRow indexes 0 to 11.
		/// </summary>
		private void InitializeComponent()
		{
			cboLanguage = new ComboBoxEdit();
			cboCurrency = new ComboBoxEdit();
			txtCompany = new TextEdit();
			txtStreet = new TextEdit();
			txtCity = new TextEdit();
			txtState = new TextEdit();
			txtZip = new TextEdit();
			txtIdentificationNumber = new TextEdit();
			txtVatNumber = new TextEdit();
			chkApplyGdpr = new CheckEdit { Text = ResourceManager.GetResourceString("ApplyGeneralDataProtectionRules") };
			chkTrackEmails = new CheckEdit { Text = ResourceManager.GetResourceString("TrackEmailsFromContacts"), Checked = true };
			chkSendErrorLogs = new CheckEdit { Text = ResourceManager.GetResourceString("SendErrorLogs"), Checked = true };

			cboLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cboLanguage.Properties.Items.AddRange(Languages.LANGUAGES.ToArray());
			cboLanguage.SelectedItem = Languages.LANGUAGES.Contains(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName
				: Languages.DEFAULT_LANGUAGE;

			cboCurrency.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cboCurrency.Properties.Items.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures)
				.Select(x => new RegionInfo(x.Name).ISOCurrencySymbol)
				.Distinct()
				.OrderBy(x => x)
				.ToArray());
			cboCurrency.SelectedItem = RegionInfo.CurrentRegion.ISOCurrencySymbol;

			var layout = WelcomeScreenPageLayout.Create(12);
			WelcomeScreenPageLayout.AddRow(layout, 0, "DefaultLanguage", cboLanguage);
			WelcomeScreenPageLayout.AddRow(layout, 1, "DefaultCurrency", cboCurrency);
			WelcomeScreenPageLayout.AddRow(layout, 2, "MyCompanyName", txtCompany);
			WelcomeScreenPageLayout.AddRow(layout, 3, "MyCompanyStreet", txtStreet);
			WelcomeScreenPageLayout.AddRow(layout, 4, "MyCompanyCity", txtCity);
			WelcomeScreenPageLayout.AddRow(layout, 5, "MyCompanyState", txtState);
			WelcomeScreenPageLayout.AddRow(layout, 6, "MyCompanyZIP", txtZip);
			WelcomeScreenPageLayout.AddRow(layout, 7, "MyCompanyID", txtIdentificationNumber);
			WelcomeScreenPageLayout.AddRow(layout, 8, "MyCompanyVAT", txtVatNumber);
			WelcomeScreenPageLayout.AddRow(layout, 9, null, chkApplyGdpr);
			WelcomeScreenPageLayout.AddRow(layout, 10, null, chkTrackEmails);
			WelcomeScreenPageLayout.AddRow(layout, 11, null, chkSendErrorLogs);

			SuspendLayout();
			Controls.Add(layout);
			Name = "CustomizeSettingsPage";
			ResumeLayout(false);
		}
	}
}
