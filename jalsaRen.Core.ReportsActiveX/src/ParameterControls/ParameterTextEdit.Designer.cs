using System;
using jalsaRen.Core.GUI;
namespace jalsaRen.Core.ReportsActiveX.ParameterControls
{
    public class ParameterTextEdit : DevExpress.XtraEditors.XtraUserControl, IParameterControl
    {
        private object _editValue;
        private bool _nullable;

        public event System.EventHandler EditValueChanged;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.LabelControl lblLookUpEdit;
        private jalsaRenTextBox txtParameter;
        private DevExpress.XtraEditors.CheckEdit chckNull;

        public bool Nullable
        {
            get { return this._nullable; }
            set
            {
                this._nullable = value;
                this.chckNull.Enabled = this._nullable;
            }
        }

        public object EditValue
        {
            get { return _editValue; }
        }

        public ParameterTextEdit(string prompt, object defaultValue)
        {
            InitializeComponent();
            lblLookUpEdit.Text = prompt;
            if (defaultValue == null || defaultValue.ToString() == "null")
            {
                if (_nullable)
                {
                    chckNull.Checked = true;
                    _editValue = DBNull.Value;
                    txtParameter.Enabled = false;
                }
                else
                {
                    chckNull.Checked = false;
                    chckNull.Enabled = false;
                }
            }
            else
            {
                this._editValue = defaultValue;
                txtParameter.EditValue = _editValue;
            }
            chckNull.CheckedChanged += new System.EventHandler(this.chckNull_CheckedChanged);
            txtParameter.EditValueChanged += new System.EventHandler(this.txtParameter_EditValueChanged);
        }

        private void txtParameter_EditValueChanged(object sender, System.EventArgs e)
        {
            _editValue = ((DevExpress.XtraEditors.TextEdit)sender).EditValue;
            if (this.EditValueChanged != null)
            {
                this.EditValueChanged(this, e);
            }
        }

        private void chckNull_CheckedChanged(object sender, System.EventArgs e)
        {
            txtParameter.Enabled = !chckNull.Checked;
            if (chckNull.Checked)
            {
                txtParameter.EditValue = DBNull.Value;
            }
        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLookUpEdit = new DevExpress.XtraEditors.LabelControl();
            this.txtParameter = new jalsaRenTextBox();
            this.chckNull = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtParameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chckNull.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLookUpEdit
            // 
            this.lblLookUpEdit.Appearance.Options.UseTextOptions = true;
            this.lblLookUpEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblLookUpEdit.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblLookUpEdit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblLookUpEdit.Location = new System.Drawing.Point(1, 1);
            this.lblLookUpEdit.MaximumSize = new System.Drawing.Size(150, 30);
            this.lblLookUpEdit.MinimumSize = new System.Drawing.Size(100, 20);
            this.lblLookUpEdit.Name = "lblLookUpEdit";
            this.lblLookUpEdit.Size = new System.Drawing.Size(100, 20);
            this.lblLookUpEdit.TabIndex = 2;
            // 
            // txtParameter
            // 
            this.txtParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParameter.Field = null;
            this.txtParameter.Location = new System.Drawing.Point(110, 1);
            this.txtParameter.MinimumSize = new System.Drawing.Size(50, 20);
            this.txtParameter.Name = "txtParameter";
            this.txtParameter.Properties.MaxLength = 256;
            this.txtParameter.Size = new System.Drawing.Size(150, 20);
            this.txtParameter.TabIndex = 3;
            // 
            // chckNull
            // 
            this.chckNull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chckNull.Location = new System.Drawing.Point(270, 1);
            this.chckNull.Name = "chckNull";
            this.chckNull.Properties.Caption = "Null";
            this.chckNull.Size = new System.Drawing.Size(50, 19);
            this.chckNull.TabIndex = 4;
            this.chckNull.Visible = false;
            // 
            // ParameterTextEdit
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chckNull);
            this.Controls.Add(this.txtParameter);
            this.Controls.Add(this.lblLookUpEdit);
            this.MinimumSize = new System.Drawing.Size(230, 26);
            this.Name = "ParameterTextEdit";
            this.Size = new System.Drawing.Size(330, 26);
            ((System.ComponentModel.ISupportInitialize)(this.txtParameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chckNull.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #region Члены IParameterControl

        System.Drawing.Point IParameterControl.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        string IParameterControl.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion

        #endregion
    }
}
