namespace jalsaRen.Core.Administration.Wizard
{
    partial class WizardConditionPage
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtField = new DevExpress.XtraEditors.TextEdit();
            this.WizardConditionPagelayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.txtFieldValue = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WizardConditionPagelayoutControl1ConvertedLayout)).BeginInit();
            this.WizardConditionPagelayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // txtField
            // 
            this.txtField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtField.EditValue = "";
            this.txtField.Location = new System.Drawing.Point(35, 2);
            this.txtField.Name = "txtField";
            this.txtField.Size = new System.Drawing.Size(539, 20);
            this.txtField.StyleController = this.WizardConditionPagelayoutControl1ConvertedLayout;
            this.txtField.TabIndex = 0;
            // 
            // WizardConditionPagelayoutControl1ConvertedLayout
            // 
            this.WizardConditionPagelayoutControl1ConvertedLayout.Controls.Add(this.txtFieldValue);
            this.WizardConditionPagelayoutControl1ConvertedLayout.Controls.Add(this.txtField);
            this.WizardConditionPagelayoutControl1ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardConditionPagelayoutControl1ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.WizardConditionPagelayoutControl1ConvertedLayout.Name = "WizardConditionPagelayoutControl1ConvertedLayout";
            this.WizardConditionPagelayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.WizardConditionPagelayoutControl1ConvertedLayout.Size = new System.Drawing.Size(576, 384);
            this.WizardConditionPagelayoutControl1ConvertedLayout.TabIndex = 2;
            // 
            // txtFieldValue
            // 
            this.txtFieldValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFieldValue.Location = new System.Drawing.Point(35, 26);
            this.txtFieldValue.Name = "txtFieldValue";
            this.txtFieldValue.Size = new System.Drawing.Size(539, 356);
            this.txtFieldValue.StyleController = this.WizardConditionPagelayoutControl1ConvertedLayout;
            this.txtFieldValue.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(576, 384);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem1.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem1.Control = this.txtFieldValue;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem1.Name = "txtFieldValueitem";
            this.layoutControlItem1.Size = new System.Drawing.Size(576, 360);
            this.layoutControlItem1.Text = "Value:";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(30, 13);
            this.layoutControlItem1.Translate = "ValueField";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.txtField;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "txtFielditem";
            this.layoutControlItem2.Size = new System.Drawing.Size(576, 24);
            this.layoutControlItem2.Text = "Field:";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(30, 13);
            this.layoutControlItem2.Translate = "FieldField";
            // 
            // WizardConditionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.WizardConditionPagelayoutControl1ConvertedLayout);
            this.Name = "WizardConditionPage";
            this.Size = new System.Drawing.Size(576, 384);
            ((System.ComponentModel.ISupportInitialize)(this.txtField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WizardConditionPagelayoutControl1ConvertedLayout)).EndInit();
            this.WizardConditionPagelayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.TextEdit txtField;
        private DevExpress.XtraEditors.MemoEdit txtFieldValue;
        private DevExpress.XtraLayout.LayoutControl WizardConditionPagelayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
    }
}
