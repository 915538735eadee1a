/*
 * Shows a modal dialog that collects a start date, a due date and a reminder for a follow-up task
 * built from email or task items. The constructors store the item store, the item identifiers and
 * an optional reminder flag. On load, the dialog decides whether the date editors may be used,
 * then LoadData hides or locks each field control according to the task-field permissions of every
 * owner involved, and only then is the date validator attached. Callers read StartDate, DueDate
 * and ReminderDate after the dialog closes, and GetSolverWorkdayStartTime looks up the workday
 * start of a single shared solver.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Layout;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using EFTask.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LayoutControlItem = DevExpress.XtraLayout.LayoutControlItem;

namespace EFTask.Dialogs {
	/// <summary>
	/// Creating Task from Mail
	/// </summary>
	public class TaskFollowUpDialog : jalsaRenDialog {
		#region Constructor
		/// <param name="itemIdentificators">TaskItems, EmailItems</param>
		public TaskFollowUpDialog(IUserLicenseLocalItemStore itemStore, ItemIdentificator[] itemIdentificators, DateTime? startDate, DateTime? dueDate, DateTime? reminderDate, bool? reminderActive)
			: this(itemStore, itemIdentificators, reminderActive) {
			// These values are set once the chained constructors have built the controls, so they
			// are in place before OnLoad runs; if OnLoad then disables the date editors, StartDate
			// and DueDate return null whatever was passed in.
			dteStartDate.EditValue = startDate;
			dteDueDate.EditValue = dueDate;
			rmcReminder.EditValue = reminderDate;
		}

		protected TaskFollowUpDialog(IUserLicenseLocalItemStore itemStore, ItemIdentificator[] itemIdentificators, bool? reminderActive)
			: this() {
			if (itemStore == null) {
				throw new ArgumentNullException(nameof(itemStore));
			}

			if (itemIdentificators == null) {
				throw new ArgumentNullException(nameof(itemIdentificators));
			}

			this.itemStore = itemStore;
			this.itemIdentificators = itemIdentificators;
			// The reminder flag is only applied in OnLoad, after the validator has been created.
			this.reminderActive = reminderActive;
		}

		public TaskFollowUpDialog() {
			InitializeComponent();

			if (ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Modern) {
				dteStartDate.ControlVisualStyle = dteDueDate.ControlVisualStyle = ControlVisualStyle.Modern;
			}

			// Keeps the form height fitted to the layout. The gap below btnOK is counted twice,
			// once above and once below the button: with the height at 130 and btnOK at Top 95 and
			// Height 23, the gap is 12, so a layout grown to 100 gives 100 + 23 + 24 = 147.
			LayoutControl.SizeChanged += (sender, e) => {
				int space = this.ClientSize.Height - btnOK.Top - btnOK.Height;
				ClientSize = new Size(this.ClientSize.Width, this.LayoutControl.Height + this.btnOK.Height + (space * 2));
			};

			if (DevExpressGuiHelper.IsHigherDpiScaledUsed()) {
				LayoutControl.RescaleControls(LayoutControl.Controls.OfType<UserControl>().ToArray());
			}

			if (ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Modern) {
				// Widens the left and right padding to 20 and keeps the top and bottom values.
				LayoutControl.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(20, LayoutControl.Root.Padding.Top, 20, LayoutControl.Root.Padding.Bottom);
			}
		}
		#endregion

		#region fields & properties
		protected readonly IUserLicenseLocalItemStore itemStore;
		protected readonly ItemIdentificator[] itemIdentificators;
		private readonly bool? reminderActive;
		private StartDateDueDateReminderDateValidator dateTimeControlsValidator;

		/// <summary>
		/// Returns null when the editor is disabled, either for lack of permission or because the
		/// task is completed, as well as when it is empty.
		/// </summary>
		internal DateTime? StartDate => dteStartDate.Enabled && dteStartDate.EditValue != null ? (DateTime?)dteStartDate.DateTime : null;
		internal DateTime? DueDate => dteDueDate.Enabled && dteDueDate.EditValue != null ? (DateTime?)dteDueDate.DateTime : null;
		/// <summary>
		/// Unlike the date properties, this ignores whether the reminder control is enabled.
		/// </summary>
		internal DateTime? ReminderDate => rmcReminder.EditValue != null ? (DateTime?)rmcReminder.EditValue : null;
		#endregion

		#region Methods
		/// <summary>
		/// Reminder sub-fields live inside ReminderEditControl, so for them the whole reminder row
		/// is returned rather than a per-control layout item.
		/// </summary>
		public LayoutControlItem GetLayoutControlItem(Control control) {
			return control is IFieldControl fie && ReminderEditControl.ReminderNestedFields.Contains(fie.Field) ?
				lciReminder : LayoutControl.GetItemByControl(control);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Items with an empty guid are skipped, and so are non-task items and tasks that fail
			// to load. A completed task allows date editing only if the user may set
			// completed-task fields for its owner. An empty sequence yields true.
			bool canAccessTask = itemIdentificators.Where(x => x.ItemGuid != Guid.Empty)
				.All(x => {
					if(x.FolderName != "Tasks") {
						return true;
					}
					OutlookItem outlookItem = itemStore.LoadItem(x);
					if(outlookItem == null) {
						return true;
					}
					return !outlookItem.GetBoolean("Complete", false).Value || BasicTaskItemHelper.CanSetTaskCompletedRelatedFields(new ControlPermissions(itemStore), outlookItem.OwnerGuid);
				});
			dteStartDate.Enabled = dteDueDate.Enabled = canAccessTask;
			// The date editors are enabled or disabled first, so LoadData's Enabled check passes
			// over any editor already disabled here and does not reset it to its default.
			LoadData();
			dateTimeControlsValidator = new StartDateDueDateReminderDateValidator(dteStartDate, dteDueDate, rmcReminder);
			// A null flag leaves the designer default, which is inactive.
			if(reminderActive != null) {
				rmcReminder.Active = reminderActive.Value;
			}
		}

		public override string GetWindowTitle() {
			return GetFormResourceString("TaskFollowUpDialogTitle");
		}

		protected virtual void LoadData() {
			// Collects one owner per identifier. An empty guid is a task started without a source
			// item, so the current user is counted instead.
			List<Guid> ownersGuids = new List<Guid>();
			foreach(var itemIdentificator in itemIdentificators) {
				if(itemIdentificator.ItemGuid == Guid.Empty) { //task inicialization from shortcut
					ownersGuids.Add(itemStore.UserGuid); //added as respondent
					continue;
				}
				switch(itemIdentificator.FolderName) {
					case "Emails":
						// Uses the owner of the task already linked to the email, or the current
						// user if no task exists yet.
						var taskOrigin = new RelationsManager(itemStore).GetSingleRelatedItem(itemIdentificator.ItemGuid, "TASKORIGIN");
						ownersGuids.Add(taskOrigin?.OwnerGuid ?? itemStore.UserGuid); //if task not create yet then added as respondent
						break;
					case "Tasks":
						//creating follow up subtask from task
						//user after creating subtask expect to see it as a child dependend on accessing right for subtask, not for parent task - so we are checking profile of subtask
						ownersGuids.Add(itemStore.LoadItem(itemIdentificator)?.OwnerGuid ?? itemStore.UserGuid);
						break;
					default:
						// Any other folder throws and aborts loading of the dialog.
						throw new InvalidOperationException($"{itemIdentificator.FolderName} is unexpected folder name");
				}
			}
			var ownersGuidsDictinct = ownersGuids.Distinct();
			var fieldControls = new List<IFieldControl>();
			GetFieldControls(this, ref fieldControls);
			var controlPermissions = new ControlPermissions(itemStore);
			foreach(var fieldControl in fieldControls) {
				// Hidden fields lose both their layout row and their edit area.
				if(!controlPermissions.IsFieldVisible("Tasks", fieldControl.Field)) {
					GetLayoutControlItem(fieldControl as Control).Visibility = LayoutVisibility.Never;
					fieldControl.IsEditAreaVisible = false;
				}
				else {
					// A field stays editable only if every distinct owner may edit it. For two
					// owners where one lacks the right, the field is reset to its default and
					// disabled.
					if(fieldControl.Enabled && ownersGuidsDictinct.Any(x => !controlPermissions.IsFieldEditable("Tasks", fieldControl.Field, x))) {
						fieldControl.SetDefaultValue();
						fieldControl.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Walks the tree depth-first. A control that reports SkipChildControls is still collected
		/// itself, but its children are not searched.
		/// </summary>
		protected void GetFieldControls(Control control, ref List<IFieldControl> fieldControls) {
			foreach(Control tmpControl in control.Controls) {
				if(tmpControl is IFieldControl) {
					fieldControls.Add((IFieldControl) tmpControl);
				}

				if(tmpControl is ISkipChildControls && ((ISkipChildControls) tmpControl).SkipChildControls) {
					continue;
				}

				if(tmpControl.Controls.Count > 0) {
					GetFieldControls(tmpControl, ref fieldControls);
				}
			}
		}

		internal TimeSpan? GetSolverWorkdayStartTime() {
			var r = new RelationsManager(itemStore);
			// Maps each item to its solver guid, using the current user for an empty guid, and
			// removes duplicates. The method returns null when the items have different solvers or
			// when the single solver is null.
			var ar = itemIdentificators.Select(x => x.ItemGuid == Guid.Empty ? itemStore.UserGuid : r.GetSingleRelatedItemGuid(x.ItemGuid, "TASKSOLVER")).Distinct().ToArray();
			if(ar.Length > 1 || ar.First() == null) {
				return null;
			}

			var solver = itemStore.LoadItem(ar.First().Value, "Users");
			// TimeSpan.Parse throws if the stored string is not a valid time span.
			return TimeSpan.Parse(solver.GetString("WorkdayStartTime"));
		}
		#endregion

		#region IDisposable
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		#endregion Dispose

		#region Windows Form Designer generated code
		private IContainer components = null;
		private PrintableLangLayoutControlGroup rootLayoutControlGroup;
		protected ReminderEditControl rmcReminder;
		protected jalsaRenDateEdit dteDueDate;
		protected jalsaRenDateEdit dteStartDate;
		protected RescaleableLayoutControl LayoutControl;
		private InvisibleTextLayoutControlItem lciReminder;
		private LangLayoutControlItem lciDueDate;
		private LangLayoutControlItem lciStartDate;
		private PrintableLangButton btnOK;
		private PrintableLangButton btnCancel;

		/// <summary>
		/// Lays out three rows at y 0, 24 and 48 inside a 308×92 layout docked to the top, with OK
		/// and Cancel outside it at y 95. Enter and Esc map to OK and Cancel.
		/// </summary>
		private void InitializeComponent() {
			this.LayoutControl = new jalsaRen.Core.GUI.Layout.RescaleableLayoutControl();
			this.rmcReminder = new EFTask.Controls.ReminderEditControl();
			this.dteDueDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.dteStartDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.rootLayoutControlGroup = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
			this.lciDueDate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.lciStartDate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
			this.lciReminder = new jalsaRen.Core.GUI.Common.Layout.InvisibleTextLayoutControlItem();
			this.btnOK = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
			this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
			((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
			this.LayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rootLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciDueDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciReminder)).BeginInit();
			this.SuspendLayout();
			// 
			// LayoutControl
			// 
			this.LayoutControl.AllowCustomization = false;
			this.LayoutControl.AutoScroll = false;
			this.LayoutControl.AutoSize = true;
			this.LayoutControl.Controls.Add(this.rmcReminder);
			this.LayoutControl.Controls.Add(this.dteDueDate);
			this.LayoutControl.Controls.Add(this.dteStartDate);
			this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.LayoutControl.Location = new System.Drawing.Point(0, 0);
			this.LayoutControl.Name = "LayoutControl";
			this.LayoutControl.OptionsFocus.EnableAutoTabOrder = false;
			this.LayoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
			this.LayoutControl.OptionsView.UseParentAutoScaleFactor = true;
			this.LayoutControl.Root = this.rootLayoutControlGroup;
			this.LayoutControl.Size = new System.Drawing.Size(308, 92);
			this.LayoutControl.TabIndex = 8;
			// 
			// rmcReminder
			// 
			this.rmcReminder.Active = false;
			this.rmcReminder.DueDateControl = this.dteDueDate;
			this.rmcReminder.EditValue = null;
			this.rmcReminder.Location = new System.Drawing.Point(12, 60);
			this.rmcReminder.MinimumSize = new System.Drawing.Size(264, 20);
			this.rmcReminder.Name = "rmcReminder";
			this.rmcReminder.Size = new System.Drawing.Size(284, 20);
			this.rmcReminder.TabIndex = 3;
			this.rmcReminder.TextToControlDistance = 12;
			this.rmcReminder.TextWidth = 68;
			// 
			// dteDueDate
			// 
			this.dteDueDate.EditValue = null;
			this.dteDueDate.Field = "DueDate";
			this.dteDueDate.InitValue = jalsaRen.Core.GUI.DateTimePickerInitValueType.None;
			this.dteDueDate.Location = new System.Drawing.Point(92, 36);
			this.dteDueDate.MinimumSize = new System.Drawing.Size(60, 20);
			this.dteDueDate.Name = "dteDueDate";
			this.dteDueDate.Size = new System.Drawing.Size(204, 20);
			this.dteDueDate.StyleController = this.LayoutControl;
			this.dteDueDate.TabIndex = 2;
			// 
			// dteStartDate
			// 
			this.dteStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dteStartDate.EditValue = null;
			this.dteStartDate.Field = "StartDate";
			this.dteStartDate.InitValue = jalsaRen.Core.GUI.DateTimePickerInitValueType.None;
			this.dteStartDate.Location = new System.Drawing.Point(92, 12);
			this.dteStartDate.MinimumSize = new System.Drawing.Size(60, 20);
			this.dteStartDate.Name = "dteStartDate";
			this.dteStartDate.Size = new System.Drawing.Size(204, 20);
			this.dteStartDate.StyleController = this.LayoutControl;
			this.dteStartDate.TabIndex = 1;
			// 
			// rootLayoutControlGroup
			// 
			this.rootLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.rootLayoutControlGroup.GroupBordersVisible = false;
			this.rootLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDueDate,
            this.lciStartDate,
            this.lciReminder});
			this.rootLayoutControlGroup.Name = "Root";
			this.rootLayoutControlGroup.Size = new System.Drawing.Size(308, 92);
			this.rootLayoutControlGroup.Text = "Root";
			this.rootLayoutControlGroup.TextVisible = false;
			// 
			// lciDueDate
			// 
			this.lciDueDate.Control = this.dteDueDate;
			this.lciDueDate.Location = new System.Drawing.Point(0, 24);
			this.lciDueDate.Name = "lciDueDate";
			this.lciDueDate.Size = new System.Drawing.Size(288, 24);
			this.lciDueDate.Text = "DueDate";
			this.lciDueDate.TextSize = new System.Drawing.Size(68, 13);
			this.lciDueDate.Translate = "DueDate";
			// 
			// lciStartDate
			// 
			this.lciStartDate.Control = this.dteStartDate;
			this.lciStartDate.Location = new System.Drawing.Point(0, 0);
			this.lciStartDate.Name = "lciStartDate";
			this.lciStartDate.Size = new System.Drawing.Size(288, 24);
			this.lciStartDate.Text = "StartDate";
			this.lciStartDate.TextSize = new System.Drawing.Size(68, 13);
			this.lciStartDate.Translate = "StartDate";
			// 
			// lciReminder
			// 
			this.lciReminder.Control = this.rmcReminder;
			this.lciReminder.Location = new System.Drawing.Point(0, 48);
			this.lciReminder.Name = "lciReminder";
			this.lciReminder.Size = new System.Drawing.Size(288, 24);
			this.lciReminder.Translate = "LastName";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(140, 95);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "Ok";
			this.btnOK.Translate = "Ok";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(221, 95);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			// 
			// TaskFollowUpDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(308, 130);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.LayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TaskFollowUpDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TaskFollowUpDialog";
			((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
			this.LayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rootLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciDueDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciReminder)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
