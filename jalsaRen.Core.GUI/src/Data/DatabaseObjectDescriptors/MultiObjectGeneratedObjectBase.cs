/*
 * A shared base for the multi-object generated classes: a non-persistent XPO object, with
 * optimistic locking off, whose layout comes from a supplied class info and which contributes
 * ObjectType and FileAs.
 */
namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    [DevExpress.Xpo.NonPersistent]
    [DevExpress.Xpo.OptimisticLocking(false)]  // Disable optimistic locking: https://www.devexpress.com/Support/Center/Question/Details/K18284
    public class MultiObjectGeneratedObjectBase : DevExpress.Xpo.XPBaseObject
    {
        public MultiObjectGeneratedObjectBase(DevExpress.Xpo.Session session, DevExpress.Xpo.Metadata.XPClassInfo classInfo) : base(session, classInfo) { }

        public string ObjectType { get; set; }
        public string FileAs { get; set; }
    }
}
