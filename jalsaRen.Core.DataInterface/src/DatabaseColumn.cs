/*
 * Holds a column's name and type as a pair set once by the constructor and exposed through
 * read-only properties.
 */
namespace jalsaRen.Core.DataInterface
{
	public class DatabaseColumn
	{
		private string columnName;
		private string columnType;

		public DatabaseColumn(string columnName, string columnType)
		{
			this.columnName = columnName;
			this.columnType = columnType;
		}

		public string ColumnName
		{
			get
			{
				return columnName;
			}
		}

		public string ColumnType
		{
			get
			{
				return columnType;
			}
		}
	}
}
