/*
 * Holds an internal column name and a caption shown to users. A null or empty value for either
 * throws ArgumentException. ToString returns the caption, so anything that prints the object shows
 * it.
 */
using System;

namespace jalsaRen.Core.DataImporter.Data
{
    public class ImportDataColumn
    {
        public ImportDataColumn(string columnName, string caption)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentException("columnName");
            }

            if (string.IsNullOrEmpty(caption))
            {
                throw new ArgumentException("caption");
            }

            ColumnName = columnName;
            Caption = caption;
        }

        public string ColumnName { get; }

        public string Caption { get; }

        public override string ToString()
        {
            return Caption;
        }
    }
}
