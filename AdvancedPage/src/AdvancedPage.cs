/*
 * Shows one slider for memory usage inside a group box, with a label at each end. Initialize reads
 * the stored value from the registry through the utility object and puts it on the slider. Save
 * sends the slider value to a local stored procedure, then writes it back to the registry under
 * the same key. PageIndex and GetPageName give the page's position and resource-based title.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using UserSettingsPage;
using Office.Windows.Controls;
using System.Reflection;

// ReSharper disable once CheckNamespace
namespace AdvancedPage
{
    public class AdvancedPage : UserSettingsPage.UserSettingsPage
    {
        #region Private Methods

        /// <summary>
        /// Gets the page name for translation
        /// </summary>
        /// <returns></returns>
        public override string GetPageName()
        {
            // The title comes from the "PageName" resource key, looked up by Translate.
            return Translate("PageName");

        }

        /// <summary>
        /// Gets the page index - in which order it will be displayed
        /// </summary>
        /// <returns></returns>
        public override int PageIndex()
        {
            return 3;
        }

        /// <summary>
        /// Very simple translation method
        /// </summary>
        private string Translate(string translateText)
        {
            // Keys are looked up in the resources of the assembly that contains this page.
            return LangResource.GetResourceString(Assembly.GetExecutingAssembly(), translateText);

        }

        /// <summary>
        /// Utility object
        /// </summary>
        private UserSettingUtility utility = new UserSettingUtility();
        #endregion

        #region Member Variables
        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox gbxSQLServer;
        /// <summary>
        /// The slider runs from 0 to 100 with a tick every 10, and starts at 50 until Initialize
        /// replaces the value.
        /// </summary>
        private DevExpress.XtraEditors.TrackBarControl tbcMemoryUsage;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblMinimumResources;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblMaximumPerformance;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblAddress;
        #endregion

        #region Constructors / Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public AdvancedPage()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxSQLServer = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
            this.lblMaximumPerformance = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblMinimumResources = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.tbcMemoryUsage = new DevExpress.XtraEditors.TrackBarControl();
            this.lblAddress = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gbxSQLServer)).BeginInit();
            this.gbxSQLServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbcMemoryUsage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxSQLServer
            // 
            this.gbxSQLServer.Controls.Add(this.lblMaximumPerformance);
            this.gbxSQLServer.Controls.Add(this.lblMinimumResources);
            this.gbxSQLServer.Controls.Add(this.tbcMemoryUsage);
            this.gbxSQLServer.Controls.Add(this.lblAddress);
            this.gbxSQLServer.Location = new System.Drawing.Point(9, 10);
            this.gbxSQLServer.Name = "gbxSQLServer";
            this.gbxSQLServer.Size = new System.Drawing.Size(410, 72);
            this.gbxSQLServer.TabIndex = 1;
            this.gbxSQLServer.Text = "SQLServer";
            this.gbxSQLServer.Translate = "SQLServer";
            this.gbxSQLServer.UseTransparentBackground = true;
            // 
            // lblMaximumPerformance
            // 
            this.lblMaximumPerformance.Appearance.Options.UseTextOptions = true;
            this.lblMaximumPerformance.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaximumPerformance.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaximumPerformance.Location = new System.Drawing.Point(321, 23);
            this.lblMaximumPerformance.Name = "lblMaximumPerformance";
            this.lblMaximumPerformance.Size = new System.Drawing.Size(86, 26);
            this.lblMaximumPerformance.TabIndex = 15;
            this.lblMaximumPerformance.Text = "MaximumPerformance";
            this.lblMaximumPerformance.Translate = "MaximumPerformance";
            // 
            // lblMinimumResources
            // 
            this.lblMinimumResources.Appearance.Options.UseTextOptions = true;
            this.lblMinimumResources.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMinimumResources.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMinimumResources.Location = new System.Drawing.Point(8, 23);
            this.lblMinimumResources.Name = "lblMinimumResources";
            this.lblMinimumResources.Size = new System.Drawing.Size(86, 26);
            this.lblMinimumResources.TabIndex = 14;
            this.lblMinimumResources.Text = "MinimumResources";
            this.lblMinimumResources.Translate = "MinimumResources";
            // 
            // tbcMemoryUsage
            // 
            this.tbcMemoryUsage.EditValue = 50;
            this.tbcMemoryUsage.Location = new System.Drawing.Point(100, 23);
            this.tbcMemoryUsage.Name = "tbcMemoryUsage";
            this.tbcMemoryUsage.Properties.Maximum = 100;
            this.tbcMemoryUsage.Properties.TickFrequency = 10;
            this.tbcMemoryUsage.Size = new System.Drawing.Size(215, 42);
            this.tbcMemoryUsage.TabIndex = 13;
            this.tbcMemoryUsage.Value = 50;
            // 
            // lblAddress
            // 
            this.lblAddress.Appearance.Options.UseTextOptions = true;
            this.lblAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAddress.Location = new System.Drawing.Point(8, 32);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(0, 13);
            this.lblAddress.TabIndex = 1;
            this.lblAddress.Translate = null;
            // 
            // AdvancedPage
            // 
            this.Controls.Add(this.gbxSQLServer);
            this.Name = "AdvancedPage";
            this.Size = new System.Drawing.Size(429, 370);

            ((System.ComponentModel.ISupportInitialize)(this.gbxSQLServer)).EndInit();
            this.gbxSQLServer.ResumeLayout(false);
            this.gbxSQLServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbcMemoryUsage.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        #endregion
        #endregion

        #region Public Methods

        public override void Initialize()
        {
            base.Initialize();
            // 50 is passed alongside the key and matches the designer's starting value;
            // Convert.ToInt32 turns the returned object into the slider's integer.
            this.tbcMemoryUsage.Value = Convert.ToInt32(this.utility.LoadFromRegistry("DatabaseServerMemoryUsage", 50));
        }

        public override void Save()
        {
            base.Save();
            var items = DataStorage.CreateLocalItemStore();
            // The stored procedure runs before the registry write, so if ExecuteScalar throws,
            // neither Dispose nor SaveToRegistry is reached.
            items.ExecuteScalar("jalsaRenSPLocal_SetServerMemoryUsage", new object[] { tbcMemoryUsage.Value });
            items.Dispose();
            this.utility.SaveToRegistry("DatabaseServerMemoryUsage", tbcMemoryUsage.Value);
        }
        #endregion
    }
}
