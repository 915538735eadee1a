using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Forms;

namespace EFDocument
{
    /// <summary>
    /// Document form (designer).
    /// </summary>
    partial class EFDocumentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The panel control.
        /// </summary>
        private jalsaRen.Core.GUI.Common.Editors.PanelControl panel;

        #region Tabs

        private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;
        private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl;
        private EFDocument.Layout.ClassicItemDetailContainer itemDetailContainer;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if releasing managed resources, <c>false</c> otherwise.</param>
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
            this.panel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            this.itemDetailContainer = new EFDocument.Layout.ClassicItemDetailContainer();
            this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
            this.pnlWorkflow = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).BeginInit();
            this.splitContainerControl.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).BeginInit();
            this.splitContainerControl.Panel2.SuspendLayout();
            this.splitContainerControl.SuspendLayout();
            this.itemDetailContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panel.Controls.Add(this.splitContainerControl);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 219);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(820, 398);
            this.panel.TabIndex = 0;
            // 
            // splitContainerControl
            // 
            this.splitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
            this.splitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            this.splitContainerControl.Panel1.AutoScroll = true;
            this.splitContainerControl.Panel1.Controls.Add(this.itemDetailContainer);
            // 
            // splitContainerControl.Panel2
            // 
            this.splitContainerControl.Panel2.Controls.Add(this.jalsaRenGridTabControl);
            this.splitContainerControl.RegistryName = "RelationGridTabs";
            this.splitContainerControl.Size = new System.Drawing.Size(820, 398);
            this.splitContainerControl.SplitterPosition = 261;
            this.splitContainerControl.TabIndex = 1;
            // 
            // itemDetailContainer
            // 
            this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
            this.itemDetailContainer.Name = "classicItemDetailContainer1";
            this.itemDetailContainer.Size = new System.Drawing.Size(820, 261);
            this.itemDetailContainer.TabIndex = 1;
            // 
            // jalsaRenGridTabControl
            // 
            this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.jalsaRenGridTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
            this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
            this.jalsaRenGridTabControl.Size = new System.Drawing.Size(820, 127);
            this.jalsaRenGridTabControl.TabIndex = 0;
            this.jalsaRenGridTabControl.TabStop = false;
            // 
            // pnlWorkflow
            // 
            this.pnlWorkflow.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlWorkflow.Location = new System.Drawing.Point(0, 187);
            this.pnlWorkflow.Name = "pnlWorkflow";
            this.pnlWorkflow.Size = new System.Drawing.Size(820, 32);
            this.pnlWorkflow.TabIndex = 5;
            // 
            // EFDocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 641);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.pnlWorkflow);
            this.MinimumSize = new System.Drawing.Size(760, 480);
            this.Name = "EFDocumentForm";
            this.Text = "EFDocumentForm";
            this.Controls.SetChildIndex(this.pnlWorkflow, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).EndInit();
            this.splitContainerControl.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).EndInit();
            this.splitContainerControl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            this.itemDetailContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }        

        #endregion
    }
}
