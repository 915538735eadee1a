using System.Data.SqlClient;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for Sql exceptions on the Outlook side
    /// </summary>
    public static class SqlExceptionExtension
    {
        /// <summary>
        /// Validate sql exception for FK violation
        /// </summary>
        /// <param name="sqlException">The exception that will be verified.</param>
        /// <returns>True if the exception is a foreign key violation; otherwise false.</returns>
        public static bool IsForeignKeyConstraintViolationException(this SqlException sqlException)
        {
            // Violation of the foreign key constraint
                if (sqlException.Number == 547) 
                {
                    // SQL Server error 547 is raised for constraint conflicts, foreign key and
                    // also check constraints, so this can return true for a check constraint as
                    // well.
                    return true;
                }

            // Not found
            return false;
        }

        /// <summary>
        /// Validate sql exception for Unique key violation
        /// </summary>
        /// <param name="sqlException">The exception that will be verified.</param>
        /// <returns>True if the exception is a unique key violation; otherwise false.</returns>
        public static bool IsUniqueConstraintViolationException(this SqlException sqlException)
        {
            // Violation of unqiue index etc
            if (sqlException.Number == 2627)
            {
                // Only 2627, a unique or primary key constraint, is detected. A duplicate on a
                // unique index raises 2601 and returns false here.
                return true;
            }

            // Not found
            return false;
        }
    }
}
