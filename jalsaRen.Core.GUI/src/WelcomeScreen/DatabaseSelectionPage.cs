/*
 * Provides a wizard page with a three-item radio group: index 0 is BlankDatabase, 1 is SampleData
 * and 2 is ImportDataFromOutlook. Each selection change writes an option number into the owning
 * welcome screen's DatabaseSelectionOption. It also enables the companies checkbox only for the
 * Outlook import, and clears its tick otherwise. Later steps read SynchronizeContacts and
 * SynchronizeCompanies to learn whether contacts and companies should come from Outlook.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public class DatabaseSelectionPage : WelcomeScreenPageBase
    {
        /// <summary>
        /// Owning dialog; this page writes DatabaseSelectionOption into it and re-enables its Next
        /// button.
        /// </summary>
        private readonly Dialogs.WelcomeScreen welcomeScreen;

        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseSelectionPage(Dialogs.WelcomeScreen welcomeScreen)
        {
            InitializeComponent();
            this.welcomeScreen = welcomeScreen;
        }

        public override string HeaderTranslationKey
        {
            get { return "DatabaseSelectionHeader"; }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get { return "DatabaseSelectionInfo"; }
        }

        /// <summary>
        /// Gets if use selected to syncronize contacts from outlook
        /// </summary>
        public bool SynchronizeContacts
        {
            // True only for the third item (index 2, Outlook import). This flag is the only way to
            // tell the import apart from a blank database, because both store option 0.
            get { return btnGroupDatabaseSelection.SelectedIndex == 2; }
        }

        /// <summary>
        /// Gets if user selected to sync companies or not.
        /// </summary>
        public bool SynchronizeCompanies
        {
            // Can only be true with index 2 selected, because the checkbox starts disabled and the
            // selection handler unticks and disables it for any other index.
            get { return chkSynchronizeCompanies.Checked; }
        }

        /// <summary>
        /// Assigns value according to the selected radio button
        /// </summary>
        private void btnGroupDatabaseSelection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The handler is wired only to btnGroupDatabaseSelection, so sender is that radio
            // group.
            var radioGroup = sender as RadioGroup;

            // Maps index 2 to 0, so the import starts from the same option as a blank database.
            // For example, index 1 stores 1 and index 2 stores 0.
            welcomeScreen.DatabaseSelectionOption = radioGroup.SelectedIndex == 2 ? 0 : radioGroup.SelectedIndex;

            if (radioGroup.SelectedIndex == 2)
                welcomeScreen.DatabaseSelectionOption = 0;
            else
                welcomeScreen.DatabaseSelectionOption = radioGroup.SelectedIndex;

            chkSynchronizeCompanies.Enabled = (btnGroupDatabaseSelection.SelectedIndex == 2);
            // Drops a tick left over from the import choice, so switching to blank or sample data
            // never keeps companies sync on.
            chkSynchronizeCompanies.Checked = chkSynchronizeCompanies.Checked && btnGroupDatabaseSelection.SelectedIndex == 2;

        }

        /// <summary>
        /// Validates if the user entered all required data in the page
        /// </summary>
        public override bool ValidatePage()
        {
            return true;
        }

        /// <summary>
        /// Gets called when the value of the Visible property changes
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="nextButtonClicked"></param>
        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            // Only a hide not caused by Next (such as going back) turns the dialog's Next button
            // on again.
            if (!visible && !nextButtonClicked)
                welcomeScreen.btnNext.Enabled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned here and stays null, so only base.Dispose does work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.langLabel1 = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.btnGroupDatabaseSelection = new jalsaRen.Core.GUI.Common.Lang.LangRadioGroup();
            this.chkSynchronizeCompanies = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnGroupDatabaseSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizeCompanies.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // langLabel1
            // 
            this.langLabel1.Appearance.Options.UseTextOptions = true;
            this.langLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.langLabel1.AutoEllipsis = true;
            this.langLabel1.Location = new System.Drawing.Point(62, 36);
            this.langLabel1.Name = "langLabel1";
            this.langLabel1.Size = new System.Drawing.Size(0, 13);
            this.langLabel1.TabIndex = 3;
            // 
            // btnGroupDatabaseSelection
            // 
            this.btnGroupDatabaseSelection.Location = new System.Drawing.Point(26, 111);
            this.btnGroupDatabaseSelection.Name = "btnGroupDatabaseSelection";
            this.btnGroupDatabaseSelection.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnGroupDatabaseSelection.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnGroupDatabaseSelection.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.btnGroupDatabaseSelection.Properties.Appearance.Options.UseBackColor = true;
            this.btnGroupDatabaseSelection.Properties.Appearance.Options.UseFont = true;
            this.btnGroupDatabaseSelection.Properties.Appearance.Options.UseForeColor = true;
            this.btnGroupDatabaseSelection.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.btnGroupDatabaseSelection.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "BlankDatabase", true, "BlankDatabase"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "SampleData", true, "SampleData"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "ImportDataFromOutlook", true, "ImportDataFromOutlook")});
            this.btnGroupDatabaseSelection.Size = new System.Drawing.Size(559, 175);
            this.btnGroupDatabaseSelection.TabIndex = 0;
            this.btnGroupDatabaseSelection.SelectedIndexChanged += new System.EventHandler(this.btnGroupDatabaseSelection_SelectedIndexChanged);
            // 
            // chkSynchronizeCompanies
            // 
            this.chkSynchronizeCompanies.Enabled = false;
            this.chkSynchronizeCompanies.Location = new System.Drawing.Point(49, 271);
            this.chkSynchronizeCompanies.Name = "chkSynchronizeCompanies";
            this.chkSynchronizeCompanies.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkSynchronizeCompanies.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.chkSynchronizeCompanies.Properties.Appearance.Options.UseFont = true;
            this.chkSynchronizeCompanies.Properties.Appearance.Options.UseForeColor = true;
            this.chkSynchronizeCompanies.Properties.Appearance.Options.UseTextOptions = true;
            this.chkSynchronizeCompanies.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.chkSynchronizeCompanies.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.chkSynchronizeCompanies.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkSynchronizeCompanies.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.chkSynchronizeCompanies.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkSynchronizeCompanies.Properties.Caption = "DatabaseSelectionPageSynchronizeCompanies";
            this.chkSynchronizeCompanies.Size = new System.Drawing.Size(536, 24);
            this.chkSynchronizeCompanies.TabIndex = 24;
            this.chkSynchronizeCompanies.Translate = "DatabaseSelectionPageSynchronizeCompanies";
            // 
            // DatabaseSelectionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.chkSynchronizeCompanies);
            this.Controls.Add(this.btnGroupDatabaseSelection);
            this.Controls.Add(this.langLabel1);
            this.Name = "DatabaseSelectionPage";
            ((System.ComponentModel.ISupportInitialize)(this.btnGroupDatabaseSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSynchronizeCompanies.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel langLabel1;
        private jalsaRen.Core.GUI.Common.Lang.LangRadioGroup btnGroupDatabaseSelection;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkSynchronizeCompanies;
    }
}
