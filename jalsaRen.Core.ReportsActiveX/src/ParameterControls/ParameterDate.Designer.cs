using System;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace jalsaRen.Core.ReportsActiveX.ParameterControls
{
    public class ParameterDate : DevExpress.XtraEditors.XtraUserControl, IParameterControl
    {
        private object _editValue;
        private bool _nullable;

        public event System.EventHandler EditValueChanged;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.LabelControl lblDateEdit;
        private DevExpress.XtraEditors.CheckEdit chckNull;
        private DevExpress.XtraEditors.DateEdit dtpParameter;

        public bool Nullable
        {
            get { return this._nullable; }
            set
            {
                this._nullable = value;
                this.chckNull.Enabled = this._nullable;
                this.dtpParameter.Properties.AllowNullInput = this._nullable ? DefaultBoolean.True : DefaultBoolean.False;                
            }
        }

        public object EditValue
        {
            get { return _editValue; }
        }

        public ParameterDate(string prompt, DateTime? defaultValue)
        {
            InitializeComponent();
            lblDateEdit.Text = prompt;
            if (!defaultValue.HasValue)
            {
                if (_nullable)
                {
                    chckNull.Checked = true;
                    this._editValue = DBNull.Value;
                    dtpParameter.Enabled = false;
                }
                else
                {
                    chckNull.Checked = false;
                    chckNull.Enabled = false;                    
                }
            }
            else
            {
                this._editValue = defaultValue.Value;
                dtpParameter.EditValue = this._editValue;                
            }
            chckNull.CheckedChanged += new System.EventHandler(this.chckNull_CheckedChanged);
            dtpParameter.EditValueChanged += new System.EventHandler(this.dtpParameter_EditValueChanged);
        }

        private void chckNull_CheckedChanged(object sender, System.EventArgs e)
        {
            dtpParameter.Enabled = !chckNull.Checked;
            if (chckNull.Checked)
            {
                dtpParameter.EditValue = DBNull.Value;
            }
        }

        private void dtpParameter_EditValueChanged(object sender, System.EventArgs e)
        {
            _editValue = ((DevExpress.XtraEditors.DateEdit)sender).EditValue;
            if (_editValue == null)
                chckNull.Checked = true;

            if (this.EditValueChanged != null)
            {
                this.EditValueChanged(this, e);
            }
        }

        private void dtpParameter_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            
        }

        private void dtpParameter_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
           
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
            this.lblDateEdit = new DevExpress.XtraEditors.LabelControl();
            this.chckNull = new DevExpress.XtraEditors.CheckEdit();
            this.dtpParameter = new DevExpress.XtraEditors.DateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chckNull.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpParameter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDateEdit
            // 
            this.lblDateEdit.Appearance.Options.UseTextOptions = true;
            this.lblDateEdit.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.lblDateEdit.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDateEdit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDateEdit.Location = new System.Drawing.Point(1, 1);
            this.lblDateEdit.MaximumSize = new System.Drawing.Size(150, 30);
            this.lblDateEdit.MinimumSize = new System.Drawing.Size(100, 20);
            this.lblDateEdit.Name = "lblDateEdit";
            this.lblDateEdit.Size = new System.Drawing.Size(100, 20);
            this.lblDateEdit.TabIndex = 2;
            // 
            // chckNull
            // 
            this.chckNull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chckNull.Location = new System.Drawing.Point(270, 1);
            this.chckNull.Name = "chckNull";
            this.chckNull.Properties.Caption = "Null";
            this.chckNull.Size = new System.Drawing.Size(50, 19);
            this.chckNull.TabIndex = 5;
            this.chckNull.Visible = false;
            // 
            // dtpParameter
            // 
            this.dtpParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpParameter.EditValue = null;
            this.dtpParameter.Location = new System.Drawing.Point(110, 1);
            this.dtpParameter.MinimumSize = new System.Drawing.Size(50, 20);
            this.dtpParameter.Name = "dtpParameter";
            this.dtpParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtpParameter.Size = new System.Drawing.Size(150, 20);
            this.dtpParameter.TabIndex = 6;
            this.dtpParameter.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.dtpParameter_ButtonClick);
            this.dtpParameter.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.dtpParameter_ButtonPressed);
            // 
            // ParameterDate
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtpParameter);
            this.Controls.Add(this.chckNull);
            this.Controls.Add(this.lblDateEdit);
            this.MinimumSize = new System.Drawing.Size(230, 26);
            this.Name = "ParameterDate";
            this.Size = new System.Drawing.Size(330, 26);
            ((System.ComponentModel.ISupportInitialize)(this.chckNull.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpParameter.Properties)).EndInit();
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
