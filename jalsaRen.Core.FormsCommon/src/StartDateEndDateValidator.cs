/*
 * Keeps a pair of date controls ordered so the end date is never before the start date. Either
 * constructor wires both controls' change events to the handlers. Moving one date past the other
 * pulls the other date along to match it.
 */
using System;

using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.FormsCommon
{
    public class StartDateEndDateValidator
    {
        protected readonly IFieldControl startDateControl;
        protected readonly IFieldControl endDateControl;

        public StartDateEndDateValidator(jalsaRenDateTimePicker startDateControl, jalsaRenDateTimePicker endDateControl)
        {
            if (startDateControl == null) throw new ArgumentNullException("startDateControl");
            if (endDateControl == null) throw new ArgumentNullException("endDateControl");

            this.startDateControl = startDateControl;
            this.endDateControl = endDateControl;

            // The controls' events hold references to this validator, so it stays alive as long as
            // the controls and their subscriptions do.
            this.startDateControl.EditValueChanged += OnStartDateChanged;
            this.endDateControl.EditValueChanged += OnEndDateChanged;
        }

        public StartDateEndDateValidator(jalsaRenDateEdit startDateControl, jalsaRenDateEdit endDateControl)
        {
            if (startDateControl == null) throw new ArgumentNullException("startDateControl");
            if (endDateControl == null) throw new ArgumentNullException("endDateControl");

            this.startDateControl = startDateControl;
            this.endDateControl = endDateControl;

            this.startDateControl.EditValueChanged += OnStartDateChanged;
            this.endDateControl.EditValueChanged += OnEndDateChanged;
        }
        
        protected virtual void OnStartDateChanged(object sender, EventArgs e)
        {
            // An empty date on either side skips the check; a non-null value that isn't a DateTime
            // makes the cast throw.
            if (startDateControl.EditValue == null || endDateControl.EditValue == null) return;

            // Example: with end at T+1, moving start to T+2 makes end T+2. If setting the value
            // raises EditValueChanged, the other handler sees equal dates and does nothing.
            if ((DateTime) endDateControl.EditValue < (DateTime) startDateControl.EditValue)
                ((IOutlookControl)endDateControl).SetControlValue(startDateControl.EditValue); 
        }

        protected virtual void OnEndDateChanged(object sender, EventArgs e)
        {
            if (startDateControl.EditValue == null || endDateControl.EditValue == null) return;

            // Example: with start at T+2, moving end to T+1 makes start T+1.
            if ((DateTime) startDateControl.EditValue > (DateTime) endDateControl.EditValue)
                ((IOutlookControl)startDateControl).SetControlValue(endDateControl.EditValue);
        }
    }
}
