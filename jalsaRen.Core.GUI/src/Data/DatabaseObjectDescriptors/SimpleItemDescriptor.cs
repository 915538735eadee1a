/*
 * A plain in-memory IDatabaseObjectDescriptor holding FileAs, ItemID and ObjectType, with no XPO
 * session behind it.
 */
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    class SimpleItemDescriptor : IDatabaseObjectDescriptor
    {
        public string FileAs { get; set; }
        public Guid ItemID { get; set; }
        public string ObjectType { get; set; }
    }
}
