/*
 * Loads an icon embedded beside ResourcesHelper and returns it as a bitmap scaled for the screen's
 * DPI.
 */
using System;
using System.Drawing;
using DevExpress.Skins;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage
{
	internal static class ResourcesHelper
	{
		public static Bitmap GetIconAsBitmap(string resource, int iconSize = 16)
		{
			// For example, a size of 16 at a scale factor of 1.5 gives 24 pixels.
			int size = Convert.ToInt32(iconSize * DpiProvider.Default.DpiScaleFactor);

			Icon icon = new Icon(new Icon(typeof(ResourcesHelper), resource), size, size);

			return icon.ToBitmap();
		}
	}
}
