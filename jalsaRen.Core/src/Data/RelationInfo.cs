/*
 * Holds a relation's two item GUIDs and two object type IDs, fixed at construction; OutlookItem
 * fills them from its ItemGUID1, ItemGUID2, ObjectTypeID1 and ObjectTypeID2 fields.
 */
using System;

namespace jalsaRen.Core.Data
{
    public class RelationInfo
    {
        public Guid ItemGuid1 { get; private set; }
        
        public Guid ItemGuid2 { get; private set; }

        public byte ObjectTypeId1 { get; private set; }

        public byte ObjectTypeId2 { get; private set; }

        public RelationInfo(Guid itemGuid1, Guid itemGuid2, byte objectTypeId1, byte objectTypeId2)
        {
            ItemGuid1 = itemGuid1;
            ItemGuid2 = itemGuid2;
            ObjectTypeId1 = objectTypeId1;
            ObjectTypeId2 = objectTypeId2;
        }
    }
}
