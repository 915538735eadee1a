namespace jalsaRen.Core.Exceptions
{
    /// <summary>
    /// Reason of a jalsaRenSqlException raised by the transaction handling.
    /// </summary>
    public enum SqlErrorCode
    {
        /// <summary>
        /// No code was given.
        /// </summary>
        UNKNOWN = 0,
        ANOTHER_TRANSACTION_ALIVE,
        TRANSACTION_ALREADY_RUNNING,
        BEGIN_TRANSACTION_TIMEOUT
    }
}
