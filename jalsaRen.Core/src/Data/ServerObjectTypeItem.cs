/*
 * Extends ObjectTypeItem with five server-side flags read from the same DataRow.
 */
using System;
using System.Data;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
	[Serializable]
	public class ServerObjectTypeItem : ObjectTypeItem
	{
		/// <summary>
		/// The parameterless constructor leaves every flag false.
		/// </summary>
		private ServerObjectTypeItem() { }
		public ServerObjectTypeItem(DataRow objectTypeDataRow)
			: base(objectTypeDataRow)
		{
			// All five columns must exist before any is read; otherwise construction throws an
			// ArgumentNullException naming the missing column. Values are then read through
			// GetBoolean, with false passed as the default argument.
			string[] columnNames = { "ReadOnly", "FullTextEnabled", "IsModule", "SupportsFileAs", "SupportsItemChanges" };

			foreach (var columnName in columnNames)
			{
				if (!objectTypeDataRow.Table.Columns.Contains(columnName))
					throw new ArgumentNullException(columnName + " column is missing in ObjectType DataRow", "objectTypeDataRow");
			}

			IsReadOnly = objectTypeDataRow.GetBoolean("ReadOnly", false).Value;
			IsFullTextEnabled = objectTypeDataRow.GetBoolean("FullTextEnabled", false).Value;
			IsModule = objectTypeDataRow.GetBoolean("IsModule", false).Value;
			SupportsFileAs = objectTypeDataRow.GetBoolean("SupportsFileAs", false).Value;
			SupportsItemChanges = objectTypeDataRow.GetBoolean("SupportsItemChanges", false).Value;
		}

		public bool IsReadOnly { get; }
		public bool IsFullTextEnabled { get; }
		public bool IsModule { get; }
		public bool SupportsFileAs { get; }
		public bool SupportsItemChanges { get; }
	}
}
