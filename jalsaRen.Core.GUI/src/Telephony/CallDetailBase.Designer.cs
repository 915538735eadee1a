namespace jalsaRen.Core.GUI.Telephony
{
	partial class CallDetailBase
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
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "InboundCallDetailBase";
			this.Size = new System.Drawing.Size(258, 25);
			this.ResumeLayout(false);
		}
	}
}
