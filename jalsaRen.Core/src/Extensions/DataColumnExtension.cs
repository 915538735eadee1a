using System.Collections.Generic;
using System.Data;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for the DataColumn class.
    /// </summary>
    public static class DataColumnExtension
    {
        /// <summary>
        /// Clones a data column.
        /// </summary>
        /// <param name="dataColumn">The data column to clone.</param>
        /// <returns>A data column where all original members are copied.</returns>
        public static DataColumn Clone(this DataColumn dataColumn)
        {
            // Only the name, data type and caption are copied. Expression, default value,
            // nullability and other settings go back to their defaults, and the clone belongs to
            // no table.
            var clone = new DataColumn(dataColumn.ColumnName, dataColumn.DataType)
            {
                Caption = dataColumn.Caption
            };

            return clone;
        }

        /// <summary>
        /// Enumerate columns
        /// </summary>
        /// <param name="columns">data columns to enumerate</param>
        /// <returns>enumeration of data columns</returns>
        public static IEnumerable<DataColumn> AsEnumerable(this DataColumnCollection columns)
        {
            // DataColumnCollection is non-generic, so this gives LINQ a typed sequence.
            foreach (DataColumn column in columns)
            {
                yield return column;
            }
        }
    }
}
