namespace jalsaRen.Core.Administration.Wizard
{
    partial class WizardSQLCommandPage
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
            this.components = new System.ComponentModel.Container();
            this.txtCommand = new DevExpress.XtraEditors.MemoEdit();
            this.WizardSQLCommandPageConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.lblReqColumnsList = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlItem2 = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtCommand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WizardSQLCommandPageConvertedLayout)).BeginInit();
            this.WizardSQLCommandPageConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // txtCommand
            // 
            this.txtCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCommand.Location = new System.Drawing.Point(115, 19);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(459, 363);
            this.txtCommand.StyleController = this.WizardSQLCommandPageConvertedLayout;
            this.txtCommand.TabIndex = 0;
            // 
            // WizardSQLCommandPageConvertedLayout
            // 
            this.WizardSQLCommandPageConvertedLayout.Controls.Add(this.lblReqColumnsList);
            this.WizardSQLCommandPageConvertedLayout.Controls.Add(this.txtCommand);
            this.WizardSQLCommandPageConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardSQLCommandPageConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.WizardSQLCommandPageConvertedLayout.Name = "WizardSQLCommandPageConvertedLayout";
            this.WizardSQLCommandPageConvertedLayout.Root = this.layoutControlGroup1;
            this.WizardSQLCommandPageConvertedLayout.Size = new System.Drawing.Size(576, 384);
            this.WizardSQLCommandPageConvertedLayout.TabIndex = 2;
            // 
            // lblReqColumnsList
            // 
            this.lblReqColumnsList.Location = new System.Drawing.Point(115, 2);
            this.lblReqColumnsList.Name = "lblReqColumnsList";
            this.lblReqColumnsList.Size = new System.Drawing.Size(459, 13);
            this.lblReqColumnsList.StyleController = this.WizardSQLCommandPageConvertedLayout;
            this.lblReqColumnsList.TabIndex = 1;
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
            this.layoutControlItem1.Control = this.lblReqColumnsList;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "lblReqColumnsListitem";
            this.layoutControlItem1.Size = new System.Drawing.Size(576, 17);
            this.layoutControlItem1.Text = "RequiredColumnNames";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(110, 13);
            this.layoutControlItem1.Translate = "RequiredColumnNames";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem2.Control = this.txtCommand;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 17);
            this.layoutControlItem2.Name = "txtCommanditem";
            this.layoutControlItem2.Size = new System.Drawing.Size(576, 367);
            this.layoutControlItem2.Text = "SqlCommand";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(110, 13);
            this.layoutControlItem2.Translate = "SqlCommand";
            // 
            // WizardSQLCommandPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.WizardSQLCommandPageConvertedLayout);
            this.Name = "WizardSQLCommandPage";
            this.Size = new System.Drawing.Size(576, 384);
            ((System.ComponentModel.ISupportInitialize)(this.txtCommand.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WizardSQLCommandPageConvertedLayout)).EndInit();
            this.WizardSQLCommandPageConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.MemoEdit txtCommand;
        private DevExpress.XtraEditors.LabelControl lblReqColumnsList;
        private DevExpress.XtraLayout.LayoutControl WizardSQLCommandPageConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
    }
}
