/*
 * Base event data holding the OutlookItem a form event concerns, fixed at construction.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class FormEventArgs : System.EventArgs
	{
		public FormEventArgs(OutlookItem outlookItem)
		{
			OutlookItem = outlookItem;
		}

		public OutlookItem OutlookItem { get; }
	}
}
