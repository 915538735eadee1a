/*
 * Shows the page displayed when finalization fails: an error background image and a translated
 * HTML label. A hyperlink in that label builds and shows an email carrying the error log. The page
 * has no input, so it always validates.
 */
using jalsaRen.Core.GUI.Helpers;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public class FinalizationFailedPage : WelcomeScreenPageBase
    {
        public FinalizationFailedPage()
        {
            InitializeComponent();
        }

        public override string HeaderTranslationKey
        {
            get
            { return "FinalizationFailedPageHeader"; }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            { return "FinalizationFailedPageHeaderText"; }
        }

        /// <summary>
        /// Validates if the user entered all required data in the page
        /// </summary>
        public override bool ValidatePage()
        {
            // Nothing to enter, so the wizard may always leave this page.
            return true;
        }

        /// <summary>
        /// Is responsible for displaying the email with a error log as an attachment.
        /// </summary>
        private void lblErrorInfo_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Runs when the user clicks a link inside the HTML text of lblErrorInfo; the link
            // target itself is ignored.
            SendLogByEmailHelper.CreateAndDisplayMailWithErrorLog();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never created in InitializeComponent, so it stays null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblErrorInfo = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.SuspendLayout();
            // 
            // lblErrorInfo
            // 
            this.lblErrorInfo.AllowHtmlString = true;
            this.lblErrorInfo.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblErrorInfo.Appearance.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lblErrorInfo.Appearance.Options.UseFont = true;
            this.lblErrorInfo.Appearance.Options.UseForeColor = true;
            this.lblErrorInfo.Appearance.Options.UseTextOptions = true;
            this.lblErrorInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblErrorInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblErrorInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblErrorInfo.Location = new System.Drawing.Point(30, 115);
            this.lblErrorInfo.Name = "lblErrorInfo";
            this.lblErrorInfo.Size = new System.Drawing.Size(580, 60);
            this.lblErrorInfo.TabIndex = 1;
            this.lblErrorInfo.Text = "FinalizationFailedPageInfo";
            this.lblErrorInfo.Translate = "FinalizationFailedPageInfo";
            this.lblErrorInfo.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblErrorInfo_HyperlinkClick);
            // 
            // FinalizationFailedPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = Resources.WelcomeScreenError;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.lblErrorInfo);
            this.DoubleBuffered = true;
            this.Name = "FinalizationFailedPage";
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblErrorInfo;
    }
}
