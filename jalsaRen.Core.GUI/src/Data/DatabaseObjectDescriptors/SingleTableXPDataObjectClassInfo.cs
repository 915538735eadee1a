/*
 * An XPO class info whose class name comes from the grid data provider's GetCteName and which
 * keeps the provider's TableName as SourceTableName.
 */
using System;


using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    public class SingleTableXPDataObjectClassInfo : DevExpress.Xpo.Metadata.XPDataObjectClassInfo
    {
        public SingleTableXPDataObjectClassInfo(DevExpress.Xpo.Metadata.XPClassInfo baseClass, jalsaRen.Core.Interfaces.IGridDataProvider gridDataProvider)
            : this(baseClass, gridDataProvider.GetCteName(), gridDataProvider.TableName)
        { }

        /// <summary>
        /// Passes an empty attribute array, so no attributes such as Persistent are attached to
        /// this class info itself.
        /// </summary>
        private SingleTableXPDataObjectClassInfo(DevExpress.Xpo.Metadata.XPClassInfo baseClass, string className, string sourceTableName) : base(baseClass, className, Array.Empty<Attribute>())
        {
            this.SourceTableName = sourceTableName;
        }

        public string SourceTableName { get; }
    }
}
