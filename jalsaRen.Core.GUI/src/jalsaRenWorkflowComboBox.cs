/*
 * Turns an enum combo box into a workflow status picker whose list comes from the workflow plug-in
 * and whose workflow name can follow a linked parent-type combo. It hooks its parent form:
 * validation checks the chosen transition's requirements and runs its Save actions, AfterSaved
 * runs after-save actions and notifies plug-ins, and AfterLoaded reruns actions for the stored
 * transition. The cached previous status, the statusChanged flag and the current flow item are set
 * during validation and read by SaveItem and the after-save handler. Changing the parent type can
 * delete the item's workflow history in a transaction.
 */
namespace jalsaRen.Core.GUI
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.ComponentModel;
	using System.Collections.Generic;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using Microsoft.Win32;
	using jalsaRen.Core;
	using jalsaRen.Core.Data;
	using jalsaRen.Core.DataInterface;
	using jalsaRen.Core.Interfaces;
	using jalsaRen.Core.Xml.Actions;
	using jalsaRen.Core.Generic;
	using jalsaRen.Core.GUI.EventArgs;
	using jalsaRen.Core.GUI.Forms;
	using jalsaRen.Resources;
	using jalsaRen.Shared;

	/// <summary>
	/// Combobox specialized to workflow.
	/// </summary>
	[ToolboxBitmap(typeof(jalsaRenWorkflowComboBox))]
	[ToolboxItem(true)]
	public class jalsaRenWorkflowComboBox : jalsaRenEnumComboBox
	{
		/// <summary>
		/// Handles the change of the workflow name.
		/// </summary>
		public delegate void WorkFlowNameChangedHandler(object sender);

		/// <summary>
		/// Handles the change of the selected status.
		/// </summary>
		public delegate void WorkflowComboBoxEventHandler(object sender, WorkflowComboBoxEventArgs e);
		
		#region Fields

		/// <summary>
		/// Name of the WorkFlow changed event.
		/// </summary>
		public event WorkFlowNameChangedHandler WorkFlowNameChanged;

		/// <summary>
		/// WorkFlowHistory removed event
		/// </summary>
		public event EventHandler WorkFlowHistoryRemoved;

		/// <summary>
		/// Indicates whether the combo has already been loaded with data.
		/// </summary>
		private bool loaded;

		/// <summary>
		/// Specified whether the status was changed.
		/// </summary>
		private bool statusChanged;

		/// <summary>
		/// Represents the current flow item.
		/// </summary>
		private OutlookItem currentFlowItem;

		/// <summary>
		/// Inner control properties.
		/// </summary>
		private RepositoryItemImageComboBox fProperties;

		/// <summary>
		/// Previously selected status identifier.
		/// </summary>
		private Guid previousStatus;

		/// <summary>
		/// ParentType to WorkFlowName.
		/// </summary>
		private jalsaRenEnumComboBox parentTypeComboBox;

		#endregion

		#region Public members

		/// <summary>
		/// Creates a new instance of the combo.
		/// </summary>
		public jalsaRenWorkflowComboBox()
		{
			// Listens to the base class's selection event so it can be raised again through this
			// class's own SelectedValueChanged, which carries the selected status id.
			base.SelectedValueChanged += new EventHandler(jalsaRenWorkflowComboBox_SelectedValueChanged);
		}

		/// <summary>
		/// Loads item data.
		/// </summary>
		/// <param name="diItem"></param>
		public override void LoadItem(OutlookItem diItem)
		{
			// Clearing loaded first keeps the selection handler silent while the base load and the
			// default selection below change the value.
			loaded = false;

			// A name set in the designer or by the parent combo wins; otherwise it is derived from
			// the parent-type value stored in the item.
			if (string.IsNullOrEmpty(WorkflowName))
			{
				WorkflowName = GetWorkFlowName(diItem);
			}

			// Loads the basic data.
			base.LoadItem(diItem);

			// Caching the stored status here lets validation compare it with the newly chosen one,
			// and lets SaveItem record it as the previous status.
			if (!string.IsNullOrEmpty(Field) && diItem[Field] != null)
			{
				// Cache the previous status.
				previousStatus = (Guid)diItem[Field];
			}
			// When there are items but nothing matches the stored value, the first status is
			// shown, as for a new item with no status yet.
			if (Properties.Items != null && Properties.Items.Count > 0 && 
				SelectedIndex == -1)
			{
				SelectedIndex = 0;
			}
			Properties.PopupSizeable = false;

			// Reset after the default selection so that loading alone does not mark the control as
			// edited.
			_IsChanged = false;
			loaded = true;
		}

		/// <summary>
		/// Gets the WorkFlowName for the OutlookItem.
		/// </summary>
		/// <param name="outlookItem"></param>
		private string GetWorkFlowName(OutlookItem outlookItem)
		{
			// Without a linked parent combo, or when the item has no value in that combo's field,
			// no name can be derived and null is returned.
			if (outlookItem != null && ParentTypeComboBox != null)
			{
				object parentType = outlookItem[ParentTypeComboBox.Field];
			
				if (parentType != null)
				{
					return GetWorkFlowName(parentType.ToString());
				}
			}
			return null;
		}

		/// <summary>
		/// Fills the combo box with items according to its type.
		/// </summary>
		/// <param name="currentValue">
		///	Current value of the combo box.
		///	</param>
		protected override void FillItem(object currentValue)
		{
			// Simply clear the combobox if the workflow name is not specified.
			Properties.Items.Clear();
			// With no workflow name there is nothing to ask the plug-in for, so the combo stays
			// empty.
			if (string.IsNullOrEmpty(WorkflowName))
			{
				return;
			}

			// The plug-in gets the current status id so it can return the statuses available from
			// it; null is passed when nothing is selected.
			OutlookItem[] items =
				PluginManager.WorkflowInterface.GetAvailableStatusItems(ItemStore, WorkflowName, (currentValue == null) ? null : currentValue.ToString());

			if (items == null)
			{
				return;
			}
			ImageComboBoxItem[] comboItems = new ImageComboBoxItem[items.Length];

			// Each status item holds its caption in a column named after the two-letter language
			// code, such as "en".
			string currentLanguage = ApplicationSettings.CurrentCulture.TwoLetterISOLanguageName;
			for (int i = 0; i < items.Length; i++)
			{
				// An item without a caption in that language leaves a null slot that FindAll drops
				// below; three items with the second uncaptioned give two entries.
				if (items[i][currentLanguage] != null)
				{
					comboItems[i] = new ImageComboBoxItem(items[i][currentLanguage].ToString(), new Guid(items[i].ItemID));
				}
			}

			Properties.Items.AddRange(Array.FindAll(comboItems, delegate(ImageComboBoxItem comboItem) { return comboItem != null; }));

			// One row per item, so the whole list opens without scrolling.
			Properties.DropDownRows = Properties.Items.Count;

			// No index shown -> select default (that is with gray background).
			if (SelectedIndex == -1 && Properties.Items.Count > 0)
			{
				// Same default as in LoadItem, so a refilled list still shows a status.
				SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Loads data from the combobox to the outlook item.
		/// </summary>
		/// <param name="diItem"></param>
		/// <returns></returns>
		public override bool SaveItem(OutlookItem diItem)
		{
			// statusChanged is set by CheckWorkflowRequirements; only then is the cached old
			// status written to the PreviousField column before the base save stores the rest.
			if (statusChanged)
			{
				diItem["Prev" + Field] = previousStatus; 
			}
			return base.SaveItem(diItem);
		}

		/// <summary>
		/// Sets the previousStatus field to the value stored in the database.
		/// </summary>
		private void SetPreviousStatus(OutlookItem diItem)
		{
			// Same caching as in LoadItem, used after a save so the saved status becomes the
			// baseline for the next change.
			if (!string.IsNullOrEmpty(Field) && diItem[Field] != null)
			{
				// Cache the previous status.
				previousStatus = (Guid)diItem[Field];
			}
		}

		/// <summary>
		/// Makes the currentFlowItem the OutLookItem appopriate to the flow between the two status.
		/// </summary>
		/// <param name="parentStatusId">
		///	Parent status id.
		///	</param>
		/// <param name="childStatusId">
		///	Child status id.
		///	</param>
		private void GetCurrentFlowItem(string parentStatusId, string childStatusId)
		{
			// Validation, the save handler and the load handler all set this field; later action
			// lookups and placeholder replacement read it.
			currentFlowItem = GetFlowItem(parentStatusId, childStatusId);
		}

		/// <summary>
		/// Calls the WorkflowInterface to load the flow item.
		/// </summary>
		/// <param name="parentStatusId">
		///	Parent status id.
		///	</param>
		/// <param name="childStatusId">
		///	Child status id.
		///	</param>
		/// <returns></returns>
		private OutlookItem GetFlowItem(string parentStatusId, string childStatusId)
		{
			// Both ids null means there is no transition, so the plug-in is not queried.
			if (parentStatusId == null && childStatusId == null)
			{
				return null;
			}
			OutlookItem[] flowItems = PluginManager.WorkflowInterface.GetFlows(ItemStore, parentStatusId, childStatusId);
				
			// A missing flow is only logged; the caller gets null and treats the transition as
			// having no actions.
			if (flowItems.Length == 0)
			{
				Logger.LogEntry(string.Format("No flows for workflow {0} found.", WorkflowName), LogEntryType.Info);
			}
			else if (flowItems.Length == 1)
			{
				return flowItems[0];
			}
			else
			{
				throw new NotImplementedException("Work with more flows with same parent and child status identifiers is not implemented.");
			}
			
			return null;
		}

		/// <summary>
		/// Checks whether the current and previous requirements are met.
		/// </summary>
		/// <param name="diItem"></param>
		/// <returns></returns>
		private bool CheckWorkflowRequirements(OutlookItem diItem)
		{
			// An empty Guid counts as no previous status, so a first assignment is looked up as a
			// flow from null to the new id.
			string previousId = previousStatus == Guid.Empty ? null : previousStatus.ToString() ;
			string currentId = diItem[Field] == null ? null : diItem[Field].ToString();

			// Check whether all previous requirements are met.
			if (previousId != null && !CheckPreviousRequirements(diItem))
			{
				return false;
			}

			// Test whether the status was changed.
			if (string.Equals(previousId, currentId))
			{
				statusChanged = false;
				return true;
			}
			else
			{
				statusChanged = true;
			}

			GetCurrentFlowItem(previousId, currentId);
			Logger.LogEntry(string.Format("Status changed from {0} to {1}.", previousId, currentId), LogEntryType.Info);
			// A change with no configured flow is accepted without further checks.
			if (currentFlowItem == null)
			{
				return true;
			}

			// Check whether the action requirements are met.
			OutlookItem actionItem = PluginManager.WorkflowInterface.GetFlowAction(ItemStore, currentFlowItem.ItemID);
			if (actionItem != null)
			{
				// The non-recurrent Save requirements of the flow's action decide the result; a
				// missing action is only logged and the change is accepted.
				return CustomActions.CheckRequirements(ParentOutlookForm, 
					diItem, PluginManager.ActionsInterface.GetRequirements(ItemStore, actionItem.ItemID, ActionEventType.Save, false));
			}
			else
			{
				Logger.LogEntry(string.Format("Action item for flow {0} was not found.", currentFlowItem.ItemID), LogEntryType.leWarning);
			}
			return true;
		}

		/// <summary>
		/// Checks the recurrent actions of the previous status.
		/// </summary>
		/// <param name="diItem">
		///	Item which passes through the workflow.
		///	</param>
		/// <returns></returns>
		private bool CheckPreviousRequirements(OutlookItem diItem)
		{
			// Each history step's action is checked in creation order, and the first unmet
			// requirement returns false.
			string[] previousActions = GetPreviousActions();
			foreach (string actionId in previousActions)
			{
				bool requirementsMet = CustomActions.CheckRequirements(ParentOutlookForm, 
					diItem, PluginManager.ActionsInterface.GetRequirements(ItemStore, actionId, ActionEventType.Save, true));
				if (!requirementsMet)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Invokes the actions of all the previous statuses.
		/// </summary>
		/// <param name="diItem">
		///	Item which passes through the workflow.
		///	</param>
		/// <param name="eventType">
		///	Event type which the actions are invoked for.
		///	</param>
		/// <returns></returns>
		private bool InvokePreviousActions(OutlookItem diItem, ActionEventType eventType)
		{
			string[] previousActions = GetPreviousActions();
			foreach (string actionId in previousActions)
			{
				// Only recurrent actions run here and their outcome is not examined, so this
				// method returns true once they have all run.
				CustomActions.InvokeActions(ParentOutlookForm, diItem, GetWorkflowActions(actionId, eventType, true));
			}
			return true;
		}

		/// <summary>
		/// Gets the actions of all the previous statuses.
		/// </summary>
		/// <returns>
		/// returns null when the item has no flow actions, 
		/// returns array of string action identifiers otherwise.
		/// </returns>
		private string[] GetPreviousActions()
		{
			// Loads the history rows related to the form's item, oldest first; each row holds the
			// parent and child status of one past transition.
			System.Data.DataSet ds = RelationsManager.GetRelatedItems(
				ItemStore, ParentOutlookForm.ItemID, "WorkflowHistory", 
				new string[] { "ParentStatusGUID", "ChildStatusGUID" }, "GENERAL", null, "WorkflowHistory.ItemCreated ASC");

			if (ds != null && ds.Tables.Count != 0)
			{
				System.Data.DataTable dt = ds.Tables[0];
				List<string> statuses = new List<string>(dt.Rows.Count);
				foreach (System.Data.DataRow row in dt.Rows)
				{
					string prevStatus = row.IsNull("ParentStatusGUID") ? null : row["ParentStatusGUID"].ToString();
					string currStatus = row.IsNull("ChildStatusGUID") ? null : row["ChildStatusGUID"].ToString();
					// Steps whose flow or action cannot be found are skipped, so the array can be
					// shorter than the history.
					OutlookItem flowItem = GetFlowItem(prevStatus, currStatus);
					if (flowItem != null)
					{
						OutlookItem actionItem = PluginManager.WorkflowInterface.GetFlowAction(ItemStore, flowItem.ItemID);
						if (actionItem != null)
						{
							statuses.Add(actionItem.ItemID);
						}
					}
				}
				return statuses.ToArray();
			}
			return null;
		}

		/// <summary>
		/// Invokes the actions of the current status.
		/// </summary>
		/// <param name="diItem">
		///	Item which passes through the workflow.
		///	</param>
		/// <param name="eventType">
		///	Event type which the actions are invoked for.
		///	</param>
		/// <returns></returns>
		private bool InvokeWorkflowActions(OutlookItem diItem, ActionEventType eventType)
		{
			// Cancel if no workflow action.
			if (currentFlowItem == null)
			{
				// With no transition found, neither the earlier actions nor the current ones run,
				// and the step counts as successful.
				return true;
			}

			// Invoke the actions of all previous statuses first.
			if (!InvokePreviousActions(diItem, eventType)) { return false; }

			// Then invoke the actions of the current status.
			OutlookItem actionItem = PluginManager.WorkflowInterface.GetFlowAction(ItemStore, currentFlowItem.ItemID);
			
			// A flow without an action counts as success; otherwise the result of running that
			// action's non-recurrent actions for this event type is returned.
			return (actionItem == null) ? 
					true : CustomActions.InvokeActions(ParentOutlookForm, diItem, GetWorkflowActions(actionItem.ItemID, eventType, false));
		}

		/// <summary>
		/// Gets the actions for specified event type.
		/// </summary>
		/// <remarks>
		/// Allowes to replace formatters.
		/// </remarks>
		/// <param name="itemId"></param>
		/// <param name="eventType"></param>
		/// <param name="onlyRecurrent"></param>
		/// <returns></returns>
		private jalsaRen.Core.Xml.Actions.Action[] GetWorkflowActions(string itemId, ActionEventType eventType, bool onlyRecurrent)
		{
			// Recurrent actions come back unchanged; only the current transition's actions get
			// workflow values filled in.
			jalsaRen.Core.Xml.Actions.Action[] workflowActions = PluginManager.ActionsInterface.GetActions(ItemStore, itemId, eventType, onlyRecurrent);
			if (onlyRecurrent)
			{
				return workflowActions;
			}

			// These ids come from currentFlowItem, so this path needs a flow item;
			// InvokeWorkflowActions checks for one before calling.
			string parentStatusId = (currentFlowItem["ParentStatusGUID"] == null) ? null : currentFlowItem["ParentStatusGUID"].ToString();
			string childStatusId  = (currentFlowItem["ChildStatusGUID"] == null) ? null : currentFlowItem["ChildStatusGUID"].ToString();

			// An empty side of the transition is shown as "Initial"; otherwise the status caption
			// in the current language is loaded from EnumValues.
			string prevStatus = ((parentStatusId == null) || (parentStatusId.Length == 0))? 
				"Initial" : ItemStore.LoadItem(parentStatusId, "EnumValues")[ApplicationSettings.CurrentCulture.TwoLetterISOLanguageName].ToString();

			string currStatus = ((childStatusId == null) || (childStatusId.Length == 0))? 
				"Initial" : ItemStore.LoadItem(childStatusId, "EnumValues")[ApplicationSettings.CurrentCulture.TwoLetterISOLanguageName].ToString();

			foreach (jalsaRen.Core.Xml.Actions.Action action in workflowActions)
			{
				// Replace formatters with workflow values.
				if (action.JournalEntryDescription != null)
				{
					// For a flow from a status captioned "Open" to one captioned "Closed",
					// "$PREVIOUSSTATUS$ -> $CURRENTSTATUS$" becomes "Open -> Closed".
					action.JournalEntryDescription = action.JournalEntryDescription.Replace("$CURRENTSTATUS$", currStatus).Replace("$PREVIOUSSTATUS$", prevStatus);
				}
				if (action.JournalEntrySubject != null)
				{
					action.JournalEntrySubject = action.JournalEntrySubject.Replace("$CURRENTSTATUS$", currStatus).Replace("$PREVIOUSSTATUS$", prevStatus);
				}

				// Set the EnumValues when no status
				if (action.JournalEntryPrevEnumValue == null)
				{
					// Values already set on the action are kept; only missing ones take the flow's
					// status ids.
					action.JournalEntryPrevEnumValue = parentStatusId;
				}
				if (action.JournalEntryEnumValue == null)
				{
					action.JournalEntryEnumValue = childStatusId;
				}
			}
			return workflowActions;
		}

		#endregion

		#region Event handlers

		private void jalsaRenWorkflowComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Stays quiet while LoadItem fills the combo and selects the default.
			if (!loaded)
			{
				return;
			}

			object originalEditValue = this.EditValue;
				
			if (SelectedValueChanged != null)
			{
				// Subscribers get the selected value as a string status id, or null when nothing
				// is selected.
				SelectedValueChanged(this, new WorkflowComboBoxEventArgs((originalEditValue != null) ? originalEditValue.ToString() : null));
			}
		}

		/// <summary>
		/// Handles the AfterSaved event on the parent form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ParentOutlookForm_AfterSaved(object sender, FormEventArgs e)
		{
			if (statusChanged)
			{
				// Cleared first so that a repeated AfterSaved does not run the actions again.
				statusChanged = false;

				// The saved status becomes the new previous status for later comparisons.
				SetPreviousStatus(e.OutlookItem);

				// Invoke the AfterSaved event type of actions.
				InvokeWorkflowActions(e.OutlookItem, ActionEventType.AfterSaved);
				if (currentFlowItem == null)
				{
					return;
				}

				// Plug-ins hear of the transition only when a flow exists, and they get the
				// current user's item id with it.
				string parentStatusId = (currentFlowItem["ParentStatusGUID"] == null) ? null : currentFlowItem["ParentStatusGUID"].ToString();
				string childStatusId  = (currentFlowItem["ChildStatusGUID"] == null) ? null : currentFlowItem["ChildStatusGUID"].ToString();
				
				// Let plug-ins know the status is changed.
				PluginManager.WorkflowInterface.WorkflowStatusChanged(ItemStore, e.OutlookItem, 
					PluginManager.PermissionManagerInterface.UserItem.ItemID, parentStatusId, childStatusId);
			}
		}

		/// <summary>
		/// Handles the AfterLoaded event on the parent form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ParentOutlookForm_AfterLoaded(object sender, FormEventArgs e)
		{
			// The stored previous and current status identify the transition that led to the
			// item's present state.
			string previousId = e.OutlookItem[PreviousField] == null ? null : e.OutlookItem[PreviousField].ToString(); 
			string currentId = e.OutlookItem[Field] == null ? null : e.OutlookItem[Field].ToString();

			// AfterLoaded actions need the flow item; if none is found, InvokeWorkflowActions
			// returns at once and only the recurrent AfterSaved actions of past steps run.
			GetCurrentFlowItem(previousId, currentId);

			// Execute all the AfterLoaded actions of the current status.
			InvokeWorkflowActions(e.OutlookItem, ActionEventType.AfterLoaded);
			// Execute all the AfterSaved actions of the previous statuses.
			InvokePreviousActions(e.OutlookItem, ActionEventType.AfterSaved);
		}

		/// <summary>
		/// EnumType property, hidden in favour of WorkflowName.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		[Browsable(false)]
		public new string EnumType
		{
			get
			{
				// EnumType and WorkflowName share the base EnumType, so setting either one changes
				// the other.
				return base.EnumType;
			}
			set
			{
				base.EnumType = value;
			}
		}

		/// <summary>
		/// Field containing the previous state.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public string PreviousField
		{
			get
			{
				// For Field "Status" this gives "PrevStatus", the same column that SaveItem and
				// the history reset write.
				return "Prev" + Field;
			}
		}

		/// <summary>
		/// Name of the workflow.
		/// </summary>
		[Description("Name of the workflow.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		[Category("jalsaRen")]
		public string WorkflowName
		{
			get
			{
				return base.EnumType;
			}
			set
			{
				// Refilling and the change event happen only once a parent combo is linked; before
				// that only the name is stored.
				base.EnumType = value;
				if (parentTypeComboBox != null)
				{
					FillItem(null);
					if (WorkFlowNameChanged != null)
					{
						WorkFlowNameChanged(this);
					}
				}
			}
		}

		/// <summary>
		/// Instance of a ComboBox, controling the type of the workflow.
		/// </summary>
		[Description("Instance of a ComboBox, controling the type of the workflow.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		[Category("jalsaRen")]
		public jalsaRenEnumComboBox ParentTypeComboBox
		{
			get
			{
				return parentTypeComboBox;
			}
			set
			{
				// Each assignment adds handlers to the given combo. The selection handler
				// recomputes WorkflowName, and the changing handler may reset the workflow
				// history.
				parentTypeComboBox = value;

				// Hook the handlers.
				parentTypeComboBox.SelectedIndexChanged += new EventHandler(parentTypeComboBox_EditValueChanged);
				parentTypeComboBox.EditValueChanging += new ChangingEventHandler(parentTypeComboBox_EditValueChanging);
			}
		}

		private void parentTypeComboBox_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// Only an item that exists, on a form that has finished loading, has history to lose;
			// otherwise there is no prompt and the reset below runs.
			if (ParentOutlookForm.DataItemCreated && ParentOutlookForm.FormLoaded)
			{
				string text = LangResource.GetResourceString(this.GetType().Assembly, "WARN_WORKFLOWCHANGE_DELETEHISTORY");
				if (MessageBox.ShowUnlocalized(
					text,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question
					) == DialogResult.No)
				{
					// Declining cancels the parent-type change, so both combos keep their values.
					e.Cancel = true;
				}
				else
				{
					// All deletions and the status reset run in one transaction, which is rolled
					// back if any step throws.
					try
					{
						Data.Helper.TryBeginTransaction(ItemStore);
						string itemId = ParentOutlookForm.ItemID;
						string parentId = ParentOutlookForm.ParentID;
						int workflowHistoryTypeId = Data.ObjectTypeItem.ObjectTypeId(ItemStore, "WorkflowHistory");
						int journalTypeId = Data.ObjectTypeItem.ObjectTypeId(ItemStore, "Journal");
						// Finds relations from this item to WorkflowHistory objects, leaving out
						// those with ItemState 3.
						OutlookItem[] relItems = (OutlookItem[])ItemStore.SearchItems(
							string.Format("ItemGUID1 = '{0}' AND ObjectTypeID2 = {1} AND NOT ItemState = {2}", EscapeFilterValue(itemId), workflowHistoryTypeId, 3), "Relations");

						if (relItems != null && relItems.Length > 0)
						{
							string searchFilterTemp = string.Format("NOT ItemState = {0}", 3);
							string[] itemIds = Generic.Utility.GetPropertyValuesAsArray<OutlookItem, string>(relItems, "ItemGUID2", true);
							// The related ids are escaped and joined into an IN list such as
							// ('a','b').
							searchFilterTemp += string.Format(" AND ItemID in ('{0}')", string.Join("','", Array.ConvertAll<string, string>(itemIds, EscapeFilterValue)));
							OutlookItem[] items = (OutlookItem[])ItemStore.SearchItems(searchFilterTemp, "WorkflowHistory");
						
							Data.Utility.DeleteItems(items, ItemStore);
						}

						relItems = (OutlookItem[])ItemStore.SearchItems(
							string.Format("ItemGUID1 = '{0}' AND ObjectTypeID2 = {1} AND NOT ItemState = {2}", EscapeFilterValue(itemId), journalTypeId, 3), "Relations");

						if (relItems != null && relItems.Length > 0)
						{
							string searchFilterTemp = string.Format("NOT ItemState = {0}", 3);
							string[] itemIds = Generic.Utility.GetPropertyValuesAsArray<OutlookItem, string>(relItems, "ItemGUID2", true);
							searchFilterTemp += string.Format(" AND ItemID in ('{0}')", string.Join("','", Array.ConvertAll<string, string>(itemIds, EscapeFilterValue)));
							// Only system journal entries that record a Status change are removed;
							// other journal entries stay.
							searchFilterTemp += " AND System = 1 AND RTRIM(ChangedField) = 'Status'";
							OutlookItem[] items = (OutlookItem[])ItemStore.SearchItems(searchFilterTemp, "Journal");
						
							Data.Utility.DeleteItems(items, ItemStore);
						}
						OutlookItem oi = ParentOutlookForm.DataItem;
						// Clearing both status columns means the next load finds no previous or
						// current status, so the new workflow starts from the beginning.
						oi[Field] = DBNull.Value;
						oi["Prev" + Field] = DBNull.Value;
						ItemStore.SaveItem(oi);
						ItemStore.CommitTransaction();
						if (WorkFlowHistoryRemoved != null)
						{
							WorkFlowHistoryRemoved(this, System.EventArgs.Empty);
						}
					}
					catch (System.Exception ex)
					{
						// On failure the parent change is cancelled and the error is shown before
						// the rollback.
						e.Cancel = true;
						Forms.ErrorForm.DumpException(ParentOutlookForm, ex);
						ItemStore.RollbackTransaction();
					}
				}
			}
			// Unless the change was cancelled, the cached transition state is dropped so the next
			// validation treats the item as having no previous status.
			if (!e.Cancel)
			{
				previousStatus = Guid.Empty;
				statusChanged = false;
				currentFlowItem = null;
				this.EditValue = null;
			}
		}

		/// <summary>
		/// Escapes a value placed inside a quoted search filter literal.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeFilterValue(string value)
		{
			// Doubling single quotes keeps the value inside the quoted filter literal; a'b becomes
			// a''b.
			return value == null ? null : value.Replace("'", "''");
		}

		private void parentTypeComboBox_EditValueChanged(object sender, System.EventArgs e)
		{
			// A cleared parent selection leaves the workflow name unchanged.
			if (((jalsaRenEnumComboBox)sender).EditValue != null)
			{
				WorkflowName = GetWorkFlowName(((jalsaRenEnumComboBox)sender).EditValue.ToString());
			}
		}

		/// <summary>
		/// Gets the WorkFlowName for the ObjectTypeId selected in parentTypeComboBox.
		/// </summary>
		/// <param name="selectedType"></param>
		public string GetWorkFlowName(string selectedType)
		{
            return PluginManager.WorkflowInterface.GetWorkFlowName(ItemStore, selectedType);
		}

		#endregion

		/// <summary>
		/// See the base member for details.
		/// </summary>
		[Browsable(false)]
		public override OutlookForm ParentOutlookForm 
		{
			get
			{
				return base.ParentOutlookForm;
			}
			set
			{
				// Handlers are added to every form assigned here; the control relies on them for
				// its validation, after-save and after-load work.
				base.ParentOutlookForm = value;

				if (value != null)
				{
					// Hook the handlers.
					value.AfterSaved += new OutlookForm.FormEventHandler(ParentOutlookForm_AfterSaved);
					value.AfterLoaded += new OutlookForm.FormEventHandler(ParentOutlookForm_AfterLoaded);
					value.ValidateItem += new OutlookForm.ValidationEventHandler(ParentOutlookForm_ValidateItem);
				}
			}
		}

		private OutlookForm.ValidationResult ParentOutlookForm_ValidateItem(object sender, OutlookItem item)
		{
			// Requirements are checked before any Save action runs. This call also sets
			// statusChanged and currentFlowItem, which SaveItem and AfterSaved use.
			if (!CheckWorkflowRequirements(item))
			{
				return new OutlookForm.ValidationResult(false, true);
			}
			if (!InvokeWorkflowActions(item, ActionEventType.Save))
			{
				return new OutlookForm.ValidationResult(false, true);
			}
			return new OutlookForm.ValidationResult(true, true);
		}

		/// <summary>
		/// Occurs whenever selected value is changed.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Occurs whenever selected value is changed.")]
		public event WorkflowComboBoxEventHandler SelectedValueChanged;

		/// <summary>
		/// Initializes the inner components.
		/// </summary>
		private void InitializeComponent()
		{
			this.fProperties = new RepositoryItemImageComboBox();
			((ISupportInitialize)(this.fProperties)).BeginInit();
			this.SuspendLayout();
			this.fProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			this.fProperties.Name = "fProperties";
			((ISupportInitialize)(this.fProperties)).EndInit();
			this.ResumeLayout(false);
		}
	}


	/// <summary>
	/// Argument of WorkflowComboBoxEventHandler.
	/// </summary>
	public class WorkflowComboBoxEventArgs : System.EventArgs
	{
		/// <summary>
		/// Status Id.
		/// </summary>
		private string statusId;

		/// <summary>
		/// Constructor of this class.
		/// </summary>
		/// <param name="statusId">
		///	Sets the StatusId property.
		///	</param>
		public WorkflowComboBoxEventArgs(string statusId)
		{
			this.statusId = statusId;
		}

		/// <summary>
		/// Status Id.
		/// </summary>
		public string StatusId
		{
			get
			{
				return statusId;
			}
			set
			{
				statusId = value;
			}
		}

	}
}
