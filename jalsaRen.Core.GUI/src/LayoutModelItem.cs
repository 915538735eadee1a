using System;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Stands in for a layout item, holding only the identifiers needed to match it up again later.
	/// </summary>
	public class LayoutModelItem
	{
		/// <summary>
		/// A model item, whose attributes mimic those of the original layout item
		/// </summary>
		/// <param name="layoutGuid">the element's guid</param>
		/// <param name="itemTypeGuid">the ItemType's Guid, for classification purposes</param>
		public LayoutModelItem(Guid layoutGuid, Guid itemTypeGuid)
		{
			LayoutGuid = layoutGuid;
			// Both identifiers are read-only and fixed at construction.
			ItemTypeGuid = itemTypeGuid;
		}

		public Guid LayoutGuid { get; }

		public Guid ItemTypeGuid { get; }
	}
}
