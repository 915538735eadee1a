/*
 * Hosts the column permissions administration page in a WebView2-based page that points at the
 * fields customization path, reports Index 3 and marks itself as a premium module.
 */
using System.ComponentModel; 
using System.Windows.Forms; 
using jalsaRen.Core.Administration.AdministrationPage;

namespace jalsaRen.Core.Administration.Pages.ColumnPermissionsPage
{
    public class ColumnPermissionsPage : WebView2AdministrationPage
    {
        private IContainer components;

        #region Constructors

        public ColumnPermissionsPage()
        {
            InitializeComponent();
        }

        #endregion

        #region IAdministrationPage

        public override int Index => 3;

        public override bool IsPremiumModule => true;
        
        public override string WebAdminPageRelativeUrl => "/customizations/fields";

        #endregion

        /// <summary>
        /// Disposes the components container only on an explicit Dispose call, not during
        /// finalization, then always lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the font-based autoscaling and the 440x344 default size are
        /// set, so the form lays out once instead of after each change.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = nameof(ColumnPermissionsPage);
            Size = new System.Drawing.Size(440, 344);
            ResumeLayout(false);
        }
    }
}
