/*
 * Maps rows of vw_ProjectLeadMarketing into an XPO lite object with ItemID as key. Its properties
 * match CartSuperiorItemDescriptor one for one, so the same members exist on both.
 */
using DevExpress.Xpo;
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    [DevExpress.Xpo.Persistent("vw_ProjectLeadMarketing")]
    public class EmailSuperiorItemDescriptor : DevExpress.Xpo.XPLiteObject, IDatabaseObjectDescriptor
    {
        public EmailSuperiorItemDescriptor(DevExpress.Xpo.Session session) : base(session) { }

        [DevExpress.Xpo.Key]
        public System.Guid ItemID { get; set; }
        public string FileAs { get; set; }
        public string ObjectType { get; set; }
        public int HID { get; set; }
        /// <summary>
        /// ItemCreated and ItemChanged are declared datetimeoffset. DateTimeOffsetConverter sends
        /// them to storage as strings and passes values read back through unchanged.
        /// </summary>
        [DbType("datetimeoffset")]
        [DevExpress.Xpo.ValueConverter(typeof(DateTimeOffsetConverter))]
        public DateTimeOffset ItemCreated { get; set; }
        [DbType("datetimeoffset")]
        [DevExpress.Xpo.ValueConverter(typeof(DateTimeOffsetConverter))]
        public DateTimeOffset ItemChanged { get; set; }
        public string Owner { get; set; }
        /// <summary>
        /// The TypeEn_ and StateEn_ groups each hold six suffixed columns. A new suffix needs both
        /// a property here and a column in the view.
        /// </summary>
        public string TypeEn_en { get; set; }
        public string TypeEn_cs { get; set; }
        public string TypeEn_de { get; set; }
        public string TypeEn_ru { get; set; }
        public string TypeEn_sk { get; set; }
        public string TypeEn_no { get; set; }
        public string StateEn_en { get; set; }
        public string StateEn_cs { get; set; }
        public string StateEn_de { get; set; }
        public string StateEn_ru { get; set; }
        public string StateEn_sk { get; set; }
        public string StateEn_no { get; set; }
        public string Customer { get; set; }
        public string ContactPerson { get; set; }
        public string Categories { get; set; }
    }
}
