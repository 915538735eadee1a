namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    partial class ActionCreateRelation
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            cmbModules = new DevExpress.XtraEditors.ComboBoxEdit();
            LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            cbCreateCopy = new Core.GUI.Common.Lang.LangCheckBox();
            txtName = new DevExpress.XtraEditors.MemoEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            licCreateItemCopy = new Core.GUI.Common.Lang.LangLayoutControlItem();
            licName = new Core.GUI.Common.Lang.LangLayoutControlItem();
            licModule = new Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)cmbModules.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControl).BeginInit();
            LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbCreateCopy.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)licCreateItemCopy).BeginInit();
            ((System.ComponentModel.ISupportInitialize)licName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)licModule).BeginInit();
            SuspendLayout();
            // 
            // cmbModules
            // 
            cmbModules.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            cmbModules.Location = new System.Drawing.Point(107, 2);
            cmbModules.Name = "cmbModules";
            cmbModules.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbModules.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbModules.Size = new System.Drawing.Size(375, 20);
            cmbModules.StyleController = LayoutControl;
            cmbModules.TabIndex = 0;
            // 
            // LayoutControl
            // 
            LayoutControl.AllowCustomization = false;
            LayoutControl.Controls.Add(cbCreateCopy);
            LayoutControl.Controls.Add(txtName);
            LayoutControl.Controls.Add(cmbModules);
            LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            LayoutControl.Location = new System.Drawing.Point(0, 0);
            LayoutControl.Name = "LayoutControl";
            LayoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            LayoutControl.Root = layoutControlGroup1;
            LayoutControl.Size = new System.Drawing.Size(484, 307);
            LayoutControl.TabIndex = 3;
            // 
            // cbCreateCopy
            // 
            cbCreateCopy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            cbCreateCopy.Location = new System.Drawing.Point(107, 286);
            cbCreateCopy.Name = "cbCreateCopy";
            cbCreateCopy.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
            cbCreateCopy.Properties.AppearanceDisabled.Options.UseForeColor = true;
            cbCreateCopy.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
            cbCreateCopy.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            cbCreateCopy.Properties.Caption = "";
            cbCreateCopy.Size = new System.Drawing.Size(375, 19);
            cbCreateCopy.StyleController = LayoutControl;
            cbCreateCopy.TabIndex = 2;
            // 
            // txtName
            // 
            txtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtName.Location = new System.Drawing.Point(107, 26);
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(375, 256);
            txtName.StyleController = LayoutControl;
            txtName.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { licCreateItemCopy, licName, licModule });
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(484, 307);
            layoutControlGroup1.TextVisible = false;
            // 
            // licCreateItemCopy
            // 
            licCreateItemCopy.Control = cbCreateCopy;
            licCreateItemCopy.Location = new System.Drawing.Point(0, 284);
            licCreateItemCopy.Name = "licCreateItemCopy";
            licCreateItemCopy.Size = new System.Drawing.Size(484, 23);
            licCreateItemCopy.Text = "CreateItemCopyField";
            licCreateItemCopy.TextLocation = DevExpress.Utils.Locations.Left;
            licCreateItemCopy.TextSize = new System.Drawing.Size(102, 13);
            licCreateItemCopy.Translate = "CreateItemCopyField";
            // 
            // licName
            // 
            licName.AppearanceItemCaption.Options.UseTextOptions = true;
            licName.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            licName.Control = txtName;
            licName.Location = new System.Drawing.Point(0, 24);
            licName.Name = "licName";
            licName.Size = new System.Drawing.Size(484, 260);
            licName.Text = "NameField";
            licName.TextLocation = DevExpress.Utils.Locations.Left;
            licName.TextSize = new System.Drawing.Size(102, 13);
            licName.Translate = "NameField";
            // 
            // licModule
            // 
            licModule.Control = cmbModules;
            licModule.Location = new System.Drawing.Point(0, 0);
            licModule.Name = "licModule";
            licModule.Size = new System.Drawing.Size(484, 24);
            licModule.Text = "ModuleField";
            licModule.TextLocation = DevExpress.Utils.Locations.Left;
            licModule.TextSize = new System.Drawing.Size(102, 13);
            licModule.Translate = "ModuleField";
            // 
            // ActionCreateRelation
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(LayoutControl);
            Name = "ActionCreateRelation";
            Size = new System.Drawing.Size(484, 307);
            ((System.ComponentModel.ISupportInitialize)cmbModules.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControl).EndInit();
            LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)cbCreateCopy.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)licCreateItemCopy).EndInit();
            ((System.ComponentModel.ISupportInitialize)licName).EndInit();
            ((System.ComponentModel.ISupportInitialize)licModule).EndInit();
            ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit cmbModules;
        private DevExpress.XtraEditors.MemoEdit txtName;
        private Core.GUI.Common.Lang.LangCheckBox cbCreateCopy;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private Core.GUI.Common.Lang.LangLayoutControlItem licModule;
        private Core.GUI.Common.Lang.LangLayoutControlItem licName;
        private Core.GUI.Common.Lang.LangLayoutControlItem licCreateItemCopy;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    }
}
