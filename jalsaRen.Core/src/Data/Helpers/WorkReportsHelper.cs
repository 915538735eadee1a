/*
 * Names the folders that count as superior items for work reports, and works out the earliest date
 * from which the current user may edit work reports. Admins have no limit; other users count back
 * a set number of weekdays from today.
 */
using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    public class WorkReportsHelper
    {
        private readonly IUserLicenseLocalItemStore itemStore;
        public WorkReportsHelper(IUserLicenseLocalItemStore itemStore)
        {
            if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));
            this.itemStore = itemStore;
        }

        public bool IsSuperiorItemFolder(string folderName)
        {
            return folderName == "Projects" || folderName == "Leads";
        }

        public DateTime GetMinimumStartDate()
        {
            //If the user is in "Admins" group, he can edit all WRs.
            if (PermissionsManager.Create(itemStore).IsInAdminGroup)
            {
                return DateTime.MinValue;
            }

            var count = new GlobalSettingsManager(itemStore, null).AcceptableBackwardWorkReportDays;
            // A negative setting means no limit, and zero limits editing to today.
            if (count < 0) return DateTime.MinValue;
            if (count == 0) return DateTime.Now.Date;
            var date = DateTime.Now.Date;
            // Weekend days undo their own step, so only weekdays count. For example, on a Monday
            // with a count of 1, Sunday and Saturday are skipped and Friday is returned.
            for (var i = 0; i < count; i++)
            {
                date = date.AddDays(-1);
                if (date.DayOfWeek == DayOfWeek.Sunday || date.DayOfWeek == DayOfWeek.Saturday)
                {
                    i--;
                }
            }

            return date;
        }
    }
}
