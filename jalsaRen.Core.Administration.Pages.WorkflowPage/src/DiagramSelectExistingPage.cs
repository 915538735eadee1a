/*
 * Lets the user pick the target state of a workflow flow, then writes that choice into the
 * wizard's shared DataStore. Load fills a combo box with candidate states and preselects the
 * current child state. In ModifyExisting and DeleteExisting modes the list holds the states the
 * diagram returns for the parent state. In other modes it holds every state except the parent.
 * Save records the chosen state as ChildState, along with the flow from the parent to it. NextPage
 * sends delete mode straight to the summary and every other mode to the name page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using DevExpress.XtraEditors;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using FlowItem = jalsaRen.Core.Administration.Wizard.Models.FlowItem;
using jalsaRen.Core.WebService;


namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramSelectExistingPage.
	/// </summary>
	public class DiagramSelectExistingPage : WizardPage, ISuppressValueChangeCheckOnChildControls
	{
		#region Control and Declarations
        /// <summary>
        /// Set while Load fills the combo. Selecting items during the fill raises
        /// SelectedIndexChanged, and this flag keeps that handler from discarding group permissions
        /// the user has not changed.
        /// </summary>
        private bool loading;
        private LangLabel label1;
        private ComboBoxEdit cmbStates;
		private System.ComponentModel.Container components = null;
		#endregion

        #region Contructors
        public DiagramSelectExistingPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

	
		#region WizardPage overrides

        public override string HelpUrl
        {
            get
            {
                return null;
            }
        }

        public override string PageName
        {
            get { return "DiagramSelectExisting"; }
        }

		public override string HeaderText
		{
            get
            {
                // Delete mode gets its own header text, so the user can see the chosen flow will
                // be removed rather than edited.
                if (DataStore.WizardMode == ChangePageActionEnum.DeleteExisting)
                {
                    return this.GetResourceString("DiagramDeleteExistingHeaderText");
                }
                return this.GetResourceString("DiagramSelectExistingHeaderText");
            } 
		}

        public override string WizardTitleText
        {
            get { return DataStore.WorkflowDiagram?.Name; }
        }

		/// <summary>
		/// Delete mode skips the name page because there is nothing left to edit.
		/// </summary>
		public override string NextPage()
		{
			if (DataStore.WizardMode != ChangePageActionEnum.DeleteExisting)
				return "DiagramEditNamePage";
			else
				return "DiagramSummaryPage";
		}

		public override void Load()
		{
            // The early returns below leave the combo's contents as they were: when no diagram is
            // loaded, in Permissions mode, or when no parent state is set.
            loading = true;
			if (DataStore.WorkflowDiagram == null)
				return;

            if (DataStore.WizardMode == ChangePageActionEnum.Permissions)
                return;

			if (DataStore.ParentState == null)
				return;

            // The combo is cleared first, so loading the page again does not list the same states
            // twice.
            cmbStates.Properties.Items.Clear();

			// The guid of the current child state, used to preselect the matching entry as the
			// list is built.
			Guid selectedChildItemGuid = DataStore.ChildState.ItemGuid;
			StateItem selectState = null;

			StateItem[] results;
			if (DataStore.WizardMode == ChangePageActionEnum.ModifyExisting || DataStore.WizardMode == ChangePageActionEnum.DeleteExisting)
			{
				// When ParentState is null, Guid.Empty is passed instead of a parent guid.
				results = DataStore.WorkflowDiagram.GetResultingStates(DataStore.ParentState?.ItemGuid ?? Guid.Empty);
				foreach (StateItem ci in results)
				{
					selectState = ci;
					cmbStates.Properties.Items.Add(selectState);
					if (ci.ItemGuid == selectedChildItemGuid)
					{
						cmbStates.SelectedItem = selectState;
					}
				}
			}
			else
			{
				results = DataStore.WorkflowDiagram.StateItems;
				foreach (StateItem ci in results)
				{
					// The parent itself is left out of the candidates.
					if (ci.ItemGuid != DataStore.ParentState?.ItemGuid)
					{
						selectState = ci;
						cmbStates.Properties.Items.Add(selectState);
						if (ci.ItemGuid == selectedChildItemGuid)
						{
							cmbStates.SelectedItem = selectState;
						}
					}
				}
			}

			// When no entry matched the stored child, the first entry is selected. For example, a
			// new flow whose child guid is not among the listed states opens with item 0 selected.
			if (cmbStates.SelectedIndex < 0)
			{
				cmbStates.SelectedIndex = 0;
			}
            loading = false;
		}

        public override bool Validate()
		{
			return true;
		}

		/// <summary>
		/// The flow is stored only when there is a selection, a diagram and a parent state. An
		/// existing flow between parent and chosen state is reused. Otherwise a new FlowItem is
		/// built from the two states and the diagram's ModelItemGuid. The summary page later saves
		/// ChildState and FlowItem.
		/// </summary>
		public override void Save()
		{
			if (cmbStates.SelectedItem == null)
				return;

            // Save new flow
            if (DataStore.WorkflowDiagram == null)
                return;

			if (DataStore.ParentState == null)
				return;

            WorkflowDiagram wd = DataStore.WorkflowDiagram;
            StateItem fromItem = DataStore.ParentState;
            StateItem selectedChildItem = (StateItem)cmbStates.SelectedItem;
            FlowItem fistFlowItem = wd.GetFlowItem(fromItem?.ItemGuid, selectedChildItem.ItemGuid);
			if (fistFlowItem == null)
			{
				fistFlowItem = new FlowItem(fromItem, selectedChildItem, wd.ModelItemGuid);
			}
            DataStore.ChildState = selectedChildItem;
            DataStore.FlowItem = fistFlowItem;
		}

        /// <summary>
        /// When the user changes the target state, the group permissions collected for the old
        /// target are dropped by setting ToStateGroups to null.
        /// </summary>
        private void cmbStates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clear flow group permissions
            if (DataStore.ToStateGroups != null && !loading)
            {
                DataStore.ToStateGroups = null;
            }
        }

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new LangLabel();
            this.cmbStates = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbStates.Properties.BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label1.Location = new System.Drawing.Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please select existing status:";
            // 
            // cmbStates
            // 
            this.cmbStates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStates.Location = new System.Drawing.Point(151, 0);
            this.cmbStates.Name = "cmbStates";
            this.cmbStates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStates.Size = new System.Drawing.Size(217, 20);
            this.cmbStates.TabIndex = 0;
            this.cmbStates.SelectedIndexChanged += new System.EventHandler(this.cmbStates_SelectedIndexChanged);
            // 
            // DiagramSelectExistingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbStates);
            this.Controls.Add(this.label1);
            this.Name = "DiagramSelectExistingPage";
            this.Size = new System.Drawing.Size(368, 384);
            this.cmbStates.Properties.EndInit();
            this.ResumeLayout(false);

		}

        #endregion
    }
}
