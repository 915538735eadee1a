/*
 * Turns a stored global setting into the text shown in the grid's value column. The setting type
 * decides the formatting: a combo box maps its stored key to a display text, checked combo box
 * values are joined with commas, and checked lists and orderings map each key and join the
 * results. Combo box and list texts are then translated through resource strings, and time zone
 * ids become their system display names.
 */
using System;
using System.Linq;
using System.Reflection;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings
{
	static class GlobalSettingsItemHelper
	{
		public static string GetDisplayText(OutlookItem globalSettingsItem)
		{
			// Items from any other folder are rejected, because the fields read below exist only
			// on global settings items.
			if (globalSettingsItem.FolderName != "GlobalSettings")
			{
				throw new InvalidOperationException("globalSettingsItem is not object type GlobalSettings");
			}

			GlobalSettingsType type = (GlobalSettingsType)globalSettingsItem.GetInteger("Type");
			string name = globalSettingsItem.GetString("Name");

			switch (type)
			{
				case GlobalSettingsType.ComboBox:
					string value = globalSettingsItem.GetString("Value");
					if (String.IsNullOrEmpty(value))
					{
						// A combo box with no value shows as an empty cell (null) rather than a
						// looked-up text.
						return null;
					}
					string displayText = globalSettingsItem.GetString("AvailableValues").GetItemDataDisplayText(value);

					if (String.IsNullOrEmpty(displayText))
					{
						// A value with no matching entry in AvailableValues is shown as the raw
						// stored key, untranslated.
						return value;
					}
					return GetTranslatedComboBoxValue(name, displayText);
				case GlobalSettingsType.CheckedComboBox:
					string checkedItems = globalSettingsItem.GetString("Value");

					if (String.IsNullOrEmpty(checkedItems))
					{
						return checkedItems;
					}

					// Checked combo box values are shown as stored, without translation; for
					// example "A;B" becomes "A, B".
					return String.Join(", ", checkedItems.Split(';'));
				case GlobalSettingsType.CheckedList:
				case GlobalSettingsType.ItemsOrder:
					string items = globalSettingsItem.GetString("Value");

					if (String.IsNullOrEmpty(items))
					{
						return items;
					}
					// Each ';'-separated key is mapped to its display text. Every mapped text then
					// goes through the translator, which throws if any text is empty.
					var checkedValues = globalSettingsItem.GetString("AvailableValues").GetItemDataDisplayText(items.Split(';'));
					return String.Join(", ", checkedValues.Select(x => GetTranslatedComboBoxValue(name, x)).ToArray());
				default:
					return globalSettingsItem.GetString("Value");
			}
		}

		public static string GetTranslatedComboBoxValue(string name, string value)
		{
			if (String.IsNullOrEmpty(name))
			{
				// An empty setting name throws, so a combo box or list setting with no Name cannot
				// be displayed.
				throw new ArgumentNullException(nameof(name));
			}

			if (String.IsNullOrEmpty(value))
			{
				throw new ArgumentNullException(nameof(value));
			}

			// For the default time zone the stored value is a system time zone id, shown as its
			// display name or as the raw id when the system does not know it.
			if (name == "DefaultTimeZone")
			{
				TimeZoneInfo findTimeZoneInfo;
				try
				{
					findTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(value);
				}
				catch (TimeZoneNotFoundException)
				{
					findTimeZoneInfo = null;
				}
				catch (InvalidTimeZoneException)
				{
					findTimeZoneInfo = null;
				}
				return findTimeZoneInfo?.DisplayName ?? value;
			}
			// Other values are translated by resource key; for example the value "Daily" is looked
			// up as "GlobalSettingValueDaily", and the value itself is returned when that key is
			// missing.
			string complexTranslateKey = "GlobalSettingValue" + value;
			string GlobalSettingValue = GetResourceString(complexTranslateKey);
			return GlobalSettingValue == null ? value : GlobalSettingValue;
		}

		private static string GetResourceString(string translateKey)
		{
			return StaticCachedResourceStringManager
				.GetResourceString(typeof(GlobalSettingsItemHelper).Assembly, translateKey);
		}
	}
}
