namespace EmailsDocumentsPage
{
    partial class EmailsDocumentsPage
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds non-visual components, so the null
            // check is required.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs even when disposing is false, so the base class can release its
            // own resources.
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        /// 
        private void InitializeComponent()
        {
            this.gbxEmailsIncomig = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
            this.chkSavingIncomingMailsEnableAutoFromCompanies = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chkSavingIncomingMailsEnableAutoFromUsers = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chkSavingIncomingMailsEnableAutoFromContacts = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chkSavingOutgoingMailsEnableToCompanies = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chkSavingOutgoingMailsEnableToUsers = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.rgbAssigningOutgoingMails = new DevExpress.XtraEditors.RadioGroup();
            this.chkSavingOutgoingMailsEnableToContacts = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.gbxEmailsOutgoing = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.gbxEmailsIncomig)).BeginInit();
            this.gbxEmailsIncomig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromContacts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToCompanies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgbAssigningOutgoingMails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToContacts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxEmailsOutgoing)).BeginInit();
            this.gbxEmailsOutgoing.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxEmailsIncomig
            // 
            this.gbxEmailsIncomig.Controls.Add(this.chkSavingIncomingMailsEnableAutoFromCompanies);
            this.gbxEmailsIncomig.Controls.Add(this.chkSavingIncomingMailsEnableAutoFromUsers);
            this.gbxEmailsIncomig.Controls.Add(this.chkSavingIncomingMailsEnableAutoFromContacts);
            this.gbxEmailsIncomig.Location = new System.Drawing.Point(9, 10);
            this.gbxEmailsIncomig.Name = "gbxEmailsIncomig";
            this.gbxEmailsIncomig.Size = new System.Drawing.Size(410, 105);
            this.gbxEmailsIncomig.TabIndex = 0;
            this.gbxEmailsIncomig.Text = "Incoming Emails";
            this.gbxEmailsIncomig.Translate = "EmailsIncoming";
            this.gbxEmailsIncomig.UseTransparentBackground = true;
            // 
            // chkSavingIncomingMailsEnableAutoFromCompanies
            // 
            this.chkSavingIncomingMailsEnableAutoFromCompanies.Location = new System.Drawing.Point(6, 74);
            this.chkSavingIncomingMailsEnableAutoFromCompanies.Name = "chkSavingIncomingMailsEnableAutoFromCompanies";
            this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties.Caption = "SavingIncomingMailsEnableAutoFromCompanies";
            this.chkSavingIncomingMailsEnableAutoFromCompanies.Size = new System.Drawing.Size(397, 19);
            this.chkSavingIncomingMailsEnableAutoFromCompanies.TabIndex = 3;
            this.chkSavingIncomingMailsEnableAutoFromCompanies.Translate = "SavingIncomingMailsEnableAutoFromCompanies";
            // 
            // chkSavingIncomingMailsEnableAutoFromUsers
            // 
            this.chkSavingIncomingMailsEnableAutoFromUsers.Location = new System.Drawing.Point(6, 49);
            this.chkSavingIncomingMailsEnableAutoFromUsers.Name = "chkSavingIncomingMailsEnableAutoFromUsers";
            this.chkSavingIncomingMailsEnableAutoFromUsers.Properties.Caption = "SavingIncomingMailsEnableAutoFromUsers";
            this.chkSavingIncomingMailsEnableAutoFromUsers.Size = new System.Drawing.Size(397, 19);
            this.chkSavingIncomingMailsEnableAutoFromUsers.TabIndex = 2;
            this.chkSavingIncomingMailsEnableAutoFromUsers.Translate = "SavingIncomingMailsEnableAutoFromUsers";
            // 
            // chkSavingIncomingMailsEnableAutoFromContacts
            // 
            this.chkSavingIncomingMailsEnableAutoFromContacts.Location = new System.Drawing.Point(6, 24);
            this.chkSavingIncomingMailsEnableAutoFromContacts.Name = "chkSavingIncomingMailsEnableAutoFromContacts";
            this.chkSavingIncomingMailsEnableAutoFromContacts.Properties.Caption = "SavingIncomingMailsEnableAutoFromContacts";
            this.chkSavingIncomingMailsEnableAutoFromContacts.Size = new System.Drawing.Size(397, 19);
            this.chkSavingIncomingMailsEnableAutoFromContacts.TabIndex = 1;
            this.chkSavingIncomingMailsEnableAutoFromContacts.Translate = "SavingIncomingMailsEnableAutoFromContacts";
            // 
            // chkSavingOutgoingMailsEnableToCompanies
            // 
            this.chkSavingOutgoingMailsEnableToCompanies.Location = new System.Drawing.Point(6, 135);
            this.chkSavingOutgoingMailsEnableToCompanies.Name = "chkSavingOutgoingMailsEnableToCompanies";
            this.chkSavingOutgoingMailsEnableToCompanies.Properties.Caption = "SavingOutgoingMailsEnableToCompanies";
            this.chkSavingOutgoingMailsEnableToCompanies.Size = new System.Drawing.Size(341, 19);
            this.chkSavingOutgoingMailsEnableToCompanies.TabIndex = 8;
            this.chkSavingOutgoingMailsEnableToCompanies.Translate = "SavingOutgoingMailsEnableToCompanies";
            // 
            // chkSavingOutgoingMailsEnableToUsers
            // 
            this.chkSavingOutgoingMailsEnableToUsers.Location = new System.Drawing.Point(6, 110);
            this.chkSavingOutgoingMailsEnableToUsers.Name = "chkSavingOutgoingMailsEnableToUsers";
            this.chkSavingOutgoingMailsEnableToUsers.Properties.Caption = "SavingOutgoingMailsEnableToUsers";
            this.chkSavingOutgoingMailsEnableToUsers.Size = new System.Drawing.Size(341, 19);
            this.chkSavingOutgoingMailsEnableToUsers.TabIndex = 7;
            this.chkSavingOutgoingMailsEnableToUsers.Translate = "SavingOutgoingMailsEnableToUsers";
            // 
            // rgbAssigningOutgoingMails
            // 
            this.rgbAssigningOutgoingMails.Location = new System.Drawing.Point(4, 23);
            this.rgbAssigningOutgoingMails.Name = "rgbAssigningOutgoingMails";
            this.rgbAssigningOutgoingMails.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgbAssigningOutgoingMails.Properties.Appearance.Options.UseBackColor = true;
            this.rgbAssigningOutgoingMails.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgbAssigningOutgoingMails.Size = new System.Drawing.Size(379, 46);
            this.rgbAssigningOutgoingMails.TabIndex = 5;
            // 
            // chkSavingOutgoingMailsEnableToContacts
            // 
            this.chkSavingOutgoingMailsEnableToContacts.Location = new System.Drawing.Point(6, 85);
            this.chkSavingOutgoingMailsEnableToContacts.Name = "chkSavingOutgoingMailsEnableToContacts";
            this.chkSavingOutgoingMailsEnableToContacts.Properties.Caption = "SavingOutgoingMailsEnableToContacts";
            this.chkSavingOutgoingMailsEnableToContacts.Size = new System.Drawing.Size(341, 19);
            this.chkSavingOutgoingMailsEnableToContacts.TabIndex = 6;
            this.chkSavingOutgoingMailsEnableToContacts.Translate = "SavingOutgoingMailsEnableToContacts";
            // 
            // gbxEmailsOutgoing
            // 
            this.gbxEmailsOutgoing.Controls.Add(this.chkSavingOutgoingMailsEnableToCompanies);
            this.gbxEmailsOutgoing.Controls.Add(this.rgbAssigningOutgoingMails);
            this.gbxEmailsOutgoing.Controls.Add(this.chkSavingOutgoingMailsEnableToUsers);
            this.gbxEmailsOutgoing.Controls.Add(this.chkSavingOutgoingMailsEnableToContacts);
            this.gbxEmailsOutgoing.Location = new System.Drawing.Point(9, 117);
            this.gbxEmailsOutgoing.Name = "gbxEmailsOutgoing";
            this.gbxEmailsOutgoing.Size = new System.Drawing.Size(410, 241);
            this.gbxEmailsOutgoing.TabIndex = 1;
            this.gbxEmailsOutgoing.Text = "Outgoing Emails";
            this.gbxEmailsOutgoing.Translate = "EmailsOutgoing";
            this.gbxEmailsOutgoing.UseTransparentBackground = true;
            // 
            // EmailsDocumentsPage
            // 
            this.Controls.Add(this.gbxEmailsOutgoing);
            this.Controls.Add(this.gbxEmailsIncomig);
            this.Name = "EmailsDocumentsPage";
            this.Size = new System.Drawing.Size(429, 370);
            this.UseTransparentBackground = true;
            ((System.ComponentModel.ISupportInitialize)(this.gbxEmailsIncomig)).EndInit();
            this.gbxEmailsIncomig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromCompanies.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingIncomingMailsEnableAutoFromContacts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToCompanies.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgbAssigningOutgoingMails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSavingOutgoingMailsEnableToContacts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxEmailsOutgoing)).EndInit();
            this.gbxEmailsOutgoing.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// The group box name is spelled "Incomig" here and in InitializeComponent; renaming it
        /// means changing both places together.
        /// </summary>
        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox gbxEmailsIncomig;
        /// <summary>
        /// Has no items at design time; Initialize adds them, so EditValue is only meaningful after
        /// Initialize has run.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rgbAssigningOutgoingMails;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkSavingOutgoingMailsEnableToContacts;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkSavingIncomingMailsEnableAutoFromContacts;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkSavingIncomingMailsEnableAutoFromUsers;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkSavingIncomingMailsEnableAutoFromCompanies;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkSavingOutgoingMailsEnableToCompanies;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkSavingOutgoingMailsEnableToUsers;
        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox gbxEmailsOutgoing;
      
    }
}
