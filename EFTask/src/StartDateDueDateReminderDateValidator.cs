/*
 * Extends the start/end date validator so that a change of the due date moves the reminder onto
 * the new due day, keeping its time of day and capping it at the reminder control's maximum. Both
 * change handlers can be muted while an action runs through
 * ExecuteActionWithDateValidatorLogicSuppressed, so code can set the dates without triggering this
 * logic.
 */
using System;
using jalsaRen.Core.FormsCommon;
using EFTask.Controls;

namespace EFTask
{
    internal class StartDateDueDateReminderDateValidator : StartDateEndDateValidator
    {
        private readonly ReminderEditControl reminderEditControl;

        internal StartDateDueDateReminderDateValidator(jalsaRen.Core.GUI.jalsaRenDateEdit startDate, jalsaRen.Core.GUI.jalsaRenDateEdit dueDate, ReminderEditControl reminderEditControl)
            : base(startDate, dueDate)
        {
            this.reminderEditControl = reminderEditControl;
        }

        private bool SuppressDateValidatorLogic { get; set; }

        internal void ExecuteActionWithDateValidatorLogicSuppressed(Action action)
        {
            try
            {
                SuppressDateValidatorLogic = true;
                action();
            }
            finally
            {
                // Reset in finally so an exception thrown by the action does not leave validation
                // switched off.
                SuppressDateValidatorLogic = false;
            }
        }

        protected override void OnEndDateChanged(object sender, EventArgs e)
        {
            if (SuppressDateValidatorLogic)
                return;

            base.OnEndDateChanged(sender, e);

            // Without a reminder or a due date there is nothing to shift.
            if (reminderEditControl.EditValue == null || endDateControl.EditValue == null)
                return;

            var dueDateDate = ((DateTime) endDateControl.EditValue).Date;
            var reminderTime = ((DateTime) reminderEditControl.EditValue).TimeOfDay;
            // Example: a due date moved to day D with a reminder at 09:30 gives D at 09:30, or
            // MaxValue if that is later.
            var newReminderDate = dueDateDate.Add(reminderTime);
            reminderEditControl.SetReminderDate(newReminderDate <= reminderEditControl.MaxValue ? newReminderDate : reminderEditControl.MaxValue);
        }

        protected override void OnStartDateChanged(object sender, EventArgs e)
        {
            if (SuppressDateValidatorLogic)
                return;

            base.OnStartDateChanged(sender, e);
        }
    }
}
