namespace LocalSettings
{
    public partial class EFLocalSettings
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
			this.jalsaRenGridTabControl1 = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			((System.ComponentModel.ISupportInitialize)(this.langGroupBox1)).BeginInit();
			this.langGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl1)).BeginInit();
			this.jalsaRenGridTabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// langGroupBox1
			// 
			this.langGroupBox1.Controls.Add(this.jalsaRenGridTabControl1);
			this.langGroupBox1.Location = new System.Drawing.Point(8, 8);
			this.langGroupBox1.Name = "langGroupBox1";
			this.langGroupBox1.Size = new System.Drawing.Size(504, 336);
			this.langGroupBox1.TabIndex = 0;
			this.langGroupBox1.Translate = "LocalSettings";
			this.langGroupBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.langGroupBox1_Paint);
			// 
			// jalsaRenGridTabControl1
			// 
			this.jalsaRenGridTabControl1.Location = new System.Drawing.Point(8, 24);
			this.jalsaRenGridTabControl1.Name = "jalsaRenGridTabControl1";
			this.jalsaRenGridTabControl1.SelectedTabPage = this.xtraTabPage1;
			this.jalsaRenGridTabControl1.Size = new System.Drawing.Size(488, 300);
			this.jalsaRenGridTabControl1.TabIndex = 0;
			this.jalsaRenGridTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
			this.jalsaRenGridTabControl1.Text = "Synchronization";
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size(479, 269);
			this.xtraTabPage1.Text = "Synchronization";
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Name = "xtraTabPage2";
			this.xtraTabPage2.Size = new System.Drawing.Size(479, 269);
			this.xtraTabPage2.Text = "Behaviour";
			// 
			// EFLocalSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(520, 350);
			this.Controls.Add(this.langGroupBox1);
			this.Name = "EFLocalSettings";
			this.Text = "EFLocalSettings";
			((System.ComponentModel.ISupportInitialize)(this.langGroupBox1)).EndInit();
			this.langGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl1)).EndInit();
			this.jalsaRenGridTabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        private jalsaRen.Core.GUI.Common.Lang.LangGroupBox langGroupBox1;
        private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
    }
}
