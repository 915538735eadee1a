/*
 * A run-time-shaped XPO object that adds ItemID to the ObjectType and FileAs of its base, so it
 * can stand as an IDatabaseObjectDescriptor.
 */
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    [DevExpress.Xpo.NonPersistent]
    [DevExpress.Xpo.OptimisticLocking(false)]  // Disable optimistic locking: https://www.devexpress.com/Support/Center/Question/Details/K18284
    public class HubMultiObjectGeneratedObject : MultiObjectGeneratedObjectBase, IDatabaseObjectDescriptor
    {
        public HubMultiObjectGeneratedObject(DevExpress.Xpo.Session session, DevExpress.Xpo.Metadata.XPClassInfo classInfo) : base(session, classInfo) { }

        /// <summary>
        /// Unlike MultiObjectGeneratedObject, ItemID carries no Key attribute here.
        /// </summary>
        public System.Guid ItemID { get; set; }
    }
}
