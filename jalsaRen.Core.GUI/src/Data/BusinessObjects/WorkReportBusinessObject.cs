/*
 * Holds one work report and enforces its date and time rules while it is edited, validated and
 * saved. Field changes move FromTime and ToTime onto the day in Date and recompute Duration.
 * Validate checks the minimum start date, time order, overlaps with the same person's other
 * reports that day, and duplicates converted from one calendar item. OnBeforeSave fills Year,
 * Month, day type, hourly rate and converted rates from stored procedures, and saving or removing
 * then recalculates the project's total hours. Related person and project come from the
 * SingleRelatedItemIdentificatorObtaining event when it has subscribers, otherwise from
 * RelationsManager.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace jalsaRen.Core.GUI.Data.BusinessObjects
{
    [Serializable]
    public class WorkReportBusinessObject : WorkflowBusinessObject
    {
        private readonly PermissionsManager permissionsManager;

        private DateTime? minimumStartDateValue;

        public event EventHandler<GenericEventArgs<string, ItemIdentificator>> SingleRelatedItemIdentificatorObtaining;

        public DateTime MinimumStartDateValue
        {
            get
            {
                // The minimum is fetched once per instance and never reset, unlike
                // IsFieldReadOnly, which calls GetMinimumStartDate again on every call.
                if (!minimumStartDateValue.HasValue)
                    minimumStartDateValue = GetMinimumStartDate();

                // An empty Date counts as today. If the minimum is the 10th and Date is the 5th,
                // this returns DateTime.MinValue, so the comparison in IsDateValid passes.
                return GetDateTime("Date", DateTime.Now.Date) >= minimumStartDateValue.Value.Date ? minimumStartDateValue.Value : DateTime.MinValue;
            }
        }

        private bool IsUserAdmin => permissionsManager.IsInAdminGroup;

        protected WorkReportBusinessObject() { }

        public WorkReportBusinessObject(Guid itemGuid, IUserLicenseLocalItemStore itemStore)
            : base(itemGuid, "WorkReports", itemStore)
        {
            // itemStore is a base field, already set because the base constructor runs before this
            // body.
            this.permissionsManager = PermissionsManager.Create(this.itemStore);
        }

        public WorkReportBusinessObject(Guid itemGuid, IOutlookItemContainer outlookItemContainer)
            : base(itemGuid, "WorkReports", outlookItemContainer)
        {
            this.permissionsManager = PermissionsManager.Create(this.itemStore);
        }

        public override bool IsFieldReadOnly(string fieldName)
        {
            // A base lock always wins; the rules below can only add locks.
            if (base.IsFieldReadOnly(fieldName))
                return true;

            // Admins may edit these three fields on any date. Other users are locked out when Date
            // is before the minimum start date. When the base locks Date, GetMinimumStartDate
            // returns DateTime.MinValue, so FromTime and ToTime are never locked by this rule.
            if (fieldName == "FromTime" || fieldName == "ToTime" || fieldName == "Date")
            {
                if (IsUserAdmin)
                    return false;

                DateTime? dateTime = GetDateTime("Date", DateTime.Now.Date);
                DateTime minimumStartDate = GetMinimumStartDate();

                return dateTime.HasValue && dateTime.GetValueOrDefault() < minimumStartDate;
            }

            return false;
        }

        public override bool Validate(bool displayOptionalMessages)
        {
            if (!base.Validate(displayOptionalMessages))
                return false;

            // When Date is locked, this check is skipped, so a report already older than the
            // minimum is not rejected here.
            if (!IsFieldReadOnly("Date") &&
                this.GetDateTime().Value.Date < this.GetMinimumStartDate().Date)
            {
                MessageBoxHelper.Warn(this.GetFormResourceString("TooOldWorkReport"));
                return false;
            }

            // The checks run in a fixed order, and the first one that fails shows its warning and
            // stops validation.
            var toTime = (DateTime)this["ToTime"];
            var fromTime = (DateTime)this["FromTime"];
            if (fromTime > toTime)
            {
                MessageBoxHelper.Warn(this.GetFormResourceString("TO_BEFORE_FROM"));
                return false;
            }
            if (fromTime == toTime)
            {
                MessageBoxHelper.Warn(this.GetFormResourceString("TO_EQUALS_FROM"));
                return false;
            }
            if (IsWorkReportInTheSameTimeAlreadyCreated())
            {
                MessageBoxHelper.Warn(this.GetFormResourceString("EXISTS_FOR_TIME"));
                return false;
            }
            if (IsWorkReportFromTheSameCalendarAlreadyCreated())
            {
                MessageBoxHelper.Warn(this.GetFormResourceString("WorkReportForCalendarAlreadyExists"));
                return false;
            }
            return true;
        }

        public override bool Validate(string fieldName, object itemValue, bool suppressMandatoryRuleCheck = false)
        {
            if (!base.Validate(fieldName, itemValue, suppressMandatoryRuleCheck))
                return false;

            // Only Date gets this check; every other field relies on the base rules alone.
            return fieldName != "Date" || this.IsDateValid(itemValue);
        }

        protected override void OnFieldValueChanged(string fieldName, object newValue, object oldValue)
        {
            base.OnFieldValueChanged(fieldName, newValue, oldValue);

            // An unchanged value triggers neither the realignment nor the Duration update.
            if (Equals(oldValue, newValue))
                return;

            switch (fieldName)
            {
                case "Date":
                    // A Date change moves both times onto the new day but leaves Duration as it
                    // is.
                    SetFromTimeAndToTimeCorrectDate();
                    break;
                case "FromTime":
                case "ToTime":
                    SetFromTimeAndToTimeCorrectDate();
                    UpdateDuration();
                    break;
            }
        }

        public override bool OnBeforeSave()
        {
            if (!base.OnBeforeSave())
                return false;

            // Year and Month come from Date. The day type is looked up for the assigned person on
            // that day, and GetAssignedUserGuid throws if no PERSON relation exists.
            DateTime date = GetDateTime().Value;
            this["FileAs"] = this["Subject"];
            this["Year"] = date.Year;
            this["Month"] = date.Month;
            object dayTypeGuid = itemStore.ExecuteScalar("jalsaRenSPLocal_GetDayTypeEn", GetAssignedUserGuid(), date.Date);
            SetFieldValue("DayTypeEn", typeof(Guid), dayTypeGuid);

            decimal? hourlyRate;
            Guid? currencyGuid;
            GetInformationFromSalaryOrDefault(date, out hourlyRate, out currencyGuid);

            SetFieldValue("Rate", typeof(decimal), hourlyRate);
            SetFieldValue("CurrencyEn", typeof(Guid), currencyGuid);

            // With no salary row there is no currency, so both converted rates are cleared and the
            // save goes ahead without conversion.
            if (!currencyGuid.HasValue)
            {
                SetFieldValue("RateDefaultCurrency", typeof(decimal), null);
                SetFieldValue("RateParentCurrency", typeof(decimal), null);

                return true;
            }

            CancelEventArgs cancelArgs = new CancelEventArgs();
            // Conversion errors are reported through cancelArgs, and a cancel makes OnBeforeSave
            // return false. A false result from base.OnBeforeSave also cancels the save.
            new CurrencyConvertErrorHelper(null, itemStore).NotifyOnError(cancelArgs, delegate (CurrencyExchangeRateHelper currencyHelper)
            {
                // With no project relation, RateParentCurrency is not written here and keeps
                // whatever value it already had.
                SetFieldValue("RateDefaultCurrency", typeof(decimal), currencyHelper.ConvertToDefaultCurrency(hourlyRate, currencyGuid.Value, date));

                IItemIdentificator projectIdentificator = GetSuperiorItemIdentificator();

                if (projectIdentificator != null)
                {
                    // The rate is converted into the currency of the related project, when one
                    // exists; a project without a currency gets no converted rate.
                    Guid? projectCurrencyGuid = currencyHelper.GetItemCurrency(projectIdentificator);

                    SetFieldValue("RateParentCurrency", typeof(decimal), projectCurrencyGuid.HasValue ? currencyHelper.ConvertToCurrency(hourlyRate, currencyGuid.Value, projectCurrencyGuid.Value, date) : null);
                }
            });

            return !cancelArgs.Cancel;
        }

        public override void OnAfterSave()
        {
            base.OnAfterSave();

            // Recalculation happens only after the base save completes, so the stored procedure
            // sees this report's new hours.
            RecalculateProjectTotalWorkHours();
        }

        public override void OnAfterRemove()
        {
            base.OnAfterRemove();

            RecalculateProjectTotalWorkHours();
        }

        /// <summary>
        /// The copy gets the same ItemGuid and store, so it refers to the same stored item.
        /// </summary>
        protected override OutlookItem CreateItemForCopy()
        {
            return new WorkReportBusinessObject(ItemGuid, itemStore);
        }

        private bool IsDateValid(object itemValue)
        {
            DateTime dateTime;
            // The value goes through text and is parsed with the current culture. A value that
            // does not parse is rejected, even for admins.
            if (!DateTime.TryParse(itemValue.ToString(), out dateTime))
                return false;

            if (IsUserAdmin)
                return true;

            // For a non-admin with a minimum on the 10th, the 12th passes and the 8th fails. A
            // locked Date passes, and so does any date while MinimumStartDateValue is
            // DateTime.MinValue.
            return IsFieldReadOnly("Date") || dateTime >= MinimumStartDateValue;
        }

        // The work report's own date fields, read and written through the item's field extensions.
        private DateTime? GetDateTime(string fieldName = "Date", DateTime? defaultValue = null) => IIndexableDataItemExtensions.GetDateTime(this, fieldName, defaultValue);

        private void SetDateTime(string fieldName, DateTime? value) => IDataItemExtension.SetDateTime(this, fieldName, value);

        private DateTime GetMinimumStartDate()
        {
            // This uses base.IsFieldReadOnly because the overridden IsFieldReadOnly calls this
            // method, and calling it here would recurse without end. A base-locked Date gives no
            // lower bound.
            if (base.IsFieldReadOnly("Date"))
                return DateTime.MinValue;

            return new WorkReportsHelper(itemStore).GetMinimumStartDate();
        }

        private bool IsWorkReportInTheSameTimeAlreadyCreated()
        {
            var searchResult = GetWorkReportsForDate(GetDateTime().Value);
            if (searchResult != null)
                foreach (DataRow row in searchResult.Rows)
                {
                    // The report's own stored row is skipped, so saving an edit is not reported as
                    // overlapping itself.
                    if ((Guid)row["ItemID"] != this.ItemGuid)
                    {
                        var toTime = (DateTime)row["ToTime"];
                        var fromTime = (DateTime)row["FromTime"];
                        if (IsDateRangesOverlap(fromTime, toTime, GetDateTime("FromTime").Value, GetDateTime("ToTime").Value))
                            return true;
                    }
                }

            return false;
        }

        private bool IsDateRangesOverlap(DateTime startDateA, DateTime endDateA, DateTime startDateB, DateTime endDateB)
        {
            // The ranges are half-open, so touching ranges do not overlap. For 09:00–12:00 against
            // 12:00–14:00, 09:00 < 14:00 holds but 12:00 < 12:00 fails, giving false.
            return startDateA < endDateB && startDateB < endDateA;
        }

        private DataTable GetWorkReportsForDate(DateTime date)
        {
            var userGUID = GetAssignedUserGuid();
            DbQueryParameter[] parameters =
            {
                new DbQueryParameter("@UserGUID", userGUID),
                new DbQueryParameter("@Date", date)
            };

            // The query returns rows whose Date falls on the same calendar day as @Date, from
            // midnight up to the next midnight, so a time part in @Date still matches its day.
            // Only rows linked to the assigned person through a direction-1 PERSON relation count,
            // and deleted rows are left out by the integer value of ItemState.Deleted.
            string query = string.Format(@"
                SELECT WorkReports.ItemID, FileAs, FromTime, ToTime  FROM WorkReports
                INNER JOIN Relations ON WorkReports.ItemID = Relations.ItemGUID1
                    WHERE 
                        Relations.RelationType = 'PERSON' AND
	                    Relations.Direction = 1 AND
                        WorkReports.ItemState <> {0} AND
	                    Relations.ItemGUID2 = @UserGUID AND 
	                    DATEADD(dd, 0, DATEDIFF(dd, 0, WorkReports.Date))  <= @Date AND
	                    DATEADD(dd, 1, DATEDIFF(dd, 0, WorkReports.Date)) > @Date",(int)ItemState.Deleted);

            var searchResult = itemStore.SearchItemsIntoDataSet(query, parameters);
            // No rows gives null instead of an empty table, and
            // IsWorkReportInTheSameTimeAlreadyCreated checks for that null.
            if (searchResult != null && searchResult.Tables != null && searchResult.Tables[0].Rows.Count > 0)
                return searchResult.Tables[0];
            return null;
        }

        private bool IsWorkReportFromTheSameCalendarAlreadyCreated()
        {
            // Only new reports that came from a calendar item are checked, and only when the
            // global setting does not allow it. The lookup uses the current user from
            // permissionsManager, not the assigned person.
            if (IsNewItem && this["Calendar_ORIGIN"] != null)
            {
                var globalSettingsManager = new GlobalSettingsManager(itemStore);
                if (!globalSettingsManager.AllowWorkReportForNoneWayCalendar)
                {
                    var calendarGuid = (Guid)this["Calendar_ORIGIN"];

                    var calendarHelper = new CalendarHelper(this.itemStore);
                    if (calendarHelper.ExistsConvertedItem("WorkReports", calendarGuid, permissionsManager.UserGuid))
                        return true;
                }
            }

            return false;
        }

        private void UpdateDuration()
        {
            // Duration stays unchanged until both times are set.
            if (!(GetDateTime("FromTime").HasValue && GetDateTime("ToTime").HasValue))
                return;

            DateTime timeFrom = GetDateTime("FromTime").Value; 
            DateTime timeTo = GetDateTime("ToTime").Value;

            // Hours are rounded to two places: 09:00 to 10:20 gives 1.333… and becomes 1.33. If
            // ToTime is before FromTime the result is negative, and Validate later rejects that
            // order.
            this["Duration"] = Math.Round(timeTo.Subtract(timeFrom).TotalHours, 2);
        }

        private void SetFromTimeAndToTimeCorrectDate()
        {
            DateTime? date = GetDateTime("Date");
            if (!date.HasValue)
                return;

            DateTime? fromTime = GetDateTime("FromTime");
            if (fromTime.HasValue)
                SetDateTime("FromTime", date.Value.Date.AddHours(fromTime.Value.Hour).AddMinutes(fromTime.Value.Minute));

            DateTime? toTime = GetDateTime("ToTime");
            if (toTime.HasValue)
                SetDateTime("ToTime", date.Value.Date.AddHours(toTime.Value.Hour).AddMinutes(toTime.Value.Minute));
        }

        private void GetInformationFromSalaryOrDefault(DateTime date, out decimal? hourlyRate, out Guid? currencyGuid)
        {
            var result = itemStore.ExecuteProcedure("jalsaRenSPLocal_GetHourlyRate", this.GetAssignedUserGuid(), date);
            // Only the first row is used. A DBNull Rate becomes 0 instead of null, so a currency
            // can still come with a zero rate.
            if (result.DataSetHasData())
            {
                var currentRow = result.GetFirstRow();
                hourlyRate = Convert.ToDecimal(currentRow["Rate"] is DBNull ? 0 : currentRow["Rate"] ?? 0);
                currencyGuid = (Guid)currentRow["CurrencyEn"];
            }
            else
            {
                hourlyRate = null;
                currencyGuid = null;
            }
        }

        private void RecalculateProjectTotalWorkHours()
        {
            var projectIdentificator = GetSuperiorItemIdentificator();
            if (projectIdentificator == null)
                return;

            // Only a PROJECT relation pointing into the Projects folder starts the recalculation.
            if (projectIdentificator.FolderName != "Projects")
                return;

            itemStore.ExecuteScalar("jalsaRenSPLocal_CalculateProjectTotalWorkHours", projectIdentificator.ItemGuid);
        }

        private Guid GetAssignedUserGuid()
        {
            var identificator = GetRelatedItemIdentificator("PERSON");
            if (identificator == null)
                throw new InvalidOperationException("Assigned user cannot be null");

            return identificator.ItemGuid;
        }

        private ItemIdentificator GetSuperiorItemIdentificator()
        {
            return GetRelatedItemIdentificator("PROJECT");
        }

        private ItemIdentificator GetRelatedItemIdentificator(string relationType)
        {
            // A subscriber's Output is returned as it is, even when null, and the RelationsManager
            // lookup is then skipped. With several subscribers, all of them share one args object,
            // so the last value written to Output wins.
            var handler = this.SingleRelatedItemIdentificatorObtaining;
            if (handler != null)
            {
                var eventArgs = new GenericEventArgs<string, ItemIdentificator>(relationType);
                handler(this, eventArgs);
                return eventArgs.Output;
            }

            return new jalsaRen.Core.Data.RelationsManager(itemStore).GetSingleRelatedItemIdentificator(this.ItemGuid, relationType);
        }
    }
}
