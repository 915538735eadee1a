using System;
using System.Data;

namespace jalsaRen.Core.Data
{
	[Serializable]
	public class ReferencedColumn
	{
		public string FolderName { get; set; }

		public string ColumnName { get; set; }

		/// <summary>
		/// Parameterless constructor for serialization only.
		/// </summary>
		private ReferencedColumn()
		{
		}

		/// <summary>
		/// Folder name may be null or empty; only the column name is required.
		/// </summary>
		public ReferencedColumn(string folderName, string columnName)
		{
			if (string.IsNullOrEmpty(columnName))
			{
				throw new ArgumentNullException("columnName");
			}
			FolderName = folderName;
			ColumnName = columnName;
		}

		/// <summary>
		/// The folder name column may hold DBNull; the column name must hold a string, or the cast throws.
		/// </summary>
		public ReferencedColumn(DataRow row)
			: this(row["ReferencedFolderName"] as string, (string)row["ReferencedColumnName"])
		{
		}
	}
}
