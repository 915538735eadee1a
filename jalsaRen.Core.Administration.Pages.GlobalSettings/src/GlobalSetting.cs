/*
 * Holds one global setting as a row for the settings grid, read from a stored item, with its name
 * in the chosen language, its formatted value, its category, its item id and its setting type.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.DataGrid;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings
{
	public class GlobalSetting
	{
		/// <summary>
		/// The translationField names the item field that holds the setting name in the wanted
		/// language, such as a two-letter language code.
		/// </summary>
		public GlobalSetting(OutlookItem item, string translationField)
		{
			Name = (string)item[translationField];
			DisplayText = GlobalSettingsItemHelper.GetDisplayText(item);
			Category = (Guid?)item["Category"];
			ItemID = item.ItemGuid;
			Type = (GlobalSettingsType)item.GetByte("Type").Value;
		}

		public string Name { get; }

		public string DisplayText { get; set; }

		public Guid? Category { get; }

		public Guid ItemID { get; }

		public GlobalSettingsType Type { get; }
	}
}
