/*
 * Carries the identity of an item to load, built from a GUID and folder name or passed ready-made,
 * plus a settable BusinessObject slot for a handler to fill.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class BusinessObjectLoadEventArgs : System.EventArgs
	{
		public BusinessObjectLoadEventArgs(Guid itemGuid, string folderName) : this(new ItemIdentificator(itemGuid, folderName))
		{
		}

		public BusinessObjectLoadEventArgs(ItemIdentificator itemIdentificator)
		{
			ItemIdentificator = itemIdentificator;
		}

		public BusinessObject BusinessObject { get; set; }
		public ItemIdentificator ItemIdentificator { get; }
	}
}
