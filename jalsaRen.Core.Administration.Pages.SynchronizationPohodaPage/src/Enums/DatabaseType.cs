/*
 * Enumerates two database kinds, SQL and Access, with no flags.
 */
namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Enums
{
    internal enum DatabaseType
    {
        Sql,
        Access
    }
}
