using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    partial class ActionSendMailPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.txtRecipientGroups = new jalsaRen.Core.Administration.AdministrationPage.QueryEditorControl();
            this.txtRecipientUsers = new jalsaRen.Core.Administration.AdministrationPage.QueryEditorControl();
            this.txtSubject = new jalsaRen.Core.Administration.AdministrationPage.QueryEditorControl();
            this.txtBody = new DevExpress.XtraEditors.MemoEdit();
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.licBody = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licSubject = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licRecipientUsers = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.licRecipientGroups = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtBody.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRecipientUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRecipientGroups)).BeginInit();
            this.SuspendLayout();
            // 
            // txtRecipientGroups
            // 
            this.txtRecipientGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRecipientGroups.Location = new System.Drawing.Point(105, 2);
            this.txtRecipientGroups.Margin = new System.Windows.Forms.Padding(0);
            this.txtRecipientGroups.Name = "txtRecipientGroups";
            this.txtRecipientGroups.ReadOnly = false;
            this.txtRecipientGroups.Size = new System.Drawing.Size(377, 20);
            this.txtRecipientGroups.TabIndex = 0;
            // 
            // txtRecipientUsers
            // 
            this.txtRecipientUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRecipientUsers.Location = new System.Drawing.Point(105, 26);
            this.txtRecipientUsers.Margin = new System.Windows.Forms.Padding(0);
            this.txtRecipientUsers.Name = "txtRecipientUsers";
            this.txtRecipientUsers.ReadOnly = false;
            this.txtRecipientUsers.Size = new System.Drawing.Size(377, 20);
            this.txtRecipientUsers.TabIndex = 1;
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.Location = new System.Drawing.Point(105, 50);
            this.txtSubject.Margin = new System.Windows.Forms.Padding(0);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.ReadOnly = false;
            this.txtSubject.Size = new System.Drawing.Size(377, 20);
            this.txtSubject.TabIndex = 2;
            // 
            // txtBody
            // 
            this.txtBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBody.Location = new System.Drawing.Point(105, 74);
            this.txtBody.Name = "txtBody";
            this.txtBody.Size = new System.Drawing.Size(377, 231);
            this.txtBody.StyleController = this.LayoutControl;
            this.txtBody.TabIndex = 3;
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Controls.Add(this.txtBody);
            this.LayoutControl.Controls.Add(this.txtSubject);
            this.LayoutControl.Controls.Add(this.txtRecipientUsers);
            this.LayoutControl.Controls.Add(this.txtRecipientGroups);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.LayoutControl.Root = this.layoutControlGroup1;
            this.LayoutControl.Size = new System.Drawing.Size(484, 307);
            this.LayoutControl.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.licBody,
            this.licSubject,
            this.licRecipientUsers,
            this.licRecipientGroups});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(484, 307);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // licBody
            // 
            this.licBody.AppearanceItemCaption.Options.UseTextOptions = true;
            this.licBody.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.licBody.Control = this.txtBody;
            this.licBody.Location = new System.Drawing.Point(0, 72);
            this.licBody.Name = "licBody";
            this.licBody.Size = new System.Drawing.Size(484, 235);
            this.licBody.Text = "BodyField";
            this.licBody.TextLocation = DevExpress.Utils.Locations.Top;
            this.licBody.TextSize = new System.Drawing.Size(100, 13);
            this.licBody.Translate = "BodyField";
            // 
            // licSubject
            // 
            this.licSubject.Control = this.txtSubject;
            this.licSubject.Location = new System.Drawing.Point(0, 48);
            this.licSubject.Name = "licSubject";
            this.licSubject.Size = new System.Drawing.Size(484, 24);
            this.licSubject.Text = "SubjectField";
            this.licSubject.TextLocation = DevExpress.Utils.Locations.Top;
            this.licSubject.TextSize = new System.Drawing.Size(100, 13);
            this.licSubject.Translate = "SubjectField";
            // 
            // licRecipientUsers
            // 
            this.licRecipientUsers.Control = this.txtRecipientUsers;
            this.licRecipientUsers.Location = new System.Drawing.Point(0, 24);
            this.licRecipientUsers.Name = "licRecipientUsers";
            this.licRecipientUsers.Size = new System.Drawing.Size(484, 24);
            this.licRecipientUsers.Text = "RecipientUsersField";
            this.licRecipientUsers.TextLocation = DevExpress.Utils.Locations.Top;
            this.licRecipientUsers.TextSize = new System.Drawing.Size(100, 13);
            this.licRecipientUsers.Translate = "RecipientUsersField";
            // 
            // licRecipientGroups
            // 
            this.licRecipientGroups.Control = this.txtRecipientGroups;
            this.licRecipientGroups.Location = new System.Drawing.Point(0, 0);
            this.licRecipientGroups.Name = "licRecipientGroups";
            this.licRecipientGroups.Size = new System.Drawing.Size(484, 24);
            this.licRecipientGroups.Text = "RecipientGroupsField";
            this.licRecipientGroups.TextLocation = DevExpress.Utils.Locations.Top;
            this.licRecipientGroups.TextSize = new System.Drawing.Size(100, 13);
            this.licRecipientGroups.Translate = "RecipientGroupsField";
            // 
            // ActionSendMailPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.Name = "ActionSendMailPage";
            this.Size = new System.Drawing.Size(484, 307);
            ((System.ComponentModel.ISupportInitialize)(this.txtBody.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRecipientUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licRecipientGroups)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Administration.AdministrationPage.QueryEditorControl txtRecipientGroups;
        private Administration.AdministrationPage.QueryEditorControl txtRecipientUsers;
        private Administration.AdministrationPage.QueryEditorControl txtSubject;
        private DevExpress.XtraEditors.MemoEdit txtBody;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private LangLayoutControlItem licBody;
        private LangLayoutControlItem licSubject;
        private LangLayoutControlItem licRecipientUsers;
        private LangLayoutControlItem licRecipientGroups;

    }
}
