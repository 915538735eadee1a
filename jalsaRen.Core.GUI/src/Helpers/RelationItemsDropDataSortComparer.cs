using System.Collections.Generic;
using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// Relation Items Drop Data Sort Comparer
    /// </summary>
    /// <seealso cref="System.Collections.Generic.IComparer{RelationItem}" />
    internal class RelationItemsDropDataSortComparer : IComparer<RelationItem>
    {
        public int Compare(RelationItem x, RelationItem y)
        {
            // nulls
            if (x == null && y == null)
                return 0;

            // Nulls sort after every non-null item.
            if (x == null)
                return 1;

            if (y == null)
                return -1;

            // both the same
            if (x.TableName == y.TableName)
                return 0;

            // x is email
            if (x.TableName == "Emails")
                return -1;

            // y is email
            if (y.TableName == "Emails")
                return 1;

            // x is document
            if (x.TableName == "Documents")
                return -1;

            // y is document
            if (y.TableName == "Documents")
                return 1;

            return 0;
        }
    }
}
