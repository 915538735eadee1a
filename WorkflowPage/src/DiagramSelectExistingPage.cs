/*
 * A wizard page that lets the user pick a child state for the parent state held in the shared
 * DataStore. Load fills the combo box from the WorkflowDiagram. In modify and delete modes only
 * states reached from the parent are offered; otherwise every diagram state except the parent is
 * offered. Save writes the chosen ChildState back, then looks up the flow linking parent and
 * child, or builds an unsaved one, and stores it as FlowItem for the summary page to persist or
 * delete.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

using jalsaRen.Core.DataInterface;

namespace WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramSelectExistingPage.
	/// </summary>
	public class DiagramSelectExistingPage : Wizard.WizardPage
	{
		/// <summary>
		/// Stays true while Load fills the combo box, so that cmbStates_SelectedIndexChanged can
		/// tell selections made in code from ones the user makes.
		/// </summary>
		private bool loading = false;
		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.ComboBoxEdit cmbStates;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DiagramSelectExistingPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public override string PageName{get{return "DiagramSelectExisting";}}
		public override string HeaderText
		{
			get
			{
				// When the key is absent or the value is not a string, the cast gives null and the
				// plain header is shown.
				if(DataStore.Contains("WizardMode") && (DataStore["WizardMode"] as string) == "DeleteExisting")
					return "Existing workflow state to delete";
				return "Existing workflow state";
			}
		}
		public override string WizardTitleText
		{
			get
			{
				if(!DataStore.Contains("WorkflowDiagram")) return null;
				return ((WorkflowDiagram)DataStore["WorkflowDiagram"]).Name;
			}
		}
		public override string NextPage()
		{
			// Delete mode goes straight to the summary page because there is no name to edit.
			// Every other mode, including a missing WizardMode, goes to the name page.
			if(!DataStore.ContainsKey("WizardMode") || (DataStore["WizardMode"] as string) != "DeleteExisting") return "DiagramEditNamePage";
			return "DiagramSummaryPage";
		}
		public override void Init()
		{
		}
		public override void Load()
		{
			loading = true;

			// Load existing workflow states
			if(!DataStore.Contains("WorkflowDiagram") || !DataStore.Contains("WizardMode") || !DataStore.Contains("ParentState")) return;
			
			WorkflowDiagram Diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;
			
			cmbStates.Properties.Items.Clear();

			OutlookItem parent =  DataStore["ParentState"] as OutlookItem;
			string parentItemID = null;
			// No parent is looked up under the literal key "<initial>". For example, a null
			// ParentState makes GetResultingStates("<initial>") list the first states of the
			// diagram.
			if(parent == null)
				parentItemID = "<initial>";
			else
				parentItemID = parent.ItemID;

			OutlookItem[] items = null;

			OutlookItem childItem = DataStore["ChildState"] as OutlookItem;

			StatesComboItem item = null;
			switch(DataStore["WizardMode"] as string)
			{
				case "ModifyExisting":
				case "DeleteExisting":
					// Only existing transitions out of the parent can be modified or deleted, so
					// the list is limited to the parent's resulting states.
					items = Diagram.GetResultingStates(parentItemID);
					foreach(OutlookItem i in items)
					{
						item = new StatesComboItem(i);
						cmbStates.Properties.Items.Add(item);
						// Preselects the state chosen on an earlier visit, so returning to this
						// page keeps the user's choice.
						if(i == childItem) cmbStates.SelectedItem = item;
					}
					break;
				default:
					items = Diagram.StateItems;
					foreach(OutlookItem i in items)
					{
						// The parent itself is skipped, so no flow can lead from a state to the
						// same state.
						if(i == parent) continue;
						item = new StatesComboItem(i);
						cmbStates.Properties.Items.Add(item);
						if(i == childItem) cmbStates.SelectedItem = item;
					}
					break;
			}

			// This falls back to the first state when nothing was preselected; an empty list is
			// left with no selection.
			if(cmbStates.SelectedIndex < 0 && cmbStates.Properties.Items.Count > 0) cmbStates.SelectedIndex = 0;

			loading = false;
		}
		public override void Save()
		{
			// Save child state
			if(cmbStates.SelectedItem == null) return;
			// The cast holds because Load only adds StatesComboItem entries.
			OutlookItem childItem = ((StatesComboItem)cmbStates.SelectedItem).Item;
			AddToStore("ChildState", childItem);

			// Save flow item
			if(!DataStore.Contains("WorkflowDiagram") || !DataStore.Contains("ParentState")) return;
			WorkflowDiagram Diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;
			OutlookItem parent =  DataStore["ParentState"] as OutlookItem;
			string parentItemID = null;
			// Unlike Load, a missing parent stays null here, and that null is passed to
			// GetFlowItem and stored as ParentStatusGUID.
			if(parent != null) parentItemID = parent.ItemID;
			OutlookItem flowItem = Diagram.GetFlowItem(parentItemID, childItem.ItemID);
			if(flowItem == null)
			{
				// Flow item doesn't exist
				flowItem = new OutlookItem();
				// The new flow exists only in memory for now. It starts at ItemVersion 0, so
				// DiagramSummaryPage.SaveItem writes it with version 1.
				flowItem.ParentID = "Flows";
				flowItem["ItemVersion"] = 0;
				flowItem["ModelGUID"] = Diagram.ModelItem.ItemID;
				flowItem["ParentStatusGUID"] = parentItemID;
				flowItem["ChildStatusGUID"] = childItem.ItemID;
			}
			AddToStore("FlowItem", flowItem);
		}

		private void cmbStates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the child by hand drops any group permissions gathered for the earlier
			// choice, so the summary and Save no longer apply them. Selections made during Load
			// are ignored.
			if(DataStore.ContainsKey("ToStateGroups") && !loading) DataStore.Remove("ToStateGroups");
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new DevExpress.XtraEditors.LabelControl();
			this.cmbStates = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.cmbStates.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(134, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Please select existing state:";
			// 
			// cmbStates
			// 
			this.cmbStates.Location = new System.Drawing.Point(208, 72);
			this.cmbStates.Name = "cmbStates";
			this.cmbStates.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
			this.cmbStates.Size = new System.Drawing.Size(192, 20);
			this.cmbStates.TabIndex = 1;
			this.cmbStates.SelectedIndexChanged += new System.EventHandler(this.cmbStates_SelectedIndexChanged);
			// 
			// DiagramSelectExistingPage
			// 
			this.Controls.Add(this.cmbStates);
			this.Controls.Add(this.label1);
			this.Name = "DiagramSelectExistingPage";
			this.Size = new System.Drawing.Size(576, 384);
			((System.ComponentModel.ISupportInitialize)(this.cmbStates.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
	/// <summary>
	/// Combo box entry that shows the state's English ("en") text and keeps the underlying
	/// OutlookItem for Save.
	/// </summary>
	public class StatesComboItem
	{
		public override string ToString(){return Item["en"] as string;}
		public OutlookItem Item;
		public StatesComboItem(OutlookItem olItem)
		{
			Item = olItem;
		}
	}
}
