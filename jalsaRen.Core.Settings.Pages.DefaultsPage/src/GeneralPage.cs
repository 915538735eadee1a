/*
 * Loads the user's language, default-currency, module-window, error-reporting and report-parameter
 * choices from ApplicationSettings into the designer's controls, and SaveChanges writes them back.
 * Initialize must run before anything else, because it stores the item store that the currency
 * labels, the Reports permission check and the database-structure check all use. RestartRequired
 * reports whether the selected culture differs from the current one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Settings.UserSettingsPage;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Settings.Pages.DefaultsPage
{
    public partial class GeneralPage : BasePage, IUserSettingsPage
    {
        private ILocalItemStore itemStore;

        public GeneralPage()
        {
            InitializeComponent();
        }

        
        /// <summary>
        /// The value is recomputed on each read from the lookup's current EditValue, so it reflects
        /// unsaved edits.
        /// </summary>
        public bool RestartRequired => IsLanguageChanged();

        public int PageOrder => 0;

        string IUserSettingsPage.PageName => base.PageName;

        public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow)
        {
            this.itemStore = itemStore;
            // The designer turns AutoScroll off, so scrolling is enabled only for sizable windows.
            DefaultValuesPageConvertedLayout.AutoScroll = isSizableWindow;
            
            LoadLanguages();
            LoadCurrencies();

            chbOpenModuleInNewWindow.Checked = ApplicationSettings.OpenActiveXOutsideOutlook;

            chbSendErrorInformation.Checked = ApplicationSettings.SendErrorInformation;
            chkRememberLastParameters.Checked = ApplicationSettings.RememberLastParameters;

            // Only the group is hidden, so the RememberLastParameters value is still loaded and
            // saved.
            if (!PermissionsManager.Create(itemStore).IsModuleAccessible("Reports", false))
            {
                lcgReports.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        private void LoadLanguages()
        {
            this.lukLanguages.Properties.DataSource = Languages.LoadLanguages();
            // The value is matched against the lookup's CultureName value member.
            this.lukLanguages.EditValue = ApplicationSettings.TwoLetterLangCode;
        }

        private void LoadCurrencies()
        {
            this.lukDefaultCurrency.Properties.DataSource = GetCurrencies();
            // The cast is needed because the dictionary keys are ints and the lookup's ValueMember
            // is Key, so a boxed enum would match no row.
            this.lukDefaultCurrency.EditValue = (int)ApplicationSettings.DefaultCurrencyType;
        }

        private Dictionary<int, string> GetCurrencies()
        {
            var regionalSettings = new RegionalSettings();
            var globalSettingsManager = new GlobalSettingsManager(itemStore, null);

            // Key 0 is the resource text followed by the global default currency in parentheses,
            // and key 1 is followed by the Windows regional currency code. The keys are cast
            // straight to DefaultCurrencyType on save.
            return new Dictionary<int, string>
            {
                { 0, GetStringFromPageAssemblyResources("SetByEW") + " (" + globalSettingsManager.DefaultCurrency + ")" },
                { 1, GetStringFromPageAssemblyResources("SetByWindows") + " (" + regionalSettings.CurrencyCode + ")" }
            };
        }

        private bool IsLanguageChanged()
        {
            // String.Equals(object) returns false for a null or non-string EditValue, so either
            // case counts as a change.
            return !ApplicationSettings.CurrentCultureString.Equals(this.lukLanguages.EditValue);
        }

        public bool ValidatePage()
        {
            return true;
        }

        public void SaveChanges()
        {
            // This throws if no language is selected, because EditValue would be null.
            string cultureName = this.lukLanguages.EditValue.ToString();
            if (ApplicationSettings.Culture != cultureName)
            {
                ApplicationSettings.Culture = cultureName;
                // The flag is reset only when the culture actually changed and matching
                // AdditionalFields items exist.
                if (IsRecreateDatabaseStructureNeeded())
                {
                    ApplicationSettings.DatabaseStructureCreated = false;
                }
            }

            ApplicationSettings.OpenActiveXOutsideOutlook = chbOpenModuleInNewWindow.Checked;

            ApplicationSettings.SendErrorInformation = this.chbSendErrorInformation.Checked;
            ApplicationSettings.RememberLastParameters = this.chkRememberLastParameters.Checked;

            // This unboxes EditValue as an int, so it must hold one of the dictionary's int keys.
            ApplicationSettings.DefaultCurrencyType = (DefaultCurrencyType)(int)this.lukDefaultCurrency.EditValue;
        }

        protected override Assembly PageAssembly => typeof(GeneralPage).Assembly;

        private bool IsRecreateDatabaseStructureNeeded()
        {
            DbQueryParameter[] parameters = new DbQueryParameter("@Type", 8).ConvertToArray();
            return itemStore.CountItems("Type = @Type", "AdditionalFields", parameters) > 0;
        }
    }
}
