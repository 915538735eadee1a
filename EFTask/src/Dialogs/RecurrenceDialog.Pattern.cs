/*
 * Turns the recurrence dialog's option controls into a stored recurrence pattern and keeps its
 * end-date and occurrence fields in step. LoadComboBoxes and SetDefaultValues fill the combo
 * sources and first selections. Choosing a type stores it in currentRecurrenceType, which every
 * later calculation and the save switch on, and hides the layout items tagged for other types.
 * CalculateEndDate and CalculateOccurrences convert in both directions between an occurrence count
 * and an end date, and both do nothing until isInitialized is set. ValidateRecurrencePattern
 * returns false on a rejected or cancelled pattern, SaveRecurrencePattern writes the fields into
 * RecurrencePatternItem, and RemoveRecurrencePattern deletes that item.
 */
namespace EFTask.Dialogs
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using jalsaRen.Core;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Dialogs;
    using EFTask.Controls;

    #endregion

    public partial class RecurrenceDialog : jalsaRenDialog
    {
        #region Private Methods

        /// <summary>
        /// Writes the visible options for the current type into RecurrencePatternItem, then the
        /// start date, end date, end kind and occurrence count shared by all types.
        /// </summary>
        private void SaveRecurrencePattern()
        {
            // The four byte fields are zeroed first because each type sets only some of them, so
            // values from a type chosen earlier cannot survive into the saved pattern.
            RecurrencePatternItem.SetByte("DayOfWeekMask", 0);
            RecurrencePatternItem.SetByte("DayOfMonth", 0);
            RecurrencePatternItem.SetByte("MonthOfYear", 0);
            RecurrencePatternItem.SetByte("Instance", 0);

            switch (currentRecurrenceType)
            {
                case RecurrenceType.Daily:
                    RecurrencePatternItem["RecurrenceType"] = (int)StoredRecurrenceType.Daily;
                    // Every-N-days stores its spinner, regenerate-after-completion stores the
                    // days-after spinner, and the every-weekday choice stores 0 with the weekday
                    // mask below.
                    RecurrencePatternItem["Interval"] = chbRecurEveryDay.Checked ? spnDaysInterval.Value : chbRegenerateNewTaskDaily.Checked ? spnDaysAfterCompleted.Value : 0;
                    RecurrencePatternItem["DayOfWeekMask"] = chbRecurEveryWeekday.Checked ? (RecurrenceDaysOfWeek)WEEKDAY_VALUE : RecurrenceDaysOfWeek.None;
                    RecurrencePatternItem["Regenerate"] = chbRegenerateNewTaskDaily.Checked;
                    break;
                case RecurrenceType.Weekly:
                    RecurrencePatternItem["RecurrenceType"] = (int)StoredRecurrenceType.Weekly;
                    RecurrencePatternItem["Interval"] = chbRecurEveryWeek.Checked ? spnWeeksInterval.Value : spnWeeksAfterCompleted.Value;
                    // Only the every-N-weeks choice stores a day mask; the regenerate choice
                    // stores the weeks-after-completion interval with an empty mask.
                    RecurrencePatternItem["DayOfWeekMask"] = chbRecurEveryWeek.Checked ? GetDayOfWeekMask() : 0;
                    RecurrencePatternItem["Regenerate"] = chbRegenerateTaskWeekly.Checked;
                    break;
                case RecurrenceType.Monthly:
                    // The Nth-weekday option is saved as MonthNth with its instance and weekday;
                    // the fixed-day and regenerate options share the Monthly type and differ in
                    // DayOfMonth.
                    RecurrencePatternItem["RecurrenceType"] = chbRecurEveryDayOfMonth.Checked ? (int)StoredRecurrenceType.MonthNth : (int)StoredRecurrenceType.Monthly;
                    RecurrencePatternItem["Instance"] = chbRecurEveryDayOfMonth.Checked ? cboInstance.EditValue : 0;
                    RecurrencePatternItem["Interval"] = chbRecurEveryMonth.Checked ? spnMonths.Value : chbRecurEveryDayOfMonth.Checked ? spnMonths2.Value : spnMonthsAfterCompleted.Value;
                    RecurrencePatternItem["DayOfWeekMask"] = chbRecurEveryDayOfMonth.Checked ? cboDayOfWeek.EditValue : 0;
                    // DayOfMonth is the chosen day for the fixed-day option, 1 when regenerating
                    // and 0 for the Nth-weekday option.
                    RecurrencePatternItem["DayOfMonth"] = chbRecurEveryMonth.Checked ? (byte)spnDays2.Value : chbRegenerateNewTaskMonthly.Checked ? 1 : 0;
                    RecurrencePatternItem["Regenerate"] = chbRegenerateNewTaskMonthly.Checked;
                    break;
                case RecurrenceType.Yearly:
                    RecurrencePatternItem["RecurrenceType"] = chbRecurEveryMonthOfYear.Checked ? (int)StoredRecurrenceType.YearNth : (int)StoredRecurrenceType.Yearly;
                    RecurrencePatternItem["Instance"] = chbRecurEveryMonthOfYear.Checked ? cboInstance2.EditValue : 0;
                    // The interval comes from a spinner only when regenerating; both fixed yearly
                    // options store the constant 12.
                    RecurrencePatternItem["Interval"] = chbRegenerateNewTaskYearly.Checked ? spnYearsAfterCompleted.Value : 12;
                    RecurrencePatternItem["DayOfWeekMask"] = chbRecurEveryMonthOfYear.Checked ? cboDayOfWeek2.EditValue : 0;
                    RecurrencePatternItem["DayOfMonth"] = chbRecurEveryYear.Checked ? (byte)spnDays3.Value : chbRegenerateNewTaskYearly.Checked ? 1 : 0;
                    // MonthOfYear comes from whichever yearly combo belongs to the selected
                    // option, and stays 0 when regenerating.
                    RecurrencePatternItem["MonthOfYear"] = chbRecurEveryYear.Checked ? (byte)cboMonthOfTheYear.EditValue : chbRecurEveryMonthOfYear.Checked ? (byte)cboMonthOfTheYear2.EditValue : 0;
                    RecurrencePatternItem["Regenerate"] = chbRegenerateNewTaskYearly.Checked;
                    break;
                default:
                    // Reached only if currentRecurrenceType holds a value outside the four handled
                    // types.
                    throw new InvalidOperationException(string.Format("'{0}' is unknown task recurrence type.", Enum.GetName(typeof(RecurrenceType), currentRecurrenceType)));
            }

            RecurrencePatternItem.SetDateTime("PatternStartDate", (DateTime?)dtePatternStartDate.EditValue);
            // An end date is stored only with End By selected; otherwise it is cleared to null.
            RecurrencePatternItem.SetDateTime("PatternEndDate", chbEndBy.Checked ? (DateTime?)dtePatternEndDate.EditValue : null);
            // No End Date takes priority, then End After; any other state is saved as end-by-date.
            RecurrencePatternItem.SetByte("EndKind", (byte)(chbNoEndDate.Checked ? RecurrenceEndKind.NoEnd : chbEndAfter.Checked ? RecurrenceEndKind.EndAfterNOccurrences : RecurrenceEndKind.EndByDate));
            RecurrencePatternItem.SetBoolean("NoEndDate", chbNoEndDate.Checked);
            // Without End After selected the count falls back to 10 rather than the spinner value.
            RecurrencePatternItem.SetInteger("Occurrences", chbEndAfter.Checked ? spnOcurrences.Value : 10);
        }

        /// <summary>
        /// Runs three independent checks and stops at the first that fails; only the last one lets
        /// the user accept the pattern anyway.
        /// </summary>
        private bool ValidateRecurrencePattern()
        {
            // The day is checked against the chosen month in a non-leap year, so DaysInMonth(2015,
            // 2) is 28 and 29 February is rejected.
            if (chbYearly.Checked && chbRecurEveryYear.Checked && DateTime.DaysInMonth(2015, (byte)cboMonthOfTheYear.EditValue) < spnDays3.Value)
            {
                MessageBoxHelper.Warn(this.GetResourceString("PatternIsNotValid"));
                return false;
            }

            // A weekly pattern on selected days needs at least one day box checked.
            if (chbWeekly.Checked && chbRecurEveryWeek.Checked && GetDayOfWeekMask() == 0)
            {
                MessageBoxHelper.Warn(this.GetResourceString("PatternIsNotValid"));
                return false;
            }

            // Days above 28 do not exist in every month, so the user confirms; only Cancel blocks,
            // any other answer passes.
            if (chbMonthly.Checked && chbRecurEveryMonth.Checked && spnDays2.Value > 28 && Ask(string.Format(this.GetResourceString("SomeMonthsHaveFewerDays"), spnDays2.Value)) == DialogResult.Cancel)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes the pattern only if the store holds it, then clears the reference so later code
        /// sees no pattern.
        /// </summary>
        private void RemoveRecurrencePattern()
        {
            if (itemStore.ItemExists(RecurrencePatternItem))
            {
                itemStore.DeleteItem(RecurrencePatternItem);
            }

            RecurrencePatternItem = null;
        }

        /// <summary>
        /// Gives each day checkbox its flag value by parsing its Translate text as a
        /// RecurrenceDaysOfWeek name, which throws if the text is not a member name; it then orders
        /// the weekday list for the current culture and binds the monthly and yearly combos in
        /// pairs to shared sources.
        /// </summary>
        private void LoadComboBoxes()
        {
            //init dictionaries
            LayoutControl.Controls.OfType<DayOfWeekCheckBox>().ForEach(
                x => { x.DayOfWeekValue = (byte)(int)Enum.Parse(typeof(RecurrenceDaysOfWeek), x.Translate); });

            //init datasources
            DayOfWeek firstDayOfWeek = Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            // A Sunday-first culture keeps the list as it is; every other first day is treated as
            // Monday, and any first day other than Monday is also logged.
            switch (firstDayOfWeek)
            {
                case DayOfWeek.Sunday:
                    break;
                default:
                    if (firstDayOfWeek != DayOfWeek.Monday)
                    {
                        Logger.LogError(Enum.GetName(typeof(DayOfWeek), firstDayOfWeek) + " is unsupported first day of week");
                    }

                    //Move sunday to the end of the list
                    List<ComboBoxItem> days = daysOfWeek.ToList();
                    // The entry at index 3 of daysOfWeek is moved to the end, and the field is
                    // replaced with the reordered array that both weekday combos bind to next.
                    ComboBoxItem sunday = days[3];
                    days.Remove(sunday);
                    days.Add(sunday);
                    daysOfWeek = days.ToArray();
                    break;
            }

            cboInstance.Properties.DataSource = instance;
            cboInstance2.Properties.DataSource = instance;
            cboDayOfWeek.Properties.DataSource = daysOfWeek;
            cboDayOfWeek2.Properties.DataSource = daysOfWeek;
            cboMonthOfTheYear.Properties.DataSource = monthsOfYear;
            cboMonthOfTheYear2.Properties.DataSource = monthsOfYear;

            //Initial selection
            cboInstance.EditValue = cboInstance2.EditValue = instance.First().Value;
            // Each pair starts on the first entry of its source, which after a reorder is the new
            // first day.
            cboDayOfWeek.EditValue = cboDayOfWeek2.EditValue = daysOfWeek.First().Value;
            cboMonthOfTheYear.EditValue = cboMonthOfTheYear2.EditValue = monthsOfYear.First().Value;
        }

        /// <summary>
        /// Pre-selects the weekly type and fills each option with today's weekday, day of month and
        /// month so that any type the user switches to starts near today.
        /// </summary>
        private void SetDefaultValues()
        {
            switch (DateTime.Now.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    chbMonday.Checked = true;
                    break;
                case DayOfWeek.Tuesday:
                    chbTuesday.Checked = true;
                    break;
                case DayOfWeek.Wednesday:
                    chbWednesday.Checked = true;
                    break;
                case DayOfWeek.Thursday:
                    chbThursday.Checked = true;
                    break;
                case DayOfWeek.Friday:
                    chbFriday.Checked = true;
                    break;
                case DayOfWeek.Saturday:
                    chbSaturday.Checked = true;
                    break;
                case DayOfWeek.Sunday:
                    chbSunday.Checked = true;
                    break;
            }

            chbWeekly.Checked = true;
            // Both monthly and yearly fixed-day spinners start at today's day, for example 17 on
            // the 17th.
            spnDays2.EditValue = spnDays3.EditValue = DateTime.Now.Day;
            // Single needs exactly one entry whose Index equals the DayOfWeek number (Sunday 0 to
            // Saturday 6) and throws otherwise, so the list must keep those indexes after
            // reordering.
            var days = daysOfWeek.Single(x => x.Index == (int)DateTime.Now.DayOfWeek);
            cboDayOfWeek.EditValue = cboDayOfWeek2.EditValue = days.Value;
            var months = monthsOfYear.Single(x => x.Index == DateTime.Now.Month);
            cboMonthOfTheYear.EditValue = cboMonthOfTheYear2.EditValue = months.Value;
            // A saved start date is kept; only a pattern without one starts today.
            // RecurrencePatternItem must be set before this runs.
            dtePatternStartDate.EditValue = RecurrencePatternItem.GetDateTime("PatternStartDate") ?? DateTime.Today;
        }

        /// <summary>
        /// Handler shared by the four type checkboxes; each sender's Tag holds its RecurrenceType
        /// number as text ("0" daily to "3" yearly).
        /// </summary>
        private void SwitchRecurrenceType(object sender)
        {
            bool isChecked = ((CheckEdit)sender).Checked;
            string tag = (string)((Control)sender).Tag;
            // The type is recorded even when the box is being unchecked, so a later calculation
            // may read a type whose box is cleared.
            currentRecurrenceType = (RecurrenceType)Convert.ToInt32(tag);

            try
            {
                // Layout changes are batched; the finally block ends the batch even on the early
                // return below.
                SuspendLayout();
                LayoutControl.BeginUpdate();

                if (!isChecked)
                {
                    // Unchecking only puts the layout back; the End By handling after the try
                    // block is skipped on this path.
                    RestoreDefaultLayout();
                    return;
                }

                // Items are collected first and hidden afterwards, so the group's Items collection
                // is not changed while it is being enumerated.
                List<BaseLayoutItem> itemsToHide = new List<BaseLayoutItem>();
                foreach (BaseLayoutItem item in layoutControlGroup2.Items)
                {
                    // Empty-space items of this kind always stay visible.
                    if (item is AlwaysVisibleEmptySpaceItem)
                    {
                        continue;
                    }

                    //Skip standard layout items
                    if (item.Tag == null || !(item.Tag is string) || (string)item.Tag == tag)
                    {
                        continue;
                    }

                    // What remains carries a string tag naming another type, for example tag "2"
                    // while weekly ("1") is being shown.
                    itemsToHide.Add(item);
                }

                itemsToHide.ForEach(x => { x.HideToCustomization(); });
            }
            finally
            {
                LayoutControl.EndUpdate();
                ResumeLayout();
            }

            // End By is allowed only when the regenerate option of the shown type is off.
            switch (tag)
            {
                case "0":
                    chbEndBy.Enabled = !chbRegenerateNewTaskDaily.Checked;
                    break;
                case "1":
                    chbEndBy.Enabled = !chbRegenerateTaskWeekly.Checked;
                    break;
                case "2":
                    chbEndBy.Enabled = !chbRegenerateNewTaskMonthly.Checked;
                    break;
                case "3":
                    chbEndBy.Enabled = !chbRegenerateNewTaskYearly.Checked;
                    break;
            }

            // If End By was chosen and is now disabled, No End Date is selected so the end choice
            // stays valid.
            if (!chbEndBy.Enabled && chbEndBy.Checked)
            {
                chbNoEndDate.Checked = true;
            }
        }

        /// <summary>
        /// Puts back the designed layout, then tags each plain empty-space item with its Text, so
        /// SwitchRecurrenceType hides those whose text differs from the chosen type's tag;
        /// separators stay untagged and are never hidden.
        /// </summary>
        private void RestoreDefaultLayout()
        {
            LayoutControl.RestoreDefaultLayout();
            layoutControlGroup2.Items.OfType<EmptySpaceItem>().ForEach(x =>
                                                                           {
                                                                               if (!(x is SimpleSeparator))
                                                                               {
                                                                                   x.Tag = x.Text;
                                                                               }
                                                                           });
        }

        /// <summary>
        /// Derives the end date from the start date, occurrence count and type options, and writes
        /// it to the end date editor.
        /// </summary>
        private void CalculateEndDate()
        {
            if (!isInitialized)
            {
                return;
            }

            DateTime startDate = dtePatternStartDate.DateTime;
            int occurences = spnOcurrences.Value;
            DateTime endDate;

            switch (currentRecurrenceType)
            {
                case RecurrenceType.Daily:
                    // Example: start 1 March, every 2 days, 5 occurrences gives 1 + 2 × 5 = 11
                    // March.
                    endDate = startDate.AddDays(spnDaysInterval.Value * occurences);
                    break;

                case RecurrenceType.Weekly:
                    RecurrenceDaysOfWeek currentDays = (RecurrenceDaysOfWeek)GetDayOfWeekMask();
                    // Counting starts the day after the start date, the same first day
                    // CalculateOccurrences uses.
                    endDate = startDate.AddDays(1);

                    // With no days selected the end date stays as the day after the start.
                    if (currentDays != RecurrenceDaysOfWeek.None)
                    {
                        int startWeekNumber = endDate.GetWeekNumber();
                        int interval = spnWeeksInterval.Value;

                        // Each day in a counted week whose flag is in the mask uses up one
                        // occurrence, and the loop stops on the date of the last one.
                        while (occurences > 0)
                        {
                            if (currentDays.HasFlag(GetDayOfWeek(endDate)))
                            {
                                occurences--;
                            }

                            if (occurences == 0)
                            {
                                break;
                            }

                            endDate = endDate.AddDays(1);
                            // If the new day falls in a week that is not a multiple of the
                            // interval from the start week, it moves ahead a day at a time to the
                            // first day of the next such week, as CalculateOccurrences counts.
                            for (; (endDate.GetWeekNumber() - startWeekNumber) % interval != 0; endDate = endDate.AddDays(1))
                            {
                                //get date week from iterator
                            }
                        }
                    }
                    break;
                case RecurrenceType.Monthly:
                    if (chbRecurEveryMonth.Checked)
                    {
                        // When the chosen day is not before the start day, the start month holds
                        // the first occurrence. Example: start 10 January, day 15, monthly, 3
                        // occurrences gives 15 January + 2 months = 15 March; day 5 gives 5
                        // January + 3 months = 5 April.
                        if (spnDays2.Value >= startDate.Day)
                        {
                            occurences--;
                        }
                        endDate = new DateTime(startDate.Year, startDate.Month, spnDays2.Value).AddMonths(spnMonths.Value * occurences);
                    }
                    else if (chbRecurEveryDayOfMonth.Checked)
                    {
                        // The first occurrence is taken in the start month, so the last one lies
                        // (count − 1) intervals later, found as the Nth weekday of that month.
                        endDate = GetNthDayOfWeekDate(new DateTime(startDate.Year, startDate.Month, 1).AddMonths(spnMonths2.Value * (occurences - 1)), (byte)cboInstance.EditValue, (RecurrenceDaysOfWeek)(byte)cboDayOfWeek.EditValue).Value;
                    }
                    else
                    {
                        // The regenerate option has no computable end date, so the editor is left
                        // as it is.
                        return;
                    }
                    break;
                case RecurrenceType.Yearly:
                    if (chbRecurEveryYear.Checked)
                    {
                        // Same rule as monthly: a date on or after the start in the start year is
                        // itself the first occurrence, so one fewer year is added.
                        if (new DateTime(startDate.Year, (byte)cboMonthOfTheYear.EditValue, spnDays3.Value) >= startDate)
                        {
                            occurences--;
                        }
                        endDate = new DateTime(startDate.Year, (byte)cboMonthOfTheYear.EditValue, spnDays3.Value).AddYears(occurences);
                    }
                    else if (chbRecurEveryMonthOfYear.Checked)
                    {
                        var instance = (byte)cboInstance2.EditValue;
                        var dayOfWeek = (RecurrenceDaysOfWeek)(byte)cboDayOfWeek2.EditValue;
                        // The Nth weekday in the chosen month of the start year decides whether
                        // that year counts before the remaining occurrences are added as years.
                        var date = GetNthDayOfWeekDate(new DateTime(startDate.Year, (byte)cboMonthOfTheYear2.EditValue, 1), instance, dayOfWeek).Value;
                        if (date >= startDate)
                        {
                            occurences--;
                        }
                        // Adding years moves the weekday, so the Nth weekday is searched again in
                        // the target year.
                        endDate = GetNthDayOfWeekDate(date.AddYears(occurences), instance, dayOfWeek).Value;
                    }
                    else
                    {
                        return;
                    }
                    break;
                default:
                    throw new InvalidOperationException(Enum.GetName(typeof(RecurrenceType), currentRecurrenceType) + " is unknown recurrence type");
            }
            dtePatternEndDate.EditValue = endDate;
        }

        /// <summary>
        /// Inverse of CalculateEndDate: counts the occurrences between start and end date for the
        /// current type and writes at least 1 to the spinner.
        /// </summary>
        private void CalculateOccurrences()
        {
            if (!isInitialized)
            {
                return;
            }

            DateTime startDate = dtePatternStartDate.DateTime;
            DateTime endDate = dtePatternEndDate.DateTime;
            int occurences = 0;

            switch (currentRecurrenceType)
            {
                case RecurrenceType.Daily:
                    var daysInterval = endDate - startDate;
                    // Example: 1 March to 11 March every 2 days gives 5.
                    occurences = Convert.ToInt32(daysInterval.TotalDays) / Math.Max(spnDaysInterval.Value, 1);
                    break;
                case RecurrenceType.Weekly:
                    RecurrenceDaysOfWeek currentDays = (RecurrenceDaysOfWeek)GetDayOfWeekMask();

                    if (currentDays == RecurrenceDaysOfWeek.None)
                    {
                        // An empty day mask falls back to 10 instead of counting.
                        occurences = 10;
                        break;
                    }

                    var currentDate = startDate.AddDays(1);
                    int startWeekNumber = currentDate.GetWeekNumber();
                    int interval = spnWeeksInterval.Value;

                    for (; currentDate <= endDate; currentDate = currentDate.AddDays(1))
                    {
                        // Only weeks a whole number of intervals after the first counted week
                        // qualify; with interval 2, weeks 0, 2, 4 after it count.
                        if ((currentDate.GetWeekNumber() - startWeekNumber) % interval == 0 && currentDays.HasFlag(GetDayOfWeek(currentDate)))
                        {
                            occurences++;
                        }
                    }
                    break;
                case RecurrenceType.Monthly:
                    // The interval comes from whichever monthly option is shown; the regenerate
                    // option also uses the Nth-weekday spinner.
                    int monthsIterator = chbRecurEveryMonth.Checked ? spnMonths.Value : spnMonths2.Value;
                    DateTime monthlyIterator = startDate;

                    while (monthlyIterator <= endDate)
                    {
                        int daysInMonth = DateTime.DaysInMonth(monthlyIterator.Year, monthlyIterator.Month);

                        // Months are compared as Year × 12 + Month, so the count runs across year
                        // boundaries; for example March after an October start is 5 months on.
                        if ((monthlyIterator.Year * 12 + monthlyIterator.Month - (startDate.Year * 12 + startDate.Month)) % monthsIterator == 0)
                        {
                            if (chbRecurEveryMonth.Checked)
                            {
                                // A chosen day beyond the month's length counts on the month's
                                // last day, so day 31 counts on 30 April.
                                if (monthlyIterator.Day == spnDays2.Value || (monthlyIterator.Day == daysInMonth && spnDays2.Value > daysInMonth))
                                {
                                    occurences++;
                                }
                            }
                            else if (chbRecurEveryDayOfMonth.Checked)
                            {
                                // For the Nth-weekday option the iterator only picks the month;
                                // the computed date must itself lie inside the range.
                                DateTime? nthDate = GetNthDayOfWeekDate(monthlyIterator, (byte)cboInstance.EditValue, (RecurrenceDaysOfWeek)(byte)cboDayOfWeek.EditValue);
                                if (nthDate >= startDate && nthDate <= endDate)
                                {
                                    occurences++;
                                }
                            }
                        }
                        // Later passes start from the first of the next month, while the first
                        // pass checks the start date itself.
                        monthlyIterator = new DateTime(monthlyIterator.Year, monthlyIterator.Month, 1).AddMonths(1);

                        if (chbRecurEveryMonth.Checked)
                        {
                            daysInMonth = DateTime.DaysInMonth(monthlyIterator.Year, monthlyIterator.Month);
                            // For the fixed-day option the iterator jumps to the chosen day,
                            // clamped to the month length: day 31 lands on 28 February 2015.
                            monthlyIterator = monthlyIterator.AddDays((spnDays2.Value > daysInMonth ? daysInMonth : spnDays2.Value) - 1);
                        }
                    }
                    break;
                case RecurrenceType.Yearly:

                    if (chbRecurEveryYear.Checked)
                    {
                        // Example: start 1 June 2020, end 1 March 2023, 15 April gives 4 years;
                        // the start is after April, leaving 3, and the end is before April,
                        // leaving 2 (2021 and 2022).
                        occurences = endDate.Year - startDate.Year + 1;
                        byte month = (byte)cboMonthOfTheYear.EditValue;
                        int day = spnDays3.Value;

                        if ((startDate.Month > month) || (startDate.Month == month && startDate.Day > day))
                        {
                            occurences--;
                        }

                        if ((endDate.Month < month) || (endDate.Month == month && endDate.Day < day))
                        {
                            occurences--;
                        }
                    }
                    else if (chbRecurEveryMonthOfYear.Checked)
                    {
                        var month = (byte)cboMonthOfTheYear2.EditValue;

                        // Walks one year at a time through the end year, starting in the chosen
                        // month of the start year.
                        for (DateTime iterator = new DateTime(startDate.Year, month, 1); iterator.Year <= endDate.Year; iterator = iterator.AddYears(1))
                        {
                            var nthDate = GetNthDayOfWeekDate(iterator, (byte)cboInstance2.EditValue, (RecurrenceDaysOfWeek)(byte)cboDayOfWeek2.EditValue);
                            // The iterator moves to the found date; the next AddYears keeps the
                            // month, and GetNthDayOfWeekDate resets the day, so the search is not
                            // affected.
                            iterator = nthDate.Value;

                            if (iterator >= startDate && iterator <= endDate)
                            {
                                occurences++;
                            }
                        }
                    }
                    break;

                default:
                    throw new InvalidOperationException(Enum.GetName(typeof(RecurrenceType), currentRecurrenceType) + " is unknown recurrence type");
            }

            // The spinner is never set below 1, even when no occurrence falls in the range.
            spnOcurrences.Value = Math.Max(occurences, 1);
        }

        /// <summary>
        /// Finds the instance-th day in the month whose flag is in dayOfWeek, which may hold
        /// several days such as a weekday mask. Instance 5 means the last match, searched backward
        /// from month end. Example: in a month starting Monday, instance 2 for Tuesday counts the
        /// 2nd and stops on the 9th. An instance of 0 returns the 1st unchanged, and a date is
        /// always returned.
        /// </summary>
        private DateTime? GetNthDayOfWeekDate(DateTime date, byte instance, RecurrenceDaysOfWeek dayOfWeek)
        {
            date = new DateTime(date.Year, date.Month, instance == 5 ? DateTime.DaysInMonth(date.Year, date.Month) : 1);
            int iterator = 0;
            while (iterator < instance)
            {
                if (dayOfWeek.HasFlag(GetDayOfWeek(date)))
                {
                    iterator++;
                }

                // Forward searches stop at the instance-th match, while the backward search for
                // instance 5 stops at its first match.
                if (iterator == (instance == 5 ? 1 : instance))
                {
                    break;
                }

                //Go forward from [1st to 5th] and backward in case of [5th]
                date = date.AddDays(instance == 5 ? -1 : 1);
            }

            return date;
        }

        /// <summary>
        /// Turns a date into its single day flag: Sunday (0) gives 2^0 = 1, Monday 2 and Saturday
        /// 2^6 = 64, compared with masks through HasFlag.
        /// </summary>
        private RecurrenceDaysOfWeek GetDayOfWeek(DateTime date)
        {
            return (RecurrenceDaysOfWeek)Math.Pow(2, ((int)date.DayOfWeek));
        }

        #endregion

    }
}
