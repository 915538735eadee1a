namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Represents the access rights for the module.
    /// </summary>
    public enum ModulePermission
    {
        /// <summary>
        /// Module permission to view items
        /// </summary>
        mpView = 0x00,
        /// <summary>
        /// Module permission to create items
        /// </summary>
        mpCreate = 0x01,
        /// <summary>
        /// Module permission to edit items
        /// </summary>
        mpEdit = 0x02,
        /// <summary>
        /// Module permission to delete items
        /// </summary>
        mpDelete = 0x03
    }
}
