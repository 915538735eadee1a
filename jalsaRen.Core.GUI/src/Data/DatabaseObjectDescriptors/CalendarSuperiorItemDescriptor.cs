/*
 * Describes each row of vw_ProjectCompanyContact as an XPO lite object keyed by the ItemID Guid,
 * so those rows can be loaded through a Session. DatabaseObjectDescriptorHelper can find this
 * class by that mapped name.
 */
using DevExpress.Xpo;
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    [DevExpress.Xpo.Persistent("vw_ProjectCompanyContact")]
    public class CalendarSuperiorItemDescriptor : DevExpress.Xpo.XPLiteObject, IDatabaseObjectDescriptor
    {
        public CalendarSuperiorItemDescriptor(DevExpress.Xpo.Session session) : base(session) { }

        [DevExpress.Xpo.Key]
        public System.Guid ItemID { get; set; }
        public string FileAs { get; set; }
        public string ObjectType { get; set; }
        /// <summary>
        /// Declared as a datetimeoffset column. DateTimeOffsetConverter turns the value into a
        /// string on the way to storage and leaves values read back unchanged.
        /// </summary>
        [DbType("datetimeoffset")]
        [DevExpress.Xpo.ValueConverter(typeof(DateTimeOffsetConverter))]
        public DateTimeOffset ItemCreated { get; set; }
        public string Owner { get; set; }
        public string Customer { get; set; }
        public string ContactPerson { get; set; }
        public string Categories { get; set; }
        public string TypeEn_en { get; set; }
        public string TypeEn_cs { get; set; }
        public string TypeEn_de { get; set; }
        public string TypeEn_ru { get; set; }
        public string TypeEn_sk { get; set; }
        public string TypeEn_no { get; set; }
    }
}
