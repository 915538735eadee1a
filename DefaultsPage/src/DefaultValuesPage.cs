/*
 * A WinForms settings page that loads the page's per-user values and the application-wide culture
 * into editors and a typed DataSet, then writes them back on Save. Initialize fills the Languages
 * and Themes lookup tables, sets each checkbox and editor from its stored value, adds the Settings
 * row the language lookup binds to, and finally enables the dependent editors. Save reads the
 * editors and Settings[0] back, writes the culture only if it differs from the value Initialize
 * loaded, and then raises NeedRestart. Initialize must run before Save, because Save needs both
 * that row and the loaded culture. Checkbox changes call SetVisibility so each dependent editor
 * stays in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Lang;
using UserSettingsPage;
using jalsaRen.Core;
using jalsaRen.Core.GUI.Forms;
using System.Globalization;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DefaultsPage
{
    /// <summary>
    /// Settings page for language, start-page panels and workday start time. All values are per
    /// user except the culture, which is application-wide.
    /// </summary>
    public class DefaultValuesPage : UserSettingsPage.UserSettingsPage
    {
        #region Private attributes

        /// <summary>
        /// Backing value for NeedRestart. Among the members here, only Save sets it.
        /// </summary>
        private bool needRestart;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Typed DataSet with three tables. Languages is the lookup's data source, Themes holds the
        /// theme choices, and Settings holds the row whose CultureName lukLanguages is bound to.
        /// </summary>
        private DsSettings dsSettingsValues;
        /// <summary>
        /// Only these culture names are offered in the language list. Each must match a
        /// CultureInfo.Name exactly, including case.
        /// </summary>
        private readonly string[] _installedLanguages = new string[] {"en", "cs-CZ"};
        /// <summary>
        /// The page name comes from the "PageName" resource of this assembly. Both this and the
        /// index are set in Initialize and returned unchanged by GetPageName and PageIndex.
        /// </summary>
        private string _pageName;
        private int _pageIndex;
        /// <summary>
        /// Culture name as loaded in Initialize. Save does not update it after writing a new
        /// culture, so a second Save with the same new choice still sees a difference and writes it
        /// again.
        /// </summary>
        private string culture = "";
        /// <summary>
        /// Used for every stored read and write on this page except FilterCondition, which goes
        /// through ApplicationSettings.
        /// </summary>
        private UserSettingUtility utility = new UserSettingUtility();
        private string _filterCondition = "";

        private jalsaRen.Core.GUI.Lang.LangGroupBox gbxeWayToday;
        private jalsaRen.Core.GUI.Lang.LangButton btnFilterCondition;
        private jalsaRen.Core.GUI.Lang.LangLabel lblDaysOld;
        /// <summary>
        /// Day count whose designer MinValue is 0. It is enabled only while chkShowMyTeamAttendance
        /// is checked.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit txtMyTeamAttendanceDays;
        private jalsaRen.Core.GUI.Lang.LangLabel lblRecords1;
        private DevExpress.XtraEditors.SpinEdit txtRecentlyModifiedItems;
        private jalsaRen.Core.GUI.Lang.LangCheckBox chkShowMyTeamAttendance;
        private jalsaRen.Core.GUI.Lang.LangCheckBox chkShowMyProjectList;
        private jalsaRen.Core.GUI.Lang.LangCheckBox chkShowItemsCount;
        private jalsaRen.Core.GUI.Lang.LangCheckBox chkShowRecentlyModifiedItems;
        private jalsaRen.Core.GUI.Lang.LangCheckBox chkTodayIsStartup;
        private jalsaRen.Core.GUI.Lang.LangGroupBox gbxLanguages;
        /// <summary>
        /// Its value member is CultureName and its display member is LanguageName. The Languages
        /// list is sorted ascending by display name.
        /// </summary>
        private jalsaRen.Core.GUI.jalsaRenLookUpEdit lukLanguages;
        private jalsaRen.Core.GUI.Lang.LangGroupBox gbxCalendar;
        private jalsaRen.Core.GUI.Lang.LangLabel langLabel1;
        private DevExpress.XtraEditors.TimeEdit edtWorkStart;

        #endregion

        #region Public properties

        /// <summary>
        /// This is false until a Save changes the culture. After that it stays true for the life of
        /// the page, because nothing resets it.
        /// </summary>
        public override bool NeedRestart
        {
            get { return needRestart; }
        }

        #endregion
        
        #region Constructor

        /// <summary>
        /// Only builds the controls. No stored values are read until Initialize.
        /// </summary>
        public DefaultValuesPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Initialize data and components

        public override void Initialize()
        {
            _pageName = LangResource.GetResourceString(Assembly.GetExecutingAssembly(), "PageName");
            _pageIndex = 0;

            // The languages table is filled before the Settings row is added. That way the bound
            // culture value already has a matching lookup row when it is set.
            LoadLanguages();
            LoadThemes();

            // The flags are stored as 1 or 0. A missing value loads as 0, which leaves the box
            // unchecked.
            chkTodayIsStartup.Checked = Convert.ToInt32(utility.LoadFromRegistry("TodayIsStartUpPage", 0)) == 1;
            chkShowRecentlyModifiedItems.Checked = Convert.ToInt32(utility.LoadFromRegistry("ShowRecentlyModifiedItems", 0)) == 1;
            chkShowItemsCount.Checked = Convert.ToInt32(utility.LoadFromRegistry("ShowItemsCount", 0)) == 1;
            chkShowMyProjectList.Checked = Convert.ToInt32(utility.LoadFromRegistry("ShowMyProjectList", 0)) == 1;
            chkShowMyTeamAttendance.Checked = Convert.ToInt32(utility.LoadFromRegistry("ShowMyTeamAttendance", 0)) == 1;
            // Both counts default to 0 when not stored. For txtRecentlyModifiedItems that is below
            // its MinValue of 1.
            txtRecentlyModifiedItems.Text = utility.LoadFromRegistry("RecentlyModifiedItems", 0).ToString();
            txtMyTeamAttendanceDays.Text = utility.LoadFromRegistry("MyTeamAttendanceDays", 0).ToString();
            // The time is written by Save with ToShortTimeString and read back here with
            // DateTime.TryParse, first under the current culture and then under the invariant
            // culture. Save uses the current culture, so the stored text follows that
            // culture's short time format, for example "09:00" or "9:00 AM". If nothing is stored,
            // or the text cannot be read, it defaults to 09:00.
            string TempTime = utility.LoadFromRegistry("WorkDayStartTime", "09:00").ToString();
            DateTime parsedTime;
            if (!DateTime.TryParse(TempTime, out parsedTime) &&
                !DateTime.TryParse(TempTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedTime))
            {
                parsedTime = DateTime.Parse("09:00", CultureInfo.InvariantCulture);
            }
            // The parsed text carries only a time, so the date part is the parse day. Save keeps
            // only the time, through ToShortTimeString.
            edtWorkStart.Time = parsedTime;

            // When no culture is stored, the current application culture's name is used. If that
            // name is neither "en" nor "cs-CZ", the bound value has no matching row in Languages.
            culture = utility.LoadFromApplicationRegistry("Culture", ApplicationSettings.CurrentCulture.Name).ToString();

            // Exactly one Settings row is added, and lukLanguages binds to Settings.CultureName
            // through it. Save reads Settings[0], so this row must exist before Save runs. If
            // Initialize runs again, another row is added, but only the first one is saved.
            DataRow Row = dsSettingsValues.Settings.NewRow();
            Row["SettingsId"] = 0;
            // Save writes the theme id as text. Convert.ToInt32 reads text such as "1" back as 1,
            // and reads a missing value as the default 0.
            Row["ThemeId"] = Convert.ToInt32(utility.LoadFromRegistry("SelectedTheme", 0));
            Row["Culturename"] = culture;
            dsSettingsValues.Settings.Rows.Add(Row);
            // The filter condition is read here and written back unchanged in Save. Nothing on
            // this page edits it.
            _filterCondition = string.Format("{0}", ApplicationSettings.GetUserSetting("FilterCondition", true));
   
            // This runs after the flags are loaded, so each dependent editor is enabled to match
            // its loaded checkbox.
            SetVisibility();
        }

        #region Private methods

        /// <summary>
        /// Adds one Languages row for each culture whose Name is listed in _installedLanguages, so
        /// the list has at most two rows. DisplayName follows the culture the UI is running in, so
        /// the shown names can change with it.
        /// </summary>
        private void LoadLanguages()
        {
            // AllCultures is needed here. The neutral culture "en" is listed in
            // _installedLanguages, and a specific-cultures filter would leave it out.
            CultureInfo[] ci = CultureInfo.GetCultures(CultureTypes.AllCultures);
            foreach(CultureInfo c in ci)
            {                
                if (IsInstalledLanguage(c.Name))
                {
                    DataRow Row = dsSettingsValues.Languages.NewRow();
                    Row["CultureName"] = c.Name;
                    Row["LanguageName"] = c.DisplayName;
                    dsSettingsValues.Languages.Rows.Add(Row);
                }
            }
        }

        /// <summary>
        /// A linear scan using string.Equals, which is ordinal and case-sensitive. For example,
        /// "cs-cz" does not match "cs-CZ", and a null name matches nothing.
        /// </summary>
        private bool IsInstalledLanguage(string cultureName)
        {
            bool _value = false;
            for (int i = 0; i < _installedLanguages.Length; i++)
            {
                if (_installedLanguages[i].Equals(cultureName))
                {
                    _value = true;
                    break;
                }
            }
            return (_value);
        }

        /// <summary>
        /// Theme ids 0 and 1 are the only values this page offers for Settings.ThemeId.
        /// </summary>
        private void LoadThemes()
        {
            DataRow themeRow1 = dsSettingsValues.Themes.NewRow();
            themeRow1["ThemeId"] = 0;
            themeRow1["Name"] = "Automaticaly";
            dsSettingsValues.Themes.Rows.Add(themeRow1);

            DataRow themeRow2 = dsSettingsValues.Themes.NewRow();
            themeRow2["ThemeId"] = 1;
            themeRow2["Name"] = "Outlook 2003";
            dsSettingsValues.Themes.Rows.Add(themeRow2);
        }
        #endregion
        #endregion

        #region UserSettingPage methods implementation
        /// <summary>
        /// Returns the resource text that Initialize read. The value is null before Initialize
        /// runs.
        /// </summary>
        public override string GetPageName()
        { 
            return _pageName;
        }

        public override int PageIndex()
        { 
            return _pageIndex;
        }
        #endregion

        /// <summary>
        /// Writes every value the page loaded, whether or not it was changed, except the culture,
        /// which is written only when it differs.
        /// </summary>
        public override void Save()
        {
            // The base page saves first, then this page writes its own values.
            base.Save();

            utility.SaveToRegistry("TodayIsStartUpPage", chkTodayIsStartup.Checked ? 1 : 0);
            utility.SaveToRegistry("ShowRecentlyModifiedItems", chkShowRecentlyModifiedItems.Checked ? 1 : 0);
            utility.SaveToRegistry("ShowItemsCount", chkShowItemsCount.Checked ? 1 : 0);
            utility.SaveToRegistry("ShowMyProjectList", chkShowMyProjectList.Checked ? 1 : 0);
            utility.SaveToRegistry("ShowMyTeamAttendance", chkShowMyTeamAttendance.Checked ? 1 : 0);
            // Both counts are saved as the spin editors' text, not as integers. Initialize reads
            // them back through ToString into Text.
            utility.SaveToRegistry("MyTeamAttendanceDays", txtMyTeamAttendanceDays.Text);
            utility.SaveToRegistry("RecentlyModifiedItems", txtRecentlyModifiedItems.Text);
            // The theme is saved as text, while the checkbox flags are saved as integers.
            utility.SaveToRegistry("SelectedTheme", this.dsSettingsValues.Settings[0].ThemeId.ToString());

            // The culture comes from the bound Settings row, not from the lookup control, so it
            // reflects whatever the binding last pushed into the row.
            string cTemp = this.dsSettingsValues.Settings[0].CultureName.ToString();

            // The culture goes to the application registry, not the per-user store. It is written,
            // and a restart requested, only when the chosen culture differs from the one loaded in
            // Initialize.
            if (cTemp != culture)
            {
                utility.SaveToApplicationRegistry("Culture", this.dsSettingsValues.Settings[0].CultureName.ToString());
                needRestart = true;
            }

            ApplicationSettings.SaveUserSetting("FilterCondition", _filterCondition, true);
            utility.SaveToRegistry("WorkDayStartTime", edtWorkStart.Time.ToShortTimeString());
        }

        #region Dispose method
        /// <summary> 
        /// Ukld vechny pouvan prostedky.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true, as in the usual WinForms
            // pattern. Base disposal always follows.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout code. It binds lukLanguages to Settings.CultureName, with Languages as
        /// its item source, and hooks all five checkboxes to CheckBox_CheckedChanged.
        /// chkTodayIsStartup and btnFilterCondition start hidden, so their Enabled state set in
        /// SetVisibility has no visible effect.
        /// </summary>
        private void InitializeComponent()
        {
            this.dsSettingsValues = new DsSettings();
            this.gbxCalendar = new jalsaRen.Core.GUI.Lang.LangGroupBox();
            this.edtWorkStart = new DevExpress.XtraEditors.TimeEdit();
            this.langLabel1 = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.gbxeWayToday = new jalsaRen.Core.GUI.Lang.LangGroupBox();
            this.btnFilterCondition = new jalsaRen.Core.GUI.Lang.LangButton();
            this.lblDaysOld = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.txtMyTeamAttendanceDays = new DevExpress.XtraEditors.SpinEdit();
            this.lblRecords1 = new jalsaRen.Core.GUI.Lang.LangLabel();
            this.txtRecentlyModifiedItems = new DevExpress.XtraEditors.SpinEdit();
            this.chkShowMyTeamAttendance = new jalsaRen.Core.GUI.Lang.LangCheckBox();
            this.chkShowMyProjectList = new jalsaRen.Core.GUI.Lang.LangCheckBox();
            this.chkShowItemsCount = new jalsaRen.Core.GUI.Lang.LangCheckBox();
            this.chkShowRecentlyModifiedItems = new jalsaRen.Core.GUI.Lang.LangCheckBox();
            this.chkTodayIsStartup = new jalsaRen.Core.GUI.Lang.LangCheckBox();
            this.gbxLanguages = new jalsaRen.Core.GUI.Lang.LangGroupBox();
            this.lukLanguages = new jalsaRen.Core.GUI.jalsaRenLookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dsSettingsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxCalendar)).BeginInit();
            this.gbxCalendar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtWorkStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxeWayToday)).BeginInit();
            this.gbxeWayToday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMyTeamAttendanceDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRecentlyModifiedItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMyTeamAttendance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMyProjectList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowItemsCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowRecentlyModifiedItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTodayIsStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxLanguages)).BeginInit();
            this.gbxLanguages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lukLanguages.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dsSettingsValues
            // 
            this.dsSettingsValues.DataSetName = "DsSettings";
            this.dsSettingsValues.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsSettingsValues.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gbxCalendar
            // 
            this.gbxCalendar.Controls.Add(this.edtWorkStart);
            this.gbxCalendar.Controls.Add(this.langLabel1);
            this.gbxCalendar.Location = new System.Drawing.Point(9, 212);
            this.gbxCalendar.Name = "gbxCalendar";
            this.gbxCalendar.Size = new System.Drawing.Size(410, 130);
            this.gbxCalendar.TabIndex = 3;
            this.gbxCalendar.Text = "Calendar";
            this.gbxCalendar.Translate = "Calendar";
            this.gbxCalendar.UseTransparentBackground = true;
            // 
            // edtWorkStart
            // 
            this.edtWorkStart.EditValue = new System.DateTime(2008, 2, 29, 0, 0, 0, 0);
            this.edtWorkStart.Location = new System.Drawing.Point(262, 21);
            this.edtWorkStart.Name = "edtWorkStart";
            this.edtWorkStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtWorkStart.Properties.Mask.EditMask = "t";
            this.edtWorkStart.Size = new System.Drawing.Size(65, 20);
            this.edtWorkStart.TabIndex = 8;
            // 
            // langLabel1
            // 
            this.langLabel1.Appearance.Options.UseTextOptions = true;
            this.langLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.langLabel1.Location = new System.Drawing.Point(8, 24);
            this.langLabel1.Name = "langLabel1";
            this.langLabel1.Size = new System.Drawing.Size(90, 13);
            this.langLabel1.TabIndex = 7;
            this.langLabel1.Text = "WorkDayStartTime";
            this.langLabel1.Translate = "WorkDayStartTime";
            // 
            // gbxeWayToday
            // 
            this.gbxeWayToday.Controls.Add(this.btnFilterCondition);
            this.gbxeWayToday.Controls.Add(this.lblDaysOld);
            this.gbxeWayToday.Controls.Add(this.txtMyTeamAttendanceDays);
            this.gbxeWayToday.Controls.Add(this.lblRecords1);
            this.gbxeWayToday.Controls.Add(this.txtRecentlyModifiedItems);
            this.gbxeWayToday.Controls.Add(this.chkShowMyTeamAttendance);
            this.gbxeWayToday.Controls.Add(this.chkShowMyProjectList);
            this.gbxeWayToday.Controls.Add(this.chkShowItemsCount);
            this.gbxeWayToday.Controls.Add(this.chkShowRecentlyModifiedItems);
            this.gbxeWayToday.Controls.Add(this.chkTodayIsStartup);
            this.gbxeWayToday.Location = new System.Drawing.Point(9, 81);
            this.gbxeWayToday.Name = "gbxeWayToday";
            this.gbxeWayToday.Size = new System.Drawing.Size(410, 125);
            this.gbxeWayToday.TabIndex = 2;
            this.gbxeWayToday.Text = "jalsaRenToday";
            this.gbxeWayToday.Translate = "jalsaRenToday";
            this.gbxeWayToday.UseTransparentBackground = true;
            // 
            // btnFilterCondition
            // 
            this.btnFilterCondition.Location = new System.Drawing.Point(262, 22);
            this.btnFilterCondition.Name = "btnFilterCondition";
            this.btnFilterCondition.Size = new System.Drawing.Size(113, 23);
            this.btnFilterCondition.TabIndex = 11;
            this.btnFilterCondition.Text = "FilterCondition";
            this.btnFilterCondition.ToolTipTranslate = null;
            this.btnFilterCondition.Translate = "FilterCondition";
            this.btnFilterCondition.Visible = false;
            this.btnFilterCondition.Click += new System.EventHandler(this.btnFilterCondition_Click);
            // 
            // lblDaysOld
            // 
            this.lblDaysOld.Appearance.Options.UseTextOptions = true;
            this.lblDaysOld.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDaysOld.Location = new System.Drawing.Point(334, 53);
            this.lblDaysOld.Name = "lblDaysOld";
            this.lblDaysOld.Size = new System.Drawing.Size(40, 13);
            this.lblDaysOld.TabIndex = 10;
            this.lblDaysOld.Text = "DaysOld";
            this.lblDaysOld.Translate = "DaysOld";
            // 
            // txtMyTeamAttendanceDays
            // 
            this.txtMyTeamAttendanceDays.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtMyTeamAttendanceDays.Location = new System.Drawing.Point(262, 49);
            this.txtMyTeamAttendanceDays.Name = "txtMyTeamAttendanceDays";
            this.txtMyTeamAttendanceDays.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtMyTeamAttendanceDays.Properties.Mask.EditMask = "n0";
            this.txtMyTeamAttendanceDays.Properties.MaxLength = 256;
            this.txtMyTeamAttendanceDays.Properties.MinValue = new decimal(0);
            this.txtMyTeamAttendanceDays.Properties.MaxValue = new decimal(int.MaxValue);
            this.txtMyTeamAttendanceDays.Size = new System.Drawing.Size(65, 20);
            this.txtMyTeamAttendanceDays.TabIndex = 3;
            // 
            // lblRecords1
            // 
            this.lblRecords1.Appearance.Options.UseTextOptions = true;
            this.lblRecords1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRecords1.Location = new System.Drawing.Point(333, 78);
            this.lblRecords1.Name = "lblRecords1";
            this.lblRecords1.Size = new System.Drawing.Size(39, 13);
            this.lblRecords1.TabIndex = 6;
            this.lblRecords1.Text = "Records";
            this.lblRecords1.Translate = "Records";
            // 
            // txtRecentlyModifiedItems
            // 
            this.txtRecentlyModifiedItems.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtRecentlyModifiedItems.Location = new System.Drawing.Point(262, 74);
            this.txtRecentlyModifiedItems.Name = "txtRecentlyModifiedItems";
            this.txtRecentlyModifiedItems.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtRecentlyModifiedItems.Properties.Mask.EditMask = "n0";
            this.txtRecentlyModifiedItems.Properties.MaxLength = 256;
            this.txtRecentlyModifiedItems.Properties.MinValue = new decimal(1);
            this.txtRecentlyModifiedItems.Properties.MaxValue = new decimal(int.MaxValue);
            this.txtRecentlyModifiedItems.Size = new System.Drawing.Size(65, 20);
            this.txtRecentlyModifiedItems.TabIndex = 5;
            // 
            // chkShowMyTeamAttendance
            // 
            this.chkShowMyTeamAttendance.Location = new System.Drawing.Point(6, 50);
            this.chkShowMyTeamAttendance.Name = "chkShowMyTeamAttendance";
            this.chkShowMyTeamAttendance.Properties.Caption = "ShowMyTeamAttendance";
            this.chkShowMyTeamAttendance.Size = new System.Drawing.Size(232, 19);
            this.chkShowMyTeamAttendance.TabIndex = 2;
            this.chkShowMyTeamAttendance.Translate = "ShowMyTeamAttendance";
            this.chkShowMyTeamAttendance.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // chkShowMyProjectList
            // 
            this.chkShowMyProjectList.Location = new System.Drawing.Point(6, 24);
            this.chkShowMyProjectList.Name = "chkShowMyProjectList";
            this.chkShowMyProjectList.Properties.Caption = "ShowMyProjectList";
            this.chkShowMyProjectList.Size = new System.Drawing.Size(232, 19);
            this.chkShowMyProjectList.TabIndex = 1;
            this.chkShowMyProjectList.Translate = "ShowMyProjectList";
            this.chkShowMyProjectList.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // chkShowItemsCount
            // 
            this.chkShowItemsCount.Location = new System.Drawing.Point(6, 100);
            this.chkShowItemsCount.Name = "chkShowItemsCount";
            this.chkShowItemsCount.Properties.Caption = "ShowItemsCount";
            this.chkShowItemsCount.Size = new System.Drawing.Size(232, 19);
            this.chkShowItemsCount.TabIndex = 6;
            this.chkShowItemsCount.Translate = "ShowItemsCount";
            this.chkShowItemsCount.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // chkShowRecentlyModifiedItems
            // 
            this.chkShowRecentlyModifiedItems.Location = new System.Drawing.Point(6, 75);
            this.chkShowRecentlyModifiedItems.Name = "chkShowRecentlyModifiedItems";
            this.chkShowRecentlyModifiedItems.Properties.Caption = "ShowRecentlyModifiedItems";
            this.chkShowRecentlyModifiedItems.Size = new System.Drawing.Size(232, 19);
            this.chkShowRecentlyModifiedItems.TabIndex = 4;
            this.chkShowRecentlyModifiedItems.Translate = "ShowRecentlyModifiedItems";
            this.chkShowRecentlyModifiedItems.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // chkTodayIsStartup
            // 
            this.chkTodayIsStartup.Location = new System.Drawing.Point(6, 23);
            this.chkTodayIsStartup.Name = "chkTodayIsStartup";
            this.chkTodayIsStartup.Properties.Caption = "DefaultPageMO";
            this.chkTodayIsStartup.Size = new System.Drawing.Size(344, 19);
            this.chkTodayIsStartup.TabIndex = 0;
            this.chkTodayIsStartup.Translate = "DefaultPageMO";
            this.chkTodayIsStartup.Visible = false;
            this.chkTodayIsStartup.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // gbxLanguages
            // 
            this.gbxLanguages.Controls.Add(this.lukLanguages);
            this.gbxLanguages.Location = new System.Drawing.Point(9, 10);
            this.gbxLanguages.Name = "gbxLanguages";
            this.gbxLanguages.Size = new System.Drawing.Size(410, 65);
            this.gbxLanguages.TabIndex = 0;
            this.gbxLanguages.Text = "Languages";
            this.gbxLanguages.Translate = "Languages";
            this.gbxLanguages.UseTransparentBackground = true;
            // 
            // lukLanguages
            // 
            this.lukLanguages.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.dsSettingsValues, "Settings.CultureName", true));
            this.lukLanguages.DefaultValue = null;
            this.lukLanguages.EnumType = null;
            this.lukLanguages.Field = null;
            this.lukLanguages.ItemStore = null;
            this.lukLanguages.LabelResourceKey = null;
            this.lukLanguages.Location = new System.Drawing.Point(8, 32);
            this.lukLanguages.Name = "lukLanguages";
            this.lukLanguages.ParentOutlookForm = null;
            this.lukLanguages.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lukLanguages.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("CultureName", "CultureName", 81, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("LanguageName", "Language", 80, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.lukLanguages.Properties.DataSource = this.dsSettingsValues.Languages;
            this.lukLanguages.Properties.DisplayMember = "LanguageName";
            this.lukLanguages.Properties.DropDownRows = 10;
            this.lukLanguages.Properties.NullText = "";
            this.lukLanguages.Properties.ShowFooter = false;
            this.lukLanguages.Properties.ShowHeader = false;
            this.lukLanguages.Properties.ValueMember = "CultureName";
            this.lukLanguages.Size = new System.Drawing.Size(397, 20);
            this.lukLanguages.TabIndex = 0;
            this.lukLanguages.EditValueChanged += new System.EventHandler(this.lukLanguages_EditValueChanged);
            // 
            // DefaultValuesPage
            // 
            this.Controls.Add(this.gbxCalendar);
            this.Controls.Add(this.gbxeWayToday);
            this.Controls.Add(this.gbxLanguages);
            this.Name = "DefaultValuesPage";
            this.Size = new System.Drawing.Size(429, 370);
            this.UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(this.dsSettingsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxCalendar)).EndInit();
            this.gbxCalendar.ResumeLayout(false);
            this.gbxCalendar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtWorkStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxeWayToday)).EndInit();
            this.gbxeWayToday.ResumeLayout(false);
            this.gbxeWayToday.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMyTeamAttendanceDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRecentlyModifiedItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMyTeamAttendance.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowMyProjectList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowItemsCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowRecentlyModifiedItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTodayIsStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxLanguages)).EndInit();
            this.gbxLanguages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lukLanguages.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Visibility setting method

        /// <summary>
        /// Shared handler for all five checkboxes. Each check change re-applies every dependent
        /// Enabled state.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetVisibility();
        }

        /// <summary>
        /// Each count editor, and the filter button, is usable only while its panel's checkbox is
        /// checked.
        /// </summary>
        private void SetVisibility()
        {
            // chkTodayIsStartup and chkShowItemsCount have no dependent editor, so they are not
            // read here.
            txtRecentlyModifiedItems.Enabled = chkShowRecentlyModifiedItems.Checked;
            btnFilterCondition.Enabled = chkShowMyProjectList.Checked;
            txtMyTeamAttendanceDays.Enabled = chkShowMyTeamAttendance.Checked;
        }

        #endregion

        #region Events

        private void btnFilterCondition_Click(object sender, EventArgs e)
        {
           
        }

        private void lukLanguages_EditValueChanged(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
