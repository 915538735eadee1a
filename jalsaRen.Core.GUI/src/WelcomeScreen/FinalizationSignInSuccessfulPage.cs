/*
 * Shows the closing page after a successful sign-in: translated text labels, two images with
 * captions, and a contact label whose hyperlinks open outside the application. The page needs no
 * input, so it always validates and does nothing when shown or hidden.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public class FinalizationSignInSuccessfulPage : WelcomeScreenPageBase
    {
        public FinalizationSignInSuccessfulPage()
        {
            InitializeComponent();
        }

        public override string HeaderTranslationKey
        {
            get
            {
                return "FinalizationSignInSuccessfulPageHeader";
            }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            {
                return "FinalizationSignInSuccessfulPageHeaderText";
            }
        }

        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
        }

        public override bool ValidatePage()
        {
            return true;
        }

        /// <summary>
        /// Hands the clicked link to the shell. The using block disposes the returned Process, and
        /// a null return, as for a shell-handled link, is allowed by using. Only lblContactInfo is
        /// wired to this handler.
        /// </summary>
        private void lblInfo_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            using (Process.Start(e.Link))
            {
            }
        }

        #region Designer properties

        private IContainer components;
        private LangLabel lblContactInfo;
        private LangLabel lblInfo;
        private PictureBox pbxSynchronizationCompleted;
        private PictureBox pbxSynchronizationInProgress;
        private LangLabel lblSynchronizationInProgress;
        private LangLabel lblSynchronizationCompleted;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FinalizationSignInSuccessfulPage));
            lblContactInfo = new LangLabel();
            lblInfo = new LangLabel();
            pbxSynchronizationCompleted = new PictureBox();
            pbxSynchronizationInProgress = new PictureBox();
            lblSynchronizationInProgress = new LangLabel();
            lblSynchronizationCompleted = new LangLabel();
            ((ISupportInitialize)pbxSynchronizationCompleted).BeginInit();
            ((ISupportInitialize)pbxSynchronizationInProgress).BeginInit();
            SuspendLayout();
            // 
            // lblContactInfo
            // 
            lblContactInfo.AllowHtmlString = true;
            lblContactInfo.Appearance.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            lblContactInfo.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
            lblContactInfo.Appearance.Options.UseFont = true;
            lblContactInfo.Appearance.Options.UseForeColor = true;
            lblContactInfo.Appearance.Options.UseTextOptions = true;
            lblContactInfo.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            lblContactInfo.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblContactInfo.AutoSizeMode = LabelAutoSizeMode.None;
            lblContactInfo.Location = new Point(30, 284);
            lblContactInfo.Name = "lblContactInfo";
            lblContactInfo.Size = new Size(580, 117);
            lblContactInfo.TabIndex = 3;
            lblContactInfo.Text = "FinalizationSignInSuccessfulPageContactInfo";
            lblContactInfo.Translate = "FinalizationSignInSuccessfulPageContactInfo";
            lblContactInfo.HyperlinkClick += new HyperlinkClickEventHandler(lblInfo_HyperlinkClick);
            // 
            // lblInfo
            // 
            lblInfo.AllowHtmlString = true;
            lblInfo.Appearance.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            lblInfo.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
            lblInfo.Appearance.Options.UseFont = true;
            lblInfo.Appearance.Options.UseForeColor = true;
            lblInfo.Appearance.Options.UseTextOptions = true;
            lblInfo.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            lblInfo.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblInfo.AutoSizeMode = LabelAutoSizeMode.None;
            lblInfo.Location = new Point(30, 115);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(580, 70);
            lblInfo.TabIndex = 0;
            lblInfo.Text = "FinalizationSignInSuccessfulPageInfo";
            lblInfo.Translate = "FinalizationSignInSuccessfulPageInfo";
            // 
            // pbxSynchronizationCompleted
            // 
            pbxSynchronizationCompleted.Image = (Image)resources.GetObject("pbxSynchronizationCompleted.Image");
            pbxSynchronizationCompleted.Location = new Point(347, 205);
            pbxSynchronizationCompleted.Name = "pbxSynchronizationCompleted";
            pbxSynchronizationCompleted.Size = new Size(237, 29);
            pbxSynchronizationCompleted.TabIndex = 2;
            pbxSynchronizationCompleted.TabStop = false;
            // 
            // pbxSynchronizationInProgress
            // 
            pbxSynchronizationInProgress.Image = (Image)resources.GetObject("pbxSynchronizationInProgress.Image");
            pbxSynchronizationInProgress.Location = new Point(47, 205);
            pbxSynchronizationInProgress.Name = "pbxSynchronizationInProgress";
            pbxSynchronizationInProgress.Size = new Size(237, 29);
            pbxSynchronizationInProgress.TabIndex = 3;
            pbxSynchronizationInProgress.TabStop = false;
            // 
            // lblSynchronizationInProgress
            // 
            lblSynchronizationInProgress.AllowHtmlString = true;
            lblSynchronizationInProgress.Appearance.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            lblSynchronizationInProgress.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
            lblSynchronizationInProgress.Appearance.Options.UseFont = true;
            lblSynchronizationInProgress.Appearance.Options.UseForeColor = true;
            lblSynchronizationInProgress.Appearance.Options.UseTextOptions = true;
            lblSynchronizationInProgress.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            lblSynchronizationInProgress.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            lblSynchronizationInProgress.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblSynchronizationInProgress.AutoSizeMode = LabelAutoSizeMode.None;
            lblSynchronizationInProgress.Location = new Point(31, 240);
            lblSynchronizationInProgress.Name = "lblSynchronizationInProgress";
            lblSynchronizationInProgress.Size = new Size(269, 20);
            lblSynchronizationInProgress.TabIndex = 1;
            lblSynchronizationInProgress.Text = "FinalizationSignInSuccessfulPageSynchronizationInProgress";
            lblSynchronizationInProgress.Translate = "FinalizationSignInSuccessfulPageSynchronizationInProgress";
            // 
            // lblSynchronizationCompleted
            // 
            lblSynchronizationCompleted.AllowHtmlString = true;
            lblSynchronizationCompleted.Appearance.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            lblSynchronizationCompleted.Appearance.ForeColor = Color.FromArgb(111, 111, 111);
            lblSynchronizationCompleted.Appearance.Options.UseFont = true;
            lblSynchronizationCompleted.Appearance.Options.UseForeColor = true;
            lblSynchronizationCompleted.Appearance.Options.UseTextOptions = true;
            lblSynchronizationCompleted.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            lblSynchronizationCompleted.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            lblSynchronizationCompleted.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lblSynchronizationCompleted.AutoSizeMode = LabelAutoSizeMode.None;
            lblSynchronizationCompleted.Location = new Point(331, 240);
            lblSynchronizationCompleted.Name = "lblSynchronizationCompleted";
            lblSynchronizationCompleted.Size = new Size(269, 20);
            lblSynchronizationCompleted.TabIndex = 2;
            lblSynchronizationCompleted.Text = "FinalizationSignInSuccessfulPageSynchronizationCompleted";
            lblSynchronizationCompleted.Translate = "FinalizationSignInSuccessfulPageSynchronizationCompleted";
            // 
            // FinalizationSignInSuccessfulPage
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(lblSynchronizationCompleted);
            Controls.Add(lblSynchronizationInProgress);
            Controls.Add(pbxSynchronizationInProgress);
            Controls.Add(pbxSynchronizationCompleted);
            Controls.Add(lblInfo);
            Controls.Add(lblContactInfo);
            Name = "FinalizationSignInSuccessfulPage";
            ((ISupportInitialize)pbxSynchronizationCompleted).EndInit();
            ((ISupportInitialize)pbxSynchronizationInProgress).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
