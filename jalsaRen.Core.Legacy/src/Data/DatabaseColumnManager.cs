/*
 * Keeps one folder's column definitions from the item store in memory, keyed by column name, so
 * later lookups do not query the store again. The constructor checks its arguments and loads the
 * cache once, so changes made in the store afterwards are not seen.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    public class DatabaseColumnManager : MarshalByRefObject
    {
        private readonly IItemStore itemStore;
        private readonly string folderName;
        private readonly Dictionary<string, DatabaseColumn> fields = new Dictionary<string, DatabaseColumn>();

        public DatabaseColumnManager(ILocalItemStore itemStore, string folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (String.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            this.itemStore = itemStore;
            this.folderName = folderName;

            LoadColumnsList();
        }

        private void LoadColumnsList()
        {
            var columns = itemStore.GetFields(folderName);
            if (columns.IsEmpty())
                return;

            // Dictionary.Add throws ArgumentException on a repeated name, so the store must return
            // each column name only once; lookups are case-sensitive.
            foreach (DatabaseColumn column in columns)
                fields.Add(column.ColumnName, column);
        }

        public bool IsColumnPartOfTable(string fieldName)
        {
            return fields.ContainsKey(fieldName);
        }

        public DatabaseColumn GetFieldDefinition(string fieldName)
        {
            DatabaseColumn column;
            if (fields.TryGetValue(fieldName, out column))
                return column;

            // An unknown name returns null instead of throwing; IsColumnPartOfTable lets callers
            // check first.
            return null;
        }
    }
}
