namespace jalsaRen.Core.Data.Joining
{
    /// <summary>
    /// Defines connection between the main table and one of the their related tables.
    /// </summary>
    public abstract class RelatedTable : JoinedObject
    {
        /// <summary>
        /// Gets or sets array of names of fields from related tables that we want to take data from.
        /// </summary>
        public string[] Fields { get; set; }

        /// <summary>
        /// Gets or sets name of related table.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// The parameterless constructors leave every property null and are there for callers that
        /// set the properties afterwards.
        /// </summary>
        public RelatedTable()
        {
        }

        public RelatedTable(string tableName, string[] fields)
        {
            TableName = tableName;
            Fields = fields;
        }
    }

    /// <summary>
    /// Joins a related table through a key field of the main table. CustomJoinOnClause can carry a
    /// separate ON clause.
    /// </summary>
    public sealed class TableJoin : RelatedTable
    {
        /// <summary>
        /// Gets or sets key field name used in join of main table.
        /// It is field from main table used for join.
        /// </summary>
        public string KeyField { get; set; }

        /// <summary>
        /// Gets or sets custom ON clause of the join.
        /// </summary>
        public string CustomJoinOnClause { get; set; }

        public TableJoin()
        {
        }

        /// <summary>
        /// When fields are not given, Fields stays null.
        /// </summary>
        public TableJoin(string tableName, string keyField, string[] fields = null)
            : base(tableName, fields)
        {
            this.KeyField = keyField;
        }
    }
}
