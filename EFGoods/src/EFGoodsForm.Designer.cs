namespace EFGoods
{
  partial class EFGoodsForm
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pnlWorkflow = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
      this.mainPanel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
      this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
      this.itemDetailContainer = new EFGoods.Layout.ClassicItemDetailContainer();
      this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
      ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).BeginInit();
      this.mainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).BeginInit();
      this.splitContainerControl.Panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).BeginInit();
      this.splitContainerControl.Panel2.SuspendLayout();
      this.splitContainerControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlWorkflow
      // 
      this.pnlWorkflow.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlWorkflow.Location = new System.Drawing.Point(0, 187);
      this.pnlWorkflow.Name = "pnlWorkflow";
      this.pnlWorkflow.Size = new System.Drawing.Size(786, 40);
      this.pnlWorkflow.TabIndex = 21;

      // 
      // mainPanel
      // 
      this.mainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.mainPanel.Controls.Add(this.splitContainerControl);
      this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainPanel.Location = new System.Drawing.Point(0, 227);
      this.mainPanel.Name = "mainPanel";
      this.mainPanel.Size = new System.Drawing.Size(786, 344);
      this.mainPanel.TabIndex = 0;
      // 
      // splitContainerControl
      // 
      this.splitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
      this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerControl.Horizontal = false;
      this.splitContainerControl.Location = new System.Drawing.Point(0, 0);
      this.splitContainerControl.Name = "splitContainerControl";
      this.splitContainerControl.RegistryName = "RelationGridTabs";
      // 
      // splitContainerControl.Panel1
      // 
      this.splitContainerControl.Panel1.AutoScroll = true;
      this.splitContainerControl.Panel1.Controls.Add(this.itemDetailContainer);
      // 
      // splitContainerControl.Panel2
      // 
      this.splitContainerControl.Panel2.Controls.Add(this.jalsaRenGridTabControl);
      this.splitContainerControl.Size = new System.Drawing.Size(786, 344);

      this.splitContainerControl.SplitterPosition = 264;
      this.splitContainerControl.TabIndex = 1;
      // 
      // itemDetailContainer
      // 
      this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
      this.itemDetailContainer.Name = "itemDetailContainer";
      this.itemDetailContainer.Size = new System.Drawing.Size(786, 264);
      this.itemDetailContainer.TabIndex = 1;
      // 
      // jalsaRenGridTabControl
      // 
      this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
      this.jalsaRenGridTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
      this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
      this.jalsaRenGridTabControl.Size = new System.Drawing.Size(786, 70);
      this.jalsaRenGridTabControl.TabIndex = 0;
      this.jalsaRenGridTabControl.TabStop = false;
      // 
      // EFGoodsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(786, 595);
      this.Controls.Add(this.mainPanel);
      this.Controls.Add(this.pnlWorkflow);
      this.Text = "EFGoodsForm";
      this.Controls.SetChildIndex(this.pnlWorkflow, 0);
      this.Controls.SetChildIndex(this.mainPanel, 0);
      this.MinimumSize = new System.Drawing.Size(640, 480);
      this.Name = "EFGoodsForm";

      ((System.ComponentModel.ISupportInitialize)(this.mainPanel)).EndInit();
      this.mainPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).EndInit();
      this.splitContainerControl.Panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).EndInit();
      this.splitContainerControl.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
      this.splitContainerControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).EndInit();

      this.ResumeLayout(false);
      this.PerformLayout();

    }


    #endregion

  }
}
