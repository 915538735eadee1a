using System;
using System.Data;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.PluginManager;

namespace FormsCommon
{
	/// <summary>
	/// Static class that defines all common functions on item not defined in ItemsExtendedManager and ItemManager.
	/// </summary>
	public class ItemManager
	{
		#region Journal

		/// <summary>
		/// Creates new journal entry.
		/// </summary>
		/// <param name="itemStore">Item store to be saved to.</param>
		/// <param name="title">Title of the Journal entry. FileAs in database.</param>
		/// <param name="description">Full description of the event</param>
		/// <param name="type">If <see cref="Guid.Empty"/>, Type of the event isn't set, otherwise enum id of the type.</param>
		/// <param name="importance">If <see cref="Guid.Empty"/>, Importance of the event isn't set, otherwise enum id of the importance</param>
		/// <param name="changedField">If not Empty, name of the filed that was changed.</param>
		/// <param name="enumValue">If <see cref="Guid.Empty"/>, value of the Enum is not set, otherwise holds enum id of the enum.</param>
		/// <param name="enumPrevValue">If <see cref="Guid.Empty"/>, previous value of the Enum is not set, otherwise holds enum id of the enum.</param>
		/// <returns>Item of the Journal type.</returns>
		static public OutlookItem CreateJournalItem(ILocalItemStore itemStore, string title, string description, Guid type, Guid importance, string changedField, Guid enumValue, Guid enumPrevValue)
		{
			// Both start and end are stamped with the current local time and the entry is marked
			// as system.
			return CreateJournalItem(itemStore, title, description, DateTime.Now, DateTime.Now, type, importance, changedField, enumValue, enumPrevValue, true);
		}

		/// <summary>
		/// Creates new journal entry.
		/// </summary>
		/// <param name="itemStore">Item store to be saved to.</param>
		/// <param name="title">Title of the Journal entry. FileAs in the database.</param>
		/// <param name="description">Full description of the event</param>
		/// <param name="eventStart">Start date and time of the event</param>
		/// <param name="eventEnd">End date and time of the event</param>
		/// <param name="type">If <see cref="Guid.Empty"/>, Type of the event isn't set, otherwise enum id of the type.</param>
		/// <param name="importance">If <see cref="Guid.Empty"/>, Importance of the event isn't set, otherwise enum id of the importance</param>
		/// <param name="changedField">If not Empty, name of the filed that was changed.</param>
		/// <param name="enumValue">If <see cref="Guid.Empty"/>, value of the Enum is not set, otherwise holds enum id of the enum.</param>
		/// <param name="enumPrevValue">If <see cref="Guid.Empty"/>, previous value of the Enum is not set, otherwise holds enum id of the enum.</param>
		/// <param name="system">If true, item is set as a system one, otherwise it is a user one.</param>
		/// <returns>Item of the Journal type.</returns>
		static public OutlookItem CreateJournalItem(ILocalItemStore itemStore, string title, string description, DateTime eventStart, DateTime eventEnd, Guid type, Guid importance,
			string changedField, Guid enumValue, Guid enumPrevValue, bool system)
		{
			OutlookItem journalItem = new OutlookItem();
			journalItem.ParentID = "Journal";

			// Created and changed compulsory fields are both set for the current user, since this
			// is a brand-new item.
			jalsaRen.Core.ItemManager.SetCreatedItemCompulsoryFields(journalItem, PermissionManagerInterface.UserItem.ItemID);
			jalsaRen.Core.ItemManager.SetChangedItemCompulsoryFields(journalItem, PermissionManagerInterface.UserItem.ItemID);

			journalItem["FileAs"] = title;
			journalItem["Note"] = description;
			journalItem["EventStart"] = eventStart;
			journalItem["EventEnd"] = eventEnd;

			journalItem["ChangedField"] = changedField;

			if (type != Guid.Empty)
			{
				journalItem["TypeEn"] = type;
			}
			if (importance != Guid.Empty)
			{
				journalItem["ImportanceEn"] = importance;
			}
			if (enumPrevValue != Guid.Empty)
			{
				// Enum values are stored as their display text in the "en" language, not as ids;
				// GetEnumValue gives null if the id does not resolve to exactly one value.
				journalItem["PrevFieldValue"] = GetEnumValue(itemStore, enumPrevValue, "en");
			}
			if (enumValue != Guid.Empty)
			{
				journalItem["FieldValue"] = GetEnumValue(itemStore, enumValue, "en");
			}
			journalItem["System"] = system;

			itemStore.SaveItem(journalItem);

			return journalItem;
		}

		/// <summary>
		/// Creates new system email Type.
		/// </summary>
		/// <param name="itemStore">Item store to be saved to.</param>
		/// <param name="subject">Title of an email entry. FileAs in the database.</param>
		/// <param name="body">Full body of the email</param>
		/// <param name="recipients">Farticipants of the email distribution, with a semicolon separator</param>
		/// <returns>Item of the SystemEmail type.</returns>
		static public OutlookItem CreateSystemEmailItem(ILocalItemStore itemStore, string subject, string body, string recipients)
		{
			OutlookItem systemEmailItem = new OutlookItem();
			systemEmailItem.ParentID = "SystemEmails";

			jalsaRen.Core.ItemManager.SetCreatedItemCompulsoryFields(systemEmailItem, PermissionManagerInterface.UserItem.ItemID);
			jalsaRen.Core.ItemManager.SetChangedItemCompulsoryFields(systemEmailItem, PermissionManagerInterface.UserItem.ItemID);

			systemEmailItem["FileAs"] = subject;
			systemEmailItem["Body"] = body;
			systemEmailItem["Recipients"] = recipients;

			itemStore.SaveItem(systemEmailItem);
			return systemEmailItem;
		}
		#endregion

		#region Holiday

		/// <summary>
		/// Returns total number of days of holiday used in year.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="userId"></param>
		/// <param name="year"></param>
		/// <param name="vacationId"></param>
		/// <returns></returns>
		static public int GetUsedDaysOfHoliday(ILocalItemStore itemStore, string userId, int year, string vacationId)
		{
			int prevYear = year - 1;
			int nextYear = year + 1;
			string filter;
			if (ApplicationSettings.DatabaseType == DatabaseType.MSAccess)
			{
				// The query window runs from 1 January of the previous year to 31 December of the
				// next year, so vacations that cross either year boundary are returned and clipped
				// below. The ItemID in braces excludes the vacation being edited.
				filter = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{3}.ItemID <> '{{{4}}}' AND {3}.StartDate >= #1/1/{0}# AND {3}.EndDate <= #12/31/{1}# AND {3}.StateEn in ('{{{2}}}')",
					prevYear, nextYear, "5AC83C4E-EB98-4A43-96F7-6849402B80EF", "Vacation", EscapeSqlValue(vacationId));
			}
			else
			{
				// Non-Access databases get the same window with yyyyMMdd literals, e.g. year 2024
				// gives '20230101' and '20251231'.
				filter = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{3}.ItemID <> '{{{4}}}' AND {3}.StartDate >= CAST('{0}0101' AS DateTime) AND {3}.EndDate <= CAST('{1}1231' AS DateTime) AND {3}.StateEn in ('{{{2}}}')",
					prevYear, nextYear, "5AC83C4E-EB98-4A43-96F7-6849402B80EF", "Vacation", EscapeSqlValue(vacationId));
			}

			DataSet holidays = RelationsManager.GetRelatedItems(itemStore, userId, "Vacation", "GENERAL", filter);
			int usedDays = 0;
			if (holidays != null && holidays.Tables.Count > 0)
			{
				DateTime yearStart = new DateTime(year, 1, 1);
				DateTime yearStartNext = new DateTime(year + 1, 1, 1);
				DateTime yearEnd = new DateTime(year, 12, 31);
				foreach (System.Data.DataRow row in holidays.Tables[0].Rows)
				{
					if (row.IsNull("StartDate") || row.IsNull("EndDate"))
					{ // shouldn't happen - incorrect item
						continue;
					}
					DateTime vacationStart = Convert.ToDateTime(row["StartDate"]);
					DateTime vacationEnd = Convert.ToDateTime(row["EndDate"]);
					// Rows lying wholly outside the requested year are skipped.
					if (vacationEnd.Date.Year < year || vacationStart.Date.Year > year)
					{ // shouldn't happen - incorrect item
						continue;
					}

					TimeSpan period = new TimeSpan();
					// Only one end is clipped: a vacation crossing both boundaries is cut at the
					// year end but keeps its earlier start.
					if (vacationEnd > yearEnd)
					{ // vacation crosses the year 
						// The end is moved to 31 December of the year, keeping its time of day;
						// the loop includes vacationEnd, so that day is the last one counted.
						vacationEnd = yearEnd.Add(vacationEnd.TimeOfDay);
					}
					else if (vacationStart < yearStart)
					{
						vacationStart = yearStart;
					}
					period = vacationEnd.Subtract(vacationStart);
					// A vacation whose end lies a whole day or more before its start adds nothing.
					if (period.Days < 0)
					{
						continue;
					}

					// vacation endDate is exclusive always
					for (usedDays += period.Days + 1; vacationStart.Date <= vacationEnd; vacationStart = vacationStart.AddDays(1))
					{ // wekends doesn't count
						if (vacationStart.Date.DayOfWeek == DayOfWeek.Saturday || vacationStart.Date.DayOfWeek == DayOfWeek.Sunday)
						{
							usedDays--;
						}
					}
				}
			}
			return usedDays;
		}
		#endregion
		#region Salary
		/// <summary>
		/// Checks if default salary exists for the period between from and to.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="userId"></param>
		/// <param name="validFrom"></param>
		/// <param name="validTo"></param>
		/// <param name="itemID"></param>
		/// <returns></returns>
		static public bool CheckDefaultSalary(ILocalItemStore itemStore, string userId, DateTime validFrom, DateTime validTo, string itemID)
		{
			string filter = "";

			if (ApplicationSettings.DatabaseType != DatabaseType.MSAccess)
			{
				if (validTo == DateTime.MinValue)
				{
					// With no end date, any default salary still valid after validFrom, or with no
					// ValidTo, overlaps.
					filter = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[Default] <> 0 " +
						" AND ({0}.ValidTo > CAST('{1}' AS DateTime) OR {0}.ValidTo IS NULL) AND {0}.ItemID <> '{2}'", "Salaries", validFrom.ToString("yyyyMMdd"), EscapeSqlValue(itemID));
				}
				else
				{
					// With an end date, a default salary overlaps when it starts before validTo
					// and either has no end or ends after validFrom. The current item is excluded
					// by its ItemID.
					filter = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[Default] <> 0 " +
						" AND ( ({0}.ValidTo IS NULL AND {0}.ValidFrom < CAST('{2}' AS DateTime)) OR " +
						"   ({0}.ValidTo > CAST('{1}' AS DateTime) AND {0}.ValidFrom < CAST('{2}' AS DateTime)) ) AND {0}.ItemID <> '{3}'",
						"Salaries", validFrom.ToString("yyyyMMdd"), validTo.ToString("yyyyMMdd"), EscapeSqlValue(itemID));
				}
			}

			// On Access the filter stays empty, so any related salary in the RATE relation counts
			// as a conflict.
			DataSet ds = RelationsManager.GetRelatedItems(itemStore, userId, "Salaries", "RATE", filter);
			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				return true;
			}

			return false;
		}
		#endregion

		#region Users

		/// <summary>
		/// Returns username.
		/// </summary>
		/// <param name="userItem"></param>
		/// <returns></returns>
		static public string GetUserName(OutlookItem userItem)
		{
			// A missing first or last name leaves its slot empty, so the result can have a leading
			// or trailing space.
			return string.Format("{0} {1}", userItem["FirstName"], userItem["LastName"]);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Returns enum value to be displayed.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="enumerator"></param>
		/// <param name="language"></param>
		/// <returns></returns>
		static private string GetEnumValue(ILocalItemStore itemStore, Guid enumerator, string language)
		{
			object[] values = jalsaRen.Core.ItemManager.GetItemsInfo(itemStore, new string[] { enumerator.ToString() }, "EnumValues", language);
			// Anything but exactly one match, none or several, yields null.
			if (values.Length == 1)
			{
				return values[0].ToString();
			}
			return null;
		}

		/// <summary>
		/// Escapes a value to be placed inside a quoted literal of a filter.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		static private string EscapeSqlValue(string value)
		{
			// Doubling the single quote keeps the value inside its quoted literal; null passes
			// through unchanged.
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion
	}
}
