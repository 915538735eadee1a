using jalsaRen.Core.GUI.Common.Controls;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
    partial class ForcePasswordChangePage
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
            this.lblWebServiceAddress = new LangLabel();
            this.passwordStrengthBar = new PasswordStrengthBar();
            this.txtNewPassword = new PasswordBox();
            this.lblValidationFailedMessage = new DevExpress.XtraEditors.LabelControl();
            this.chkRememberPassword = new LangCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWebServiceAddress
            // 
            this.lblWebServiceAddress.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblWebServiceAddress.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lblWebServiceAddress.Appearance.Options.UseFont = true;
            this.lblWebServiceAddress.Appearance.Options.UseForeColor = true;
            this.lblWebServiceAddress.Appearance.Options.UseTextOptions = true;
            this.lblWebServiceAddress.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblWebServiceAddress.Location = new System.Drawing.Point(180, 235);
            this.lblWebServiceAddress.Name = "lblWebServiceAddress";
            this.lblWebServiceAddress.Size = new System.Drawing.Size(246, 20);
            this.lblWebServiceAddress.TabIndex = 7;
            this.lblWebServiceAddress.Text = "ForcePasswordChange_NewPassword";
            this.lblWebServiceAddress.Translate = "ForcePasswordChange_NewPassword";
            // 
            // passwordStrengthBar
            // 
            this.passwordStrengthBar.Location = new System.Drawing.Point(345, 262);
            this.passwordStrengthBar.Name = "passwordStrengthBar";
            this.passwordStrengthBar.PasswordBox = this.txtNewPassword;
            this.passwordStrengthBar.Size = new System.Drawing.Size(265, 26);
            this.passwordStrengthBar.TabIndex = 12;
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.EditValue = "";
            this.txtNewPassword.Location = new System.Drawing.Point(345, 232);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtNewPassword.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.txtNewPassword.Properties.Appearance.Options.UseFont = true;
            this.txtNewPassword.Properties.Appearance.Options.UseForeColor = true;
            this.txtNewPassword.Size = new System.Drawing.Size(265, 26);
            this.txtNewPassword.TabIndex = 8;
            // 
            // lblValidationFailedMessage
            // 
            this.lblValidationFailedMessage.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblValidationFailedMessage.Appearance.ForeColor = jalsaRen.Core.Constants.CorporateIdentityColors.jalsaRenOrange;
            this.lblValidationFailedMessage.Appearance.Options.UseFont = true;
            this.lblValidationFailedMessage.Appearance.Options.UseForeColor = true;
            this.lblValidationFailedMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblValidationFailedMessage.Location = new System.Drawing.Point(345, 265);
            this.lblValidationFailedMessage.Name = "lblValidationFailedMessage";
            this.lblValidationFailedMessage.Size = new System.Drawing.Size(265, 25);
            this.lblValidationFailedMessage.TabIndex = 13;
            this.lblValidationFailedMessage.Text = "lblValidationFailedMessage";
            this.lblValidationFailedMessage.Visible = false;
            // 
            // chkRememberPassword
            // 
            this.chkRememberPassword.EditValue = true;
            this.chkRememberPassword.Location = new System.Drawing.Point(345, 294);
            this.chkRememberPassword.Name = "chkRememberPassword";
            this.chkRememberPassword.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.chkRememberPassword.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.chkRememberPassword.Properties.Appearance.Options.UseFont = true;
            this.chkRememberPassword.Properties.Appearance.Options.UseForeColor = true;
            this.chkRememberPassword.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.chkRememberPassword.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkRememberPassword.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.chkRememberPassword.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkRememberPassword.Properties.Caption = "LABEL_REMEMBER_PASSWORD";
            this.chkRememberPassword.Size = new System.Drawing.Size(265, 21);
            this.chkRememberPassword.TabIndex = 14;
            this.chkRememberPassword.Translate = "LABEL_REMEMBER_PASSWORD";
            // 
            // ForcePasswordChangePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.chkRememberPassword);
            this.Controls.Add(this.lblValidationFailedMessage);
            this.Controls.Add(this.lblWebServiceAddress);
            this.Controls.Add(this.passwordStrengthBar);
            this.Controls.Add(this.txtNewPassword);
            this.Name = "ForcePasswordChangePage";
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRememberPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private LangLabel lblWebServiceAddress;
        private PasswordStrengthBar passwordStrengthBar;
        private PasswordBox txtNewPassword;
        private DevExpress.XtraEditors.LabelControl lblValidationFailedMessage;
        private LangCheckBox chkRememberPassword;
    }
}
