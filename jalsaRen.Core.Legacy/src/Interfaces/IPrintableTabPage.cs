namespace jalsaRen.Core.Interfaces
{
    using jalsaRen.Core.Xml.Base;

    /// <summary>
    /// Interface for printable TabPage
    /// </summary>
    public interface IPrintableTabPage : IPrintableGroupBox, IPrintableControl
    {
        /// <summary>
        /// Gets number of records in grid
        /// </summary>
        int RecordsCount { get; }

        /// <summary>
        /// Gets printable grid;
        /// </summary>
        IPrintableGrid PrintableGrid { get; }

        /// <summary>
        /// Gets relation item
        /// </summary>
        RelationItem Relation { get; }

        /// <summary>
        /// Gets username setting name
        /// <remarks>Used to read hidden columns</remarks>
        /// </summary>
        string UserSettingName { get; }
    }
}
