/*
 * Ties the task detail controls to the task's workflow status, completion state, recurrence
 * pattern and parent task. Form events wired in Initialize drive the flow: Load sets up the date
 * validator, AfterLoaded starts listening to the workflow view, BeforeSaved checks the parent and
 * fills FileAs and completion fields, and AfterSaved writes any pending recurrence pattern. The
 * percent-complete spinner and the workflow view keep each other in step through paired handlers.
 * A value of 1 counts as complete everywhere. SetPercentCompletedValue's suppression flag stops
 * the spinner handlers from echoing a change back to the workflow. Recurrence edits stay in memory
 * until the task is saved or an occurrence is skipped.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using EFTask.Controls;
using EFTask.Dialogs;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Events;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Controls;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Workflow;

namespace EFTask.Layout
{
	public partial class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		#region Constants

		/// <summary>
		/// Data field that holds the completion fraction: 1 means complete and 0 means not started.
		/// </summary>
		private const string PERCENT_COMPLETE_FIELD_NAME = "PercentCompleteDecimal";

		#endregion

		#region Fields

		/// <summary>
		/// Created in Initialize from the parent form's item store, and used for sub-task and
		/// top-level project lookups.
		/// </summary>
		private TasksHelper tasksHelper;
		/// <summary>
		/// Created in OnLoad, so the date-shifting methods need the form to be loaded first.
		/// </summary>
		private StartDateDueDateReminderDateValidator dateTimeControlsValidator;

		/// <summary>
		/// Pending recurrence pattern. It is only meaningful while isRecurrencePatternItemChanged
		/// is true, and null then means the pattern is to be deleted.
		/// </summary>
		private OutlookItem recurrencePatternItem;
		/// <summary>
		/// Set when the recurrence dialog or an Abort result leaves a pattern change unsaved.
		/// SaveRecurrencePattern clears it.
		/// </summary>
		private bool isRecurrencePatternItemChanged;

		#endregion

		#region Events

		/// <summary>
		/// Raised by OnCompleteStatusChanged after the Complete flag has been updated from the
		/// spinner.
		/// </summary>
		internal event EventHandler CompletedStatusChanged;

		#endregion

		#region Constructors

		public ItemDetailContainerBase()
		{
			InitializeComponent();
			// The delegator field is only displayed and can never be edited in this container.
			srtDelegator.ReadOnly = true;
			spnPercentComplete.EditValueChanged += OnPercentCompleteValueChanged;
			spnPercentComplete.EditValueChanging += OnPercentCompleteValueChanging;
			molTaskParent.DataSourceChanging += OnTaskParentDataSourceChanging;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// The base class reads the task type through this control.
		/// </summary>
		public override jalsaRen.Core.GUI.jalsaRenTypeComboBox ItemTypeControl
		{
			get { return cboType; }
		}

		public override bool IsChanged
		{
			// A pending recurrence change marks the form as changed even when no bound field has
			// changed.
			get { return isRecurrencePatternItemChanged || base.IsChanged; }
		}

		#endregion

		/// <summary>
		/// Items shown here are always workflow business objects, so the base item is cast to reach
		/// WorkflowItems and SelectedStatusGuid.
		/// </summary>
		private new WorkflowBusinessObject DataItem
		{
			get { return (WorkflowBusinessObject)base.DataItem; }
		}

		#region Initialization

		protected override void Initialize(IDataItemDetailForm parentForm)
		{
			// Created first, so it is ready before base.Initialize and the form events wired below
			// run.
			tasksHelper = new TasksHelper(((IOutlookDialog)parentForm).ItemStore);
			base.Initialize(parentForm);
			parentForm.Load += OnLoad;
			parentForm.AfterLoaded += OnAfterLoad;
			parentForm.BeforeSaved += OnBeforeSaved;
			((IRelationGridParent)parentForm).AfterSaved += OnAfterSaved;
		}

		#endregion

		#region Public Methods

		internal DialogResult ShowRecurenceDialog()
		{
			// A pattern already edited in this session is reused; otherwise the stored one is
			// loaded, or null if there is none.
			var recurrencePatternItem = isRecurrencePatternItemChanged
				? this.recurrencePatternItem
				: GetTaskRecurrencePatternItem();

			// The start date is used as the anchor when it is set, and the due date otherwise.
			var dueDate = (DateTime?)(dteStartDate.EditValue ?? dteDueDate.EditValue);

			using (var recurrenceDialog = new RecurrenceDialog(ItemStore, DataItem.ItemGuid, recurrencePatternItem, dueDate))
			{
				var result = recurrenceDialog.ShowDialog();

				if (result == DialogResult.OK)
				{
					// On OK, all dates move by the gap between the anchor date and the pattern's
					// start. Example: anchor on day 3 and pattern start on day 10 give 7.0 days,
					// so the start date, due date and reminder each move forward 7 days.
					dueDate = recurrenceDialog.RecurrencePatternItem.GetDateTime("PatternStartDate");
					if (dteStartDate.EditValue == null && dteDueDate.EditValue == null)
					{
						dteDueDate.EditValue = dueDate;
					}
					else
					{
						var daysAddConst = (dueDate.Value - (DateTime)(dteStartDate.EditValue ?? dteDueDate.EditValue)).TotalDays;

						// Validator logic is suppressed so the shifted dates are not adjusted
						// against each other in the middle of the shift.
						dateTimeControlsValidator.ExecuteActionWithDateValidatorLogicSuppressed(
							() =>
							{
								if (dteStartDate.EditValue != null)
								{
									dteStartDate.EditValue = dteStartDate.DateTime.AddDays(daysAddConst);
								}

								dteDueDate.EditValue = dteDueDate.DateTime.AddDays(daysAddConst);

								if (rmcReminder.EditValue != null)
								{
									rmcReminder.EditValue = ((DateTime)rmcReminder.EditValue).AddDays(daysAddConst);
								}
							});
					}
				}
				else if (result != DialogResult.Abort)
				{
					// Cancel and other results leave the pending state untouched. Only OK and
					// Abort fall through and record the dialog's pattern.
					return result;
				}

				// On Abort the dialog's pattern item is stored as it is. If it is null,
				// SaveRecurrencePattern later deletes the stored patterns.
				isRecurrencePatternItemChanged = true;
				this.recurrencePatternItem = recurrenceDialog.RecurrencePatternItem;
				return result;
			}
		}

		/// <summary>
		/// Moves the task to its next recurrence date and writes the dates straight to the
		/// database. A new item must be validated and saved first, because the database function
		/// and queries below use its ItemGuid.
		/// </summary>
		internal void SkipOccurence()
		{
			// Validation handler that adds no extra checks, passed only because ValidateForm
			// requires one.
			void ValidateItemEventHandler(object sender, OutlookFormValidationEventArgs e)
			{
			}

			if (!DataItemCreated)
			{
				if (!ParentItemDetailForm.ValidateForm(ValidateItemEventHandler, true))
				{
					return;
				}

				if (MessageBoxHelper.Ask(this.GetResourceString("AskToSaveBeforeContinue")) !=
					DialogResult.Yes)
				{
					return;
				}

				if (!ParentItemDetailForm.SaveItem(false, true, true))
				{
					return;
				}
			}

			if (isRecurrencePatternItemChanged)
			{
				SaveRecurrencePattern();
			}

			// The database function returns the next occurrence date, and the dates are shifted by
			// its distance from the start date, or from the due date when there is no start date.
			var newDueDate = (DateTime?)ItemStore.ExecuteScalarValuedFunction("GetRecurringTaskNewOccurenceDate", ItemGuid);
			var dateDifference = (newDueDate.Value - ((DateTime)(dteStartDate.EditValue ?? dteDueDate.EditValue)))
				.TotalDays;

			dateTimeControlsValidator.ExecuteActionWithDateValidatorLogicSuppressed(
				() =>
				{
					dteDueDate.EditValue = dteDueDate.DateTime.AddDays(dateDifference);

					if (dteStartDate.EditValue != null)
					{
						dteStartDate.EditValue = dteStartDate.DateTime.AddDays(dateDifference);
					}

					if (rmcReminder.EditValue != null)
					{
						rmcReminder.EditValue = ((DateTime)rmcReminder.EditValue).AddDays(dateDifference);
					}
				});

			// Stores only the three dates on a freshly loaded copy of the task, outside the form's
			// normal save.
			SaveDueDateStartDateAndReminderDateToDatabase();

			var parameters = new[] { new DbQueryParameter("@TaskGUID", ItemGuid) };
			// The pattern is reloaded after the save so the occurrence count below is decremented
			// on the stored values.
			recurrencePatternItem = ItemStore.SearchItems(
				"TaskGUID = @TaskGUID",
				"RecurrencePatterns",
				parameters).Single();

			// For patterns that end after N occurrences, one occurrence is used up with each skip.
			// Example: 5 remaining becomes 4.
			if ((jalsaRen.Core.Enums.RecurrenceEndKind?)recurrencePatternItem.GetByte("EndKind") == jalsaRen.Core.Enums.RecurrenceEndKind.EndAfterNOccurrences)
			{
				recurrencePatternItem["Occurrences"] = recurrencePatternItem.GetInteger("Occurrences") - 1;
				ItemStore.SaveItem(recurrencePatternItem);
			}
		}

		/// <summary>
		/// Prefers moving the workflow to the configured completed state. If the workflow view is
		/// hidden or no state matches, it sets the spinner to 1 instead. In both cases it saves the
		/// item and returns the result of that save.
		/// </summary>
		internal bool MarkTaskComplete()
		{
			var result = false;

			if (ParentItemDetailForm.WorkflowView.Visible)
			{
				var settings = new GlobalSettingsManager(ItemStore);
				var completedStatusFileAs = settings.TasksCompletedState;
				var completedStatus = DataItem.WorkflowItems.FirstOrDefault(x => x.FileAs == completedStatusFileAs);

				if (completedStatus != null)
				{
					ParentItemDetailForm.WorkflowView.SetControlValue(completedStatus.StateGuid);
					result = true;
				}
			}

			if (!result)
			{
				spnPercentComplete.Value = 1;
			}

			return ParentItemDetailForm.SaveItem(true, true, true);
		}

		internal void SetPercentCompleted(int value)
		{
			spnPercentComplete.Value = value;
		}

		#endregion

		#region Private Methods

		private void OnLoad(object sender, System.EventArgs e)
		{
			if (DesignMode)
			{
				return;
			}

			// Built here rather than in the constructor, and skipped in design mode.
			dateTimeControlsValidator = new StartDateDueDateReminderDateValidator(
				dteStartDate,
				dteDueDate,
				rmcReminder);

			// When the task has sub-tasks and its current parent is its own top-level project, the
			// parent cannot be changed, which also disables the filter in
			// SetTaskParentFixedFilter.
			if (tasksHelper.HasTaskSubTasks(ItemGuid) &&
				GetTopLevelProjectItemGuid() is var topLevelProjectItemGuid &&
				topLevelProjectItemGuid != null &&
				molTaskParent.SelectedItemGuid == topLevelProjectItemGuid)
			{
				molTaskParent.ReadOnly = true;
			}
		}

		private void OnAfterLoad(object sender, jalsaRen.Core.GUI.EventArgs.FormEventArgs e)
		{
			// Subscribed only after loading, so values loaded into the workflow view do not feed
			// back into percent complete.
			ParentItemDetailForm.WorkflowView.EditValueChanged += OnWorkflowStatusChanged;
			UpdateCompleteStatusRelatedControls(spnPercentComplete.Value == 1);
		}

		private void OnBeforeSaved(object sender, CancelEventArgs e)
		{
			const int percentCompleted = 1;

			// Set up front so that every early return below cancels the save. It is cleared only
			// at the end.
			e.Cancel = true;

			if (IsTaskOccurrenceExists() && dteDueDate.EditValue == null)
			{
				MessageBoxHelper.Warn(this.GetResourceString("WarnRecurringTaskDoesNotHasDueDate"));
				return;
			}

			if (!CheckTopLevelProjectIsNotChanging())
			{
				return;
			}

			if (!CheckTaskParentIsNotOneOfTasksSubTask())
			{
				return;
			}

			// With extended task functionality on and a parent chosen, FileAs is generated from
			// the parent item and the subject. Otherwise it is the subject alone.
			var fileAs = txtSubject.Text;

			if (molTaskParent.SelectedItemGuid != null)
			{
				var tasksHelper = new TasksHelper(ItemStore);

				if (new GlobalSettingsManager(ItemStore).EnableExtendedTasksFunctionality)
				{
					var item = ItemStore.LoadItem(
						molTaskParent.SelectedItemGuid.Value,
						molTaskParent.SelectedItemFolderName);

					fileAs = tasksHelper.GenerateFileAs(item, fileAs);
				}
			}

			DataItem.SetString("FileAs", fileAs);

			// A workflow move into the completed state forces the complete flag, 100 percent, and
			// no reminder.
			if (ParentItemDetailForm.WorkflowView.IsChanged && IsTaskInCompletedState())
			{
				DataItem.SetBoolean("Complete", true);
				DataItem.SetDecimal(PERCENT_COMPLETE_FIELD_NAME, percentCompleted);
				DataItem.SetBoolean("Reminder", false);
			}

			// CompletedDate is stamped once, when it is first found empty on a complete task. It
			// is cleared again for an existing task that is no longer complete.
			if (DataItem.GetBoolean("Complete", false).Value)
			{
				if (DataItem.GetDateTime("CompletedDate") == null)
				{
					DataItem.SetDateTime("CompletedDate", DateTime.Now);
				}
			}
			else if (!IsNewItem)
			{
				DataItem.SetDateTime("CompletedDate", null);
			}

			e.Cancel = false;
		}

		private void OnAfterSaved(object sender, SaveItemEventArgs e)
		{
			SaveRecurrencePattern();
		}

		/// <summary>
		/// Spinner value 1 is the only source of the Complete flag here. The reminder controls and
		/// listeners follow it.
		/// </summary>
		private void OnCompleteStatusChanged()
		{
			var isCompleted = spnPercentComplete.Value == 1;
			UpdateCompleteStatusRelatedControls(isCompleted);
			DataItem["Complete"] = isCompleted;
			CompletedStatusChanged?.Invoke(this, System.EventArgs.Empty);
		}

		protected override void OnItemTypeChanged(Guid? newValue)
		{
			const int percentCompleted = 1;

			base.OnItemTypeChanged(newValue);

			if (IsLoadingControls)
			{
				return;
			}

			// Changing the task type resets a completed task to 0 percent, without moving the
			// workflow, and then updates the complete flag.
			if (this.GetDecimal(PERCENT_COMPLETE_FIELD_NAME, decimal.Zero) == percentCompleted)
			{
				SetPercentCompletedValue(0);
			}

			OnCompleteStatusChanged();
		}

		/// <summary>
		/// Vetoes spinner changes that the workflow cannot follow. Moving onto or off 1 needs
		/// permission to change completion fields for the task's owner, and a change is also
		/// cancelled when no status fits the new value or the fitting status is a closed state.
		/// </summary>
		private void OnPercentCompleteValueChanging(object sender, ChangingEventArgs e)
		{
			if (DesignMode || IsLoadingControls || spnPercentComplete.SuppressWorkflowStatusChanging)
			{
				return;
			}

			const decimal percentCompleted = 1;

			if (Convert.ToDecimal(e.NewValue) == percentCompleted || Convert.ToDecimal(e.OldValue) == percentCompleted)
			{
				var permissions = new ControlPermissions(ItemStore);
				if (!BasicTaskItemHelper.CanSetTaskCompletedRelatedFields(
					permissions,
					this.GetGuid("OwnerGUID").Value))
				{
					e.Cancel = true;
					return;
				}
			}

			if (DataItem.WorkflowItems.IsEmpty())
			{
				return;
			}

			var newStatus = GetStatusSatisfyingPercentCompletedRule((decimal)e.NewValue);
			if (newStatus?.StateGuid == DataItem.SelectedStatusGuid)
			{
				return;
			}

			if (newStatus == null || newStatus.WorkflowItemType == WorkflowItemType.ClosedState)
			{
				e.Cancel = true;
				return;
			}
		}

		private void OnPercentCompleteValueChanged(object sender, System.EventArgs e)
		{
			if (DesignMode || IsLoadingControls || spnPercentComplete.SuppressWorkflowStatusChanging)
			{
				return;
			}

			// With a workflow present, the status chosen by
			// GetStatusSatisfyingPercentCompletedRule is pushed into the workflow view, which
			// raises OnWorkflowStatusChanged in turn.
			if (!DataItem.WorkflowItems.IsEmpty())
			{
				var newStatus = GetStatusSatisfyingPercentCompletedRule(spnPercentComplete.Value);
				if (newStatus?.StateGuid != DataItem.SelectedStatusGuid)
				{
					ParentItemDetailForm.WorkflowView.SetControlValue(newStatus.StateGuid);
				}
			}

			OnCompleteStatusChanged();
		}

		/// <summary>
		/// Maps the chosen workflow status back onto the spinner. The not-started state gives 0,
		/// the completed state gives 1, and any other state turns a value of 1 into 0 and leaves
		/// other values as they are.
		/// </summary>
		private void OnWorkflowStatusChanged(object sender, System.EventArgs e)
		{
			const int percentCompleted = 1;

			if (IsLoadingControls)
			{
				return;
			}

			if (ParentItemDetailForm.WorkflowView.EditValue != null && !DataItem.WorkflowItems.IsEmpty())
			{
				// Single requires the selected state guid to match exactly one workflow item, and
				// throws otherwise.
				var fileAs = DataItem.WorkflowItems
					.Single(x => x.StateGuid == ParentItemDetailForm.WorkflowView.EditValue.Value)
					.FileAs;

				var settings = new GlobalSettingsManager(ItemStore);
				var isTaskNotStartedStatus = fileAs.Equals(
					settings.TasksNotStartedState,
					StringComparison.CurrentCultureIgnoreCase);

				var isTaskCompletedStatus = fileAs.Equals(
					settings.TasksCompletedState,
					StringComparison.CurrentCultureIgnoreCase);

				if (isTaskNotStartedStatus ||
					(!isTaskCompletedStatus &&
					this.GetDecimal(PERCENT_COMPLETE_FIELD_NAME, decimal.Zero) == percentCompleted))
				{
					SetPercentCompletedValue(0);
				}
				else if (isTaskCompletedStatus)
				{
					SetPercentCompletedValue(percentCompleted);
				}
			}

			OnCompleteStatusChanged();
		}

		private void OnTaskParentDataSourceChanging(object sender, XPInstantFeedbackSource dataSource)
		{
			// A new item is skipped, so no fixed filter is applied to the parent lookup's data
			// source.
			if (IsNewItem)
			{
				return;
			}

			SetTaskParentFixedFilter(dataSource);
		}

		protected void OnGiveFocusToCustomControl(object sender, GenericEventArgs<Control> e)
		{
			// Focus goes to the Subject field once the parent, company and contact relation fields
			// are filled. The helper's chosen control is returned through the event argument.
			var relationsFields = new[] { molTaskParent.Field, srtCompany.Field, srtContact.Field };
			LayoutControlHelper.GiveFocusToItemNameWhenRelationFieldsAreFilled(
				(jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl)sender,
				relationsFields,
				"Subject",
				out Control c);

			e.Argument = c;
		}

		/// <summary>
		/// Called after each save and before skipping an occurrence. It writes a pending pattern,
		/// or deletes every stored pattern for the task when the pending one is null, then clears
		/// the pending state.
		/// </summary>
		private void SaveRecurrencePattern()
		{
			if (!isRecurrencePatternItemChanged)
			{
				return;
			}

			if (recurrencePatternItem != null)
			{
				ItemStore.SaveItem(recurrencePatternItem);
			}
			else
			{
				var parameters = new[] { new DbQueryParameter("@TaskGUID", ItemGuid) };
				ItemStore
					.SearchItemsIdentifiers("TaskGUID = @TaskGuid", "RecurrencePatterns", parameters)
					.ForEach(x => ItemStore.DeleteItem(x));
			}

			isRecurrencePatternItemChanged = false;
			recurrencePatternItem = null;
		}

		private void SaveDueDateStartDateAndReminderDateToDatabase()
		{
			// On ItemConflictException the method calls itself, loading the task again and
			// applying the same dates to the new copy.
			var task = ItemStore.LoadItem(DataItem);
			try
			{
				dteDueDate.SaveIntoItem(task);
				dteStartDate.SaveIntoItem(task);
				// The reminder control holds a single inner date-time picker, and that picker
				// writes the reminder value.
				rmcReminder.Controls.OfType<jalsaRenDateTimePicker>().Single().SaveIntoItem(task);

				ItemStore.SaveItem(task);
				DataStorage.NotifyAboutDataUpdate();
			}
			catch (ItemConflictException)
			{
				SaveDueDateStartDateAndReminderDateToDatabase();
			}
		}

		/// <summary>
		/// The flag makes both spinner handlers return early, so only the value changes and the
		/// workflow view is left alone. The finally block clears the flag even if setting the value
		/// throws.
		/// </summary>
		private void SetPercentCompletedValue(int value)
		{
			try
			{
				spnPercentComplete.SuppressWorkflowStatusChanging = true;
				spnPercentComplete.Value = value;
			}
			finally
			{
				spnPercentComplete.SuppressWorkflowStatusChanging = false;
			}
		}

		/// <summary>
		/// The lookup always leaves out the task itself. When the task has sub-tasks, the lookup is
		/// also limited to items under the same top-level project.
		/// </summary>
		private void SetTaskParentFixedFilter(XPInstantFeedbackSource dataSource)
		{
			if (molTaskParent.ReadOnly)
			{
				return;
			}

			Guid? topLevelProjectItemGuid;

			if (!tasksHelper.HasTaskSubTasks(ItemGuid))
			{
				topLevelProjectItemGuid = null;
			}
			else
			{
				topLevelProjectItemGuid = GetTopLevelProjectItemGuid();
			}

			var fixedFilter = $"ItemID <> '{DataItem.ItemGuid}'" +
				(topLevelProjectItemGuid != null
					? $" AND TopLevelProject = '{topLevelProjectItemGuid}'"
					: string.Empty);

			dataSource.FixedFilterString = fixedFilter;
		}

		private void UpdateCompleteStatusRelatedControls(bool isCompleted)
		{
			rmcReminder.Enabled = !isCompleted;
			// Using &= means completion can switch the reminder off but never switches it on.
			rmcReminder.Active &= !isCompleted;
		}

		internal bool IsTaskCompleted()
		{
			// A task counts as completed if either its Complete flag is set or its workflow is in
			// the completed state.
			return DataItem.GetBoolean("Complete", false).Value || IsTaskInCompletedState();
		}

		/// <summary>
		/// Returns false when no completed-state name is configured, no status is selected, or the
		/// task type has no workflow. Otherwise it compares the selected status with the type's
		/// completed state.
		/// </summary>
		internal bool IsTaskInCompletedState()
		{
			var completedStatusFileAs = new GlobalSettingsManager(ItemStore).TasksCompletedState;
			if (string.IsNullOrEmpty(completedStatusFileAs))
			{
				return false;
			}

			var selectedStatusGuid = DataItem.GetGuid("StateEn");
			if (selectedStatusGuid == null)
			{
				return false;
			}

			var taskTypeGuid = this.GetGuid("TypeEn");
			if (taskTypeGuid == null ||
				!BasicWorkflowManager.IsWorkflowAttachedToItemType(ItemStore, taskTypeGuid.Value))
			{
				return false;
			}

			var taskCompletedStateGuid = tasksHelper.GetTaskCompletedStateGuid(taskTypeGuid);

			return Nullable.Equals(selectedStatusGuid, taskCompletedStateGuid);
		}

		internal bool IsTaskOccurrenceExists()
		{
			// A pending change takes priority over the database. A pending null pattern means the
			// task has no occurrence.
			if (isRecurrencePatternItemChanged)
			{
				return recurrencePatternItem != null;
			}

			var parameters = new[] { new DbQueryParameter("@TaskGuid", ItemGuid) };
			var itemsCount = ItemStore.CountItems(
				"TaskGUID = @TaskGuid",
				"RecurrencePatterns",
				parameters);

			// Exactly one stored pattern counts as an occurrence. Zero does not.
			return itemsCount == 1;
		}

		/// <summary>
		/// Skipping is off for regenerating patterns, pending or stored. Otherwise it is on only
		/// when the database function can provide a next occurrence date.
		/// </summary>
		internal bool IsSkipOccurenceEnabled()
		{
			if (isRecurrencePatternItemChanged)
			{
				if (recurrencePatternItem.GetBoolean("Regenerate") ?? false)
				{
					return false;
				}
			}
			else
			{
				var parameters = new[]
				{
					new DbQueryParameter("@ItemID", ItemGuid)
				};

				var recurrenceRegenerateValue = ItemStore.SearchItemsIntoDataSet(
					"SELECT Regenerate FROM RecurrencePatterns WHERE TaskGUID = @ItemID",
					parameters)?.Get<bool?>("Regenerate")?.SingleOrDefault();

				if (recurrenceRegenerateValue ?? false)
				{
					return false;
				}
			}

			return ItemStore.ExecuteScalarValuedFunction("GetRecurringTaskNewOccurenceDate", ItemGuid) != null;
		}

		internal bool IsTaskRecurrence()
		{
			// The task counts as recurring when it has a related task through the TASKORIGIN
			// relation.
			return new RelationsManager(ItemStore).GetSingleRelatedItem(ItemGuid, "Tasks", "TASKORIGIN") != null;
		}

		private OutlookItem GetTaskRecurrencePatternItem()
		{
			var itemToGet = GetTaskRecurrencePatternItemIdentificator();

			return itemToGet == null ? null : ItemStore.LoadItem(itemToGet);
		}

		private ItemIdentificator GetTaskRecurrencePatternItemIdentificator()
		{
			var parameters = new[] { new DbQueryParameter("@TaskGUID", ItemGuid) };
			var items = ItemStore.SearchItemsIdentifiers(
				"TaskGUID = @TaskGUID",
				"RecurrencePatterns",
				parameters);

			// More than one pattern for the same task is treated as invalid, and an exception is
			// thrown.
			if (items.Length > 1)
			{
				throw new InvalidOperationException($"There should be only one Task Recurrence Pattern for TaskGUID = '{ItemGuid}'");
			}

			return items.FirstOrDefault();
		}

		/// <summary>
		/// Picks the workflow status that fits a percent value, returning the current status when
		/// it already fits. Example: with 0.5 and a current not-started status, it looks for the
		/// in-progress state, then the first non-closed status that is neither not-started nor
		/// completed. With 1 and no completed state, the current status stays.
		/// </summary>
		private WorkflowStateItem GetStatusSatisfyingPercentCompletedRule(decimal percentCompleted)
		{
			var selectedStatus = DataItem.SelectedStatusGuid != null
				? DataItem.WorkflowItems.Single(x => x.StateGuid == DataItem.SelectedStatusGuid)
				: null;

			var settings = new GlobalSettingsManager(ItemStore, PermissionsManager);
			var taskCompletedFileAs = settings.TasksCompletedState;
			var currentStatusIsCompleted = string.Equals(
				selectedStatus?.FileAs,
				taskCompletedFileAs,
				StringComparison.CurrentCultureIgnoreCase);

			const decimal taskCompletedPercent = 1;
			const decimal taskNotStartedPercent = 0;

			WorkflowStateItem foundItem = null;
			if (percentCompleted == taskCompletedPercent)
			{
				if (currentStatusIsCompleted)
				{
					return selectedStatus;
				}

				foundItem = DataItem.WorkflowItems.FirstOrDefault(
					x => x.FileAs.Equals(taskCompletedFileAs, StringComparison.CurrentCultureIgnoreCase));
				if (foundItem == null)
				{
					return selectedStatus;
				}
			}
			else if (percentCompleted == taskNotStartedPercent)
			{
				if (!currentStatusIsCompleted)
				{
					return selectedStatus;
				}

				foundItem = GetFirstAvailableStatus(
					new[] { settings.TasksNotStartedState, settings.TasksInProgressState },
					new[] { taskCompletedFileAs });
			}
			else
			{
				if (!currentStatusIsCompleted)
				{
					if (!string.Equals(
						selectedStatus?.FileAs,
						settings.TasksNotStartedState,
						StringComparison.CurrentCultureIgnoreCase))
					{
						return selectedStatus;
					}
				}

				foundItem = GetFirstAvailableStatus(
					new[] { settings.TasksInProgressState },
					new[] { settings.TasksNotStartedState, taskCompletedFileAs });
			}

			return foundItem;
		}

		/// <summary>
		/// Closed states are never offered. The include names are tried in order, and then the
		/// first remaining status not in the exclude list is returned, or null if there is none.
		/// </summary>
		private WorkflowStateItem GetFirstAvailableStatus(string[] includeStatusesFileAs, string[] excludeStatusesFileAs)
		{
			var statusesTabooForWorkflowChangingByUser = DataItem.WorkflowItems
				.Where(x => x.WorkflowItemType != WorkflowItemType.ClosedState)
				.ToArray();

			foreach (string statusFileAs in includeStatusesFileAs)
			{
				var item = statusesTabooForWorkflowChangingByUser
					.FirstOrDefault(x => string.Equals(x.FileAs, statusFileAs, StringComparison.CurrentCultureIgnoreCase));
				if (item != null)
				{
					return item;
				}
			}

			return statusesTabooForWorkflowChangingByUser.FirstOrDefault(
				x => !excludeStatusesFileAs.Any(y => string.Equals(y, x.FileAs, StringComparison.CurrentCultureIgnoreCase)));
		}

		internal TimeSpan? GetSolverWorkdayStartTime()
		{
			if (srtSolver.SelectedItemGuid == null)
			{
				return null;
			}

			var solver = ItemStore.LoadItem(srtSolver.SelectedItemGuid.Value, srtSolver.SelectedItemFolderName);

			// Returns null when no solver is chosen. Otherwise the solver's WorkdayStartTime
			// string is parsed as a TimeSpan.
			return TimeSpan.Parse(solver.GetString("WorkdayStartTime"));
		}

		private Guid? GetTopLevelProjectItemGuid()
		{
			var topLevelProject = tasksHelper.GetTopLevelProjectItemIdentificator(ItemGuid);
			return topLevelProject?.ItemGuid;
		}

		/// <summary>
		/// The check is locked out by a locked form or missing permission. A task type without a
		/// workflow is always enabled. With a workflow, it needs a visible view and either a task
		/// that is already in the completed state or a non-closed completed state to move to.
		/// </summary>
		internal bool IsMarkTaskCompleteEnabled()
		{
			if (IsFormLocked)
			{
				return false;
			}

			if (!BasicTaskItemHelper.CanSetTaskCompletedRelatedFields(
				new ControlPermissions(ItemStore),
				DataItem.OwnerGuid))
			{
				return false;
			}

			var taskTypeItemGuid = this.GetGuid("TypeEn");
			if (taskTypeItemGuid == null ||
				!BasicWorkflowManager.IsWorkflowAttachedToItemType(ItemStore, taskTypeItemGuid.Value))
			{
				return true;
			}

			if (ParentItemDetailForm.WorkflowView.Visible)
			{
				if (IsTaskInCompletedState())
				{
					return true;
				}

				var completedStatusFileAs = new GlobalSettingsManager(ItemStore).TasksCompletedState;
				if (string.IsNullOrEmpty(completedStatusFileAs))
				{
					return false;
				}

				var completedStatus = DataItem.WorkflowItems
					?.FirstOrDefault(x => x.FileAs == completedStatusFileAs);
				if (completedStatus == null)
				{
					return false;
				}

				return completedStatus.WorkflowItemType != WorkflowItemType.ClosedState;
			}

			return false;
		}

		/// <summary>
		/// Allows the save if the parent did not change, the top-level project stays the same, or
		/// the task has no sub-tasks. Otherwise it warns and blocks.
		/// </summary>
		private bool CheckTopLevelProjectIsNotChanging()
		{
			if (!molTaskParent.IsChanged ||
				molTaskParent.GetTopLevelProjectItemGuid() == GetTopLevelProjectItemGuid())
			{
				return true;
			}

			if (!tasksHelper.HasTaskSubTasks(ItemGuid))
			{
				return true;
			}

			MessageBoxHelper.Warn(
				this,
				this.GetResourceString("WarnTopLevelProjectCannotBeChangedWhenTaskHasSubTasks"));

			return false;
		}

		/// <summary>
		/// Only task parents are checked. Starting from this task, the loop follows Direction 2
		/// TASKPARENT relations, taking the first ItemGUID2 at each step. It rejects the chosen
		/// parent if it appears in the chain and stops when a step returns no rows.
		/// </summary>
		private bool CheckTaskParentIsNotOneOfTasksSubTask()
		{
			if (molTaskParent.SelectedItemGuid == null ||
				molTaskParent.SelectedItemFolderName != "Tasks")
			{
				return true;
			}

			Guid tempGuid = molTaskParent.SelectedItemGuid.Value;

			var query =
				$"ItemGUID1 = @TaskItemGUID AND ObjectTypeID2 = {ObjectTypeItem.ObjectTypeId(ItemStore, "Tasks")} " +
				$"AND RelationTypeID = {(int)jalsaRen.Core.Enums.RelationType.TASKPARENT} AND Direction = 2 " +
				$"AND ItemState <> {(int)jalsaRen.Core.Data.ItemState.isRemoved}";

			Guid? parentGuid = null;

			do
			{
				var parameters = new[]
				{
					new DbQueryParameter("@TaskItemGUID", parentGuid ?? this.ItemGuid),
				};

				var ds = ItemStore.SearchItemsIntoDataSet(
					query,
					"UnifiedRelations",
					parameters,
					null,
					"ItemGUID2");

				if (!ds.DataSetHasData())
				{
					break;
				}

				parentGuid = ds.Get<Guid>("ItemGUID2").FirstOrDefault();

				if (parentGuid == tempGuid)
				{
					MessageBoxHelper.Warn(
						this,
						this.GetResourceString("WarnTaskParentCannotBeTaskSubTask"));

					return false;
				}
			}
			while (parentGuid != null);

			return true;
		}

		#endregion
	}
}
