/*
 * Base page that shows an administration portal page in an embedded WebView2 browser. Subclasses
 * supply the relative URL. InitUserInterface builds the full portal URL from the item store's web
 * service address, user name, user GUID and SID, adds embedded=1 and the UI language, and assigns
 * it as the browser's source.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Helpers;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    public abstract class WebView2AdministrationPage : AdministrationPageBase
    {
        private WebView2 webView2;

        public abstract string WebAdminPageRelativeUrl { get; }
        
        public WebView2AdministrationPage()
        {
           InitializeComponent();
        }

        public override void InitUserInterface()
        {
            base.InitUserInterface();

            // Assigning Source starts navigation; the cast requires the item store to be an
            // ItemStoreBase.
            webView2.Source = new System.Uri(Utility.GetAdministrationPortalUrl(AdministrationInterface.ItemStore.WebServiceBaseUrl, AdministrationInterface.ItemStore.UserName,
                ((jalsaRen.Core.Data.ItemStoreBase)AdministrationInterface.ItemStore).UserGuid, WebAdminPageRelativeUrl, "embedded=1&lang=" + ApplicationSettings.TwoLetterLangCode, AdministrationInterface.ItemStore.SID));
        }

        private void InitializeComponent()
        {
            webView2 = new WebView2();
            ((ISupportInitialize)(webView2)).BeginInit();
            SuspendLayout();
            // 
            // webView2
            // 
            webView2.AllowExternalDrop = true;
            webView2.CreationProperties = WebView2Helper.CreateWebView2Properties();
            webView2.DefaultBackgroundColor = System.Drawing.Color.White;
            webView2.Dock = DockStyle.Fill;
            webView2.Location = new System.Drawing.Point(0, 0);
            webView2.Name = "webView2";
            webView2.Size = new System.Drawing.Size(150, 150);
            webView2.TabIndex = 0;
            webView2.ZoomFactor = 1D;
            // 
            // WebView2AdministrationPage
            // 
            Controls.Add(webView2);
            Name = "WebView2AdministrationPage";
            ((ISupportInitialize)(webView2)).EndInit();
            ResumeLayout(false);
        }
    }
}
