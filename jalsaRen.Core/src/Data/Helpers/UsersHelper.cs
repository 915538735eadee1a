using System;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Class containg various assisting methods related to user
	/// </summary>
	public class UsersHelper
	{
		/// <summary>
		/// Get mail from user, if email1 is not set then take email from email2
		/// </summary>
		/// <param name="user">User</param>
		/// <returns>User email</returns>
		public static string GetMailFromUser(OutlookItem user)
		{
			// Email1 is preferred; Email2 is used only when Email1 is empty.
			return jalsaRen.Core.Utility.GetFirtsNotEmptyValueOrEmptyString(user.GetString("Email1Address"), user.GetString("Email2Address"));
		}

		/// <summary>
		/// Gets start of work day of concrete user. If value is empty then 09:00 will be returned
		/// </summary>
		/// <param name="itemStore">Item store</param>
		/// <param name="userItemGuid">User item guid</param>
		/// <returns>Time when user has to start work</returns>
		public static TimeSpan GetWorkdayStartTime(ILocalItemStore itemStore, Guid userItemGuid)
		{
			return GetWorkdayStartTime(itemStore.LoadItem(userItemGuid, Constants.Tables.Users));
		}

		/// <summary>
		/// Gets end of work day of concrete user, i.e. start of work day plus the daily working fund
		/// </summary>
		/// <param name="itemStore">Item store</param>
		/// <param name="userItemGuid">User item guid</param>
		/// <returns>Time when user has to end work</returns>
		public static TimeSpan GetWorkdayEndTime(ILocalItemStore itemStore, Guid userItemGuid)
		{
			var globalSettings = new GlobalSettingsManager(itemStore);
			// The daily fund is counted in whole hours, e.g. start 08:30 plus a fund of 8 gives
			// 16:30; the sum is not wrapped at midnight.
			return GetWorkdayStartTime(itemStore, userItemGuid).Add(new TimeSpan(globalSettings.WorkingDailyFund, 0, 0));
		}

		/// <summary>
		/// Gets start of work day of concrete user. If value is empty then 09:00 will be returned
		/// </summary>
		/// <param name="userItem">User item</param>
		/// <returns>Time when user has to start work</returns>
		public static TimeSpan GetWorkdayStartTime(OutlookItem userItem)
		{
			// Only a null value falls back to "09:00"; an empty or malformed string reaches
			// Convert.ToInt32 and throws.
			var startWorkdayTime = (string)userItem[Constants.Column.WorkdayStartTime] ?? "09:00";
			var hhmm = startWorkdayTime.Split(new[] { ':' });
			// The first and last pieces are used, so "8:15" gives 08:15; a value with no colon
			// uses the same number for hours and minutes.
			return new TimeSpan(Convert.ToInt32(hhmm.First()), Convert.ToInt32(hhmm.Last()), 0);
		}

		/// <summary>
		/// Checks if user account is locked (based on global settings).
		/// </summary>
		/// <param name="itemStore">Item store</param>
		/// <param name="accountLockedTime">Timestamp when account was locked</param>
		/// <param name="resetAccountLockedTimeNeeded">Value indicating whether to reset account locked timestamp column</param>
		/// <returns>Value indicated whether account is locked</returns>
		public static bool IsUserAccountLocked(IItemStore itemStore, DateTimeOffset? accountLockedTime, out bool resetAccountLockedTimeNeeded)
		{
			resetAccountLockedTimeNeeded = false;
			// A null timestamp means the account was never locked.
			if (accountLockedTime == null)
			{
				return false;
			}
			var globalSettingsManager = new GlobalSettingsManager(itemStore);
			var duration = globalSettingsManager.UserAccountInvalidPasswordLockDuration;
			// A duration of zero or less means the lock never expires on its own.
			if (duration <= 0)
			{
				return true;
			}

			// lockdown is still active
			if (DateTimeOffset.Now <= accountLockedTime.Value.AddMinutes(duration))
			{
				return true;
			}

			// reset lockdown
			resetAccountLockedTimeNeeded = true;
			return false;
		}
	}
}
