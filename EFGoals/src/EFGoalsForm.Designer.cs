using EFGoals.Layout;

using System;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;

namespace EFGoals
{
	partial class EFGoalsForm
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public EFGoalsForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, System.Collections.Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false) :
			base(itemStore, "Goals", formManager, parameters, itemGuid, isPrintOnly)
		{
			InitializeComponent();
		}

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

		#region Generated code

		private void InitializeComponent()
		{
			this.pnlWorkflow = new jalsaRen.Core.GUI.jalsaRenWorkflowView();
			this.panel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
			this.splitContainerControl = new jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl();
			this.itemDetailContainer = new ClassicItemDetailContainer();
			this.jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
			((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
			this.panel.SuspendLayout();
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
			this.pnlWorkflow.Size = new System.Drawing.Size(804, 40);
			this.pnlWorkflow.TabIndex = 21;
			// 
			// panel
			// 
			this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panel.Controls.Add(this.splitContainerControl);
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 227);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(804, 270);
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
			this.splitContainerControl.Size = new System.Drawing.Size(804, 270);
			this.splitContainerControl.SplitterPosition = 224;
			this.splitContainerControl.TabIndex = 2;
			// 
			// itemDetailContainer
			// 
			this.itemDetailContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.itemDetailContainer.Location = new System.Drawing.Point(0, 0);
			this.itemDetailContainer.Name = "itemDetailContainer";
			this.itemDetailContainer.Size = new System.Drawing.Size(804, 224);
			this.itemDetailContainer.TabIndex = 1;
			// 
			// jalsaRenGridTabControl
			// 
			this.jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.jalsaRenGridTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
			this.jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
			this.jalsaRenGridTabControl.Size = new System.Drawing.Size(804, 36);
			this.jalsaRenGridTabControl.TabIndex = 0;
			this.jalsaRenGridTabControl.TabStop = false;
			// 
			// EFGoalsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(804, 521);
			this.Controls.Add(this.panel);
			this.Controls.Add(this.pnlWorkflow);
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "EFGoalsForm";
			this.Text = "EFGoals";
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
			((System.ComponentModel.ISupportInitialize)(this.jalsaRenGridTabControl)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;
		private PanelControl panel;
		private jalsaRenSplitContainerControl splitContainerControl;
		private jalsaRenGridTabControl jalsaRenGridTabControl;
		private ClassicItemDetailContainer itemDetailContainer;
		#endregion
	}
}
