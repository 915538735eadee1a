namespace jalsaRen.Core.Data.Joining
{
    /// <summary>
    /// Defines relation between the main table and one of their related tables.
    /// Relation table is separated table containing relations.
    /// </summary>
    public sealed class TableRelation : RelatedTable
    {
        /// <summary>
        /// Gets or sets relation type joined with this table.
        /// </summary>
        public string RelationType { get; set; }

        public TableRelation()
        {
        }

        /// <summary>
        /// The relation type picks which relations from the relation table are joined.
        /// </summary>
        public TableRelation(string tableName, string relationType, string[] fields)
            : base(tableName, fields)
        {
            this.RelationType = relationType;
        }
    }
}
