#pragma warning disable 1591

namespace EFTask
{
    partial class EFTaskForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;
        private DevExpress.XtraBars.BarButtonItem recurrenceRibbonButton;
        private DevExpress.XtraBars.BarButtonItem skipOccurrenceRibbonButton;
        private jalsaRen.Core.GUI.Common.Editors.PanelControl panel;
        private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;
        private EFTask.Layout.ClassicItemDetailContainer itemDetailContainer;
        private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl;
        private DevExpress.XtraBars.BarButtonItem? markCompleteRibbonButton;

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
            pnlWorkflow = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
            panel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
            itemDetailContainer = new EFTask.Layout.ClassicItemDetailContainer();
            jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
            ((global::System.ComponentModel.ISupportInitialize)panel).BeginInit();
            panel.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)splitContainerControl).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)splitContainerControl.Panel1).BeginInit();
            splitContainerControl.Panel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)splitContainerControl.Panel2).BeginInit();
            splitContainerControl.Panel2.SuspendLayout();
            splitContainerControl.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)jalsaRenGridTabControl).BeginInit();
            SuspendLayout();
            // 
            // pnlWorkflow
            // 
            pnlWorkflow.Dock = global::System.Windows.Forms.DockStyle.Top;
            pnlWorkflow.Location = new global::System.Drawing.Point(0, 187);
            pnlWorkflow.Name = "pnlWorkflow";
            pnlWorkflow.Size = new global::System.Drawing.Size(980, 32);
            pnlWorkflow.TabIndex = 26;
            // 
            // panel
            // 
            panel.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panel.Controls.Add(splitContainerControl);
            panel.Dock = global::System.Windows.Forms.DockStyle.Fill;
            panel.Location = new global::System.Drawing.Point(0, 219);
            panel.Name = "panel";
            panel.Size = new global::System.Drawing.Size(980, 426);
            panel.TabIndex = 27;
            // 
            // splitContainerControl
            // 
            splitContainerControl.CollapsePanel = global::DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
            splitContainerControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
            splitContainerControl.Horizontal = false;
            splitContainerControl.Location = new global::System.Drawing.Point(0, 0);
            splitContainerControl.Name = "splitContainerControl";
            // 
            // splitContainerControl.Panel1
            // 
            splitContainerControl.Panel1.AutoScroll = true;
            splitContainerControl.Panel1.Controls.Add(itemDetailContainer);
            // 
            // splitContainerControl.Panel2
            // 
            splitContainerControl.Panel2.Controls.Add(jalsaRenGridTabControl);
            splitContainerControl.RegistryName = "RelationGridTabs";
            splitContainerControl.Size = new global::System.Drawing.Size(980, 426);
            splitContainerControl.SplitterPosition = 289;
            splitContainerControl.TabIndex = 2;
            // 
            // itemDetailContainer
            // 
            itemDetailContainer.Dock = global::System.Windows.Forms.DockStyle.Fill;
            itemDetailContainer.Location = new global::System.Drawing.Point(0, 0);
            itemDetailContainer.Name = "itemDetailContainer";
            itemDetailContainer.Size = new global::System.Drawing.Size(980, 289);
            itemDetailContainer.TabIndex = 2;
            // 
            // jalsaRenGridTabControl
            // 
            jalsaRenGridTabControl.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            jalsaRenGridTabControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
            jalsaRenGridTabControl.Location = new global::System.Drawing.Point(0, 0);
            jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
            jalsaRenGridTabControl.Size = new global::System.Drawing.Size(980, 127);
            jalsaRenGridTabControl.TabIndex = 3;
            jalsaRenGridTabControl.TabStop = false;
            // 
            // EFTaskForm
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(980, 669);
            Controls.Add(panel);
            Controls.Add(pnlWorkflow);
            MinimumSize = new global::System.Drawing.Size(760, 480);
            Name = "EFTaskForm";
            Text = "EFTask";
            Controls.SetChildIndex(pnlWorkflow, 0);
            Controls.SetChildIndex(panel, 0);
            ((global::System.ComponentModel.ISupportInitialize)panel).EndInit();
            panel.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)splitContainerControl.Panel1).EndInit();
            splitContainerControl.Panel1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)splitContainerControl.Panel2).EndInit();
            splitContainerControl.Panel2.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)splitContainerControl).EndInit();
            splitContainerControl.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)jalsaRenGridTabControl).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
