/*
 * The last wizard page: it lists what the wizard collected and then writes it to the item store.
 * Load reads the shared DataStore keys (mode, diagram, groups, parent and child states, actions)
 * and builds a read-only text summary. Save either deletes the chosen flow together with its
 * related action items, or replaces the flow's group relations, links the action item to the flow
 * and saves the state, flow and action items with bumped versions. The constructor's Connection is
 * what Save uses for every store call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

using AdministrationPage;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Xml.Actions;

namespace WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramSummaryPage.
	/// </summary>
	public class DiagramSummaryPage : Wizard.WizardPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraEditors.MemoEdit txtSummary;

		public DiagramSummaryPage(jalsaRenWSManagementStore Connection)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.Connection = Connection; // it's important to store Connection to use it later (eg. in public method Save()
		}

		public override string PageName{get{return "DiagramSummaryPage";}}
		public override string HeaderText{get{return "Summary";}}
		public override string WizardTitleText
		{
			get
			{
				if(!DataStore.Contains("WorkflowDiagram")) return null;
				return ((WorkflowDiagram)DataStore["WorkflowDiagram"]).Name;
			}
		}

		public override void Load()
		{
			// Print summary
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			if(DataStore.ContainsKey("WizardMode"))
			{
				switch(DataStore["WizardMode"] as string)
				{
					case "UsingNew":
						sb.Append("** Create new flow using new state **\r\n\r\n");
						break;
					case "UsingExisting":
						sb.Append("** Create new flow using existing state **\r\n\r\n");
						break;
					case "ModifyExisting":
						sb.Append("** Modify existing flow **\r\n\r\n");
						break;
					case "DeleteExisting":
						sb.Append("** Delete exising flow **\r\n\r\n");
						break;
				}
			}

			if(DataStore.ContainsKey("WorkflowDiagram"))
			{
				WorkflowDiagram diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;
				// The blank lines between sections come from the doubled \r\n at the end of each
				// block.
				sb.AppendFormat("Diagram name: \r\n - {0}\r\n\r\n",diagram.Name);
			}

			if(DataStore.ContainsKey("ToStateGroups"))
			{
				// The direct cast throws if the key holds something other than an OutlookItem
				// array.
				OutlookItem[] groups = (OutlookItem[])DataStore["ToStateGroups"];
				sb.Append("Groups with permissions to change into this state:\r\n");
				foreach(OutlookItem group in groups)
					sb.AppendFormat(" - {0}\r\n",group["FileAs"]);
				sb.Append("\r\n");
			}

			if(DataStore.ContainsKey("ParentState"))
			{
				OutlookItem state = DataStore["ParentState"] as OutlookItem;
				string stateName = "<initial>";
				// A null ParentState means the flow starts at the diagram's beginning, shown as
				// "<initial>".
				if(state != null) stateName = state["en"] as string;
				sb.AppendFormat("Parent state:\r\n - {0} \r\n\r\n",stateName);
			}

			if(DataStore.ContainsKey("ChildState"))
			{
				OutlookItem state = DataStore["ChildState"] as OutlookItem;
				sb.AppendFormat("Child state:\r\n - {0} \r\n\r\n",state["en"] as string);
			}

			if(DataStore.ContainsKey("Actions"))
			{
				OutlookItem actionsOlItem = DataStore["Actions"] as OutlookItem;
				// The action item's "Xml" field is parsed, and only the first Before event and the
				// first After event are listed. When the parse gives null or no matching event
				// exists, only the heading is printed.
				CustomActions customActions = CustomActions.Load(actionsOlItem["Xml"] as string);
				jalsaRen.Core.Xml.Actions.Action[] actions = null;
				if(customActions != null)
				{
					foreach(Event e in customActions.EventList)
					{
						if(e.Type == jalsaRen.Core.Interfaces.ActionEventType.Before)
						{
							actions = e.ActionList;
							break;
						}
					}
				}
				sb.Append("Actions before state change:\r\n");
				if(actions != null)
				{
					foreach(jalsaRen.Core.Xml.Actions.Action action in actions)
					{
						sb.Append(ActionSummaryPage.PrintActionInfo(action));
					}
				}
				actions = null;
				if(customActions != null)
				{
					foreach(Event e in customActions.EventList)
					{
						if(e.Type == jalsaRen.Core.Interfaces.ActionEventType.After)
						{
							actions = e.ActionList;
							break;
						}
					}
				}
				sb.Append("Actions after state change:\r\n");
				if(actions != null)
				{
					foreach(jalsaRen.Core.Xml.Actions.Action action in actions)
					{
						sb.Append(ActionSummaryPage.PrintActionInfo(action));
					}
				}
			}
			// Set summary
			txtSummary.Text = sb.ToString(); 
		}


		/// <summary>
		/// Raises the item's ItemVersion by one before saving, treating a missing version as 0. A
		/// stored 3 becomes 4, and a new flow at 0 becomes 1. Absent keys and null values are
		/// skipped.
		/// </summary>
		private void SaveItem(string itemsStoreName)
		{
			if(DataStore.ContainsKey(itemsStoreName))
			{
				OutlookItem item = DataStore[itemsStoreName] as OutlookItem;
				if(item != null)
				{
					int version = 0;
					if(item["ItemVersion"] != null) version = (int) item["ItemVersion"];
					item["ItemVersion"] = version + 1;
					(this.Connection as jalsaRen.Core.WSDataInterface.jalsaRenItemStore).SaveItem(item);
				}
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted filter literal; for example,
		/// O'Neil becomes O''Neil.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			if(value == null) return null;
			return value.Replace("'", "''");
		}

		public override void Save()
		{
			// Delete mode removes the FlowItem chosen on the select page. Its linked
			// WORKFLOWACTION items are deleted from "Actions" first, then the flow from "Flows".
			if(DataStore.ContainsKey("WizardMode") && (DataStore["WizardMode"] as string) == "DeleteExisting" && DataStore.ContainsKey("FlowItem"))
			{
				OutlookItem flowItem = DataStore["FlowItem"] as OutlookItem;
				OutlookItem[] relatedActions = Connection.GetRelatedItems(flowItem,"Actions","WORKFLOWACTION");
				if(relatedActions != null && relatedActions.Length > 0)
				{
					foreach(OutlookItem relatedAction in relatedActions)
					{
						(this.Connection as jalsaRen.Core.WSDataInterface.jalsaRenItemStore).DeleteItem(relatedAction.ItemID,"Actions");
					}
				}
				(this.Connection as jalsaRen.Core.WSDataInterface.jalsaRenItemStore).DeleteItem(flowItem.ItemID,"Flows");
			}
			else
			{
				// Relations between items are created through the Users/Groups relation helper.
				ItemRelations relations = new ItemRelations(Connection,"Users","Groups");
				// Save groups for "flow - state" permissions
				if(DataStore.ContainsKey("ToStateGroups") && DataStore.ContainsKey("FlowItem"))
				{
					OutlookItem flow = DataStore["FlowItem"] as OutlookItem;
					OutlookItem[] groups = (OutlookItem[])DataStore["ToStateGroups"];
					// Groups the user removed. Every relation between any of them and the flow is
					// deleted before the current groups are linked again.
					OutlookItem[] groups_remove = (OutlookItem[])DataStore["ToStateGroupsRemove"];
					// Remove old relations
					if(groups_remove.Length > 0)
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						foreach(OutlookItem group in groups_remove)
						{
							if(sb.Length > 0) sb.Append(", ");
							sb.AppendFormat("'{0}'", EscapeFilterValue(group.ItemID));
						}
						// Relations may be stored in either direction, so both are matched. For
						// groups g1, g2 and flow f this gives (ItemGUID1 IN ('g1', 'g2') AND
						// ItemGUID2 = 'f') OR (ItemGUID1 = 'f' AND ItemGUID2 IN ('g1', 'g2')).
						string filter = string.Format("(ItemGUID1 IN ({0}) AND ItemGUID2 = '{1}') OR (ItemGUID1 = '{1}' AND ItemGUID2 IN ({0}))",sb.ToString(),EscapeFilterValue(flow.ItemID));
						OutlookItem[] relations_remove = (this.Connection as jalsaRen.Core.WSDataInterface.jalsaRenItemStore).SearchItems(filter,"Relations");
						jalsaRen.Core.RelationsManager.RemoveRelations(this.Connection,relations_remove);
					}
					// Save new relations
					foreach(OutlookItem group in groups)
					{
						// Every currently selected group gets a GENERAL relation to the flow, with
						// the group as first item.
						relations.CreateRelation(group.ItemID,flow.ItemID,"GENERAL","Groups","Flows");
					}
				}
				// Save link for action's starter
				if(DataStore.ContainsKey("Actions") && DataStore.ContainsKey("FlowItem"))
				{
					OutlookItem flow = DataStore["FlowItem"] as OutlookItem;
					OutlookItem action = DataStore["Actions"] as OutlookItem;
					// Check if Flows has any starting action
					string filter = string.Format("(ItemGUID1 = '{0}' AND ItemGUID2 = '{1}')",EscapeFilterValue(action.ItemID),EscapeFilterValue(flow.ItemID));
					System.Data.DataSet relationSet = (this.Connection as jalsaRen.Core.WSDataInterface.jalsaRenItemStore).SearchItemsIntoDataSet(filter,"Relations");
					// Only the action-to-flow direction is searched. If no row is found,
					// IsRelation is checked before creating the link, so the same WORKFLOWACTION
					// relation is not added twice.
					if(relationSet == null || relationSet.Tables == null || relationSet.Tables[0].Rows == null  || relationSet.Tables[0].Rows.Count == 0)
					{
						// Check if this relation doesn't exist (because it is saved after every page that finished)
						bool relExists = relations.IsRelation(action.ItemID,flow.ItemID);
						if(!relExists) relations.CreateRelation(action.ItemID,flow.ItemID,"WORKFLOWACTION","Actions","Flows");
					}
				}
				// Save items in item store
				SaveItem("ChildState");
				SaveItem("ParentState");
				SaveItem("FlowItem");
				SaveItem("Actions");
			}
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
			this.txtSummary = new DevExpress.XtraEditors.MemoEdit();
			((System.ComponentModel.ISupportInitialize)(this.txtSummary.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// txtSummary
			// 
			this.txtSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSummary.EditValue = "";
			this.txtSummary.Location = new System.Drawing.Point(8, 8);
			this.txtSummary.Name = "txtSummary";
			this.txtSummary.Properties.ReadOnly = true;
			this.txtSummary.Size = new System.Drawing.Size(517, 360);
			this.txtSummary.TabIndex = 0;
			// 
			// DiagramSummaryPage
			// 
			this.Controls.Add(this.txtSummary);
			this.Name = "DiagramSummaryPage";
			this.Size = new System.Drawing.Size(544, 376);
			((System.ComponentModel.ISupportInitialize)(this.txtSummary.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
