/*
 * Holds a SqlCommand and its start time in DateTime ticks (100 ns each, so 9000 ms is 90,000,000
 * ticks) from construction until Dispose. Dispose returns early when a debugger is attached, when
 * Utility.IsDevVersion() is false, or when running inside NUnit.
 */
namespace jalsaRen.Core.Profiling
{
    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;

    public class SqlCommandProfiler : IDisposable
    {
        /// <summary>
        ///     https://social.msdn.microsoft.com/Forums/en-US/bbab7019-98d3-4736-bee7-73db60f2bdca/particular-sql-queries-running-slow-when-using-entity-framework-code-first?forum=adodotnetentityframework
        /// </summary>
        private const int MAXIMUM_QUERY_TIME = 9000;

        private readonly SqlCommand command;

        private readonly long tickStart;

        public SqlCommandProfiler(SqlCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            this.command = command;
            this.tickStart = DateTime.Now.Ticks;
        }

        public void Dispose()
        {
            if (Debugger.IsAttached)
            {
                return;
            }

            if (!Utility.IsDevVersion() || Utility.IsInsideNUnit())
            {
                return;
            }
        }
    }
}
