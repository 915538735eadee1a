/*
 * Builds the final sign-up page as an HTML document in a WebBrowser control, listing a client
 * download link, the web service address and the new account logins. The owner must set IsFree,
 * NewHostingResponse and HostingInfoResponse before the Next button shows the page, because that
 * is when SetInfo reads them. http and https links clicked in the page open in the system browser
 * instead of inside the control.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.HostingService;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    public class FinalizationSignUpSuccessfulPage : WelcomeScreenPageBase
    {
        public FinalizationSignUpSuccessfulPage()
        {
            InitializeComponent();
        }

        public override string HeaderTranslationKey
        {
            get
            {
                return "FinalizationSignUpSuccessfulPageHeader";
            }
        }

        public override string HeaderDescriptionTranslationKey
        {
            get
            {
                return IsFree ? "FinalizationSignUpFreeSuccessfulPageHeaderText" : "FinalizationSignUpTrialSuccessfulPageHeaderText";
            }
        }

        public bool IsFree { get; set; }

        public NewTrialHostingCreatedResponse NewHostingResponse { get; set; }

        public HostingInfoResponse HostingInfoResponse { get; set; }

        public override void OnPageVisibleChanged(bool visible, bool nextButtonClicked)
        {
            if (visible && nextButtonClicked)
            {
                SetInfo();
            }
        }

        /// <summary>
        /// The free variant fills a four-slot resource format with the two links and one login. The
        /// trial variant fills eight slots, so it requires at least three entries in accountLogins;
        /// otherwise the indexing throws.
        /// </summary>
        private void SetInfo()
        {
            string downloadLink = "https://downloads.vendor.example/setup/jalsaRenCRM-" + HostingInfoResponse.jalsaRenClientVersion + ".exe";

            string html = IsFree ?
                string.Format(ResourceManager.GetResourceString("FinalizationSignUpFreeSuccessfulPageInfo"),
                    string.Format("<a href=\"{0}\">{0}</a>", downloadLink),
                    string.Format("<a href=\"{0}\">{0}</a>", HostingInfoResponse.jalsaRenWebServiceUrl),
                    NewHostingResponse.accountLogins[0].UserName,
                    NewHostingResponse.accountLogins[0].Password) :
                string.Format(ResourceManager.GetResourceString("FinalizationSignUpTrialSuccessfulPageInfo"),
                    string.Format("<a href=\"{0}\">{0}</a>", downloadLink),
                    string.Format("<a href=\"{0}\">{0}</a>", HostingInfoResponse.jalsaRenWebServiceUrl),
                    NewHostingResponse.accountLogins[0].UserName,
                    NewHostingResponse.accountLogins[0].Password,
                    NewHostingResponse.accountLogins[1].UserName,
                    NewHostingResponse.accountLogins[1].Password,
                    NewHostingResponse.accountLogins[2].UserName,
                    NewHostingResponse.accountLogins[2].Password);

            // HTML ignores line breaks and collapses runs of spaces, so newlines become br tags
            // and each four-space indent becomes four non-breaking spaces to keep the resource
            // text's layout.
            html = html.Replace(Environment.NewLine, "<br />");
            html = html.Replace("    ", "&nbsp;&nbsp;&nbsp;&nbsp;");
            // Doubled braces are string.Format escapes that produce the literal CSS braces.
            html = string.Format("<html><head><style type=\"text/css\">body {{ font-family: Segoe UI, Verdana; font-size: 10pt; color: #6F6F6F; margin: 0; padding: 0; }} a {{ color: #DB6D37; }}</style></head><body>{0}</body></html>", html);

            webBrowser.DocumentText = html;
        }

        /// <summary>
        /// Copies the whole rendered text by selecting everything, copying, then clearing the
        /// selection, so it should run only after SetInfo has loaded the page.
        /// </summary>
        public void CopyInfoToClipboard()
        {
            webBrowser.Document.ExecCommand("SelectAll", false, null);
            webBrowser.Document.ExecCommand("Copy", false, null);
            webBrowser.Document.ExecCommand("Unselect", false, null);
        }

        public override bool ValidatePage()
        {
            return true;
        }

        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Other schemes, such as the about:blank navigation used when DocumentText is set, are
            // let through so the generated page can load.
            string url = e.Url.Scheme;
            if (url != "http" && url != "https")
            {
                return;
            }

            e.Cancel = true;
            Process.Start(e.Url.AbsoluteUri);
        }

        #region Designer properties

        private IContainer components;
        private WebBrowser webBrowser;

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
            webBrowser = new WebBrowser();
            SuspendLayout();
            // 
            // webBrowser
            // 
            webBrowser.Location = new Point(30, 115);
            webBrowser.MinimumSize = new Size(20, 20);
            webBrowser.Name = "webBrowser";
            webBrowser.ScrollBarsEnabled = false;
            webBrowser.Size = new Size(580, 287);
            webBrowser.TabIndex = 0;
            webBrowser.Navigating += new WebBrowserNavigatingEventHandler(webBrowser_Navigating);
            // 
            // FinalizationSignUpSuccessfulPage
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(webBrowser);
            Name = "FinalizationSignUpSuccessfulPage";
            ResumeLayout(false);
        }

        #endregion
    }
}
