namespace jalsaRen.Core.GUI.WelcomeScreen
{
    partial class WhatIsNewNotificationPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.layoutControl = new jalsaRen.Core.GUI.WelcomeScreen.Controls.DraggableLayouControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.btnClose = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutControl.Location = new System.Drawing.Point(30, 103);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.Root;
            this.layoutControl.Size = new System.Drawing.Size(590, 284);
            this.layoutControl.TabIndex = 11;
            this.layoutControl.Text = "layoutControl";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 16, 0, 0);
            this.Root.Size = new System.Drawing.Size(590, 284);
            this.Root.TextVisible = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.Appearance.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnClose.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.btnClose.Appearance.Options.UseFont = true;
            this.btnClose.Appearance.Options.UseForeColor = true;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(193, 408);
            this.btnClose.LookAndFeel.SkinName = "Office 2016 Colorful";
            this.btnClose.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(255, 34);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "WhatIsNewNotificationButton";
            this.btnClose.Translate = "WhatIsNewNotificationButton";
            // 
            // WhatIsNewNotificationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.btnClose);
            this.Name = "WhatIsNewNotificationPage";
            this.Size = new System.Drawing.Size(640, 460);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            this.ResumeLayout(false);
        }

        private jalsaRen.Core.GUI.Common.Lang.LangButton btnClose;
        private jalsaRen.Core.GUI.WelcomeScreen.Controls.DraggableLayouControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
    }
}
