namespace jalsaRen.Core
{
    /// <summary>
    /// This enumeration represents jalsaRen boolean values.
    /// </summary>
    public enum jalsaRenBoolean
    {
        /// <summary>
        /// True value.
        /// </summary>
        True = 0,
        /// <summary>
        /// False value.
        /// </summary>
        False = 1
    }

}
