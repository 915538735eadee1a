using System;
using jalsaRen.Core.GUI;

namespace jalsaRen.Core.ReportsActiveX.ParameterControls
{
    public class ParameterLookUpEdit : DevExpress.XtraEditors.XtraUserControl, IParameterControl
    {
        private object _editValue;
        private bool _nullable;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public event System.EventHandler EditValueChanged;

        private jalsaRenLookUpEdit lukParameter;
        private DevExpress.XtraEditors.LabelControl lblLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit chckNull;
        public bool Nullable
        {
            get { return this._nullable; }
            set
            {
                this._nullable = value;
            }
        }
        public object EditValue
        {
            get { return _editValue; }
        }

        private bool _raiseEditValueChanged = true;

        public ParameterLookUpEdit(string prompt, object dataSource, string valueField, string labelField, object defaultValue)
        {
            InitializeComponent();
            lblLookUpEdit.Text = prompt;
            lukParameter.Properties.DataSource = dataSource;
            lukParameter.Properties.ValueMember = valueField;
            lukParameter.Properties.DisplayMember = labelField;
            lukParameter.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(valueField, "", 150, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(labelField, "", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.lukParameter.Properties.NullText = "";
            if (defaultValue == null || defaultValue.ToString() == "null")
            {
                if (_nullable)
                {
                    chckNull.Checked = true;
                    this._editValue = DBNull.Value;
                    lukParameter.Enabled = false;
                }
                else
                {
                    chckNull.Checked = false;
                    chckNull.Enabled = false;
                }
            }
            else
            {
                this.lukParameter.EditValue = defaultValue;
                this._editValue = this.lukParameter.EditValue;
            }
            chckNull.CheckedChanged += new System.EventHandler(chckNull_CheckedChanged);
            this.lukParameter.EditValueChanged += new System.EventHandler(this.lukParameter_EditValueChanged);
            this.lukParameter.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(lukParameter_CloseUp);
            this.lukParameter.Popup += new EventHandler(lukParameter_Popup);
            this.lukParameter.KeyDown += new System.Windows.Forms.KeyEventHandler(lukParameter_KeyDown);
        }

        private bool _enterKeyPressed = false;

        void lukParameter_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Enter)
            {
                _enterKeyPressed = true;
            }
            else
                _enterKeyPressed = false;
        }

        void lukParameter_Popup(object sender, EventArgs e)
        {
            this._raiseEditValueChanged = false;
        }

        void lukParameter_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            _raiseEditValueChanged = true;
            if (e.CloseMode == DevExpress.XtraEditors.PopupCloseMode.Normal)
            {
                if (this._enterKeyPressed)
                {
                    this.lukParameter_EditValueChanged(this.lukParameter, new EventArgs());
                }
            }
        }

        public void lukParameter_EditValueChanged(object sender, System.EventArgs e)
        {
            this._editValue = ((DevExpress.XtraEditors.LookUpEdit)sender).EditValue;
            
            if (_raiseEditValueChanged && this.EditValueChanged != null)
            {
                this.EditValueChanged(this, e);
            }
        }

        private void chckNull_CheckedChanged(object sender, System.EventArgs e)
        {
            lukParameter.Enabled = !chckNull.Checked;
            if (chckNull.Checked)
            {
                lukParameter.EditValue = DBNull.Value;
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
            this.lukParameter = new jalsaRenLookUpEdit();
            this.lblLookUpEdit = new DevExpress.XtraEditors.LabelControl();
            this.chckNull = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.lukParameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chckNull.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lukParameter
            // 
            this.lukParameter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lukParameter.DefaultValue = null;
            this.lukParameter.EnumType = null;
            this.lukParameter.Field = null;
            this.lukParameter.ItemStore = null;
            this.lukParameter.LabelResourceKey = null;
            this.lukParameter.Location = new System.Drawing.Point(110, 1);
            this.lukParameter.MinimumSize = new System.Drawing.Size(50, 20);
            this.lukParameter.Name = "lukParameter";
            this.lukParameter.ParentOutlookForm = null;
            this.lukParameter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lukParameter.Properties.DisplayMember = "Caption";
            this.lukParameter.Properties.DropDownRows = 10;
            this.lukParameter.Properties.NullText = "";
            this.lukParameter.Properties.ValueMember = "Value";
            this.lukParameter.Size = new System.Drawing.Size(150, 20);
            this.lukParameter.TabIndex = 0;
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
            this.lblLookUpEdit.TabIndex = 1;
            // 
            // chckNull
            // 
            this.chckNull.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chckNull.Location = new System.Drawing.Point(270, 1);
            this.chckNull.Name = "chckNull";
            this.chckNull.Properties.Caption = "Null";
            this.chckNull.Size = new System.Drawing.Size(50, 19);
            this.chckNull.TabIndex = 6;
            this.chckNull.Visible = false;
            // 
            // ParameterLookUpEdit
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chckNull);
            this.Controls.Add(this.lblLookUpEdit);
            this.Controls.Add(this.lukParameter);
            this.MinimumSize = new System.Drawing.Size(230, 26);
            this.Name = "ParameterLookUpEdit";
            this.Size = new System.Drawing.Size(330, 26);
            ((System.ComponentModel.ISupportInitialize)(this.lukParameter.Properties)).EndInit();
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
