using DevExpress.XtraLayout;

namespace jalsaRen.Core.Settings.Pages.ConnectionPage
{
    partial class ConnectionPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraLayout.LayoutControlItem lciChangePassword;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnSwitchUser;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnTestWS;
        private jalsaRen.Core.GUI.Common.Controls.WebServiceAddressBox txtWSAddress;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnChangePassword;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SimpleLabelItem lblLogin;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControl ConnectionPageConvertedLayout;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup1;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem licSwitchUser;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlGroup layoutControlGroup3;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem5;
        private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem layoutControlItem6;
        private EmptySpaceItem emptySpaceItem2;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ConnectionPageConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            btnSwitchUser = new GUI.Lang.PrintableLangButton();
            txtWSAddress = new GUI.Common.Controls.WebServiceAddressBox();
            btnTestWS = new GUI.Lang.PrintableLangButton();
            btnChangePassword = new GUI.Lang.PrintableLangButton();
            layoutControlGroup1 = new GUI.Common.Lang.LangLayoutControlGroup();
            layoutControlGroup2 = new GUI.Common.Lang.LangLayoutControlGroup();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            lblLogin = new DevExpress.XtraLayout.SimpleLabelItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            licSwitchUser = new GUI.Common.Lang.LangLayoutControlItem();
            lciChangePassword = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup3 = new GUI.Common.Lang.LangLayoutControlGroup();
            layoutControlItem5 = new GUI.Common.Lang.LangLayoutControlItem();
            layoutControlItem6 = new GUI.Common.Lang.LangLayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(ConnectionPageConvertedLayout)).BeginInit();
            ConnectionPageConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtWSAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(licSwitchUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciChangePassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            SuspendLayout();
            // 
            // ConnectionPageConvertedLayout
            // 
            ConnectionPageConvertedLayout.AllowCustomization = false;
            ConnectionPageConvertedLayout.AutoScroll = false;
            ConnectionPageConvertedLayout.Controls.Add(btnSwitchUser);
            ConnectionPageConvertedLayout.Controls.Add(txtWSAddress);
            ConnectionPageConvertedLayout.Controls.Add(btnTestWS);
            ConnectionPageConvertedLayout.Controls.Add(btnChangePassword);
            ConnectionPageConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            ConnectionPageConvertedLayout.Location = new System.Drawing.Point(0, 0);
            ConnectionPageConvertedLayout.Name = "ConnectionPageConvertedLayout";
            ConnectionPageConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(811, 153, 326, 468);
            ConnectionPageConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
            ConnectionPageConvertedLayout.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;
            ConnectionPageConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            ConnectionPageConvertedLayout.Root = layoutControlGroup1;
            ConnectionPageConvertedLayout.Size = new System.Drawing.Size(429, 370);
            ConnectionPageConvertedLayout.TabIndex = 0;
            // 
            // btnSwitchUser
            // 
            btnSwitchUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnSwitchUser.Location = new System.Drawing.Point(12, 136);
            btnSwitchUser.MinimumSize = new System.Drawing.Size(105, 23);
            btnSwitchUser.Name = "btnSwitchUser";
            btnSwitchUser.Size = new System.Drawing.Size(114, 23);
            btnSwitchUser.StyleController = ConnectionPageConvertedLayout;
            btnSwitchUser.TabIndex = 4;
            btnSwitchUser.Text = "SwitchUser";
            btnSwitchUser.Translate = "SwitchUser";
            btnSwitchUser.Click += btnSwitchUser_Click;
            // 
            // txtWSAddress
            // 
            txtWSAddress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtWSAddress.Location = new System.Drawing.Point(73, 34);
            txtWSAddress.Name = "txtWSAddress";
            txtWSAddress.Size = new System.Drawing.Size(344, 20);
            txtWSAddress.StyleController = ConnectionPageConvertedLayout;
            txtWSAddress.TabIndex = 0;
            txtWSAddress.ToolTip = "SecuredConnection";
            // 
            // btnTestWS
            // 
            btnTestWS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnTestWS.Location = new System.Drawing.Point(276, 56);
            btnTestWS.MinimumSize = new System.Drawing.Size(130, 23);
            btnTestWS.Name = "btnTestWS";
            btnTestWS.Size = new System.Drawing.Size(141, 23);
            btnTestWS.StyleController = ConnectionPageConvertedLayout;
            btnTestWS.TabIndex = 1;
            btnTestWS.Text = "TestWS";
            btnTestWS.Translate = "TestWS";
            btnTestWS.Click += btnTestWS_Click;
            // 
            // btnChangePassword
            // 
            btnChangePassword.Location = new System.Drawing.Point(132, 136);
            btnChangePassword.MinimumSize = new System.Drawing.Size(105, 23);
            btnChangePassword.Name = "btnChangePassword";
            btnChangePassword.Size = new System.Drawing.Size(210, 23);
            btnChangePassword.StyleController = ConnectionPageConvertedLayout;
            btnChangePassword.TabIndex = 5;
            btnChangePassword.Text = "ChangePassword";
            btnChangePassword.Translate = "ChangePassword";
            btnChangePassword.Click += btnChangePassword_Click;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup2, layoutControlGroup3 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(429, 370);
            layoutControlGroup1.Text = "Root";
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem6, lblLogin, emptySpaceItem1, licSwitchUser, lciChangePassword, emptySpaceItem3 });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 82);
            layoutControlGroup2.Name = "gbxCredentialsitem";
            layoutControlGroup2.Size = new System.Drawing.Size(419, 278);
            layoutControlGroup2.Text = "Credentials";
            layoutControlGroup2.Translate = "Credentials";
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new System.Drawing.Point(0, 45);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new System.Drawing.Size(407, 198);
            emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblLogin
            // 
            lblLogin.AllowHotTrack = false;
            lblLogin.AllowHtmlStringInCaption = true;
            lblLogin.Location = new System.Drawing.Point(0, 0);
            lblLogin.Name = "lblLogin";
            lblLogin.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 3, 4);
            lblLogin.Size = new System.Drawing.Size(407, 20);
            lblLogin.TextSize = new System.Drawing.Size(60, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(332, 20);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(75, 25);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // licSwitchUser
            // 
            licSwitchUser.Control = btnSwitchUser;
            licSwitchUser.Location = new System.Drawing.Point(0, 20);
            licSwitchUser.Name = "licSwitchUser";
            licSwitchUser.Size = new System.Drawing.Size(116, 25);
            licSwitchUser.Text = "licSwitchUser";
            licSwitchUser.TextSize = new System.Drawing.Size(0, 0);
            licSwitchUser.TextVisible = false;
            // 
            // lciChangePassword
            // 
            lciChangePassword.Control = btnChangePassword;
            lciChangePassword.Location = new System.Drawing.Point(120, 20);
            lciChangePassword.Name = "lciChangePassword";
            lciChangePassword.Size = new System.Drawing.Size(212, 25);
            lciChangePassword.Text = " ";
            lciChangePassword.TextSize = new System.Drawing.Size(0, 0);
            lciChangePassword.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(116, 20);
            emptySpaceItem3.MaxSize = new System.Drawing.Size(4, 0);
            emptySpaceItem3.MinSize = new System.Drawing.Size(4, 10);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(4, 25);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem5, layoutControlItem6, emptySpaceItem2 });
            layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup3.Name = "gbxWebServiceitem";
            layoutControlGroup3.Size = new System.Drawing.Size(419, 82);
            layoutControlGroup3.Text = "WebService";
            layoutControlGroup3.Translate = "WebService";
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = txtWSAddress;
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.Name = "txtWSAddressitem";
            layoutControlItem5.Size = new System.Drawing.Size(407, 22);
            layoutControlItem5.Text = "WSAddress";
            layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem5.TextSize = new System.Drawing.Size(55, 13);
            layoutControlItem5.Translate = "WSAddress";
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = btnTestWS;
            layoutControlItem6.Location = new System.Drawing.Point(264, 22);
            layoutControlItem6.Name = "btnTestWSitem";
            layoutControlItem6.Size = new System.Drawing.Size(143, 25);
            layoutControlItem6.Text = "btnTestWSitem";
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 22);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(264, 25);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ConnectionPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(ConnectionPageConvertedLayout);
            Name = "ConnectionPage";
            Size = new System.Drawing.Size(429, 370);
            UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(ConnectionPageConvertedLayout)).EndInit();
            ConnectionPageConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(txtWSAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(licSwitchUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciChangePassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ResumeLayout(false);
        }

        #endregion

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
    }
}
