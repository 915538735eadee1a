/*
 * Dialog that hosts EditEnumTypeUserControl to view and edit one enum type. Callers set
 * EnumTypeID, EnumName and SystemEnum, and each value is forwarded straight into the control. On
 * Load the title shows the name and the control loads the enum through the shared connection. OK
 * closes the dialog with DialogResult.OK only when the control's SaveItems reports success, so a
 * failed save keeps it open.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using AdministrationPage;

namespace EnumsPage
{
    public class EnumItem : DevExpress.XtraEditors.XtraForm
    {

        private AdministrationPage.EditEnumTypeUserControl editEnumTypeUserControl1;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        private StringCollection scRemovedItems = new StringCollection();
        private jalsaRenWSManagementStore connection;
        private System.Data.DataSet _dataSet;

        private ArrayList _removedRows;

        private byte _newRecordRank;

        private string _EnumTypeID;
        public string EnumTypeID
        {
            get { return _EnumTypeID; }
            set
            {
                _EnumTypeID = value;
                // These setters write into the hosted control, so they work only after
                // InitializeComponent has created it, which the constructor does first.
                editEnumTypeUserControl1.EnumTypeID = value;
            }
        }

        private string _EnumName;
        public string EnumName
        {
            get { return _EnumName; }
            set
            {
                _EnumName = value;
                editEnumTypeUserControl1.EnumName = value;
            }
        }

        private bool _SystemEnum;
        public bool SystemEnum
        {
            get { return _SystemEnum; }
            set
            {
                _SystemEnum = value;
                editEnumTypeUserControl1.SystemEnum = value;
            }
        }

        public EnumItem(jalsaRenWSManagementStore connection)
        {
            InitializeComponent();
            this.connection = connection;
            this.editEnumTypeUserControl1.Connection = connection;
        }

        private void EnumDetail_Load(object sender, System.EventArgs e)
        {
            this.Text = string.Format("Enumerator Detail - {0}", EnumName);
            // The connection is assigned again just before LoadEnum, so the control loads with the
            // form's connection at load time.
            this.editEnumTypeUserControl1.Connection = connection;
            this.editEnumTypeUserControl1.LoadEnum();
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (this.editEnumTypeUserControl1.SaveItems() == true)
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void EnumItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before its controls. Escape sets
            // DialogResult.Cancel, which closes a modally shown form, and Enter runs the same
            // save-and-close path as OK.
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            if (e.KeyCode == Keys.Return)
            {
                btnOK_Click(this, System.EventArgs.Empty);
            }
        }

        #region Designer generated code

        private System.Windows.Forms.BindingSource bindingEnums;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnumItem));
            this.bindingEnums = new System.Windows.Forms.BindingSource(this.components);
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.editEnumTypeUserControl1 = new AdministrationPage.EditEnumTypeUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.bindingEnums)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingEnums
            // 
            this.bindingEnums.Sort = "Rank ASC";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(396, 278);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(477, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // editEnumTypeUserControl1
            // 
            this.editEnumTypeUserControl1.Connection = null;
            this.editEnumTypeUserControl1.EnumName = null;
            this.editEnumTypeUserControl1.EnumTypeID = null;
            this.editEnumTypeUserControl1.Location = new System.Drawing.Point(12, 12);
            this.editEnumTypeUserControl1.Name = "editEnumTypeUserControl1";
            this.editEnumTypeUserControl1.Size = new System.Drawing.Size(552, 304);
            this.editEnumTypeUserControl1.SystemEnum = false;
            this.editEnumTypeUserControl1.TabIndex = 6;
            // 
            // EnumItem
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(576, 323);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.editEnumTypeUserControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(584, 350);
            this.Name = "EnumItem";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EnumDetail";
            this.Load += new System.EventHandler(this.EnumDetail_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EnumItem_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.bindingEnums)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
