using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.Xml.TableDefinition
{
	/// <summary>
	/// Helper class to convert object value to string using optional format.
	/// </summary>
	public static class ColumnFormatHelper
	{
		/// <summary>
		/// Returns string representation of the objects value.
		/// </summary>
		/// <param name="itemStore">Instance of item store.</param>
		/// <param name="value">The value.</param>
		/// <param name="format">The format.</param>
		/// <param name="enumType">The enum type.</param>
		/// <returns>String representation of the objects value.</returns>
		public static string GetValueString(IItemStore itemStore, object value, string format = null, string enumType = null)
		{
			if (value == null)
				return string.Empty;

			// A null format gives the current culture's general date and time pattern.
			if (value is DateTime)
			{
				var dateValue = (DateTime)value;
				return dateValue.ToString(format);
			}

			if (value is DateTimeOffset)
			{
				var dateValue = (DateTimeOffset)value;
				// The offset is converted to local time first, so two offsets of the same instant
				// display the same.
				return dateValue.LocalDateTime.ToString(format);
			}

			if (value is bool)
			{
				var boolValue = (bool)value;
				return boolValue.ToYesNoString();
			}

			if (value is decimal || value is float)
			{
				var standardFormat = FormatHelper.GetStandardFormatString(itemStore, format);
				string retVal;

				switch (value)
				{
					case decimal decimalValue:
						retVal = decimalValue.ToString(standardFormat);
						break;
					case float floatValue:
						retVal = floatValue.ToString(standardFormat);
						break;
					// Unreachable, because the outer test admits only decimal or float. Double
					// values fall through to ToString at the end.
					default:
						retVal = value.ToString();
						break;
				}

				return retVal;
			}

			if (value is Guid enumValue)
			{
				// The enum type only gates the lookup. Its content is not used, and a Guid with no
				// matching item falls through to its plain text.
				if (!string.IsNullOrEmpty(enumType))
				if (new EnumerationsManager(itemStore, true, null).TryGetEnumValueItem(enumValue, out EnumValueItem enumValueItem))
					return enumValueItem.Text;
			}

			return value.ToString();
		}
	}
}
