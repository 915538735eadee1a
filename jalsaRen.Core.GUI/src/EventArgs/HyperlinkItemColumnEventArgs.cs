/*
 * Adds an item GUID to hyperlink event data; the GUID is nullable, so a link may come without one.
 */
using System;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class HyperlinkItemColumnEventArgs : HyperlinkColumnEventArgs
	{
		public HyperlinkItemColumnEventArgs(TableColumn columnDefinition, Guid? itemGuid, string link) : base(columnDefinition, link)
		{
			ItemGuid = itemGuid;
		}

		public Guid? ItemGuid { get; }
	}
}
