/*
 * Turns a DataRow into an OutlookItem: the ItemID column supplies the item's GUID and every other
 * column becomes a field. Each field on the resulting item reports itself as writable.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using System.Data;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter
{
    public class DataImportOutlookItem : OutlookItem
    {
        #region Constructors & destructors

        public DataImportOutlookItem(Guid itemGuid, string folderName)
            : base(itemGuid, folderName)
        {
        }

        public DataImportOutlookItem(OutlookItem item)
            : base(item.ItemGuid, item.FolderName)
        {
            // The base constructor has already set the GUID and folder name; this call then hands
            // the new item to the source's CopyTo.
            item.CopyTo(this);
        }

        #endregion

        #region Overridden methods

        public override bool IsFieldReadOnly(string fieldName)
        {
            // Imported items never lock a field, whatever its name.
            return false;
        }

        #endregion

        #region Static methods

        public static DataImportOutlookItem LoadItemFromDataRow(DataRow dataRow, string folderName)
        {
            if (dataRow == null)
            {
                throw new ArgumentNullException("dataRow");
            }
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }
            // The ItemID column must exist and hold a Guid, or the indexer or cast throws.
            DataImportOutlookItem outlookItem = new DataImportOutlookItem((Guid)dataRow["ItemID"], folderName);
            List<string> allFieldNames = new List<string>(dataRow.Table.Columns.Count);
            foreach (DataColumn column in dataRow.Table.Columns)
            {
                allFieldNames.Add(column.ColumnName);
            }
            foreach (string fieldName in allFieldNames)
            {
                // ItemID already serves as the item's GUID, so it is not stored again as a field.
                if (!fieldName.Equals("ItemID"))
                {
                    if (dataRow.Table.Columns.Contains(fieldName))
                    {
                        DataColumn column = dataRow.Table.Columns[fieldName];
                        // An empty value still adds the field, typed by its column, so every
                        // column appears on the item.
                        if (dataRow[fieldName] == null || dataRow[fieldName] == DBNull.Value)
                        {
                            outlookItem.AddEmptyField(fieldName, column.DataType);
                        }
                        else
                        {
                            outlookItem[fieldName] = dataRow[fieldName];
                        }
                    }
                }
            }
            return outlookItem;
        }

        #endregion
    }
}
