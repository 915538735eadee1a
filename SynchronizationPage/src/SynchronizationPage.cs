/*
 * A settings page with one group box holding two contact-removal check boxes. The constructor
 * builds the controls, Initialize sets the boxes from stored integer values, and Save writes them
 * back through the same utility after the base class's own save.
 */
using System.Reflection;
using System.Windows.Forms;
using UserSettingsPage;

namespace SynchronizationPage
{
    internal class SynchronizationPage : UserSettingsPage.UserSettingsPage
    {
        public override string GetPageName()
        {
            return Translate("PageName");
        }

        public override int PageIndex()
        {
            // Position of this page among the settings pages.
            return 1;
        }

        private string Translate(string translateText)
        {
            // Looks up translateText as a resource key in the executing assembly, so keys resolve
            // against this page's own resources.
            return jalsaRen.Core.LangResource.GetResourceString(Assembly.GetExecutingAssembly(), translateText);
        }

        #region Ending


        /// <summary>
        /// Shared by Initialize and Save, which read and write the same two key names through it.
        /// </summary>
        private UserSettingUtility _utility = new UserSettingUtility();
        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox gbxContacts;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkRemoveeWayContacts;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkRemoveOutlookContacts;
        #endregion
        
        #region Vytvoreni
        public SynchronizationPage()
        {
            InitializeComponent();
        }
        #endregion
        #region Components
        /// <summary>
        /// Both check boxes sit inside gbxContacts; the Outlook box is placed above the other and
        /// comes first in tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxContacts = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
            this.chkRemoveeWayContacts = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chkRemoveOutlookContacts = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gbxContacts)).BeginInit();
            this.gbxContacts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveeWayContacts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveOutlookContacts.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gbxContacts
            // 
            this.gbxContacts.Controls.Add(this.chkRemoveeWayContacts);
            this.gbxContacts.Controls.Add(this.chkRemoveOutlookContacts);
            this.gbxContacts.Location = new System.Drawing.Point(9, 10);
            this.gbxContacts.Name = "gbxContacts";
            this.gbxContacts.Size = new System.Drawing.Size(410, 114);
            this.gbxContacts.TabIndex = 0;
            this.gbxContacts.Text = "Contacts";
            this.gbxContacts.Translate = "Contacts";
            this.gbxContacts.UseTransparentBackground = true;
            // 
            // chkRemoveeWayContacts
            // 
            this.chkRemoveeWayContacts.Location = new System.Drawing.Point(6, 69);
            this.chkRemoveeWayContacts.Name = "chkRemoveeWayContacts";
            this.chkRemoveeWayContacts.Properties.Caption = "RemoveeWayContacts";
            this.chkRemoveeWayContacts.Size = new System.Drawing.Size(404, 19);
            this.chkRemoveeWayContacts.TabIndex = 3;
            this.chkRemoveeWayContacts.Translate = "RemoveeWayContacts";
            // 
            // chkRemoveOutlookContacts
            // 
            this.chkRemoveOutlookContacts.Location = new System.Drawing.Point(6, 34);
            this.chkRemoveOutlookContacts.Name = "chkRemoveOutlookContacts";
            this.chkRemoveOutlookContacts.Properties.Caption = "RemoveOutlookContacts";
            this.chkRemoveOutlookContacts.Size = new System.Drawing.Size(404, 19);
            this.chkRemoveOutlookContacts.TabIndex = 2;
            this.chkRemoveOutlookContacts.Translate = "RemoveOutlookContacts";
            // 
            // SynchronizationPage
            // 
            this.Controls.Add(this.gbxContacts);
            this.Name = "SynchronizationPage";
            this.Size = new System.Drawing.Size(429, 370);
            this.UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(this.gbxContacts)).EndInit();
            this.gbxContacts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveeWayContacts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRemoveOutlookContacts.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public override void Initialize()
        {
            // A missing value falls back to 0, so the box starts unchecked; only the stored value
            // 1 checks it, and any other number also leaves it unchecked. A stored value that is
            // not a whole number makes int.Parse throw.
            chkRemoveOutlookContacts.Checked = int.Parse(_utility.LoadFromRegistry("RemoveOutlookContacts", 0).ToString()) == 1;
            chkRemoveeWayContacts.Checked = int.Parse(_utility.LoadFromRegistry("RemoveeWayContacts", 0).ToString()) == 1;
        }

        public override void Save()
        {
            // The base save runs before this page's own values are written.
            base.Save();
           // Each box is written as 1 or 0, the only values Initialize reads back as checked or
           // unchecked, under the same key names it loads.
           _utility.SaveToRegistry("RemoveOutlookContacts", chkRemoveOutlookContacts.Checked ? 1 : 0);
           _utility.SaveToRegistry("RemoveeWayContacts", chkRemoveeWayContacts.Checked ? 1 : 0);
        }

 }
}
