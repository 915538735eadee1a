namespace jalsaRen.Core
{
    /// <summary>
    /// DB stored info
    /// </summary>
    public enum UserLevel : int
    {
        /// <summary>
        /// Administrator/Full access
        /// </summary>
        Administrator = 1,

        /// <summary>
        /// New/Edit/Delete items
        /// </summary>
        Publisher = 2,

        /// <summary>
        /// Read
        /// </summary>
        Reader = 3,
    }
}
