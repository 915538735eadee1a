namespace EFLead
{
    partial class EFLeadForm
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
            this.pTopInformation = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            this.itemDetailContainer = new EFLead.Layout.ClassicItemDetailContainer();
            this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
            this.pnlWorkflow = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
            ((System.ComponentModel.ISupportInitialize)(this.pTopInformation)).BeginInit();
            this.pTopInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel1)).BeginInit();
            this.splitContainerControl.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl.Panel2)).BeginInit();
            this.splitContainerControl.Panel2.SuspendLayout();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // pTopInformation
            // 
            this.pTopInformation.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pTopInformation.Controls.Add(this.splitContainerControl);
            this.pTopInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTopInformation.Location = new System.Drawing.Point(0, 219);
            this.pTopInformation.Name = "pTopInformation";
            this.pTopInformation.Size = new System.Drawing.Size(924, 438);
            this.pTopInformation.TabIndex = 1;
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
            this.splitContainerControl.Size = new System.Drawing.Size(924, 438);
            this.splitContainerControl.SplitterPosition = 284;
            this.splitContainerControl.TabIndex = 3;
            // 
            // itemDetailContainer
            // 
            this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
            this.itemDetailContainer.Name = "itemDetailContainer";
            this.itemDetailContainer.Size = new System.Drawing.Size(924, 284);
            this.itemDetailContainer.TabIndex = 0;
            // 
            // jalsaRenGridTabControl
            // 
            this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.jalsaRenGridTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
            this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
            this.jalsaRenGridTabControl.Size = new System.Drawing.Size(924, 144);
            this.jalsaRenGridTabControl.TabIndex = 0;
            this.jalsaRenGridTabControl.TabStop = false;
            // 
            // pnlWorkflow
            // 
            this.pnlWorkflow.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlWorkflow.Location = new System.Drawing.Point(0, 187);
            this.pnlWorkflow.Name = "pnlWorkflow";
            this.pnlWorkflow.Size = new System.Drawing.Size(924, 32);
            this.pnlWorkflow.TabIndex = 0;
            // 
            // EFLeadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(924, 681);
            this.Controls.Add(this.pTopInformation);
            this.Controls.Add(this.pnlWorkflow);
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "EFLeadForm";
            this.Text = "Lead";
            this.Controls.SetChildIndex(this.pnlWorkflow, 0);
            this.Controls.SetChildIndex(this.pTopInformation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pTopInformation)).EndInit();
            this.pTopInformation.ResumeLayout(false);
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

        private jalsaRen.Core.GUI.Common.Editors.PanelControl pTopInformation;
        private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;
        private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl;
        private Layout.ClassicItemDetailContainer itemDetailContainer;
    }
}
