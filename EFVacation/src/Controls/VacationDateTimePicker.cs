using jalsaRen.Core.GUI;

namespace EFVacation.Controls
{
    /// <summary>
    /// Date and time picker of a vacation: its time part can be locked, so an all-day vacation
    /// keeps whole days.
    /// </summary>
    public class VacationDateTimePicker : jalsaRenDateTimePicker
    {
        /// <summary>
        /// Whether the time part can be edited.
        /// </summary>
        public bool IsTimeEditEditable
        {
            get { return timeEdit.Enabled && !timeEdit.Properties.ReadOnly; }
            set { timeEdit.Enabled = value; }
        }
    }
}
