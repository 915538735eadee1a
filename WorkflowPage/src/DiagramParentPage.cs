/*
 * A wizard page where the user picks the parent state of a workflow transition and, unless the
 * mode is "UsingNew", the existing target state, storing both picks in the shared DataStore. Load
 * fills the parent combo from the stored WorkflowDiagram according to "WizardMode". Each change of
 * the parent selection saves "ParentState" and rebuilds the target combo through
 * LoadExistingStates. Save stores "ParentState", then "ChildState" and a "FlowItem", which is the
 * diagram's existing flow between the two states or a newly built one. The string entry
 * "<initial>" stands for having no parent and is stored as a null ParentState.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using jalsaRen.Core.DataInterface;

namespace WorkflowPage
{
	/// <summary>
	///		Page with user interface to modify, create and delete workflowstates
	/// </summary>
	public partial class DiagramParentPage : Wizard.WizardPage
	{
		private FlowStateItem _flowStateItem = null;
		private bool _deleteFlow;

		/// <summary>
		/// These are true while Load or LoadExistingStates fill a combo. Selections made by code
		/// then fire the SelectedIndexChanged handlers without removing "ToStateGroups"; only a
		/// user's change does that.
		/// </summary>
		private bool childLoading, parentLoading;

		/// <summary>
		///		Constructor of workflow diagram page
		/// </summary>
		public DiagramParentPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private DevExpress.XtraEditors.LabelControl label1;
		private DevExpress.XtraEditors.ComboBoxEdit cmbStates;
		/// <summary>
		/// This is the flow the page was opened for. In modify and delete modes its ParentItem and
		/// ChildItem preselect the combos when DataStore holds no "ParentState" or "ChildState"
		/// yet.
		/// </summary>
		public FlowStateItem SelectedFlowItem
		{
			get { return _flowStateItem; }
			set { _flowStateItem = value; }
		}

		/// <summary>
		/// When this is set, Load writes "DeleteExisting" as the wizard mode before it reads the
		/// mode back.
		/// </summary>
		public bool DeleteFlow
		{
			get { return _deleteFlow; }
			set { _deleteFlow = value; }
		}

		public override string PageName
		{
			get { return "DiagramParentPage"; }
		}

	

		public override string HeaderText
		{
			get
			{
				if (DataStore.Contains("WizardMode") && (DataStore["WizardMode"] as string) == "DeleteExisting")
				{
					return "Please select parent state to delete";
				}
				return "Please select parent and existing workflow state";
			}
		}

		public override string WizardTitleText
		{
			get
			{
				if (!DataStore.Contains("WorkflowDiagram"))
				{
					return null;
				}
				return (DataStore["WorkflowDiagram"] as WorkflowDiagram).Name;
			}
		}

		/// <summary>
		/// "UsingNew", "UsingExisting" and "ModifyExisting" go on to the name page.
		/// "DeleteExisting", an unknown mode or a missing "WizardMode" key go straight to the
		/// summary page.
		/// </summary>
		public override string NextPage()
		{
			if (!DataStore.ContainsKey("WizardMode"))
			{
				return "DiagramSummaryPage";
			}

			string sMode = DataStore["WizardMode"] as string;
			switch (sMode)
			{
				case "UsingNew":
					return "DiagramEditNamePage";
				case "UsingExisting":
					return "DiagramEditNamePage";
				case "ModifyExisting":
					return "DiagramEditNamePage";
				case "DeleteExisting":
					return "DiagramSummaryPage";
			}

			return "DiagramSummaryPage";
		}
		#region Wizard members

		public override void Init()
		{
		}

		public override void Load()
		{
			if (!DataStore.Contains("WorkflowDiagram"))
			{
				return;
			}

			parentLoading = true;

			if (DeleteFlow)
			{
				AddToStore("WizardMode", "DeleteExisting");
			}

			string sMode = GetFromStore("WizardMode") as string;

			// In "UsingNew" mode only a parent is chosen, so the target label and combo are
			// hidden.
			cmbExistingState.Visible = lblExistingState.Visible = sMode != "UsingNew";

			WorkflowDiagram diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;
			cmbStates.Properties.Items.Clear();

			OutlookItem[] items = diagram.StateItems;
			OutlookItem selItem = null;

			if (DataStore.ContainsKey("ParentState"))
			{
				selItem = DataStore["ParentState"] as OutlookItem;
			}

			StatesComboItem curComboBoxItem = null;
			// In modify and delete modes only states with at least one resulting state appear, in
			// the diagram's order, because only those can be the parent of an existing flow.
			if (sMode == "ModifyExisting" || sMode == "DeleteExisting")
			{
				if (sMode == "DeleteExisting")
				{
					diagram.NotifyReload();
				}

				if (selItem == null && SelectedFlowItem != null)
				{
					selItem = SelectedFlowItem.ParentItem;
				}

				OutlookItem[] states = null;
				foreach (OutlookItem item in items)
				{
					states = diagram.GetResultingStates(item.ItemID);
					if (states == null || states.Length < 1)
					{
						continue;
					}
					curComboBoxItem = new StatesComboItem(item);

					cmbStates.Properties.Items.Add(curComboBoxItem);
					if (selItem != null && item.ItemID == selItem.ItemID)
					{
						cmbStates.SelectedItem = curComboBoxItem;
					}
				}

				// "<initial>" is appended last, and only when the initial pseudo-state has
				// outgoing flows.
				states = diagram.GetResultingStates("<initial>");
				if (states != null && states.Length > 0)
				{
					cmbStates.Properties.Items.Add("<initial>");
				}

				// A selected flow with no parent means it starts at the initial state. The last
				// entry is chosen, which is "<initial>" whenever it was appended above.
				if (SelectedFlowItem != null && SelectedFlowItem.ParentItem == null && selItem == null &&
					cmbStates.Properties.Items.Count > 0)
				{
					cmbStates.SelectedIndex = cmbStates.Properties.Items.Count - 1;
				}
			}
			else
			{
				if (sMode == "UsingNew")
				{
					diagram.NotifyReload();
				}
				// For new or reused states, "<initial>" always comes first and is followed by
				// every state sorted by display text.
				cmbStates.Properties.Items.Add("<initial>");

				// States are sorted by display text; several states may share the same text.
				List<StatesComboItem> values = new List<StatesComboItem>();
				foreach (OutlookItem item in items)
				{
					curComboBoxItem = new StatesComboItem(item);
					values.Add(curComboBoxItem);
				}
				values.Sort(CompareByText);

				foreach (StatesComboItem value in values)
				{
					cmbStates.Properties.Items.Add(value);
					// Here the stored parent is matched with ==, while the modify branch compares
					// ItemID values.
					if (value.Item == selItem)
					{
						cmbStates.SelectedItem = value;
					}
				}
			}
			//go to first selected state

			if (cmbStates.SelectedIndex < 0)
			{
				// With no match, the first entry is selected. This fires
				// cmbStates_SelectedIndexChanged, which, outside "UsingNew", also fills the target
				// combo.
				cmbStates.SelectedIndex = 0;
			}
			parentLoading = false;
		}

		/// <summary>
		/// The parent must be saved first, because SaveChildState reads "ParentState" back from
		/// DataStore to find the flow.
		/// </summary>
		public override void Save()
		{
			SaveParentState();

			string sMode = GetFromStore("WizardMode") as string;
			if (sMode != "UsingNew")
			{
				SaveChildState();
			}
		}

		#endregion

		private static int CompareByText(StatesComboItem a, StatesComboItem b)
		{
			return Comparer.Default.Compare(a.ToString(), b.ToString());
		}

		/// <summary>
		/// If "&lt;initial&gt;" is selected, it is a plain string, so the as-cast yields null and
		/// null is stored as "ParentState".
		/// </summary>
		private void SaveParentState()
		{
			if (cmbStates.SelectedItem == null)
			{
				return;
			}

			StatesComboItem selItem = cmbStates.SelectedItem as StatesComboItem;
			OutlookItem item = null;

			if (selItem != null)
			{
				item = selItem.Item;
			}

			AddToStore("ParentState", item);
		}

		/// <summary>
		/// Every entry in the target combo is a StatesComboItem, so the cast holds. A null parent
		/// passes a null parent id to GetFlowItem and to the new flow's ParentStatusGUID.
		/// </summary>
		private void SaveChildState()
		{
			if (cmbExistingState.SelectedItem == null)
			{
				return;
			}

			OutlookItem item = ((StatesComboItem)cmbExistingState.SelectedItem).Item;

			AddToStore("ChildState", item);

			if (!DataStore.Contains("WorkflowDiagram") || !DataStore.Contains("ParentState"))
			{
				return;
			}
			WorkflowDiagram diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;

			OutlookItem parentItem = DataStore["ParentState"] as OutlookItem;

			string parentId = null;
			if (parentItem != null)
			{
				parentId = parentItem.ItemID;
			}

			// If the diagram has no flow for this parent and child pair, a new item is built under
			// "Flows" with version 0 that links the model, parent and child ids. It is only
			// stored, not written here.
			OutlookItem flowItem = diagram.GetFlowItem(parentId, item.ItemID);
			if (flowItem == null)
			{
				flowItem = new OutlookItem();

				flowItem.ParentID = "Flows";
				flowItem["ItemVersion"] = 0;
				flowItem["ModelGUID"] = diagram.ModelItem.ItemID;
				flowItem["ParentStatusGUID"] = parentId;
				flowItem["ChildStatusGUID"] = item.ItemID;
			}
			AddToStore("FlowItem", flowItem);
		}

		#region New, Modify, Delete

		/// <summary>
		/// This fires on user picks and on selections made by Load. While parentLoading is set, the
		/// stored group permissions are kept.
		/// </summary>
		private void cmbStates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sMode = GetFromStore("WizardMode") as string;

			StatesComboItem curComboItem = cmbStates.SelectedItem as StatesComboItem;

			if (curComboItem != null)
			{
				OutlookItem parentItem = (OutlookItem)DataStore["ParentState"];
				if (DataStore.Contains("ToStateGroups") && !parentLoading)
				{
					DataStore.Remove("ToStateGroups");
				}
			}

			if (curComboItem == null && !parentLoading)
			{
				DataStore.Remove("ToStateGroups");
			}

			// Outside "UsingNew", the new parent is saved at once so LoadExistingStates can read
			// it from DataStore.
			if (sMode != "UsingNew") //modify or delete
			{
				SaveParentState();
				LoadExistingStates();
			}
		}

		/// <summary>
		/// This rebuilds the target combo for the current "ParentState". A null parent is looked up
		/// under the id "&lt;initial&gt;". For example, picking "&lt;initial&gt;" in modify mode
		/// lists diagram.GetResultingStates("&lt;initial&gt;").
		/// </summary>
		private void LoadExistingStates()
		{
			childLoading = true;
			if (!DataStore.Contains("WorkflowDiagram") || !DataStore.Contains("WizardMode") ||
				!DataStore.Contains("ParentState"))
			{
				return;
			}
			WorkflowDiagram diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;

			cmbExistingState.Properties.Items.Clear();

			OutlookItem parentItem = DataStore["ParentState"] as OutlookItem;
			string parentId = null;
			if (parentItem == null)
			{
				parentId = "<initial>";
			}
			else
			{
				parentId = parentItem.ItemID;
			}
			OutlookItem[] items = null;

			OutlookItem selItem = DataStore["ChildState"] as OutlookItem;
			StatesComboItem curComboBoxItem = null;
			string sMode = DataStore["WizardMode"] as string;

			// In modify and delete modes only the parent's existing targets are offered,
			// preselected by ItemID from "ChildState" or from SelectedFlowItem.ChildItem.
			if (sMode == "ModifyExisting" || sMode == "DeleteExisting")
			{
				items = diagram.GetResultingStates(parentId);

				if (selItem == null && SelectedFlowItem != null)
				{
					selItem = SelectedFlowItem.ChildItem;
				}

				foreach (OutlookItem item in items)
				{
					curComboBoxItem = new StatesComboItem(item);

					cmbExistingState.Properties.Items.Add(curComboBoxItem);
					if (selItem != null && item.ItemID == selItem.ItemID)
					{
						cmbExistingState.SelectedItem = curComboBoxItem;
					}
				}
			}
			else
			{
				// Otherwise every state except the parent itself is offered, sorted by text, so a
				// flow cannot lead back to its own parent.
				items = diagram.StateItems;
				List<StatesComboItem> values = new List<StatesComboItem>();

				foreach (OutlookItem item in items)
				{
					if (item != parentItem)
					{
						curComboBoxItem = new StatesComboItem(item);
						values.Add(curComboBoxItem);
					}
				}
				values.Sort(CompareByText);

				foreach (StatesComboItem value in values)
				{
					cmbExistingState.Properties.Items.Add(value);
					if (value.Item == selItem)
					{
						cmbExistingState.SelectedItem = value;
					}
				}
			}

			if (cmbExistingState.SelectedIndex < 0)
			{
				cmbExistingState.SelectedIndex = 0;
			}
			childLoading = false;
		}

		#endregion

		/// <summary>
		/// A user's change of the target state drops "ToStateGroups", so DiagramPermissionsIntoPage
		/// queries the flow's groups again.
		/// </summary>
		private void cmbExistingState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (DataStore.ContainsKey("ToStateGroups") && !childLoading)
			{
				DataStore.Remove("ToStateGroups");
			}
		}
	}
}
