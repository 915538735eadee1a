namespace jalsaRen.Core.Data
{
    using System;
    using System.Data.SqlClient;

    /// <summary>
    /// Helper for reading values from a <see cref="SqlDataReader"/>.
    /// </summary>
    public class DataReaderHelper
    {
        private readonly SqlDataReader dataReader;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataReaderHelper"/> class.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        /// <exception cref="System.ArgumentNullException"><c>dataReader</c> is null.</exception>
        public DataReaderHelper(SqlDataReader dataReader)
        {
            if (dataReader == null)
            {
                throw new ArgumentNullException("dataReader");
            }

            this.dataReader = dataReader;
        }

        public string GetString(int columnIndex)
        {
            // Reading through SqlString returns null for a database NULL, where GetString would
            // throw.
            System.Data.SqlTypes.SqlString sqlString = this.dataReader.GetSqlString(columnIndex);
            if (sqlString.IsNull)
            {
                return null;
            }

            return sqlString.Value;
        }

        public Guid GetGuid(int columnIndex)
        {
            // A NULL value in this column makes the reader throw SqlNullValueException.
            return this.dataReader.GetGuid(columnIndex);
        }
    }
}
