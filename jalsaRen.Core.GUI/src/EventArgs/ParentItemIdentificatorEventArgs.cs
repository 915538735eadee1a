/*
 * Identifies a parent item by table name and GUID; a null or empty table name throws. Marked
 * Serializable, and both values are read-only outside the class.
 */
using System;

namespace jalsaRen.Core.GUI.EventArgs
{
	[Serializable]
	public class ParentItemIdentificatorEventArgs : System.EventArgs
	{
		public ParentItemIdentificatorEventArgs(string parentTableName, Guid parentItemGuid)
		{
			if (string.IsNullOrEmpty(parentTableName))
				throw new ArgumentNullException(nameof(parentTableName));

			ParentTableName = parentTableName;
			ParentItemGuid = parentItemGuid;
		}

		public Guid ParentItemGuid { get; private set; }
		public string ParentTableName { get; private set; }
	}
}
