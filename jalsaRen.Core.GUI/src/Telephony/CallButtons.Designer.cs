namespace jalsaRen.Core.GUI.Telephony
{
	partial class CallButtons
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
			this.components = new System.ComponentModel.Container();
			this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.callTimer = new System.Windows.Forms.Timer(this.components);
			this.btnNewJournal = new jalsaRen.Core.GUI.Telephony.CallSimpleButton();
			this.btnAnswer = new jalsaRen.Core.GUI.Telephony.CallSimpleButton();
			this.btnEndCall = new jalsaRen.Core.GUI.Telephony.CallSimpleButton();
			this.layoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// layoutPanel
			// 
			this.layoutPanel.ColumnCount = 3;
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.layoutPanel.Controls.Add(this.btnNewJournal, 0, 0);
			this.layoutPanel.Controls.Add(this.btnAnswer, 0, 0);
			this.layoutPanel.Controls.Add(this.btnEndCall, 2, 0);
			this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.layoutPanel.Location = new System.Drawing.Point(0, 0);
			this.layoutPanel.Name = "layoutPanel";
			this.layoutPanel.RowCount = 1;
			this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutPanel.Size = new System.Drawing.Size(351, 47);
			this.layoutPanel.TabIndex = 0;
			// 
			// callTimer
			// 
			this.callTimer.Tick += new System.EventHandler(this.callTimer_Tick);
			// 
			// btnNewJournal
			// 
			this.btnNewJournal.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnNewJournal.Appearance.BackColor = System.Drawing.Color.FromArgb(4, 162, 4);
			this.btnNewJournal.Appearance.BorderColor = System.Drawing.Color.FromArgb(4, 162, 4);
			this.btnNewJournal.Appearance.FontSizeDelta = 3;
			this.btnNewJournal.Appearance.ForeColor = System.Drawing.Color.White;
			this.btnNewJournal.Appearance.Options.UseBackColor = true;
			this.btnNewJournal.Appearance.Options.UseBorderColor = true;
			this.btnNewJournal.Appearance.Options.UseForeColor = true;
			this.btnNewJournal.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.btnNewJournal.Location = new System.Drawing.Point(120, 3);
			this.btnNewJournal.Name = "btnNewJournal";
			this.btnNewJournal.Size = new System.Drawing.Size(111, 40);
			this.btnNewJournal.TabIndex = 6;
			this.btnNewJournal.Text = "AnswerWithNewJournal";
			this.btnNewJournal.Translate = "AnswerWithNewJournal";
			// 
			// btnAnswer
			// 
			this.btnAnswer.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnAnswer.Appearance.BackColor = System.Drawing.Color.FromArgb(4, 162, 4);
			this.btnAnswer.Appearance.BorderColor = System.Drawing.Color.FromArgb(4, 162, 4);
			this.btnAnswer.Appearance.FontSizeDelta = 6;
			this.btnAnswer.Appearance.ForeColor = System.Drawing.Color.White;
			this.btnAnswer.Appearance.Options.UseBackColor = true;
			this.btnAnswer.Appearance.Options.UseBorderColor = true;
			this.btnAnswer.Appearance.Options.UseForeColor = true;
			this.btnAnswer.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.btnAnswer.Location = new System.Drawing.Point(3, 3);
			this.btnAnswer.Name = "btnAnswer";
			this.btnAnswer.Size = new System.Drawing.Size(111, 40);
			this.btnAnswer.TabIndex = 5;
			this.btnAnswer.Text = "Answer";
			this.btnAnswer.Translate = "Answer";
			// 
			// btnEndCall
			// 
			this.btnEndCall.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.btnEndCall.Appearance.BackColor = System.Drawing.Color.FromArgb(226, 29, 77);
			this.btnEndCall.Appearance.BorderColor = System.Drawing.Color.FromArgb(226, 29, 77);
			this.btnEndCall.Appearance.FontSizeDelta = 6;
			this.btnEndCall.Appearance.ForeColor = System.Drawing.Color.White;
			this.btnEndCall.Appearance.Options.UseBackColor = true;
			this.btnEndCall.Appearance.Options.UseBorderColor = true;
			this.btnEndCall.Appearance.Options.UseForeColor = true;
			this.btnEndCall.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.btnEndCall.Location = new System.Drawing.Point(237, 3);
			this.btnEndCall.Name = "btnEndCall";
			this.btnEndCall.Size = new System.Drawing.Size(111, 40);
			this.btnEndCall.TabIndex = 7;
			this.btnEndCall.Text = "EndCall";
			this.btnEndCall.Translate = "EndCall";
			// 
			// CallButtons
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutPanel);
			this.MaximumSize = new System.Drawing.Size(0, 46);
			this.MinimumSize = new System.Drawing.Size(351, 46);
			this.Name = "CallButtons";
			this.Size = new System.Drawing.Size(351, 46);
			this.layoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TableLayoutPanel layoutPanel;
		private CallSimpleButton btnAnswer;
		private CallSimpleButton btnNewJournal;
		private CallSimpleButton btnEndCall;
		private System.Windows.Forms.Timer callTimer;
	}
}
