/*
 * Reads the MaintenanceWindow setting once, at construction, as a start-end time-of-day pair and
 * answers whether a moment falls inside it, including windows past midnight.
 */
using System;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
	public class MaintenanceWindowHelper
	{
		private readonly GlobalSettingsManager globalSettingsManager;

		public MaintenanceWindowHelper(GlobalSettingsManager globalSettingsManager)
		{
			if (globalSettingsManager == null)
				throw new ArgumentNullException(nameof(globalSettingsManager));

			this.globalSettingsManager = globalSettingsManager;

			TimeSpan start, end;

			ParseTimeSpans(globalSettingsManager, out start, out end);

			Start = start;
			End = end;
		}

		public TimeSpan Start { get; private set; }
		public TimeSpan End { get; private set; }

		/// <summary>
		/// Expects text like 22:00-02:00 split on '-'. A missing value or fewer than two parts
		/// leaves both at zero, and any extra parts are ignored.
		/// </summary>
		private static void ParseTimeSpans(GlobalSettingsManager globalSettingsManager, out TimeSpan start, out TimeSpan end)
		{
			start = default(TimeSpan);
			end = default(TimeSpan);

			var value = globalSettingsManager.MaintenanceWindow;

			if (string.IsNullOrEmpty(value))
				return;

			var windows = value.Split('-');

			if (windows.IsEmpty() || windows.Length < 2)
				return;

			TimeSpan.TryParse(windows[0], out start);
			TimeSpan.TryParse(windows[1], out end);
		}

		public bool IsActiveNow()
		{
			return IsActive(DateTime.Now);
		}

		/// <summary>
		/// Example: Start 22:00 and End 02:00 take the wrap branch, so 23:30 and 01:00 are active
		/// but 12:00 is not; both bounds are inclusive.
		/// </summary>
		public bool IsActive(DateTime time)
		{
			// interval goes through midnight
			if (Start > End)
				return time.TimeOfDay >= Start || time.TimeOfDay <= End;

			return time.TimeOfDay >= Start && time.TimeOfDay <= End;
		}
	}
}
