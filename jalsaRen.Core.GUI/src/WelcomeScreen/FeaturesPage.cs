/*
 * Shows six toggle buttons that let the user pick which hosting features to enable, and turns
 * their checked states into a HostingFeatures object through GetHostingFeatures. The Projects and
 * TimeSheetsAndPlanning buttons are linked by two CheckStatusChanging handlers. These keep time
 * sheets from being on without projects by asking the user, then either cancelling the change or
 * flipping the other button. Language changes are passed on to every FeatureButton on the page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.WelcomeScreen.Controls;
using jalsaRen.Core.HostingService;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public class FeaturesPage : WelcomeScreenPageBase
    {
        public FeaturesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads each button's Checked state at call time, so the result reflects whatever the user
        /// has toggled. With the designer defaults it gives every feature on except
        /// QuotesAndBilling and TimeSheetsAndPlaning.
        /// </summary>
        public HostingFeatures GetHostingFeatures()
        {
            return new HostingFeatures
            {
                ContactsAndCompanies = btnContactsAndCompanies.Checked,
                Sales = btnSales.Checked,
                Projects = btnProjects.Checked,
                MarketingCampaigns = btnMarketingCampaigns.Checked,
                QuotesAndBilling = btnQuotesAndBilling.Checked,
                TimeSheetsAndPlaning = btnTimeSheetsAndPlanning.Checked
            };
        }

        internal bool IsProjectsFeatureOn()
        {
            return btnProjects.Checked;
        }
        internal bool IsSalesFeatureOn()
        {
            return btnSales.Checked;
        }
        public override string HeaderTranslationKey
        {
            get
            {
                return "FeaturesPageHeader";
            }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            {
                return "FeaturesPageInfo";
            }
        }

        /// <summary>
        /// Only direct children of the page are visited, which covers all six buttons because
        /// InitializeComponent adds them straight to Controls.
        /// </summary>
        public override void OnLanguageChanged()
        {
            foreach (FeatureButton button in Controls.OfType<FeatureButton>())
            {
                button.OnLanguageChanged();
            }
        }

        public override bool ValidatePage()
        {
            return true;
        }

        /// <summary>
        /// Runs before Projects changes state. If time sheets are on, answering No cancels the
        /// change, while Yes also unchecks time sheets so they never stay on without projects.
        /// </summary>
        private void OnProjectsCheckStatusChanging(object sender, FeatureButton.CheckStateChangingArgs e)
        {
            if (!btnTimeSheetsAndPlanning.Checked)
            {
                return;
            }

            if (GUI.Common.MessageBoxHelper.Ask(GetSharedResourceString("PromptUserToTurnTimeSheetsAndPlanningFeatureOff"), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            btnTimeSheetsAndPlanning.Checked = false;
        }

        /// <summary>
        /// Mirrors the Projects handler. With projects already on nothing happens; otherwise No
        /// cancels the time sheets change and Yes switches projects on first.
        /// </summary>
        private void OnTimeSheetsAndPlanningCheckStatusChanging(object sender, FeatureButton.CheckStateChangingArgs e)
        {
            if (btnProjects.Checked)
            {
                return;
            }

            if (GUI.Common.MessageBoxHelper.Ask(GetSharedResourceString("PromptUserToTurnProjectsFeatureOn"), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            btnProjects.Checked = true;
        }

        private string GetSharedResourceString(string translateKey)
        {
            return StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
        }

        #region Designer properties

        private IContainer components;
        private FeatureButton btnContactsAndCompanies;
        private FeatureButton btnSales;
        private FeatureButton btnProjects;
        private FeatureButton btnMarketingCampaigns;
        private FeatureButton btnQuotesAndBilling;
        private FeatureButton btnTimeSheetsAndPlanning;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnTimeSheetsAndPlanning = new FeatureButton();
            btnQuotesAndBilling = new FeatureButton();
            btnMarketingCampaigns = new FeatureButton();
            btnProjects = new FeatureButton();
            btnSales = new FeatureButton();
            btnContactsAndCompanies = new FeatureButton();
            SuspendLayout();
            // 
            // btnTimeSheetsAndPlanning
            // 
            btnTimeSheetsAndPlanning.BackgroundImageLayout = ImageLayout.None;
            btnTimeSheetsAndPlanning.Location = new Point(422, 274);
            btnTimeSheetsAndPlanning.Margin = new Padding(3, 3, 30, 54);
            btnTimeSheetsAndPlanning.MaximumSize = new Size(188, 152);
            btnTimeSheetsAndPlanning.MinimumSize = new Size(188, 152);
            btnTimeSheetsAndPlanning.Name = "btnTimeSheetsAndPlanning";
            btnTimeSheetsAndPlanning.Size = new Size(188, 152);
            btnTimeSheetsAndPlanning.TabIndex = 5;
            btnTimeSheetsAndPlanning.Type = FeatureTypes.TimeSheetsAndPlanning;
            btnTimeSheetsAndPlanning.CheckStatusChanging += new EventHandler<FeatureButton.CheckStateChangingArgs>(OnTimeSheetsAndPlanningCheckStatusChanging);
            // 
            // btnQuotesAndBilling
            // 
            btnQuotesAndBilling.BackgroundImageLayout = ImageLayout.None;
            btnQuotesAndBilling.Location = new Point(226, 274);
            btnQuotesAndBilling.Margin = new Padding(5, 3, 5, 54);
            btnQuotesAndBilling.MaximumSize = new Size(188, 152);
            btnQuotesAndBilling.MinimumSize = new Size(188, 152);
            btnQuotesAndBilling.Name = "btnQuotesAndBilling";
            btnQuotesAndBilling.Size = new Size(188, 152);
            btnQuotesAndBilling.TabIndex = 4;
            btnQuotesAndBilling.Type = FeatureTypes.QuotesAndBilling;
            // 
            // btnMarketingCampaigns
            // 
            btnMarketingCampaigns.BackgroundImageLayout = ImageLayout.None;
            btnMarketingCampaigns.Checked = true;
            btnMarketingCampaigns.Location = new Point(30, 274);
            btnMarketingCampaigns.Margin = new Padding(30, 3, 3, 54);
            btnMarketingCampaigns.MaximumSize = new Size(188, 152);
            btnMarketingCampaigns.MinimumSize = new Size(188, 152);
            btnMarketingCampaigns.Name = "btnMarketingCampaigns";
            btnMarketingCampaigns.Size = new Size(188, 152);
            btnMarketingCampaigns.TabIndex = 3;
            btnMarketingCampaigns.Type = FeatureTypes.MarketingCampaigns;
            // 
            // btnProjects
            // 
            btnProjects.BackgroundImageLayout = ImageLayout.None;
            btnProjects.Checked = true;
            btnProjects.Location = new Point(422, 114);
            btnProjects.Margin = new Padding(3, 3, 30, 5);
            btnProjects.MaximumSize = new Size(188, 152);
            btnProjects.MinimumSize = new Size(188, 152);
            btnProjects.Name = "btnProjects";
            btnProjects.Size = new Size(188, 152);
            btnProjects.TabIndex = 2;
            btnProjects.Type = FeatureTypes.Projects;
            btnProjects.CheckStatusChanging += new EventHandler<FeatureButton.CheckStateChangingArgs>(OnProjectsCheckStatusChanging);
            // 
            // btnSales
            // 
            btnSales.BackgroundImageLayout = ImageLayout.None;
            btnSales.Checked = true;
            btnSales.Location = new Point(226, 114);
            btnSales.Margin = new Padding(5, 3, 5, 5);
            btnSales.MaximumSize = new Size(188, 152);
            btnSales.MinimumSize = new Size(188, 152);
            btnSales.Name = "btnSales";
            btnSales.Size = new Size(188, 152);
            btnSales.TabIndex = 1;
            btnSales.Type = FeatureTypes.Sales;
            // 
            // btnContactsAndCompanies
            // 
            btnContactsAndCompanies.BackgroundImageLayout = ImageLayout.None;
            btnContactsAndCompanies.Checked = true;
            btnContactsAndCompanies.Location = new Point(30, 114);
            btnContactsAndCompanies.Margin = new Padding(30, 3, 3, 5);
            btnContactsAndCompanies.MaximumSize = new Size(188, 152);
            btnContactsAndCompanies.MinimumSize = new Size(188, 152);
            btnContactsAndCompanies.Name = "btnContactsAndCompanies";
            btnContactsAndCompanies.ReadOnly = true;
            btnContactsAndCompanies.Size = new Size(188, 152);
            btnContactsAndCompanies.TabIndex = 0;
            btnContactsAndCompanies.Type = FeatureTypes.ContactsAndCompanies;
            // 
            // FeaturesPage
            // 
            Appearance.BackColor = Color.Transparent;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(btnTimeSheetsAndPlanning);
            Controls.Add(btnQuotesAndBilling);
            Controls.Add(btnMarketingCampaigns);
            Controls.Add(btnProjects);
            Controls.Add(btnSales);
            Controls.Add(btnContactsAndCompanies);
            Name = "FeaturesPage";
            ResumeLayout(false);
        }

        #endregion
    }
}
