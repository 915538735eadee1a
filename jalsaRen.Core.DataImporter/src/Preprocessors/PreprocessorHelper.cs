/*
 * Shared helpers for preprocessors: one removes columns from a table and logs their names in one
 * warning, the other maps an item container's source row to its row number in the Excel sheet.
 */
using System.Data;
using jalsaRen.Core.DataImporter.Data;

namespace jalsaRen.Core.DataImporter.Preprocessors
{
    public static class PreprocessorHelper
    {
        /// <summary>
        /// The column names are appended in quotes, each followed by ", ", and the final separator
        /// is cut off before the text is logged.
        /// </summary>
        public static void RemoveColumnsAndLogThem(DataTable data, System.Collections.Generic.List<DataColumn> columnsToRemove, string logMessage)
        {
            var excelColumnsNumbers = new System.Text.StringBuilder(logMessage);

            foreach (DataColumn columnToRemove in columnsToRemove)
            {
                excelColumnsNumbers.AppendFormat("\"{0}\", ", columnToRemove.ColumnName);
                data.Columns.Remove(columnToRemove);
            }
            Logger.LogWarning(excelColumnsNumbers.ToString(0, excelColumnsNumbers.Length - ", ".Length));
        }

        public static int GetImportItemIndex(ImportItemContainer itemContainer)
        {
            DataRow importedItemRow = itemContainer.OriginalData;

            // Worked example: the first data row has index 0, so 0 + 2 = 2, the sheet row just
            // below the header.
            return importedItemRow.Table.Rows.IndexOf(importedItemRow) + 2; // Index in Excel file = DataTable row index + 1 (column names) + 1 based-1 coordinate system which Excel uses
        }
    }
}
