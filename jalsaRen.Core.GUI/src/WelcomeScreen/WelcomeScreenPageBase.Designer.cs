namespace jalsaRen.Core.GUI.WelcomeScreen
{
    partial class WelcomeScreenPageBase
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
            // 
            // WelcomeScreenPageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "WelcomeScreenPageBase";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
    }
}
