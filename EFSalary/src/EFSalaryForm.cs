using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.SmartControls;

using jalsaRen.Core.GUI.Modules;

namespace EFSalary
{
    /// <summary>
    /// Class that implements the Salaries form.
    /// </summary>
    public class EFSalaryForm : OutlookForm
    {
        #region ================================= Variables ========================================

		/// <summary>
		/// Bar docked along the top edge above the panel; the constructor builds it through
		/// InitializeComponent like every other control.
		/// </summary>
		private jalsaRenWorkflowView pnlWorkflow;
		private IContainer components = null;
		private PanelControl panel;
		private jalsaRenSplitContainerControl splitContainerControl;
		/// <summary>
		/// Fills Panel2 below the splitter, holding the related-record tabs, and is kept out of the
		/// tab order.
		/// </summary>
		private jalsaRenGridTabControl jalsaRenGridTabControl;
		/// <summary>
		/// Typed as the classic layout, so this form always shows the classic detail layout,
		/// whichever layout the module would pick.
		/// </summary>
		private EFSalary.Layout.ClassicItemDetailContainer itemDetailContainer;
        #endregion

        #region ============================== Constructors =======================================

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="itemStore">Store for local copies of the Item records.</param>
        /// <param name="formManager">To manage the forms.</param>
        /// <param name="parameters">
        /// Hashtable of parameters to be passed on to the form.
        /// <list type="table">
        ///		<item><term>ActionOnLoaded</term>
        ///			<description>The enumeration (FormActions) that describes the action to be used on the default item 
        ///			when the form is shown.</description>
        ///		</item>
        /// </list>
        /// </param>
        /// <param name="itemGuid">Guid value as an ID for a new item.</param>
        /// <param name="isPrintOnly">True to disable editing and make the form read only.</param>
        public EFSalaryForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "Salaries", formManager, parameters, itemGuid, isPrintOnly)
        {          
            // Must run after the base constructor so the controls join the form the base class has
            // already set up.
            InitializeComponent();
        }

        #endregion

        #region =============================== Methods =========================================

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; child controls are disposed through
            // the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Called in both paths so the base form still frees its own resources when finalized.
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
			itemDetailContainer = new EFSalary.Layout.ClassicItemDetailContainer();
			jalsaRenGridTabControl = new jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl();
			((ISupportInitialize)(panel)).BeginInit();
			panel.SuspendLayout();
			((ISupportInitialize)(splitContainerControl)).BeginInit();
			((ISupportInitialize)(splitContainerControl.Panel1)).BeginInit();
			splitContainerControl.Panel1.SuspendLayout();
			((ISupportInitialize)(splitContainerControl.Panel2)).BeginInit();
			splitContainerControl.Panel2.SuspendLayout();
			splitContainerControl.SuspendLayout();
			((ISupportInitialize)(jalsaRenGridTabControl)).BeginInit();
			SuspendLayout();
			// 
			// pnlWorkflow
			// 
			pnlWorkflow.Dock = DockStyle.Top;
			pnlWorkflow.Location = new System.Drawing.Point(0, 187);
			pnlWorkflow.Name = "pnlWorkflow";
			pnlWorkflow.Size = new System.Drawing.Size(844, 40);
			pnlWorkflow.TabIndex = 21;
			// 
			// panel
			// 
			panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			panel.Controls.Add(splitContainerControl);
			panel.Dock = DockStyle.Fill;
			panel.Location = new System.Drawing.Point(0, 227);
			panel.Name = "panel";
			panel.Size = new System.Drawing.Size(844, 330);
			panel.TabIndex = 0;
			// 
			// splitContainerControl
			// 
			splitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
			splitContainerControl.Dock = DockStyle.Fill;
			splitContainerControl.Horizontal = false;
			splitContainerControl.Location = new System.Drawing.Point(0, 0);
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
			splitContainerControl.Size = new System.Drawing.Size(844, 330);
			splitContainerControl.SplitterPosition = 235;
			splitContainerControl.TabIndex = 2;
			// 
			// itemDetailContainer
			// 
			itemDetailContainer.Dock = DockStyle.Fill;
			itemDetailContainer.Location = new System.Drawing.Point(0, 0);
			itemDetailContainer.Name = "itemDetailContainer";
			itemDetailContainer.Size = new System.Drawing.Size(844, 235);
			itemDetailContainer.TabIndex = 2;
			// 
			// jalsaRenGridTabControl
			// 
			jalsaRenGridTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			jalsaRenGridTabControl.Dock = DockStyle.Fill;
			jalsaRenGridTabControl.Location = new System.Drawing.Point(0, 0);
			jalsaRenGridTabControl.Name = "jalsaRenGridTabControl";
			jalsaRenGridTabControl.Size = new System.Drawing.Size(844, 85);
			jalsaRenGridTabControl.TabIndex = 0;
			jalsaRenGridTabControl.TabStop = false;
			// 
			// EFSalaryForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(844, 581);
			Controls.Add(panel);
			Controls.Add(pnlWorkflow);
			MinimumSize = new System.Drawing.Size(640, 480);
			Name = "EFSalaryForm";
			Text = "EFSalaryForm";
			Controls.SetChildIndex(pnlWorkflow, 0);
			Controls.SetChildIndex(panel, 0);
			((ISupportInitialize)(panel)).EndInit();
			panel.ResumeLayout(false);
			((ISupportInitialize)(splitContainerControl.Panel1)).EndInit();
			splitContainerControl.Panel1.ResumeLayout(false);
			((ISupportInitialize)(splitContainerControl.Panel2)).EndInit();
			splitContainerControl.Panel2.ResumeLayout(false);
			((ISupportInitialize)(splitContainerControl)).EndInit();
			splitContainerControl.ResumeLayout(false);
			((ISupportInitialize)(jalsaRenGridTabControl)).EndInit();
			ResumeLayout(false);
			PerformLayout();
        }
        #endregion
    }
    #endregion
}
