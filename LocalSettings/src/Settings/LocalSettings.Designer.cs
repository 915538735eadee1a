namespace Settings
{
    public partial class LocalSettings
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.langGroupBox1 = new jalsaRen.Core.GUI.Common.Lang.LangGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.langGroupBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// langGroupBox1
			// 
			this.langGroupBox1.Location = new System.Drawing.Point(8, 8);
			this.langGroupBox1.Name = "langGroupBox1";
			this.langGroupBox1.Size = new System.Drawing.Size(664, 368);
			this.langGroupBox1.TabIndex = 0;
			this.langGroupBox1.Translate = "LocalSettings";
			// 
			// LocalSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(680, 382);
			this.Controls.Add(this.langGroupBox1);
			this.Name = "LocalSettings";
			this.Text = "LocalSettings";
			((System.ComponentModel.ISupportInitialize)(this.langGroupBox1)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox langGroupBox1;
    }
}
