/*
 * An object whose metadata comes from the class info given at construction, exposing ObjectType,
 * FileAs and ItemID to code that works with IDatabaseObjectDescriptor.
 */
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    [DevExpress.Xpo.NonPersistent]
    [DevExpress.Xpo.OptimisticLocking(false)]  // Disable optimistic locking: https://www.devexpress.com/Support/Center/Question/Details/K18284
    public class MultiObjectGeneratedObject : MultiObjectGeneratedObjectBase, IDatabaseObjectDescriptor
    {
        public MultiObjectGeneratedObject(DevExpress.Xpo.Session session, DevExpress.Xpo.Metadata.XPClassInfo classInfo) : base(session, classInfo) { }

        /// <summary>
        /// ItemID is marked as the XPO key, which HubMultiObjectGeneratedObject does not do.
        /// </summary>
        [DevExpress.Xpo.Key]
        public System.Guid ItemID { get; set; }
    }
}
