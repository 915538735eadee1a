/*
 * Builds a DataView RowFilter of the form [field] IN (...), writing each appended GUID as
 * CONVERT('{guid}','System.Guid') so it compares as a Guid, comma-separated in append order.
 */
using System;
using System.Text;

namespace jalsaRen.Core.Data
{
	public class DataViewRowFilterContainsConditionBuilder
	{
		private readonly string conditionBase;
		private readonly StringBuilder stringBuilder = new StringBuilder();

		public DataViewRowFilterContainsConditionBuilder(string field)
		{
			this.conditionBase = "[" + field + "] IN ({0})";
		}

		public void AppendGuidValue(Guid uniqueIdentifier)
		{
			if (stringBuilder.Length > 0)
				stringBuilder.Append(", ");
			stringBuilder.Append($"CONVERT('{{{uniqueIdentifier}}}','System.Guid')");
		}

		public override string ToString()
		{
			// With nothing appended this yields [field] IN ().
			return string.Format(conditionBase, stringBuilder.ToString());
		}
	}
}
