/*
 * Drops rows with no meaningful content before items are created. A row counts as empty when every
 * cell, apart from the mapped item-identifier column, is null, DBNull or whitespace, so a row that
 * holds only an item id is removed too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.Preprocessors
{
    public class RemoveEmptyRowsPreprocessor : IPreprocessor
    {
        private readonly IImportFieldsProvider importFieldsProvider;

        public RemoveEmptyRowsPreprocessor(IImportFieldsProvider importFieldsProvider)
        {
            if (importFieldsProvider == null) throw new ArgumentNullException("importFieldsProvider");

            this.importFieldsProvider = importFieldsProvider;
        }

        public void Process(DataTable data)
        {
            // Rows are collected first and removed afterwards, because removing inside the indexed
            // loop would shift the rows that follow and skip some of them.
            var rowsToRemove = new List<DataRow>();
            for (int rowIndex = 0; rowIndex < data.Rows.Count; rowIndex++)
            {
                var row = data.Rows[rowIndex];
                if (IsRowEmpty(row))
                    rowsToRemove.Add(row);
            }

            foreach (var rowToRemove in rowsToRemove)
                data.Rows.Remove(rowToRemove);

            if (rowsToRemove.Count > 0)
                Logger.LogDebug(String.Format("Import - {0} empty rows were ignored", rowsToRemove.Count));
        }

        private bool IsRowEmpty(DataRow row)
        {
            DataColumnCollection columns = row.Table.Columns;
            // When no identifier field is mapped, the value is null and every column is checked.
            var itemIdentificatorExcelColumn = importFieldsProvider.GetItemIdentificatorField()?.MappedExcelField;

            foreach (DataColumn column in columns)
            {
                bool isItemIdentificatorField = itemIdentificatorExcelColumn != null && column.ColumnName == itemIdentificatorExcelColumn;
                if (isItemIdentificatorField)
                    continue;

                object cellValue = row[column];

                if (cellValue == null || cellValue == DBNull.Value)
                    continue;

                // Any cell whose trimmed text is non-empty makes the row non-empty at once, so the
                // scan stops at the first such cell.
                if (!String.IsNullOrEmpty(cellValue.ToString().Trim()))
                    return false;
            }

            return true;
        }
    }
}
