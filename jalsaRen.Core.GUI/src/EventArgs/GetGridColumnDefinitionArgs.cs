/*
 * Identifies a cell by column name and row handle, leaving ColumnDefinition null for a handler to
 * supply the matching TableColumn.
 */
using System;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class GetGridColumnDefinitionArgs : System.EventArgs
	{
		public GetGridColumnDefinitionArgs(string columnName, int rowHandle)
		{
			ColumnName = columnName;
			RowHandle = rowHandle;
		}

		public TableColumn ColumnDefinition { get; set; }

		public string ColumnName { get; }

		public int RowHandle { get; }
	}
}
