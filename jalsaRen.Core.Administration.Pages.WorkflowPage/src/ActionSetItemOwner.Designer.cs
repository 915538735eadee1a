using DevExpress.Utils;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    partial class ActionSetItemOwner
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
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
            this.txtDisplayMessage = new DevExpress.XtraEditors.MemoEdit();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.licDisplayMessage = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtDisplayMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licDisplayMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // txtDisplayMessage
            // 
            this.txtDisplayMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDisplayMessage.Location = new System.Drawing.Point(103, 2);
            this.txtDisplayMessage.Name = "txtDisplayMessage";
            this.txtDisplayMessage.Size = new System.Drawing.Size(379, 303);
            this.txtDisplayMessage.StyleController = this.LayoutControl;
            this.txtDisplayMessage.TabIndex = 6;
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Controls.Add(this.txtDisplayMessage);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.LayoutControl.Root = this.layoutControlGroup1;
            this.LayoutControl.Size = new System.Drawing.Size(484, 307);
            this.LayoutControl.TabIndex = 7;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.licDisplayMessage});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(610, 384);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // licDisplayMessage
            // 
            this.licDisplayMessage.AppearanceItemCaption.Options.UseTextOptions = true;
            this.licDisplayMessage.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.licDisplayMessage.Control = this.txtDisplayMessage;
            this.licDisplayMessage.Location = new System.Drawing.Point(0, 0);
            this.licDisplayMessage.Name = "licDisplayMessage";
            this.licDisplayMessage.Size = new System.Drawing.Size(484, 307);
            this.licDisplayMessage.Text = "DisplayMessageField";
            this.licDisplayMessage.TextLocation = DevExpress.Utils.Locations.Top;
            this.licDisplayMessage.TextSize = new System.Drawing.Size(98, 13);
            this.licDisplayMessage.Translate = "DisplayMessageField";
            // 
            // ActionSetItemOwner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.Name = "ActionSetItemOwner";
            this.Size = new System.Drawing.Size(484, 307);
            ((System.ComponentModel.ISupportInitialize)(this.txtDisplayMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licDisplayMessage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private DevExpress.XtraEditors.MemoEdit txtDisplayMessage;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private LangLayoutControlItem licDisplayMessage;

    }
}
