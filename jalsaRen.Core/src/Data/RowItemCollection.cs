/*
 * Wraps OutlookItem objects, or DataRows that share one folder name, as RowItem objects so both
 * can be enumerated the same way. The source is read once, in the constructor, so later additions
 * to or removals from it do not change the collection.
 */
namespace jalsaRen.Core.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class RowItemCollection : IEnumerable<RowItem>
    {
        private readonly List<RowItem> list = new List<RowItem>();

        public RowItemCollection(IEnumerable<OutlookItem> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (var item in items)
            {
                this.list.Add(new RowItem(item));
            }
        }

        public RowItemCollection(IEnumerable<DataRow> rows, string folderName)
        {
            if (rows == null)
            {
                throw new ArgumentNullException("rows");
            }

            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // RowItem reads the GUID from the row's ItemID or ItemGUID column, so a row with
            // neither makes this constructor throw.
            foreach (var row in rows)
            {
                this.list.Add(new RowItem(row, folderName));
            }
        }

        public IEnumerator<RowItem> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
