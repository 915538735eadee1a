/*
 * Shows the last wizard page, which drives the owning welcome screen's buttons and progress panel.
 * Showing it hides Back and Next and shows the progress panel, and hiding it hides that panel
 * again. Link handlers open knowledge-base pages chosen by the current thread's UI culture. The
 * tips label renders HTML with images from an image collection, and its links are opened as
 * processes.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public class FinalizationPage : WelcomeScreenPageBase
    {
        private readonly Dialogs.WelcomeScreen welcomeScreen;

        /// <summary>
        /// Create an instance of FinalizationPage with specified welcomeScreen.
        /// </summary>
        public FinalizationPage(Dialogs.WelcomeScreen welcomeScreen)
            : this()
        {
            // Rejects null before storing, since OnPageVisibleChanged dereferences welcomeScreen
            // on every call.
            if (welcomeScreen == null)
                throw new ArgumentNullException("welcomeScreen");

            this.welcomeScreen = welcomeScreen;
        }

        /// <summary>
        /// Builds only the controls and leaves welcomeScreen null; the public constructor chains
        /// here first, so its controls exist before the argument check.
        /// </summary>
        protected FinalizationPage()
        {
            InitializeComponent();
        }

        public override string HeaderTranslationKey
        {
            get
            {
                return "FinalizationHeader";
            }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            {
                return "FinalizationInfo";
            }
        }
        private void hleDocumentationPage_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // The culture is passed by name, so the other parameter keeps its default and the
            // general knowledge-base page for the UI language opens.
            System.Diagnostics.Process.Start(ApplicationSettings.GetKnowledgeBaseUrl(culture: System.Threading.Thread.CurrentThread.CurrentUICulture));
        }

        private void hleDocumentationVideos_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // Same lookup with the "videos" section for the current UI culture.
            System.Diagnostics.Process.Start(ApplicationSettings.GetKnowledgeBaseUrl("videos", System.Threading.Thread.CurrentThread.CurrentUICulture));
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
            // Showing the page hides both navigation buttons, so it can only be left through other
            // dialog actions.
            if (!visible)
            {
                welcomeScreen.pnlProgress.Visible = false;
            }
            else
            {
                welcomeScreen.btnBack.Visible = false;
                welcomeScreen.btnNext.Visible = false;
                welcomeScreen.pnlProgress.Visible = true;
            }
        }

        private void lblTips_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            //Open a new proces with the specified URL
            using (System.Diagnostics.Process.Start(e.Link))
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FinalizationPage));
            this.lblTips = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTips
            // 
            this.lblTips.AllowHtmlString = true;
            this.lblTips.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTips.Appearance.ForeColor = System.Drawing.Color.FromArgb(111, 111, 111);
            this.lblTips.Appearance.Options.UseFont = true;
            this.lblTips.Appearance.Options.UseForeColor = true;
            this.lblTips.Appearance.Options.UseTextOptions = true;
            this.lblTips.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblTips.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTips.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTips.HtmlImages = this.imageCollection;
            this.lblTips.Location = new System.Drawing.Point(30, 373);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(580, 60);
            this.lblTips.TabIndex = 0;
            this.lblTips.Text = "FinalizationPageTips";
            this.lblTips.Translate = "FinalizationPageTips";
            this.lblTips.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblTips_HyperlinkClick);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageSize = new System.Drawing.Size(12, 16);
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "Tip.png");
            // 
            // FinalizationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblTips);
            this.Name = "FinalizationPage";
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblTips;
        /// <summary>
        /// Supplies the 12x16 "Tip.png" image that the HTML text of lblTips can reference.
        /// </summary>
        private DevExpress.Utils.ImageCollection imageCollection;
    }
}
