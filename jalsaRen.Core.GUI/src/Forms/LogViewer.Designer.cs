namespace jalsaRen.Core.GUI.Forms
{
  partial class LogViewer
  {
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraRichEdit.RichEditControl richEditControl;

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
      this.richEditControl = new DevExpress.XtraRichEdit.RichEditControl();
      this.SuspendLayout();
      // 
      // richEditControl
      // 
      this.richEditControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
      this.richEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.richEditControl.Location = new System.Drawing.Point(0, 0);
      this.richEditControl.Name = "richEditControl";
      this.richEditControl.Options.DocumentCapabilities.Comments = DevExpress.XtraRichEdit.DocumentCapability.Disabled;
      this.richEditControl.ReadOnly = true;
      this.richEditControl.ShowCaretInReadOnly = false;
      this.richEditControl.Size = new System.Drawing.Size(1238, 818);
      this.richEditControl.TabIndex = 0;
      this.richEditControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LogViewer_KeyDown);
      // 
      // LogViewer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1238, 818);
      this.Controls.Add(this.richEditControl);
      this.Name = "LogViewer";
      this.Text = "LogViewer";
      this.Load += new System.EventHandler(this.LogViewer_Load);
      this.Shown += new System.EventHandler(this.LogViewer_Shown);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LogViewer_KeyDown);
      this.ResumeLayout(false);
    }
  }
}
