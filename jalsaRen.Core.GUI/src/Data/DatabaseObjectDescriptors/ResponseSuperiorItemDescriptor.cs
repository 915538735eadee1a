/*
 * Maps rows of vw_CompanyContactLead to an XPO lite object keyed by ItemID. It has the fewest
 * columns of the view descriptors, with no HID, customer, contact or TypeEn_ columns.
 */
using DevExpress.Xpo;
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    [DevExpress.Xpo.Persistent("vw_CompanyContactLead")]
    public class ResponseSuperiorItemDescriptor : DevExpress.Xpo.XPLiteObject, IDatabaseObjectDescriptor
    {
        public ResponseSuperiorItemDescriptor(DevExpress.Xpo.Session session) : base(session) { }

        [DevExpress.Xpo.Key]
        public System.Guid ItemID { get; set; }
        public string FileAs { get; set; }
        public string ObjectType { get; set; }
        /// <summary>
        /// A datetimeoffset column that DateTimeOffsetConverter turns into a string when it is
        /// written.
        /// </summary>
        [DbType("datetimeoffset")]
        [DevExpress.Xpo.ValueConverter(typeof(DateTimeOffsetConverter))]
        public DateTimeOffset ItemCreated { get; set; }
        public string Owner { get; set; }
        public string Categories { get; set; }
    }
}
