/*
 * Event handlers and helpers for the recurrence dialog. Day-of-week checkboxes in the layout are
 * converted to and from a bitmask. Pressing OK validates and then saves the pattern. The dialog is
 * locked when the pattern's task already has a related "TASKORIGIN" item.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using EFTask.Controls;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Dialogs;
using RadioButton = EFTask.Controls.RadioButton;

namespace EFTask.Dialogs
{
	public partial class RecurrenceDialog : jalsaRenDialog
	{
		private int GetDayOfWeekMask()
		{
			// The mask is the sum of the checked boxes' DayOfWeekValue, so with nothing checked it
			// is 0.
			return LayoutControl.Controls.OfType<DayOfWeekCheckBox>()
				.Where(x => x.Checked)
				.Sum(x => x.DayOfWeekValue);
		}

		private void SetDayOfWeekMask(byte dayOfWeekMask)
		{
			RecurrenceDaysOfWeek days = (RecurrenceDaysOfWeek)dayOfWeekMask;
			LayoutControl.Controls.OfType<DayOfWeekCheckBox>().ForEach(checkBox =>
			{
				// HasFlag is true only when every bit of the box's value is present in the mask.
				checkBox.Checked = days.HasFlag((RecurrenceDaysOfWeek)checkBox.DayOfWeekValue);
			});
		}

		private void LockDialogWhenOccurenceWasAlreadyCreated()
		{
			Guid? taskGuid = RecurrencePatternItem.GetGuid("TaskGUID", null);
			// Without a task GUID there is nothing to look up, so the dialog stays editable.
			if (!taskGuid.HasValue)
			{
				return;
			}

			if (new RelationsManager(itemStore).GetSingleRelatedItem(taskGuid.Value, "Tasks", "TASKORIGIN") == null)
			{
				return;
			}

			// Locking covers the whole layout plus the OK and remove-recurrence buttons.
			LayoutControl.Enabled = btnOk.Enabled = btnRemoveRecurrence.Enabled = false;
		}

		private DialogResult Ask(string text)
		{
			return XtraMessageBox.Show(text, ApplicationSettings.ApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// Cancelling the close keeps the dialog open for correction; saving happens only
				// after validation passes.
				if (!ValidateRecurrencePattern())
				{
					e.Cancel = true;
					return;
				}

				SaveRecurrencePattern();
			}

			base.OnClosing(e);
		}

		private void OnRecurrenceTypeChanged(object sender, EventArgs e)
		{
			if (DesignMode)
			{
				return;
			}

			SwitchRecurrenceType(sender);
			// The switch runs for both the unchecked and the checked radio, but end values refresh
			// only once, for the checked one.
			if (((RadioButton)sender).Checked)
			{
				UpdatePatternEndRelatedControlValues();
			}
		}

		private void OnEndDateDependingControlEditValueChanged(object sender, EventArgs e)
		{
			CalculateEndDate();
		}

		private void OnRemoveRecurrenceButtonClick(object sender, EventArgs e)
		{
			RemoveRecurrencePattern();
		}

		private void OnRegenerateOccurrenceTypeCheckedChanged(object sender, EventArgs e)
		{
			chbEndBy.Enabled = !((RadioButton)sender).Checked;
			// Regenerate mode disables "end by", so a selected "end by" is replaced with "no end
			// date".
			if (!chbEndBy.Enabled && chbEndBy.Checked)
			{
				chbNoEndDate.Checked = true;
			}
		}

		private void OnPatternEndDateCalculationDependentControlValueChanged(object sender, EventArgs e)
		{
			UpdatePatternEndRelatedControlValues();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
