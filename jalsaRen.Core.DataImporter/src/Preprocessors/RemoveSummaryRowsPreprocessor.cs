/*
 * Removes a trailing summary row: when the "#" column exists and the last row's cell in it matches
 * Importer.SUMMARY_ROW_GUID, ignoring case, that row is dropped.
 */
using System;
using System.Data;
using jalsaRen.Core.DataImporter.Interfaces;

namespace jalsaRen.Core.DataImporter.Preprocessors
{
    public class RemoveSummaryRowsPreprocessor : IPreprocessor
    {
        public void Process(DataTable data)
        {
            if ((data.Rows == null) || (data.Rows.Count == 0))
                return;
            if (!data.Columns.Contains(Importer.SIMPLIFIED_MAPPING_ITEM_ID_COLUMN_NAME))
                return;

            // Only the last row is checked, so a matching row in any other position is kept.
            DataRow potentialSummaryRow = data.Rows[data.Rows.Count - 1];
            // Convert.ToString turns a DBNull cell into an empty string, which never matches, so
            // the row stays.
            var itemIdCellValue = Convert.ToString(potentialSummaryRow[Importer.SIMPLIFIED_MAPPING_ITEM_ID_COLUMN_NAME]);
            var isSummaryRow = String.Equals(Importer.SUMMARY_ROW_GUID, itemIdCellValue, StringComparison.OrdinalIgnoreCase);

            if (!isSummaryRow)
                return;

            data.Rows.Remove(potentialSummaryRow);
        }
    }
}
