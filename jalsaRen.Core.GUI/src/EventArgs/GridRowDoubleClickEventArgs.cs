/*
 * Extends HandledEventArgs with the identificator of the double-clicked row. The two-argument
 * constructor sets the starting Handled value; the parameterless one leaves Handled false and the
 * item null.
 */
using System.ComponentModel;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class GridRowDoubleClickEventArgs : HandledEventArgs
	{
		public ItemIdentificator ClickedItemIdentificator { get; private set; }
		public GridRowDoubleClickEventArgs()
		{
		}

		public GridRowDoubleClickEventArgs(bool defaultHandledValue, ItemIdentificator clickedItemIdentificator)
			: base(defaultHandledValue)
		{
			ClickedItemIdentificator = clickedItemIdentificator;
		}
	}
}
