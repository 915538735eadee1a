/*
 * Maps each row of the database object vw_ProjectTask to an XPO object with one property per
 * column, identified by ItemID.
 */
using DevExpress.Xpo;
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    /// <summary>
    /// XPLiteObject adds none of XPO's optimistic-locking or deferred-deletion service columns, so
    /// only the columns declared here are mapped.
    /// </summary>
    [Persistent("vw_ProjectTask")]
    public class TaskSuperiorItemDescriptor : XPLiteObject, IDatabaseObjectDescriptor
    {
        public TaskSuperiorItemDescriptor(Session session) : base(session) { }

        [Key]
        public Guid ItemID { get; set; }
        public String FileAs { get; set; }
        public String ObjectType { get; set; }

        /// <summary>
        /// The column is declared as datetimeoffset, and values pass through
        /// DateTimeOffsetConverter when loaded or saved.
        /// </summary>
        [DbType("datetimeoffset"), ValueConverter(typeof(DateTimeOffsetConverter))]
        public DateTimeOffset ItemCreated { get; set; }

        public String Owner { get; set; }
        public String Customer { get; set; }
        public String ContactPerson { get; set; }
        public String Categories { get; set; }
        public String TypeEn_en { get; set; }
        public String TypeEn_cs { get; set; }
        public String TypeEn_de { get; set; }
        public String TypeEn_ru { get; set; }
        public String TypeEn_sk { get; set; }
        public String TypeEn_no { get; set; }
        public Guid TopLevelProject { get; set; }
    }
}
