/*
 * Exposes an item's model, parent status and child status GUID columns as strings, and its
 * Roundtrip column as a bool, all read through the base indexer. A null column gives null, or
 * false for Roundtrip.
 */
using System;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Interfaces
{
    public class FlowItem : OutlookItem
    {
        public string ModelId
        {
            get
            {
                if (null == this["ModelGUID"])
                    return null;
                return this["ModelGUID"].ToString();
            }
        }

        public string ParentStatusId
        {
            get
            {
                if (null == this["ParentStatusGUID"])
                    return null;
                return this["ParentStatusGUID"].ToString();
            }
        }

        public string ChildStatusId
        {
            get
            {
                if (null == this["ChildStatusGUID"])
                    return null;
                return this["ChildStatusGUID"].ToString();
            }
        }

        public bool Roundtrip
        {
            get
            {
                if (null == this["Roundtrip"])
                    return false;
                // Convert.ToBoolean accepts a stored bool, a number (nonzero is true) or the
                // strings "True" and "False" in any case.
                return Convert.ToBoolean(this["Roundtrip"]);
            }
        }
    }
}
