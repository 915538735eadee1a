/*
 * A non-persistent XPO base object whose members come from the class info passed at construction
 * rather than from its own declarations, with optimistic locking turned off.
 */
using DevExpress.Xpo;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    [DevExpress.Xpo.NonPersistent]
    [DevExpress.Xpo.OptimisticLocking(false)]  // Disable optimistic locking: https://www.devexpress.com/Support/Center/Question/Details/K18284
    public class GeneratedObject : DevExpress.Xpo.XPBaseObject
    {
        public GeneratedObject(DevExpress.Xpo.Session session, DevExpress.Xpo.Metadata.XPClassInfo classInfo) : base(session, classInfo) { }
    }
}
