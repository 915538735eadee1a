/*
 * Resolves a ribbon object's image through the ribbon helper, keyed by its Tag.
 */
using jalsaRen.Core.Office.Xml.Interfaces;
using System;

namespace jalsaRen.Core.Office.Xml.Extensions
{
	static class IImageRibbonObjectExtensions
	{
		/// <summary>
		/// An empty callback gives null. Only the callback name "GetImage" is resolved; any other
		/// name throws NotSupportedException.
		/// </summary>
		public static String GetImageResourceName(this IImageRibbonObject instance, OutlookAddinRibbonHelper ribbonHelper)
		{
			if (String.IsNullOrEmpty(instance.GetImage))
			{
				return null;
			}
			else if (instance.GetImage == "GetImage")
			{
				return ribbonHelper.GetImageResourceName(instance.Tag);
			}
			else
			{
				throw new NotSupportedException();
			}
		}
	}
}
