namespace jalsaRen.Core.GUI.Forms
{
    /// <summary>
    /// JalsaRenToolbarItems
    /// </summary>
    public enum jalsaRenToolbarItems
    {
        /// <summary>
        /// Save
        /// </summary>
        Save,
        /// <summary>
        /// Save and close
        /// </summary>
        SaveAndClose,
        /// <summary>
        /// Save and new
        /// </summary>
        SaveAndNew,
        /// <summary>
        /// Update
        /// </summary>
        Update,
        /// <summary>
        /// Delete
        /// </summary>
        Delete,
        /// <summary>
        /// Add existing relation
        /// </summary>
        AddExistingRelation,
        /// <summary>
        /// Add new relation
        /// </summary>
        AddNewRelation
    }
}
