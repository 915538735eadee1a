using System.Data.SqlClient;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// If DataBase layer throws an SqlException with Number == 1205, that means
    /// we got deadlock in DataBase, which means we must reexecute sql command.
    /// SP_getPublicNotes - affected SP;
    /// </summary>
    public static class DeadlockResolver
    {
        private const int RETRY_COUNT = 3;

        public delegate void SqlCommandDelegate();

        /// <summary>
        /// Runs the delegate until it completes, retrying only on SQL error 1205. Any other
        /// SqlException is rethrown at once, and other exception types pass straight through.
        /// </summary>
        public static void RunSqlCommand(SqlCommandDelegate sqlCommand)
        {
            int count = RETRY_COUNT;
            bool success = false;
            // After three 1205 errors the last SqlException is rethrown, so the caller
            // can tell that the command never completed.
            while (count > 0 && !success)
            {
                try
                {
                    sqlCommand.Invoke();
                    success = true;
                }
                catch (SqlException e)
                {
                    if (e.Number == 1205 && count > 1)
                        count--;
                    else
                        throw;
                }
            }
        }
    }
}
