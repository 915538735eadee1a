namespace EFJournal
{
    partial class EFJournalForm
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
            this.panel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            this.itemDetailContainer = new global::EFJournal.Layout.ClassicItemDetailContainer();
            this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.Panel1.SuspendLayout();
            this.splitContainerControl.Panel2.SuspendLayout();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlWorkflow
            // 
            this.pnlWorkflow.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlWorkflow.Location = new System.Drawing.Point(0, 188);
            this.pnlWorkflow.Name = "pnlWorkflow";
            this.pnlWorkflow.Size = new System.Drawing.Size(650, 40);
            this.pnlWorkflow.TabIndex = 2;
            // 
            // panel
            // 
            this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panel.Controls.Add(this.splitContainerControl);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 228);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(650, 289);
            this.panel.TabIndex = 3;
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
            this.splitContainerControl.Size = new System.Drawing.Size(650, 289);
            this.splitContainerControl.SplitterPosition = 189;
            this.splitContainerControl.TabIndex = 1;
            // 
            // itemDetailContainer
            // 
            this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
            this.itemDetailContainer.Name = "itemDetailContainer";
            this.itemDetailContainer.Size = new System.Drawing.Size(650, 189);
            this.itemDetailContainer.TabIndex = 2;
            // 
            // jalsaRenGridTabControl
            // 
            this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.jalsaRenGridTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
            this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
            this.jalsaRenGridTabControl.Size = new System.Drawing.Size(650, 95);
            this.jalsaRenGridTabControl.TabIndex = 0;
            this.jalsaRenGridTabControl.TabStop = false;
            // 
            // EFJournalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 517);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.pnlWorkflow);
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "EFJournalForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "EFJournalForm";
            this.Controls.SetChildIndex(this.pnlWorkflow, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.panel.ResumeLayout(false);
            this.splitContainerControl.Panel1.ResumeLayout(false);
            this.splitContainerControl.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private jalsaRen.Core.GUI.Common.Editors.PanelControl panel;
        private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;
        private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl;
        private global::EFJournal.Layout.ClassicItemDetailContainer itemDetailContainer;
    }
}
