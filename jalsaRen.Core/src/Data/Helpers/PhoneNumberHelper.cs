using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using jalsaRen.Core.Extensions;


namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Contains phone number helper methods and constants
	/// </summary>
	public static class PhoneNumberHelper
	{
		#region Fields
		/// <summary>
		/// A regular expression to validate phone numbers
		/// </summary>
		private const string PhoneNumberRegex = @"^\+?(\d[\d-. ]+)?(\([\d-. ]+\))?[\d-. ]+\d$";

		/// <summary>
		/// A table and column names for columns, where phone numbers should be normalized
		/// </summary>
		private static readonly Dictionary<string, string[]> phoneColumnsInTables = new Dictionary<string, string[]>
		{
			{"Contacts", new[] {"TelephoneNumber1","TelephoneNumber2","TelephoneNumber3","TelephoneNumber4","TelephoneNumber5","TelephoneNumber6"}},
			{"Companies", new[] {"Phone","Mobile"}},
			{"Leads", new[] {"Phone"}},
			{"Users", new[] {"MobilePhoneNumber","BusinessPhoneNumber"}}
		};
		#endregion

		#region Constants
		/// <summary>
		/// A suffix for normalized columns of phone numbers
		/// </summary>
		private const string NORMALIZED_COLUMN_NAME_SUFFIX = "Normalized";
		#endregion

		#region Methods
		/// <summary>
		/// Returns whether the provided string is a valid phone number
		/// </summary>
		/// <param name="phoneNumber">Phone number string</param>
		/// <returns>True if phone number is valid; false otherwise</returns>
		public static bool ValidatePhoneNumber(string phoneNumber)
		{
			if (string.IsNullOrEmpty(phoneNumber))
			{
				return false;
			}

			// The pattern allows an optional leading "+", digits with "-", "." or space
			// separators, one optional bracketed group, and must end with a digit.
			return Regex.IsMatch(phoneNumber, PhoneNumberRegex);
		}

		/// <summary>
		/// Returns normalized phone number, i.e. signs like " ", "-", ".", "(", ")", " " will be removed
		/// </summary>
		/// <param name="phoneNumber">Phone number string</param>
		/// <returns>Normalized phone number string</returns>
		public static string GetNormalizedPhoneNumber(string phoneNumber)
		{
			if(string.IsNullOrEmpty(phoneNumber))
			{
				// Null and empty input are returned unchanged, so null stays null.
				return phoneNumber;
			}

			var normalizedString = phoneNumber.Trim();
			if(normalizedString.StartsWith("+"))
			{
				// A leading "+" becomes "00" so both international forms normalize alike, e.g. "+1
				// (555) 010-0199" becomes "0015550100199".
				normalizedString = "00" + normalizedString.Substring(1);
			}

			// Only digit runs are kept and joined; input with no digits normalizes to an empty
			// string.
			var matches = Regex.Matches(normalizedString, "\\d+");
			normalizedString = string.Empty;
			if(!matches.IsEmpty())
			{
				foreach (var match in matches)
				{
					normalizedString += match.ToString();
				}
			}

			return normalizedString;
		}

		/// <summary>
		/// Returns normalized phone number column name
		/// </summary>
		/// <param name="phoneNumberColumnName">Phone number column name</param>
		/// <returns>Normalized phone number column name</returns>
		public static string GetNormalizedPhoneNumberColumnName(string phoneNumberColumnName)
		{
			// The normalized value lives in a sibling column, e.g. "Phone" is stored in
			// "PhoneNormalized".
			return phoneNumberColumnName + NORMALIZED_COLUMN_NAME_SUFFIX;
		}

		/// <summary>
		/// Returns columns and tables, where phone numbers should be normalized
		/// </summary>
		/// <returns>Dictionary</returns>
		public static Dictionary<string, string[]> GetPhoneColumnsInTables()
		{
			// The shared dictionary itself is returned, so a caller that changes it changes it for
			// every later caller.
			return phoneColumnsInTables;
		}

		/// <summary>
		/// Whether the columnName is a column name of columns, which contain phone numbers
		/// </summary>
		/// <param name="columnName">Column name to check</param>
		/// <returns>bool</returns>
		public static bool IsColumnPhoneNumberColumn(string columnName)
		{
			// The column name is looked up across all tables at once, so the table it belongs to
			// is not checked.
			if (phoneColumnsInTables.Values.Any(x => Array.IndexOf(x, columnName) >= 0))
			{
				return true;
			}
			return false;
		}
		#endregion
	}

}
