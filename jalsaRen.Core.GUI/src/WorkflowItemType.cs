namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Order of members sets their underlying values, so reordering changes stored or compared
    /// numbers.
    /// </summary>
    public enum WorkflowItemType
    {
        /// <summary>
        /// Selected state, not mandatory
        /// </summary>
        Current, 
        /// <summary>
        /// Selected state, mandatory
        /// </summary>
        Active, 
        /// <summary>
        /// Not selected state, mandatory
        /// </summary>
        Inactive
    }
}
