/*
 * Returns the static label when no callback is set, otherwise the helper's label for Tag.
 */
using System;

namespace jalsaRen.Core.Office.Xml.Extensions
{
	static class LabeledRibbonObjectExtensions
	{
		/// <summary>
		/// Any callback name other than "GetLabel" throws NotSupportedException.
		/// </summary>
		public static String GetLabel(this LabeledRibbonObject instance, OutlookAddinRibbonHelper ribbonHelper)
		{
			if (String.IsNullOrEmpty(instance.GetLabel))
			{
				return instance.Label;
			}
			else if (instance.GetLabel == "GetLabel")
			{
				return ribbonHelper.GetLabel(instance.Tag);
			}
			else
			{
				throw new NotSupportedException();
			}
		}
	}
}
