/*
 * Result codes of a database connection check; OperationSucceed is zero and the others count up by
 * one.
 */
namespace jalsaRen.Core.Data
{
    public enum DbConnectionCheckResult
    {
        OperationSucceed = 0,
        LoginFailed,
        LoginFailedAccountDisabled,
        LoginFailed2Database,
        LoginFailed2DefaultDatabase,
        CreateDatabaseForbidden,
        CreateDatabaseFailedAlreadyExists,
        CreateDatabaseFailedDbFilesExists,
        UnknownError
    }
}
