namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    partial class ErrorInformationProvider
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
            this.btnRefresh = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.hlShowErrorDetails = new System.Windows.Forms.LinkLabel();
            this.txtErrorDetails = new System.Windows.Forms.TextBox();
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefresh.Location = new System.Drawing.Point(0, 81);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Translate = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // hlShowErrorDetails
            // 
            this.hlShowErrorDetails.AutoSize = true;
            this.hlShowErrorDetails.Location = new System.Drawing.Point(0, 35);
            this.hlShowErrorDetails.Name = "hlShowErrorDetails";
            this.hlShowErrorDetails.Size = new System.Drawing.Size(174, 13);
            this.hlShowErrorDetails.TabIndex = 10;
            this.hlShowErrorDetails.TabStop = true;
            this.hlShowErrorDetails.Text = "Click here to show more information";
            this.hlShowErrorDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.hlShowErrorDetails_LinkClicked);
            // 
            // txtErrorDetails
            // 
            this.txtErrorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtErrorDetails.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtErrorDetails.Location = new System.Drawing.Point(0, 56);
            this.txtErrorDetails.Multiline = true;
            this.txtErrorDetails.Name = "txtErrorDetails";
            this.txtErrorDetails.ReadOnly = true;
            this.txtErrorDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtErrorDetails.Size = new System.Drawing.Size(351, 16);
            this.txtErrorDetails.TabIndex = 21;
            this.txtErrorDetails.TabStop = false;
            this.txtErrorDetails.Visible = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Appearance.Options.UseTextOptions = true;
            this.lblMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMessage.Location = new System.Drawing.Point(0, 8);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(345, 20);
            this.lblMessage.TabIndex = 22;
            this.lblMessage.Text = "lblMessage";
            // 
            // ErrorInformationProvider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtErrorDetails);
            this.Controls.Add(this.hlShowErrorDetails);
            this.Controls.Add(this.btnRefresh);
            this.Name = "ErrorInformationProvider";
            this.Size = new System.Drawing.Size(351, 104);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private jalsaRen.Core.GUI.Common.Lang.LangButton btnRefresh;
        protected System.Windows.Forms.LinkLabel hlShowErrorDetails;
        protected System.Windows.Forms.TextBox txtErrorDetails;
        private DevExpress.XtraEditors.LabelControl lblMessage;
    }
}
