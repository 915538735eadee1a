using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Removes columns that are no longer used.
	/// </summary>
	public class RemoveOldColumnsProcessor : BaseProcessor {

		/// <summary>
		/// Initializes a new instance of the <see cref="RemoveOldColumnsProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public RemoveOldColumnsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables) {
		}

		/// <summary>
		/// Used to process the database tables.
		/// </summary>
		public override void Process() {
			// Only the first row's columns are inspected, so all rows of a table are assumed to
			// share one column set.
			foreach (string tableName in this.databaseTables.Keys) {
				OutlookItem firstItem = this.databaseTables[tableName].Values.FirstOrDefault();

				if (firstItem != null) {
					// Lets see, whether table contains some columns that are no longer in current database (let's say, they are obsoleted).
					// If they are found, they are going to be kicked out.
					DatabaseColumnManager databaseColumnManager = new DatabaseColumnManager(this.itemStore, tableName);
					List<string> columnsToBeDeleted = new List<string>();

					foreach (string columnName in firstItem.ColumnNames) {
						// column name is missing in current database
						// or is marked as archived custom field
						if (columnName.Contains("af_") || !databaseColumnManager.IsColumnPartOfTable(columnName)) {
							columnsToBeDeleted.Add(columnName);
						}
					}

					if (columnsToBeDeleted.Count > 0) {
						this.RemoveColumnsFromTable(this.databaseTables[tableName].Values, columnsToBeDeleted);
					}
				}
			}
		}

		private void RemoveColumnsFromTable(IEnumerable<OutlookItem> items, List<string> columnsToBeDeleted) {
			foreach (OutlookItem item in items) {
				foreach (string columnName in columnsToBeDeleted) {
					item.RemoveField(columnName);
				}
			}
		}
	}
}
