/*
 * Shows one address as six labelled text boxes: street, ZIP, city, region, country and PO box.
 * Each box is bound through its Field name to an item field formed from a prefix plus a fixed
 * suffix. InitializeComponent binds the boxes to business-address names, and setting FieldPrefix
 * replaces them. The static helpers work directly on OutlookItem values under the same
 * prefix-plus-suffix names (Street, City, State, Country, PostalCode, POBox). They copy, compare,
 * test for emptiness, summarise, and translate tab titles from a control's prefix. Label texts are
 * swapped for translated strings on Load.
 */
using System;

using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraEditors;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// ToolboxBitmap with a type looks for a bitmap resource named after that type in the same
    /// assembly.
    /// </summary>
    [ToolboxBitmap(typeof(jalsaRenAddressControl))]
    [ToolboxItem(true)]
    public class jalsaRenAddressControl : Office.Windows.Controls.Editors.UserControl
    {
        #region Private fields

        private jalsaRenTextBox txtStreet;
        private jalsaRenTextBox txtCity;
        private jalsaRenTextBox txtRegion;
        private jalsaRenTextBox txtCountry;
        private jalsaRenTextBox txtZIP;
        private LangLabel lbRegion;
        private LangLabel lbCity;
        private LangLabel lbCountry;
        private LangLabel lbZIP;
        private LangLabel lbStreet;
        /// <summary>
        /// No component is ever added to this container here, so it stays null and Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private LangLabel lbPOBox;
        private jalsaRenTextBox txtPOBox;
        /// <summary>
        /// Empty until FieldPrefix is set. The designer binds the boxes to fixed field names
        /// instead.
        /// </summary>
        private string m_FieldPrefix = "";
 
        #endregion

        #region Public properties

        [DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Memos"), Description("Controls whether value in the controls can be changed or not.")]
        public bool ReadOnly
        {
            get
            {
                // Reads only the street box. The setter keeps all six boxes in step, so this
                // stands for the whole control.
                return txtStreet.Properties.ReadOnly;
            }
            set
            {
                // The six assignments must cover every box, because the getter reads only the
                // street box.
                txtStreet.Properties.ReadOnly = value;
                txtZIP.Properties.ReadOnly = value;
                txtCity.Properties.ReadOnly = value;
                txtRegion.Properties.ReadOnly = value;
                txtCountry.Properties.ReadOnly = value;
                txtPOBox.Properties.ReadOnly = value;
            }
        }
        [DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("jalsaRen")]
        [Description("Address field prefix.")]
        public string FieldPrefix
        {
            get
            {
                return m_FieldPrefix;
            }
            set
            {
                // A null prefix concatenates as empty, so the boxes then bind to the bare suffixes
                // such as "Street".
                m_FieldPrefix = value;
                // The prefix is joined directly to fixed suffixes. For example, "HomeAddress"
                // gives "HomeAddressStreet" and "HomeAddressPostalCode". Region binds to the
                // "State" suffix here, so setting the prefix replaces the designer's field names.
                this.txtStreet.Field = m_FieldPrefix + "Street";
                this.txtZIP.Field = m_FieldPrefix + "PostalCode";
                this.txtCity.Field = m_FieldPrefix + "City";
                this.txtRegion.Field = m_FieldPrefix + "State";
                this.txtCountry.Field = m_FieldPrefix + "Country";
                this.txtPOBox.Field = m_FieldPrefix + "POBox";
            }
        }
        #endregion
		/// <summary>
		/// A control whose FieldPrefix is never set keeps the business-address bindings made in
		/// InitializeComponent.
		/// </summary>
		public jalsaRenAddressControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Labels sit at x=0 and boxes at x=82, in rows 24 pixels apart: street 0, ZIP 24, city 48,
		/// region 72, country 96, PO box 120. Tab indexes alternate label then box in that row
		/// order. Every box except ZIP is anchored left and right, so it stretches with the
		/// control; ZIP keeps its half width of 77. Each box accepts at most 256 characters. The
		/// Load handler that translates the labels is subscribed here.
		/// </summary>
		private void InitializeComponent()
		{
            this.lbRegion = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lbCity = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lbCountry = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lbZIP = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lbStreet = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lbPOBox = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.txtPOBox = new jalsaRenTextBox();
            this.txtStreet = new jalsaRenTextBox();
            this.txtCity = new jalsaRenTextBox();
            this.txtRegion = new jalsaRenTextBox();
            this.txtCountry = new jalsaRenTextBox();
            this.txtZIP = new jalsaRenTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtPOBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZIP.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lbRegion
            // 
            this.lbRegion.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbRegion.Appearance.Options.UseBackColor = true;
            this.lbRegion.Appearance.Options.UseTextOptions = true;
            this.lbRegion.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbRegion.Location = new System.Drawing.Point(0, 72);
            this.lbRegion.Name = "lbRegion";
            this.lbRegion.Size = new System.Drawing.Size(33, 13);
            this.lbRegion.TabIndex = 6;
            this.lbRegion.Text = "Region";
            this.lbRegion.Translate = "Region";
            // 
            // lbCity
            // 
            this.lbCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbCity.Appearance.Options.UseBackColor = true;
            this.lbCity.Appearance.Options.UseTextOptions = true;
            this.lbCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbCity.Location = new System.Drawing.Point(0, 48);
            this.lbCity.Name = "lbCity";
            this.lbCity.Size = new System.Drawing.Size(19, 13);
            this.lbCity.TabIndex = 2;
            this.lbCity.Text = "City";
            this.lbCity.Translate = "City";
            // 
            // lbCountry
            // 
            this.lbCountry.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbCountry.Appearance.Options.UseBackColor = true;
            this.lbCountry.Appearance.Options.UseTextOptions = true;
            this.lbCountry.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbCountry.Location = new System.Drawing.Point(0, 96);
            this.lbCountry.Name = "lbCountry";
            this.lbCountry.Size = new System.Drawing.Size(39, 13);
            this.lbCountry.TabIndex = 8;
            this.lbCountry.Text = "Country";
            this.lbCountry.Translate = "Country";
            // 
            // lbZIP
            // 
            this.lbZIP.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbZIP.Appearance.Options.UseBackColor = true;
            this.lbZIP.Appearance.Options.UseTextOptions = true;
            this.lbZIP.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbZIP.Location = new System.Drawing.Point(0, 24);
            this.lbZIP.Name = "lbZIP";
            this.lbZIP.Size = new System.Drawing.Size(16, 13);
            this.lbZIP.TabIndex = 4;
            this.lbZIP.Text = "ZIP";
            this.lbZIP.Translate = "ZIP";
            // 
            // lbStreet
            // 
            this.lbStreet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbStreet.Appearance.Options.UseBackColor = true;
            this.lbStreet.Appearance.Options.UseTextOptions = true;
            this.lbStreet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbStreet.Location = new System.Drawing.Point(0, 0);
            this.lbStreet.Name = "lbStreet";
            this.lbStreet.Size = new System.Drawing.Size(30, 13);
            this.lbStreet.TabIndex = 0;
            this.lbStreet.Text = "Street";
            this.lbStreet.Translate = "Street";
            // 
            // lbPOBox
            // 
            this.lbPOBox.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lbPOBox.Appearance.Options.UseBackColor = true;
            this.lbPOBox.Appearance.Options.UseTextOptions = true;
            this.lbPOBox.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbPOBox.Location = new System.Drawing.Point(0, 120);
            this.lbPOBox.Name = "lbPOBox";
            this.lbPOBox.Size = new System.Drawing.Size(32, 13);
            this.lbPOBox.TabIndex = 10;
            this.lbPOBox.Text = "POBox";
            this.lbPOBox.Translate = "POBox";
            // 
            // txtPOBox
            // 
            this.txtPOBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtPOBox.EditValue = "";
            this.txtPOBox.Field = "BusinessAddressPOBox";
            this.txtPOBox.Location = new System.Drawing.Point(82, 120);
            this.txtPOBox.Name = "txtPOBox";
            this.txtPOBox.Properties.MaxLength = 256;
            this.txtPOBox.Size = new System.Drawing.Size(158, 20);
            this.txtPOBox.TabIndex = 11;
            // 
            // txtStreet
            // 
            this.txtStreet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtStreet.EditValue = "";
            this.txtStreet.Field = "BusinessAddressStreet";
            this.txtStreet.Location = new System.Drawing.Point(82, 0);
            this.txtStreet.Name = "txtStreet";
            this.txtStreet.Properties.MaxLength = 256;
            this.txtStreet.Size = new System.Drawing.Size(158, 20);
            this.txtStreet.TabIndex = 1;
            // 
            // txtCity
            // 
            this.txtCity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtCity.EditValue = "";
            this.txtCity.Field = "BusinessAddressCity";
            this.txtCity.Location = new System.Drawing.Point(82, 48);
            this.txtCity.Name = "txtCity";
            this.txtCity.Properties.MaxLength = 256;
            this.txtCity.Size = new System.Drawing.Size(158, 20);
            this.txtCity.TabIndex = 5;
            // 
            // txtRegion
            // 
            this.txtRegion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtRegion.EditValue = "";
            this.txtRegion.Field = "BusinessAddressState";
            this.txtRegion.Location = new System.Drawing.Point(82, 72);
            this.txtRegion.Name = "txtRegion";
            this.txtRegion.Properties.MaxLength = 256;
            this.txtRegion.Size = new System.Drawing.Size(158, 20);
            this.txtRegion.TabIndex = 7;
            // 
            // txtCountry
            // 
            this.txtCountry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtCountry.EditValue = "";
            this.txtCountry.Field = "BusinessAddressCountry";
            this.txtCountry.Location = new System.Drawing.Point(82, 96);
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Properties.MaxLength = 256;
            this.txtCountry.Size = new System.Drawing.Size(158, 20);
            this.txtCountry.TabIndex = 9;
            // 
            // txtZIP
            // 
            this.txtZIP.EditValue = "";
            this.txtZIP.Field = "BusinessAddressPostalCode";
            this.txtZIP.Location = new System.Drawing.Point(82, 24);
            this.txtZIP.Name = "txtZIP";
            this.txtZIP.Properties.MaxLength = 256;
            this.txtZIP.Size = new System.Drawing.Size(77, 20);
            this.txtZIP.TabIndex = 3;
            // 
            // jalsaRenAddressControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.lbPOBox);
            this.Controls.Add(this.txtPOBox);
            this.Controls.Add(this.lbRegion);
            this.Controls.Add(this.lbCity);
            this.Controls.Add(this.lbCountry);
            this.Controls.Add(this.lbZIP);
            this.Controls.Add(this.lbStreet);
            this.Controls.Add(this.txtStreet);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.txtRegion);
            this.Controls.Add(this.txtCountry);
            this.Controls.Add(this.txtZIP);
            this.Name = "jalsaRenAddressControl";
            this.Size = new System.Drawing.Size(240, 144);
            this.Load += new System.EventHandler(this.jalsaRenAddressControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtPOBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZIP.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Copy address from another address control
        /// </summary>
        public void CopyAddressFrom ( jalsaRenAddressControl From  )
        {
            // Copies only the displayed text. The field bindings of this control stay as they are,
            // so both controls can point at different prefixes.
            txtStreet.Text     = From.txtStreet.Text;
            txtCity.Text       = From.txtCity.Text;
            txtRegion.Text     = From.txtRegion.Text;
            txtZIP.Text        = From.txtZIP.Text;
            txtCountry.Text    = From.txtCountry.Text;
            txtPOBox.Text      = From.txtPOBox.Text;
        }
        /// <summary>
        /// Copy address from company or contact
        /// </summary>
        public void CopyAddressFrom(OutlookItem diItem, string strPrefix)
        {
            // A missing (null) item value becomes an empty string, so a field that is absent on
            // the item clears the box instead of keeping old text.
            txtStreet.Text =     (diItem[strPrefix + "Street"] != null ? diItem[strPrefix + "Street"].ToString() : "" );
            txtCity.Text =       (diItem[strPrefix + "City"] != null ? diItem[strPrefix + "City"].ToString() : "" );
            txtRegion.Text =     (diItem[strPrefix + "State"] != null ? diItem[strPrefix + "State"].ToString() : "" );
            txtZIP.Text =        (diItem[strPrefix + "PostalCode"] != null ? diItem[strPrefix + "PostalCode"].ToString() : "" );
            txtCountry.Text =    (diItem[strPrefix + "Country"] != null ? diItem[strPrefix + "Country"].ToString() : "" );
            // Only the box text changes; the item itself is not written. CopyAddress below is the
            // item-to-item counterpart.
            txtPOBox.Text =      (diItem[strPrefix + "POBox"] != null ? diItem[strPrefix + "POBox"].ToString() : "" );
        }
        /// <summary>
        /// Copy address from companyItem to contactItem
        /// </summary>
        public static void CopyAddress(string sourcePrefix, string targetPrefix, OutlookItem sourceItem, OutlookItem targetItem)
        {
            // Source and target prefixes may differ. For example, source "BusinessAddress" and
            // target "HomeAddress" copy BusinessAddressCity into HomeAddressCity. Fields are
            // written in the order Street, City, State, Country, PostalCode, POBox.
            try
            {
                // A null source value leaves the target field unchanged rather than blanking it.
                // An exception partway through keeps the fields already copied and is only logged.
                if (sourceItem[sourcePrefix + "Street"] != null)
                    targetItem[targetPrefix + "Street"] = sourceItem[sourcePrefix + "Street"].ToString();
                if (sourceItem[sourcePrefix + "City"] != null)
                    targetItem[targetPrefix + "City"] = sourceItem[sourcePrefix + "City"].ToString();
                if (sourceItem[sourcePrefix + "State"] != null)
                    targetItem[targetPrefix + "State"] = sourceItem[sourcePrefix + "State"].ToString();
                if (sourceItem[sourcePrefix + "Country"] != null)
                    targetItem[targetPrefix + "Country"] = sourceItem[sourcePrefix + "Country"].ToString();
                if (sourceItem[sourcePrefix + "PostalCode"] != null)
                    targetItem[targetPrefix + "PostalCode"] = sourceItem[sourcePrefix + "PostalCode"].ToString();
                if (sourceItem[sourcePrefix + "POBox"] != null)
                    targetItem[targetPrefix + "POBox"] = sourceItem[sourcePrefix + "POBox"].ToString();
            }
            catch (Exception e)
            {
                jalsaRen.Core.Logger.LogEntry(string.Format("Cannot copy address from Company {0} to Contact {1}, {2}", 
                    sourceItem["FileAs"].ToString(), 
                    targetItem["FileAs"].ToString(),
                    e.Message), LogEntryType.leError);
            }

        }
        /// <summary>
        /// Returns true only when all six address fields match between the two items.
        /// </summary>
        public static bool CompareAddresses(string sourcePrefix, string targetPrefix, OutlookItem sourceItem, OutlookItem targetItem)
        {
            // Null and empty string count as equal, and the comparison is ordinal and
            // case-sensitive. The checks stop at the first field that differs. For example, "Main
            // St" vs "main st" returns false.
            if ( (sourceItem[sourcePrefix + "Street"] == null ? "":sourceItem[sourcePrefix + "Street"].ToString()) == 
                    (targetItem[targetPrefix + "Street"]==null ? "" : targetItem[targetPrefix + "Street"].ToString()))
                if ( (sourceItem[sourcePrefix + "City"] == null ? "" : sourceItem[sourcePrefix + "City"].ToString()) == 
                    (targetItem[targetPrefix + "City"] == null ? "" : targetItem[targetPrefix + "City"].ToString()))
                    if ((sourceItem[sourcePrefix + "State"] == null ? "" : sourceItem[sourcePrefix + "State"].ToString()) == 
                        (targetItem[targetPrefix + "State"] == null ? "" : targetItem[targetPrefix + "State"].ToString()))
                        if ((sourceItem[sourcePrefix + "Country"] == null ? "" : sourceItem[sourcePrefix + "Country"].ToString()) == 
                            (targetItem[targetPrefix + "Country"] == null ? "" :targetItem[targetPrefix + "Country"].ToString()))
                            if ((sourceItem[sourcePrefix + "PostalCode"] == null ? "" : sourceItem[sourcePrefix + "PostalCode"].ToString()) == 
                                (targetItem[targetPrefix + "PostalCode"] == null ? "" :targetItem[targetPrefix + "PostalCode"].ToString()))
                                if ((sourceItem[sourcePrefix + "POBox"] == null ? "" : sourceItem[sourcePrefix + "POBox"].ToString()) == 
                                    (targetItem[targetPrefix + "POBox"] == null ? "" : targetItem[targetPrefix + "POBox"].ToString()))
                                    return true;
            // Reached as soon as any of the six comparisons fails. Values are not trimmed, so
            // "Main St" and "Main St " differ.
            return false;
        }

        /// <summary>
        /// For example, an address whose only set field is POBox "12" is not empty.
        /// </summary>
        public static bool IsAddressEmpty ( string prefix, OutlookItem item )
        {
            // Only null or exactly "" counts as empty. A field holding spaces makes the address
            // non-empty.
            if ((item[prefix + "Street"] == null || item[prefix + "Street"].ToString()=="") &&
                (item[prefix + "City"] == null || item[prefix + "City"].ToString()=="") &&
                (item[prefix + "State"] == null || item[prefix + "State"].ToString()=="") &&
                (item[prefix + "Country"] == null || item[prefix + "Country"].ToString()=="") &&
                (item[prefix + "PostalCode"] == null || item[prefix + "PostalCode"].ToString()=="") &&
                (item[prefix + "POBox"] == null || item[prefix + "POBox"].ToString()==""))
                return true;
            return false;
        }
        /// <summary>
        /// Translates an address tab page Header
        /// </summary>
        public static void TranslateAddressPage(jalsaRen.Core.GUI.Dialogs.OutlookDialog dlg, DevExpress.XtraTab.XtraTabPage page )
        {
            // The page title is looked up with the control's FieldPrefix as the resource key, e.g.
            // prefix "HomeAddress" looks up "HomeAddress". Only direct children of the page are
            // searched, so an address control inside a panel on the page is not found. Any
            // exception is logged and swallowed.
            try
            {
                // If a page holds several address controls, the title comes from the last one
                // found. A page with none keeps its text.
                for (int n = 0; n < page.Controls.Count; n++)
                {
                    jalsaRenAddressControl ctl = page.Controls[n] as jalsaRenAddressControl;
                    if (ctl != null)
                        page.Text = dlg.GetFormResourceString(ctl.FieldPrefix);
                }
            }
            catch (Exception ex)
            {
                jalsaRen.Core.Logger.LogEntry("TranslateAddressPage" + ex.Message + "\n", LogEntryType.leError);
            }
        }
        /// <summary>
        /// Builds a one-line "street, postal code city" summary. Region, country and PO box are not
        /// included.
        /// </summary>
        public static string GetFullAddress(string prefix, OutlookItem item)
        {
            // The separators are always emitted. For example, Street "Main St 1", PostalCode
            // "12345", City "Town" gives "Main St 1, 12345 Town"; with all three empty the result
            // is ", ".
            return (item[prefix + "Street"] == null ? "" : item[prefix + "Street"].ToString()) +
                ", " + (item[prefix + "PostalCode"] == null ? "" : item[prefix + "PostalCode"].ToString()) + " " +
                (item[prefix + "City"] == null ? "" : item[prefix + "City"].ToString());
        }
        /// <summary>
        /// Translates the headers of all address tab pages.
        /// </summary>
        public static void TranslateAddressPages(jalsaRen.Core.GUI.Dialogs.OutlookDialog dlg, DevExpress.XtraTab.XtraTabControl tabControl)
        {
            // A null tab control does nothing.
            try
            {
                if (tabControl != null)
                {
                    // Every tab is selected in turn while its title is translated, then the
                    // original selection is restored. An exception skips the rest of the pages and
                    // the restore, so the selection can be left on another tab.
                    int selTab = tabControl.SelectedTabPageIndex;
                    for (int n = 0; n < tabControl.TabPages.Count; n++)
                    {
                        TranslateAddressPage(dlg, tabControl.TabPages[n]);
                        // Each page is translated first and then selected, so the visible tab
                        // moves through every page before the saved index is restored.
                        tabControl.SelectedTabPageIndex = n;
                    }
                    // Puts back the index read before the loop, so on success the caller sees the
                    // same tab selected as before.
                    tabControl.SelectedTabPageIndex = selTab;
                }
            }
            catch (Exception ex)
            {
                jalsaRen.Core.Logger.LogEntry("\n" + ex.Message + "\n", LogEntryType.leError);
            }

        }



        private void jalsaRenAddressControl_Load(object sender, System.EventArgs e)
        {
            // In the designer the label keeps its literal Text. At run time each label's Translate
            // key is looked up.
            if (!this.DesignMode)
            {
                // Each Translate key equals the label's designer Text, e.g. lbZIP uses "ZIP", and
                // the looked-up string replaces that text.
                lbRegion.Text = ResourceManager.GetResourceString(lbRegion.Translate);
                lbCity.Text = ResourceManager.GetResourceString(lbCity.Translate);
                lbCountry.Text = ResourceManager.GetResourceString(lbCountry.Translate);
                lbZIP.Text = ResourceManager.GetResourceString(lbZIP.Translate);
                lbStreet.Text = ResourceManager.GetResourceString(lbStreet.Translate);
                lbPOBox.Text = ResourceManager.GetResourceString(lbPOBox.Translate);
            }
        }
    }
}
