/*
 * Tells whether the connected server is SQL Server 2012 or later from the major part of
 * ServerVersion, which is 11 for that release; the connection must be open for ServerVersion to be
 * read.
 */
using System;
using System.Data.SqlClient;

namespace jalsaRen.Core.Extensions
{
    public static class SqlConnectionExtensions
    {
        public static bool IsSqlServer2012OrNewer(this SqlConnection connection)
        {
            return (new Version(connection.ServerVersion)).Major >= 11;
        }
    }
}
