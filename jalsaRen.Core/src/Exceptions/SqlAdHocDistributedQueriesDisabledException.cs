/*
 * Raised when SQL Server refuses OPENROWSET or OPENDATASOURCE because the Ad Hoc Distributed
 * Queries option is turned off. It always carries the fixed message below, which tells an
 * administrator to enable the option with sp_configure.
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    public class SqlAdHocDistributedQueriesDisabledException : Exception
    {
        private const string MESSAGE =
            "SQL Server blocked access to STATEMENT 'OpenRowset/OpenDatasource' of component 'Ad Hoc Distributed Queries' \r\n" +
            "because this component is turned off as part of the security configuration for this server. \r\n" +
            "A system administrator can enable the use of 'Ad Hoc Distributed Queries' by using sp_configure. \r\n" +
            "For more information about enabling 'Ad Hoc Distributed Queries', see ''Surface Area Configuration'' in SQL Server Books Online.";

        public SqlAdHocDistributedQueriesDisabledException()
            : base(MESSAGE)
        {
        }
    }
}
