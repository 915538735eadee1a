/*
 * Names two transaction-control steps, begin and commit, as enum values.
 */
namespace jalsaRen.Core.MSSQLDataInterface {
    public enum SqlConstantString
    {
        BeginTransaction,
        CommitTransaction,
    }
}
