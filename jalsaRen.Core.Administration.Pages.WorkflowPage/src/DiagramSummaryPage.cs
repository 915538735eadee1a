/*
 * Final wizard page, which shows and commits everything gathered in the shared DataStore. Load
 * builds a read-only text summary: a mode heading, the diagram name, permission groups, parent and
 * child states, and the actions run before and after the status change. Save does nothing.
 * CommitChanges does the persisting through the connection passed to the constructor. In delete
 * mode it removes the flow and its actions. Otherwise it saves child state, parent state, flow and
 * actions in that order, then brings the flow's group relations up to date.
 */
using System;
using System.ComponentModel;
using System.Text;
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Enums;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Xml.Actions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramSummaryPage.
	/// </summary>
	public class DiagramSummaryPage : WizardPage, IFinalPage, ISuppressValueChangeCheckOnChildControls
	{
		#region Control and Declarations
		private DevExpress.XtraEditors.MemoEdit txtSummary;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
        public DiagramSummaryPage(jalsaRenWSManagementStore Connection)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.Connection = Connection;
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
            get { return "DiagramSummaryPage"; }
        }

		public override string HeaderText
		{
			get { return this.GetResourceString("ActionSummaryHeaderText"); } 
		}

        public override string WizardTitleText
        {
            get { return DataStore.WorkflowDiagram?.Name; }
        }

		public override void Load()
		{
			StringBuilder sb = new StringBuilder();

			// Only CreateNewFlow, ModifyExisting and DeleteExisting get a heading. Any other mode
			// starts directly with the diagram name.
			switch (DataStore.WizardMode)
			{
				case ChangePageActionEnum.CreateNewFlow:
					sb.AppendFormat("** {0} **", this.GetResourceString("SummaryCreateNewFlow"));
					// AppendLine of Environment.NewLine writes two line breaks, leaving a blank
					// line after the heading.
					sb.AppendLine(Environment.NewLine);
					break;
				
				case ChangePageActionEnum.ModifyExisting:
					sb.AppendFormat("** {0} **", this.GetResourceString("SummaryModifyExistingFlow"));
					sb.AppendLine(Environment.NewLine);
					break;

				case ChangePageActionEnum.DeleteExisting:
					sb.AppendFormat("** {0} **", this.GetResourceString("SummaryDeleteExistingFlow"));
					sb.AppendLine(Environment.NewLine);
					break;
			}
			
			if (DataStore.WorkflowDiagram != null)
			{
				sb.Append(this.GetResourceString("SummaryDiagramName") + " " + Environment.NewLine + " - " + DataStore.WorkflowDiagram.Name);
				sb.AppendLine(Environment.NewLine);
			}

			// Groups are listed one per line as " - FileAs", followed by a blank line.
			if (DataStore.ToStateGroups != null)
			{
				GroupItem[] groups = DataStore.ToStateGroups;

				sb.Append(this.GetResourceString("SummaryPermissionsGroup") ?? "");
				sb.AppendLine();
				foreach (GroupItem group in groups)
				{
					sb.AppendFormat(" - {0}{1}", group.FileAs, Environment.NewLine);
				}
				sb.AppendLine();
			}

            // A null parent means the flow starts from the initial state, so that state's resource
            // name is shown instead.
            string stateNameParent = DataStore.ParentState?.Name ?? this.GetResourceString("InitialStateName");
			sb.Append(this.GetResourceString("SummaryParentStatus") + Environment.NewLine + " - " + stateNameParent);
			sb.AppendLine(Environment.NewLine);
			string stateNameChild = DataStore.ChildState.Name;
			sb.Append(this.GetResourceString("SummaryChildStatus") + Environment.NewLine + " - " + stateNameChild);
			sb.AppendLine(Environment.NewLine);
			
			if (DataStore.Actions != null)
			{
				ActionItem ai = DataStore.Actions;
				// The action XML is parsed. Only the first OnSaving event supplies the
				// before-change list, because of the break below.
				CustomActions ca = CustomActions.Load(ai.Xml);
				jalsaRen.Core.Xml.Actions.Action[] tmp = null;
				if (ca != null)
				{
					foreach (Event ev in ca.EventList)
					{
						if (ev.Type == ActionEventType.OnSaving)
						{
							tmp = ev.ActionList;
							break;
						}
					}
				}
				sb.Append(this.GetResourceString("SummaryActionsBeforeStatusChange"));
				sb.AppendLine();
				if (tmp != null)
				{
					foreach (jalsaRen.Core.Xml.Actions.Action a in tmp)
					{
						sb.Append(ActionSummaryPage.PrintActionInfo(a));
					}
				}

				// tmp is reset so that, without an OnSaved event, the after-change section stays
				// empty instead of repeating the before-change actions.
				tmp = null;
				if (ca != null)
				{
					foreach (Event ev in ca.EventList)
					{
						if (ev.Type == ActionEventType.OnSaved)
						{
							tmp = ev.ActionList;
							break;
						}
					}
				}
				// Keeps a blank line between the two action sections. After the before-change
				// title with no actions, the text ends in one line break, so one more is added. If
				// the text already ends in two, nothing is added.
				if (!sb.ToString().EndsWith(Environment.NewLine + Environment.NewLine))
				{
					sb.AppendLine();
				}

				sb.Append(this.GetResourceString("SummaryActionsAfterStatusChange"));
				sb.AppendLine();
				if (tmp != null)
				{
					foreach (jalsaRen.Core.Xml.Actions.Action a in tmp)
					{
						sb.Append(ActionSummaryPage.PrintActionInfo(a));
					}
				}
			}

			txtSummary.Text = sb.ToString();
		}

		public override bool Validate()
		{
			return true;
		}

		/// <summary>
		/// Maps the enum to the matching DataStore item and saves it through Connection. An item
		/// that is null in the DataStore is skipped. An enum value not handled here throws
		/// InvalidOperationException.
		/// </summary>
		private void SaveItem(DataStoreItem dataStoreItem)
		{
			WorkflowItemBase wsItem = null;
			
			switch (dataStoreItem)
			{
				case DataStoreItem.ChildState:
					wsItem = DataStore.ChildState;
					break;
				case DataStoreItem.ParentState:
					wsItem = DataStore.ParentState;
					break;
				case DataStoreItem.FlowItem:
					wsItem = DataStore.FlowItem;
					break;
				case DataStoreItem.Actions:
					wsItem = DataStore.Actions;
					break;
				default:
					throw new InvalidOperationException(String.Format("Unknown DataStoreItem : '{0}'", dataStoreItem));
			}
			
			if (wsItem == null)
				return;

			wsItem.Save(Connection);
		}

		/// <summary>
		/// Just to satisfy the interface
		/// </summary>
		public override void Save()
		{
			// Just to satisfy the interface
		}

		/// <summary>
		/// This part is called only from the final page of the wizard
		/// </summary>
		public void CommitChanges()
		{
			// DeleteExisting removes the flow; every other mode saves it.
			ChangePageActionEnum wizardMode = DataStore.WizardMode;

			if (wizardMode == ChangePageActionEnum.DeleteExisting)
			{
				DeleteFlow();
			}
			else
			{
				SaveFlow();
			}
		}

		private void SaveFlow()
		{
			// The states are saved before the flow that links them, and the actions after it.
			SaveItem(DataStoreItem.ChildState);
			SaveItem(DataStoreItem.ParentState);
			SaveItem(DataStoreItem.FlowItem);
			SaveItem(DataStoreItem.Actions);

			ItemRelations itRel = new ItemRelations(Connection, "Users", "Groups");

			// Group relations are touched only when both a group list and a flow exist. A null
			// ToStateGroups, as left by the select page after a target change, skips this whole
			// step.
			if (DataStore.ToStateGroups != null && DataStore.FlowItem != null)
			{
				FlowItem flowItem = DataStore.FlowItem;
				GroupItem[] stateGroups = DataStore.ToStateGroups;
				GroupItem[] stateGroupsToRemove = DataStore.ToStateGroupsRemove;

				// First remove deleted group relations
				if (stateGroupsToRemove.Length > 0)
				{
					// Builds a quoted, comma-separated guid list. For example, two removed groups
					// give "'g1', 'g2'", which is used in both IN clauses. The filter matches
					// relations in either direction between a removed group and this flow.
					StringBuilder sb = new StringBuilder();
					foreach (GroupItem grp in stateGroupsToRemove)
					{
						if (sb.Length > 0)
						{
							sb.Append(", ");
						}
						sb.AppendFormat("'{0}'", grp.ItemGuid);
					}

					String filter = String.Format("(ItemGUID1 IN ({0}) AND ItemGUID2 = '{1}') OR (ItemGUID2 IN ({2}) AND ItemGUID1 = '{3}')", sb.ToString(), flowItem.ItemGuid, sb.ToString(), flowItem.ItemGuid);
					OutlookItem[] itemsToRemove = Connection.SearchItems(filter, "Relations");

					Data.RelationsManager relManager = new Data.RelationsManager(Connection);
					relManager.RemoveRelations(itemsToRemove);
				}

				// Second add relations for new groups
				foreach (GroupItem grp in stateGroups)
				{
					// Every group in ToStateGroups is then linked to the flow as a "GROUP"
					// relation between the Groups and Flows stores.
					itRel.CreateRelation(grp.ItemGuid, flowItem.ItemGuid, "GROUP", "Groups", "Flows");
				}
			}
		}

		/// <summary>
		/// The flow is looked up by guid in "Flows". If no flow is stored or found, nothing
		/// happens. Its actions are deleted before the flow itself, then the DataStore's FlowItem
		/// is cleared.
		/// </summary>
		private void DeleteFlow()
		{
			if (DataStore.FlowItem == null)
				return;

			OutlookItem flow = Connection.LoadItem(DataStore.FlowItem.ItemGuid, "Flows");
			if (flow == null)
			{
				return;
			}
			
			OutlookItem[] aai = Connection.GetActions(flow.ItemGuid);

			if (aai != null && aai.Length > 0)
			{
				foreach (OutlookItem oli in aai)
				{
					Connection.DeleteItem(oli.ItemGuid, "Actions", null);
				}
			}

			Connection.DeleteItem(flow.ItemGuid, "Flows", null);

			DataStore.FlowItem = null;
		}

		/// <summary>
		/// Returns the stored flow's guid, or null when the DataStore holds no flow.
		/// </summary>
		private Guid? GetFlowItemGuid()
		{
			if (DataStore.FlowItem == null)
			{
				return null;
			}
			else
			{
				return DataStore.FlowItem.ItemGuid;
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
            this.txtSummary = new DevExpress.XtraEditors.MemoEdit();
            this.txtSummary.Properties.BeginInit();
            this.SuspendLayout();
            // 
            // txtSummary
            // 
            this.txtSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSummary.EditValue = "";
            this.txtSummary.Location = new System.Drawing.Point(0, 0);
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.Properties.ReadOnly = true;
            this.txtSummary.Size = new System.Drawing.Size(544, 376);
            this.txtSummary.TabIndex = 0;
            // 
            // DiagramSummaryPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtSummary);
            this.Name = "DiagramSummaryPage";
            this.Size = new System.Drawing.Size(544, 376);
            this.txtSummary.Properties.EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
