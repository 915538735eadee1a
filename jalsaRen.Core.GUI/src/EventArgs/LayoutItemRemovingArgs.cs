/*
 * Carries the layout items being removed, either as an array or as one item wrapped in a
 * one-element array, plus a Cancel flag for handlers to set; null input throws.
 */
using System;
using DevExpress.XtraLayout;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class LayoutItemRemovingArgs : System.EventArgs
	{
		public LayoutItemRemovingArgs(BaseLayoutItem[] items)
		{
			if (items == null)
				throw new ArgumentNullException(nameof(items));

			Items = items;
		}

		public LayoutItemRemovingArgs(BaseLayoutItem item)
		{
			if (item == null)
				throw new ArgumentNullException(nameof(item));

			Items = new[] { item };
		}

		public BaseLayoutItem[] Items { get; private set; }
		public bool Cancel { get; set; }
	}
}
