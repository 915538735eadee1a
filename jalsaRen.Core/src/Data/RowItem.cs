namespace jalsaRen.Core.Data
{
    using System;
    using System.Data;
    using System.Linq;

    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Wraps either an OutlookItem or a DataRow behind one interface. Exactly one of item and row
    /// is non-null, and every member branches on item first.
    /// </summary>
    public class RowItem : IDataItem, IItemIdentificator
    {
        private readonly OutlookItem item;
        private readonly DataRow row;
        private readonly string folderName;
        private readonly Guid itemGuid;

        public RowItem(OutlookItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.item = item;
            this.folderName = item.FolderName;
            // The GUID and folder are captured once and do not follow later ChangeItemGuid calls
            // on the item.
            this.itemGuid = item.ItemGuid;
        }

        public RowItem(DataRow row, string folderName)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            this.row = row;
            this.folderName = folderName;
            // Throws if the row has neither ItemID nor ItemGUID. ItemID wins when both are
            // present.
            this.itemGuid = this.GetItemGuid(row);
        }

        public Guid ItemGuid
        {
            get
            {
                return this.itemGuid;
            }
        }

        public string FolderName
        {
            get
            {
                return this.folderName;
            }
        }

        public System.Collections.Generic.IEnumerable<string> ColumnNames
        {
            get
            {
                if (this.item != null)
                {
                    return this.item.ColumnNames;
                }

                // Built as a fresh array on every call, so it reflects columns added later by
                // AddColumn.
                return this.row.Table.Columns.OfType<DataColumn>().Select(x => x.ColumnName).ToArray();
            }
        }

        public object this[string fieldName]
        {
            get
            {
                if (this.item != null)
                {
                    return this.item[fieldName];
                }

                return this.row.GetColumnValueNormalized(fieldName);
            }

            set
            {
                if (this.item != null)
                {
                    this.item[fieldName] = value;
                    return;
                }

                // Row writes go straight to the DataRow and bypass OutlookItem's type conversion
                // and change tracking.
                this.row[fieldName] = value;
            }
        }

        public void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            if (this.item != null)
            {
                this.item.SetFieldValue(fieldName, itemType, itemValue);
                return;
            }

            this.row.Set(fieldName, itemValue);
        }

        /// <summary>
        ///   Gets if a field with the given name exists.
        /// </summary>
        /// <param name="fieldName">
        ///   Name of the column
        /// </param>
        /// <returns>
        ///   true if field is defined, false otherwise.
        /// </returns>
        public bool ContainsField(string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            return this.ColumnNames.Contains(fieldName);
        }

        /// <summary>
        /// Retrieves not null value from the field with given column name
        /// </summary>
        /// <param name="columnName">Column name where to get value from</param>
        /// <returns>Value or Exception if value is null</returns>
        public T GetNotNullValue<T>(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            // For items, a missing field counts as null. For rows, a missing column makes
            // DataRow.IsNull throw.
            if (this.IsNull(columnName))
            {
                throw new InvalidOperationException("Value for column '" + columnName + "' not set");
            }

            // This is a direct cast, so T must match the stored type exactly. For example, a byte
            // column cannot be read as int.
            return (T)this[columnName];
        }

        /// <summary>
        /// Returns a Boolean that tells whether the specified object field contains a DBNull value.
        /// </summary>
        /// <param name="columnName">Name of the column to calculate null for</param>
        /// <returns>True if field is null</returns>
        public bool IsNull(string columnName)
        {
            if (this.item != null)
            {
                // An undefined field and a field holding null are treated the same.
                return this.item[columnName] == null;
            }

            return this.row.IsNull(columnName);
        }

        /// <summary>
        /// Adds column to the current <see cref="OutlookItem"/>/<see cref="DataRow"/>.
        /// </summary>
        /// <param name="columnName">Name of the field</param>
        /// <param name="type">Type of the field</param>
        public void AddColumn(string columnName, Type type)
        {
            if (this.item != null)
            {
                // An existing field or column is left untouched and its type is never changed.
                if (!this.item.ContainsField(columnName))
                {
                    this.item.SetFieldValue(columnName, type);
                    return;
                }
            }
            else
            {
                if (!this.row.Table.Columns.Contains(columnName))
                {
                    // Adding the column to the table affects every row that shares that table.
                    this.row.Table.Columns.Add(new DataColumn(columnName, type));
                }
            }
        }

        private Guid GetItemGuid(DataRow row)
        {
            if (row.Table.Columns.Contains("ItemID"))
            {
                return (Guid)row["ItemID"];
            }

            if (!row.Table.Columns.Contains("ItemGUID"))
            {
                throw new ArgumentException("ItemGUID or ItemID has to be part of the DataRow", "row");
            }

            return (Guid)row["ItemGUID"];
        }
    }
}
