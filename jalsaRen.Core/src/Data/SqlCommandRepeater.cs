/*
 * Runs a caller-supplied delegate that executes a SqlCommand, repeating it until it succeeds when
 * it fails with a broken connection, a deadlock or a snapshot isolation conflict. The command is
 * passed only to decide whether retrying is allowed, to reopen its connection and to log its text
 * and parameters.
 */
namespace jalsaRen.Core.Data
{
    #region using directive
    using System;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Threading;

    using jalsaRen.Core.Extensions;
    #endregion

    public static class SqlCommandRepeater
    {
        #region Delegates

        public delegate void SqlCommandDelegate();

        #endregion

        #region Constants and Fields

        /// <summary>
        /// Milliseconds to wait before the next attempt.
        /// </summary>
        private const int RETRY_DELAY = 1000;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///   Runs SQL command with retrying support
        /// </summary>
        /// <param name="sqlCommand">
        /// The sql Command.
        /// </param>
        public static void RunSqlCommand(SqlCommand command, SqlCommandDelegate sqlCommand)
        {
            var succeeded = false;
            // Retries happen only outside a transaction; with one, every SqlException is rethrown
            // at once.
            var shouldRedoCommand = command.Transaction == null;

            // There is no attempt limit: as long as errors stay retryable, the loop continues.
            while (!succeeded)
            {
                try
                {
                    sqlCommand();

                    succeeded = true;
                }
                catch (SqlTypeException)
                {
                    // Type errors, such as an out-of-range SqlDateTime, are logged with the
                    // parameters and rethrown without retry.
                    Logger.LogDebug(
                        "Unable to execute query '" + command.CommandText + "' with parameters: " + command.Parameters.ConvertToString() + ".");
                    throw;
                }
                catch (SqlException sqlEx)
                {
                    if (!shouldRedoCommand)
                    {
                        throw;
                    }

                    switch (sqlEx.Number)
                    {
                        case (232): // broken connection
                        case 233:
                            try
                            {
                                // A failed reopen is swallowed after a delay, and the delegate
                                // runs again anyway.
                                command.Connection.Open();
                            }
                            catch (Exception)
                            {
                                Thread.Sleep(RETRY_DELAY);
                            }

                            break;

                            // Deadlock, snapshot isolation conflicts
                        case (1205):
                        case (3960):
                        case (3961):
                            Thread.Sleep(RETRY_DELAY);
                            break;
                        // Any other error number is logged and rethrown.
                        default:
                            Logger.LogDebug(
                                string.Format(
                                    "Unable to execute query '{0}' with parameters: {1}. The error number was '{2}'", 
                                    command.CommandText, 
                                    command.Parameters.ConvertToString(), 
                                    sqlEx.Number));
                            throw;
                    }
                }
            }
        }

        #endregion
    }
}
