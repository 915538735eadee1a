/*
 * Polls for active task reminders on a WinForms timer and shows them in a window, sorted by
 * deadline, where the user can open, snooze or dismiss them. Each tick calls the supplied
 * getActiveReminders delegate. An empty result clears the list and hides the window. Otherwise
 * ShowRemindersNotification either rebuilds the cached list, when the set of task GUIDs differs,
 * or patches subjects and dates in place. Snooze and dismiss raise one event per task, and a
 * handler that sets Cancel keeps the item and triggers a permission warning. A user close only
 * hides the form, so the cache and timer carry on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.TableLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Dialogs
{
	public class TasksRemindersDialog : jalsaRenDialog
	{
		/// <summary>
		/// Source for the user's workday end and for the snooze enumeration; null only when the
		/// parameterless constructor is used alone.
		/// </summary>
		private readonly ILocalItemStore itemStore;
		private readonly EnumerationsManager enumerationsManager;

		public event EventHandler<OpenRecordEventArgs> OpenRecord;
		public event EventHandler<DismissRemindersEventArgs> DismissReminders;
		public event EventHandler<SnoozeRemindersEventArgs> SnoozeReminders;

		/// <summary>
		/// Cached reminders, also bound directly as the list's DataSource. IsRemindersChanged
		/// compares incoming reminders against this list, and removals mutate it in place.
		/// </summary>
		private readonly List<TaskReminderListBoxItem> taskReminders = new List<TaskReminderListBoxItem>();

		/// <summary>
		/// Null until LoggedUserWorkdayEnd is first read, after which the loaded value is reused
		/// for the life of the dialog.
		/// </summary>
		private TimeSpan? loggedUserWorkdayEnd;

		public TasksRemindersDialog()
			: base(savePosition: true)
		{
			this.SetClassicStyle();

			InitializeComponent();
			// The subject label gets a bold font one point larger than the classic default.
			lblTaskSubject.Appearance.Font = new Font(ClassicStyleController.DEFAULT_FONT_NAME,
				ClassicStyleController.DEFAULT_FONT_SIZE + 1, FontStyle.Bold);
			lblTaskSubject.Appearance.Options.UseFont = true;

			// Runs after InitializeComponent because the list templates and their elements are
			// created there.
			foreach (TemplatedItemElement itemElement in lstRemindersList.Templates[0].Elements)
				ClassicStyleController.SetClassicStyle(itemElement.Appearance.Normal, lstRemindersList.LookAndFeel);
		}

		public TasksRemindersDialog(ILocalItemStore itemStore, Func<TaskReminder[]> getActiveReminders)
			: this()
		{
			if (itemStore == null)
				throw new ArgumentNullException("itemStore");

			this.itemStore = itemStore;
			// Used by LoadSnoozeComboBox on form load to fill the snooze periods.
			this.enumerationsManager = new EnumerationsManager(itemStore, useStaticCache: true);
			notificationTimer.Tick += (sender, e) =>
			{
				// Resetting on every tick means that after the designer's initial 10-second
				// interval, or the 1-second interval set by RefreshReminders, later polls come
				// once a minute.
				notificationTimer.Interval = 60000; // reset every minute
				var reminderTasks = getActiveReminders(); // do not call it often, bacause it calls database query

				if (reminderTasks.IsEmpty())
				{
					try
					{
						lstRemindersList.Items.BeginUpdate();
						lstRemindersList.Items.Clear();
					}
					finally
					{
						lstRemindersList.Items.EndUpdate();
					}

					// Emptying the cache makes the next non-empty result differ in count, so it is
					// always rebuilt rather than patched.
					ClearCache();
					Hide();

					return;
				}

				ShowRemindersNotification(reminderTasks);
			};

			if (!IsHandleCreated)
				CreateHandle();
		}

		private TimeSpan LoggedUserWorkdayEnd
		{
			get
			{
				// The first read queries the item store; later reads return the stored value.
				if (!this.loggedUserWorkdayEnd.HasValue)
					this.loggedUserWorkdayEnd = UsersHelper.GetWorkdayEndTime(this.itemStore, this.itemStore.UserGuid);

				return this.loggedUserWorkdayEnd.Value;
			}
		}

		/// <summary>
		/// Only shortens the next timer wait to one second; the tick handler then does the actual
		/// reload and restores the one-minute interval.
		/// </summary>
		public void RefreshReminders()
		{
			// Required from DB, because it is expected, that this memoey cached class is unavailable from outside.
			notificationTimer.Interval = 1000;
		}

		private void ShowRemindersNotification(TaskReminder[] taskReminders)
		{
			// The tick handler only calls this with a non-empty array, so these checks guard other
			// callers.
			if (taskReminders == null)
				throw new ArgumentNullException("taskReminders");

			if (taskReminders.Length == 0)
				throw new InvalidOperationException("Parameter taskReminders cannot be empty");

			// Perform changes only if tasks are changed otherwise do not change anything
			if (!IsRemindersChanged(taskReminders))
			{
				// Same set of tasks, so the list and selection are kept and only changed subjects
				// or dates are copied over.
				UpdateCachedTasksSubjectsAndDueDate(taskReminders);
				return;
			}

			this.taskReminders.Clear();
			// Each reminder is wrapped with the workday end and sorted by deadline: a task with a
			// due date counts as due at the workday end on that day, a task without one at its
			// reminder date.
			this.taskReminders.AddRange(taskReminders
				.Select(x => new TaskReminderListBoxItem(x, this.LoggedUserWorkdayEnd))
				.OrderBy(x => x.GetDeadlineDate()));

			try
			{
				lstRemindersList.BeginUpdate();
				lstRemindersList.DataSource = this.taskReminders;
			}
			finally
			{
				lstRemindersList.EndUpdate();
				// Done in finally so the title count and description panel follow the new list
				// even if binding fails.
				SetWindowTitle();
				UpdateListSelectedItemDescription();
			}

			// A hidden window is shown; an already visible one is brought to the front.
			if (!Visible)
				Show();
			else
				Activate();
		}

		public void ClearCache()
		{
			this.taskReminders.Clear();
		}

		public override string GetWindowTitle()
		{
			return string.Format(
				this.GetResourceString("TasksRemindersDialogTitle"),
				this.taskReminders.Count);
		}

		protected override Icon GetWindowIcon()
		{
			return ResourceManager.Instance.GetIcon("TaskReminder");
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			pcbTask.Image = ResourceManager.Instance.GetIconAsBitmap("Tasks", IconSizes.Size32);
			
			// Set Default value for snooze combo box
			// It is done here because parent business unit is not available on dialog contructor
			this.LoadSnoozeComboBox();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Application exit, Windows shutdown and Task Manager closes are let through; every
			// other close is cancelled below.
			base.OnClosing(e);
			var closingArgs = e as FormClosingEventArgs;
			if (closingArgs != null && (closingArgs.CloseReason == CloseReason.ApplicationExitCall ||
			    closingArgs.CloseReason == CloseReason.WindowsShutDown || closingArgs.CloseReason == CloseReason.TaskManagerClosing))
				return;
			// Other closing is cancelled and the window only hidden, so the timer and the event
			// subscriptions stay in place for the next reminder.
			e.Cancel = true;
			OnCloseDialog();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// While the snooze drop-down is open, Escape is left to close the popup instead of
			// hiding the dialog.
			if (e.KeyCode == Keys.Escape && !this.cmbSnooze.IsPopupOpen)
				OnCloseDialog();
		}

		private void LoadSnoozeComboBox()
		{
			var durationConfigurations = this.enumerationsManager.LoadEnumeration("TasksSnoozePeriod", true);
			if (durationConfigurations.IsEmpty())
				return;

			this.cmbSnooze.Properties.Items.AddRange(durationConfigurations);
			// If no period is marked as default, nothing is selected and PerformSnooze does
			// nothing until the user picks one.
			this.cmbSnooze.SelectedItem = durationConfigurations.FirstOrDefault(x => x.IsDefaultValue);
		}

		///<summary>
		/// Loads the selected tasks identifiers from dialog.
		///</summary>		
		private Guid[] GetSelectedTasksIdentifiers()
		{
			// OfType<TaskReminder> also matches the TaskReminderListBoxItem objects the list
			// actually holds.
			return this.lstRemindersList.SelectedItems.OfType<TaskReminder>().Select(x => x.TaskGuid).ToArray();
		}

		///<summary>
		/// Determines whether the tasks reminders differ from the displayed ones.
		///</summary>
		private bool IsRemindersChanged(TaskReminder[] taskReminders)
		{
			if (this.taskReminders.Count != taskReminders.Length)
				return true;

			var notDisplayedReminders = this.taskReminders.Select(x => x.TaskGuid).OrderBy(x => x).ToArray();
			var allReminders = taskReminders.Select(x => x.TaskGuid).OrderBy(x => x).ToArray();

			return !notDisplayedReminders.SequenceEqual(allReminders);
		}

		///<summary>
		/// Removes the tasks reminders by identifier.
		///</summary>		
		private void RemoveRemindersFromList(Guid taskIdentifier)
		{
			try
			{
				lstRemindersList.BeginUpdate();
				// If the GUID is not in the cache, FirstOrDefault yields null and nothing is
				// removed.
				taskReminders.Remove(taskReminders.FirstOrDefault(x => x.TaskGuid == taskIdentifier));
			}
			finally
			{
				lstRemindersList.EndUpdate();

				if (taskReminders.Count > 0)
				{
					SetWindowTitle();

					// Special when selected item is last.
					if (lstRemindersList.SelectedIndex == this.taskReminders.Count)
						--lstRemindersList.SelectedIndex;

					UpdateListSelectedItemDescription();
				}
				else
					Hide();
			}
		}

		///<summary>
		/// Updates the properties <see cref="TaskReminder.DueDate"/> and <see cref="TaskReminder.ReminderDate"/> for tasks reminders cached data.
		///</summary>
		private void UpdateCachedTasksSubjectsAndDueDate(TaskReminder[] taskReminders)
		{
			bool hasChanges = false;

			foreach (var taskReminder in this.taskReminders)
			{
				var currentTaskReminder = taskReminders.Single(x => x.TaskGuid == taskReminder.TaskGuid);

				if (taskReminder.DueDate != currentTaskReminder.DueDate ||
				    taskReminder.ReminderDate != currentTaskReminder.ReminderDate ||
				    taskReminder.TaskSubject != currentTaskReminder.TaskSubject)
				{
					taskReminder.DueDate = currentTaskReminder.DueDate;
					taskReminder.ReminderDate = currentTaskReminder.ReminderDate;
					taskReminder.TaskSubject = currentTaskReminder.TaskSubject;

					hasChanges = true;
				}
			}

			if (hasChanges)
			{
				// The cached items were mutated in place, so a redraw is needed for the list to
				// show new subjects and remaining times.
				this.lstRemindersList.Refresh();
				UpdateListSelectedItemDescription();
			}
		}

		///<summary>
		/// Updates the description of selected tasks reminders.
		///</summary>
		private void UpdateListSelectedItemDescription()
		{
			// Ensures there is a selection whenever the list has items, so the description panel
			// is never left stale.
			if (this.lstRemindersList.ItemCount > 0 && this.lstRemindersList.SelectedIndex == -1)
				this.lstRemindersList.SelectedIndex = 0;

			if (this.lstRemindersList.SelectedItem == null)
				return;

			bool isMultipleSelected = this.lstRemindersList.SelectedItems.Count > 1;

			pcbTask.Visible = !isMultipleSelected;
			// With several rows selected, the icon and subject are hidden and the due-date label
			// shows the selection count instead.
			if (isMultipleSelected)
			{
				lblTaskSubject.Text = string.Empty;
				lblDueDate.Text = string.Format(this.GetResourceString("MultipleRemindersSelected"), this.lstRemindersList.SelectedItems.Count);
			}
			else
			{
				var selectedTaskReminder = ((TaskReminderListBoxItem)this.lstRemindersList.SelectedItem);
				this.lblTaskSubject.Text = selectedTaskReminder.TaskSubject;
				this.lblDueDate.Text = selectedTaskReminder.GetRegionalLocalizedTaskDueDate(selectedTaskReminder);
			}
		}

		private void OnRemindersListSelectedItemChanged(object sender, System.EventArgs e)
		{
			UpdateListSelectedItemDescription();
		}

		private void OnRemindersListDoubleClick(object sender, System.EventArgs e)
		{
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				if (this.lstRemindersList.SelectedItem == null)
					return;

				// Items are TaskReminderListBoxItem, which derives from TaskReminder, so this cast
				// holds; the record is identified by the task GUID under "Tasks".
				var itemIdentifier = new ItemIdentificator(((TaskReminder)this.lstRemindersList.SelectedItem).TaskGuid, "Tasks");
				this.OpenRecord?.Invoke(this.lstRemindersList, new OpenRecordEventArgs(itemIdentifier));
			});
		}

		/// <summary>
		/// Enter acts like a double-click to open the record; Delete dismisses the selected
		/// reminders.
		/// </summary>
		private void OnRemindersListKeyPress(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					OnRemindersListDoubleClick(sender, e);
					break;
				case Keys.Delete:
					OnReminderDismiss(sender, e);
					break;
			}
		}

		public void PerformSnooze()
		{
			bool successful = true;

			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				if (this.cmbSnooze.SelectedItem == null)
					return;
				// The selected item's Name minus the prefix must parse as a TimeSpan. For example,
				// "TasksSnoozePeriod - 00:15:00" becomes 15 minutes, added to the current time as
				// returned by ToDateTimeWithoutSeconds.
				var defaultCacheDuration = TimeSpan.Parse(((EnumValueItem)this.cmbSnooze.SelectedItem).Name.Replace("TasksSnoozePeriod - ", string.Empty));
				DateTime resultDate = DateTime.Now.ToDateTimeWithoutSeconds().Add(defaultCacheDuration);

				// Identifiers are collected into an array first, so removing items inside the loop
				// does not disturb iteration. Each task raises its own event, and a cancelled one
				// stays listed.
				foreach (var taskIdentifier in GetSelectedTasksIdentifiers())
				{
					var e = new SnoozeRemindersEventArgs(taskIdentifier, resultDate);
					this.SnoozeReminders?.Invoke(this, e);
					if (e.Cancel)
						successful = false;
					else
						RemoveRemindersFromList(taskIdentifier);
				}
			});

			// Shown once after the loop, however many tasks were cancelled.
			if (!successful)
				OnInsufficientPermissionToCompleteAction();
		}

		private void OnReminderSnooze(object sender, System.EventArgs e)
		{
			PerformSnooze();
		}

		public void PerformDismiss()
		{
			bool successful = true;
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				foreach (var taskIdentifier in GetSelectedTasksIdentifiers())
				{
					DismissRemindersEventArgs dr = null;
					// With no subscribers, the null-conditional call skips evaluating the
					// argument, so dr stays null, the check below is false, and the task is
					// removed from the list.
					this.DismissReminders?.Invoke(this, dr = new DismissRemindersEventArgs(taskIdentifier));
					if (dr?.Cancel == true)
						successful = false;
					else
						RemoveRemindersFromList(taskIdentifier);
				}
			});

			if (!successful)
				OnInsufficientPermissionToCompleteAction();
		}

		private void OnReminderDismiss(object sender, System.EventArgs e)
		{
			PerformDismiss();
		}

		private void OnDismissAllReminders(object sender, System.EventArgs e)
		{
			bool successful = true;
			GUI.Common.Design.DisplayWaitCursor(() =>
			{
				// Snapshots the GUIDs because RemoveRemindersFromList mutates the cached list
				// during the loop.
				foreach (var taskIdentifier in this.taskReminders.Select(x => x.TaskGuid).ToArray())
				{
					var de = new DismissRemindersEventArgs(taskIdentifier);
					this.DismissReminders?.Invoke(this, de);
					if (de.Cancel)
						successful = false;
					else
						RemoveRemindersFromList(taskIdentifier);
				}
			});

			if (!successful)
				OnInsufficientPermissionToCompleteAction();
		}

		private void OnInsufficientPermissionToCompleteAction()
		{
			var text = ResourceManager.GetResourceString("INSUFFICIENT_PERMISSIONS_FOR_ACTION");
			MessageBoxHelper.Warn(this, text);
		}

		private void OnCloseDialog()
		{
			// Only hides; the cache and timer remain active so the next poll can reopen the
			// window.
			Hide();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.components = new System.ComponentModel.Container();
			DevExpress.XtraEditors.TableLayout.ItemTemplateBase itemTemplateBase1 = new DevExpress.XtraEditors.TableLayout.ItemTemplateBase();
			DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition1 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
			DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition2 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
			DevExpress.XtraEditors.TableLayout.TableColumnDefinition tableColumnDefinition3 = new DevExpress.XtraEditors.TableLayout.TableColumnDefinition();
			DevExpress.XtraEditors.TableLayout.TemplatedItemElement templatedItemElement1 = new DevExpress.XtraEditors.TableLayout.TemplatedItemElement();
			DevExpress.XtraEditors.TableLayout.TemplatedItemElement templatedItemElement2 = new DevExpress.XtraEditors.TableLayout.TemplatedItemElement();
			DevExpress.XtraEditors.TableLayout.TemplatedItemElement templatedItemElement3 = new DevExpress.XtraEditors.TableLayout.TemplatedItemElement();
			DevExpress.XtraEditors.TableLayout.TableRowDefinition tableRowDefinition1 = new DevExpress.XtraEditors.TableLayout.TableRowDefinition();
			this.cmbSnooze = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblSnoozeHint = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.btnSnooze = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.btnDismissAll = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.pnlControlsPanel = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
			this.lblDueDate = new DevExpress.XtraEditors.LabelControl();
			this.pcbTask = new System.Windows.Forms.PictureBox();
			this.lblTaskSubject = new DevExpress.XtraEditors.LabelControl();
			this.lstRemindersList = new jalsaRen.Core.GUI.Common.Controls.jalsaRenListBoxControl();
			this.btnDismiss = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.notificationTimer = new System.Windows.Forms.Timer(this.components);
			this.styleController = new DevExpress.XtraEditors.StyleController(this.components);
			((System.ComponentModel.ISupportInitialize)(this.styleController)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSnooze.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlControlsPanel)).BeginInit();
			this.pnlControlsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcbTask)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lstRemindersList)).BeginInit();
			this.SuspendLayout();
			// 
			// cmbSnooze
			// 
			this.cmbSnooze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.cmbSnooze.Location = new System.Drawing.Point(12, 278);
			this.cmbSnooze.Name = "cmbSnooze";
			this.cmbSnooze.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbSnooze.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbSnooze.Size = new System.Drawing.Size(223, 20);
			this.cmbSnooze.StyleController = this.styleController;
			this.cmbSnooze.TabIndex = 2;
			// 
			// lblSnoozeHint
			// 
			this.lblSnoozeHint.Appearance.Options.UseTextOptions = true;
			this.lblSnoozeHint.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSnoozeHint.Location = new System.Drawing.Point(12, 259);
			this.lblSnoozeHint.Name = "lblSnoozeHint";
			this.lblSnoozeHint.Size = new System.Drawing.Size(54, 13);
			this.lblSnoozeHint.StyleController = this.styleController;
			this.lblSnoozeHint.TabIndex = 1;
			this.lblSnoozeHint.Text = "SnoozeHint";
			this.lblSnoozeHint.Translate = "SnoozeHint";
			// 
			// btnSnooze
			// 
			this.btnSnooze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSnooze.Location = new System.Drawing.Point(241, 276);
			this.btnSnooze.Name = "btnSnooze";
			this.btnSnooze.Size = new System.Drawing.Size(85, 23);
			this.btnSnooze.StyleController = this.styleController;
			this.btnSnooze.TabIndex = 3;
			this.btnSnooze.Text = "Snooze";
			this.btnSnooze.Translate = "Snooze";
			this.btnSnooze.Click += new System.EventHandler(this.OnReminderSnooze);
			// 
			// btnDismissAll
			// 
			this.btnDismissAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDismissAll.Location = new System.Drawing.Point(365, 276);
			this.btnDismissAll.Name = "btnDismissAll";
			this.btnDismissAll.Size = new System.Drawing.Size(85, 23);
			this.btnDismissAll.StyleController = this.styleController;
			this.btnDismissAll.TabIndex = 4;
			this.btnDismissAll.Text = "DismissAll";
			this.btnDismissAll.Translate = "DismissAll";
			this.btnDismissAll.Click += new System.EventHandler(this.OnDismissAllReminders);
			// 
			// pnlControlsPanel
			// 
			this.pnlControlsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlControlsPanel.Controls.Add(this.lblDueDate);
			this.pnlControlsPanel.Controls.Add(this.pcbTask);
			this.pnlControlsPanel.Controls.Add(this.lblTaskSubject);
			this.pnlControlsPanel.Controls.Add(this.lstRemindersList);
			this.pnlControlsPanel.Controls.Add(this.btnDismiss);
			this.pnlControlsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlControlsPanel.Location = new System.Drawing.Point(0, 0);
			this.pnlControlsPanel.Name = "pnlControlsPanel";
			this.pnlControlsPanel.Size = new System.Drawing.Size(462, 253);
			this.pnlControlsPanel.TabIndex = 0;
			// 
			// lblDueDate
			// 
			this.lblDueDate.Appearance.Options.UseTextOptions = true;
			this.lblDueDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDueDate.Location = new System.Drawing.Point(50, 29);
			this.lblDueDate.Name = "lblDueDate";
			this.lblDueDate.Size = new System.Drawing.Size(42, 13);
			this.lblDueDate.StyleController = this.styleController;
			this.lblDueDate.TabIndex = 1;
			this.lblDueDate.Text = "DueDate";
			// 
			// pcbTask
			// 
			this.pcbTask.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pcbTask.Location = new System.Drawing.Point(12, 10);
			this.pcbTask.Name = "pcbTask";
			this.pcbTask.Size = new System.Drawing.Size(32, 32);
			this.pcbTask.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pcbTask.TabIndex = 7;
			this.pcbTask.TabStop = false;
			// 
			// lblTaskSubject
			// 
			this.lblTaskSubject.Appearance.Options.UseTextOptions = true;
			this.lblTaskSubject.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTaskSubject.AutoEllipsis = true;
			this.lblTaskSubject.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTaskSubject.Location = new System.Drawing.Point(50, 10);
			this.lblTaskSubject.Name = "lblTaskSubject";
			this.lblTaskSubject.Size = new System.Drawing.Size(400, 16);
			this.lblTaskSubject.StyleController = this.styleController;
			this.lblTaskSubject.TabIndex = 0;
			this.lblTaskSubject.Text = "TaskSubject";
			// 
			// lstRemindersList
			// 
			this.lstRemindersList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lstRemindersList.DataSource = new TaskReminder[0];
			this.lstRemindersList.Location = new System.Drawing.Point(12, 54);
			this.lstRemindersList.Name = "lstRemindersList";
			this.lstRemindersList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstRemindersList.Size = new System.Drawing.Size(438, 165);
			this.lstRemindersList.StyleController = this.styleController;
			this.lstRemindersList.TabIndex = 2;
			// 
			// 
			// 
			this.lstRemindersList.Templates.AddRange(new DevExpress.XtraEditors.TableLayout.ItemTemplateBase[] {
            itemTemplateBase1});
			tableColumnDefinition1.Length.Value = 22D;
			tableColumnDefinition2.Length.Value = 277D;
			tableColumnDefinition3.Length.Value = 135D;
			itemTemplateBase1.Columns.AddRange(new DevExpress.XtraEditors.TableLayout.TableColumnDefinition[] {
            tableColumnDefinition1,
            tableColumnDefinition2,
            tableColumnDefinition3});
			templatedItemElement1.FieldName = "Icon";
			templatedItemElement1.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
			templatedItemElement1.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
			templatedItemElement1.Text = "Icon";
			templatedItemElement1.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleLeft;
			templatedItemElement2.ColumnIndex = 2;
			templatedItemElement2.FieldName = "RemainingTime";
			templatedItemElement2.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
			templatedItemElement2.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
			templatedItemElement2.Text = "RemainingTime";
			templatedItemElement2.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleLeft;
			templatedItemElement3.ColumnIndex = 1;
			templatedItemElement3.FieldName = "TaskSubject";
			templatedItemElement3.ImageOptions.ImageAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleCenter;
			templatedItemElement3.ImageOptions.ImageScaleMode = DevExpress.XtraEditors.TileItemImageScaleMode.ZoomInside;
			templatedItemElement3.Text = "TaskSubject";
			templatedItemElement3.TextAlignment = DevExpress.XtraEditors.TileItemContentAlignment.MiddleLeft;
			itemTemplateBase1.Elements.AddRange(new DevExpress.XtraEditors.TableLayout.TemplatedItemElement[] {
            templatedItemElement1,
            templatedItemElement2,
            templatedItemElement3});
			itemTemplateBase1.Name = "Template";
			tableRowDefinition1.Length.Value = 20D;
			itemTemplateBase1.Rows.AddRange(new DevExpress.XtraEditors.TableLayout.TableRowDefinition[] {
            tableRowDefinition1});
			this.lstRemindersList.SelectedValueChanged += new System.EventHandler(this.OnRemindersListSelectedItemChanged);
			this.lstRemindersList.DoubleClick += new System.EventHandler(this.OnRemindersListDoubleClick);
			this.lstRemindersList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRemindersListKeyPress);
			// 
			// btnDismiss
			// 
			this.btnDismiss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDismiss.Location = new System.Drawing.Point(365, 225);
			this.btnDismiss.Name = "btnDismiss";
			this.btnDismiss.Size = new System.Drawing.Size(85, 23);
			this.btnDismiss.StyleController = this.styleController;
			this.btnDismiss.TabIndex = 3;
			this.btnDismiss.Text = "Dismiss";
			this.btnDismiss.Translate = "Dismiss";
			this.btnDismiss.Click += new System.EventHandler(this.OnReminderDismiss);
			// 
			// notificationTimer
			// 
			this.notificationTimer.Enabled = true;
			this.notificationTimer.Interval = 10000;
			// 
			// TasksRemindersDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(462, 311);
			this.Controls.Add(this.lblSnoozeHint);
			this.Controls.Add(this.cmbSnooze);
			this.Controls.Add(this.btnSnooze);
			this.Controls.Add(this.btnDismissAll);
			this.Controls.Add(this.pnlControlsPanel);
			this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(464, 343);
			this.Name = "TasksRemindersDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TasksRemindersDialog";
			((System.ComponentModel.ISupportInitialize)(this.styleController)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSnooze.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlControlsPanel)).EndInit();
			this.pnlControlsPanel.ResumeLayout(false);
			this.pnlControlsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcbTask)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lstRemindersList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private IContainer components;
		private DevExpress.XtraEditors.StyleController styleController;
		private DevExpress.XtraEditors.LabelControl lblTaskSubject;
		private DevExpress.XtraEditors.LabelControl lblDueDate;
		private DevExpress.XtraEditors.ComboBoxEdit cmbSnooze;
		private Common.Controls.jalsaRenListBoxControl lstRemindersList;
		private Common.Lang.LangLabel lblSnoozeHint;
		private Common.Lang.LangButton btnDismissAll;
		private PictureBox pcbTask;
		private Common.Lang.LangButton btnDismiss;
		private Common.Lang.LangButton btnSnooze;
		private PanelControl pnlControlsPanel;
		/// <summary>
		/// Enabled by the designer with a 10-second interval, so the first poll comes about ten
		/// seconds after construction.
		/// </summary>
		private Timer notificationTimer;

		/// <summary>
		/// List row type: exposes Icon, TaskSubject and RemainingTime, the field names bound by the
		/// list template, and carries the workday end needed to compute the deadline.
		/// </summary>
		public class TaskReminderListBoxItem : TaskReminder
		{
			/// <summary>
			/// One bitmap loaded once and shared by every row.
			/// </summary>
			private static readonly Bitmap _icon = ResourceManager.Instance.GetIconAsBitmap("Tasks", IconSizes.Size16);
			private readonly TimeSpan loggedUserWorkdayEnd;

			public Image Icon { get; } = _icon;

			public TaskReminderListBoxItem(TaskReminder taskReminder, TimeSpan loggedUserWorkdayEnd)
				: base(taskReminder.ReminderDate, taskReminder.DueDate, taskReminder.TaskGuid, taskReminder.TaskSubject)
			{
				this.loggedUserWorkdayEnd = loggedUserWorkdayEnd;
			}

			public string RemainingTime
			{
				get
				{
					// The deadline is compared against the current time at each read, so the text
					// changes whenever the list repaints.
					DateTime deadlineDate = this.GetDeadlineDate(loggedUserWorkdayEnd);

					bool isOverdue = deadlineDate < DateTime.Now;
					TimeSpan reminderPeriodBeforeDeadline = isOverdue ? DateTime.Now - deadlineDate : deadlineDate - DateTime.Now;

					// Under one minute either side of the deadline shows the "remind now" text
					// without an overdue suffix.
					if (reminderPeriodBeforeDeadline.TotalMinutes < 1)
						return this.GetResourceString("RemindNow");

					string result;
					// Worked cases: 20 days gives 20/7 = 2 weeks. 3 days 5 hours shows days only,
					// 3. Exactly 1 day 0 hours shows 1 day. 1 day 5 hours shows day and hours. 2
					// hours 40 minutes rounds TotalHours to 3. 45 minutes shows minutes.
					if (reminderPeriodBeforeDeadline.Days >= 14)
						result = string.Format(this.GetResourceString("ReminderRemainingTimePeriodWeeks"), reminderPeriodBeforeDeadline.Days / 7);
					else if (reminderPeriodBeforeDeadline.Days >= 2 ||
							(reminderPeriodBeforeDeadline.Days == 1 && reminderPeriodBeforeDeadline.Hours == 0))
						result = string.Format(this.GetResourceString("ReminderRemainingTimePeriodDays"), reminderPeriodBeforeDeadline.Days);
					else if (reminderPeriodBeforeDeadline.Days == 1)
						result = string.Format(this.GetResourceString("ReminderRemainingTimePeriodDayAndHours"), reminderPeriodBeforeDeadline.Days, reminderPeriodBeforeDeadline.Hours);
					else if (reminderPeriodBeforeDeadline.TotalHours >= 1)
						result = string.Format(this.GetResourceString("ReminderRemainingTimePeriodHours"), Math.Round(reminderPeriodBeforeDeadline.TotalHours, 0));
					else
						result = string.Format(this.GetResourceString("ReminderRemainingTimePeriodMinutes"), reminderPeriodBeforeDeadline.Minutes);

					// An overdue deadline uses the same wording for the elapsed time, followed by
					// the overdue suffix.
					if (isOverdue)
						result += $" {this.GetResourceString("ReminderOverdue")}";

					return result;
				}
			}

			public DateTime GetDeadlineDate()
			{
				return this.GetDeadlineDate(this.loggedUserWorkdayEnd);
			}

			/// <summary>
			/// Formats the argument's deadline rather than this item's, as short time then long
			/// date in the current culture.
			/// </summary>
			internal string GetRegionalLocalizedTaskDueDate(TaskReminderListBoxItem taskReminder)
			{
				var dateTime = taskReminder.GetDeadlineDate();
				return $"{dateTime.ToShortTimeString()} {dateTime.ToLongDateString()}";
			}
		}

		/// <summary>
		/// TaskGuid is fixed identity; subject and dates are settable so cached rows can be updated
		/// in place without rebuilding the list.
		/// </summary>
		public class TaskReminder
		{
			public TaskReminder(DateTime reminderDate, DateTime? dueDate, Guid taskGuid, string taskSubject)
			{
				this.TaskGuid = taskGuid;
				this.TaskSubject = taskSubject;

				this.ReminderDate = reminderDate;
				this.DueDate = dueDate;
			}

			public Guid TaskGuid { get; }
			public string TaskSubject { get; set; }
			public DateTime ReminderDate { get; set; }
			public DateTime? DueDate { get; set; }

			protected DateTime GetDeadlineDate(TimeSpan loggedUserWorkdayEnd)
			{
				// The due date's time of day is dropped. For example, with a workday end of 17:30,
				// a task due on some day counts as due at 17:30 that day; without a due date, the
				// reminder date itself is the deadline.
				return this.DueDate.HasValue ? this.DueDate.Value.Date.Add(loggedUserWorkdayEnd) : this.ReminderDate;
			}

			public override string ToString()
			{
				return this.TaskSubject;
			}
		}

		public class OpenRecordEventArgs : System.EventArgs
		{
			public OpenRecordEventArgs(ItemIdentificator itemIdentificator)
			{
				this.ItemIdentificator = itemIdentificator;
			}

			public ItemIdentificator ItemIdentificator { get; }
		}

		/// <summary>
		/// Derives from the dismiss arguments, so handlers get the same TaskIdentifier and Cancel,
		/// plus the time to remind again.
		/// </summary>
		public class SnoozeRemindersEventArgs : DismissRemindersEventArgs
		{
			public SnoozeRemindersEventArgs(Guid taskIdentifier, DateTime remindIn)
				: base(taskIdentifier)
			{
				this.RemindIn = remindIn;
			}

			public DateTime RemindIn { get; }
		}

		/// <summary>
		/// A handler sets Cancel to refuse the action; the dialog then keeps the item and shows the
		/// insufficient-permission warning.
		/// </summary>
		public class DismissRemindersEventArgs : CancelEventArgs
		{
			public DismissRemindersEventArgs(Guid taskIdentifier)
			{
				this.TaskIdentifier = taskIdentifier;
			}

			public Guid TaskIdentifier { get; }
		}
	}
}
