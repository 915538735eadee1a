namespace jalsaRen.Core.Data
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Globalization;

    using jalsaRen.Core.jalsaRenWS;

    /// <summary>
    ///   Represents a parameter to an <see cref="IDbCommand" />.
    /// </summary>
    [Serializable]
    public sealed class DbQueryParameter
    {
        #region Constructors

        /// <summary>
        ///   Prevents a default instance of the <see cref="DbQueryParameter"/> class from being created.
        /// </summary>
        private DbQueryParameter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DbQueryParameter"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// name is null
        /// </exception>
        /// <exception cref="ArgumentException">The name of a parameter should start with '@'</exception>
        public DbQueryParameter(string name, object value)
        {
            // The "@" prefix is required, so names match the SQL parameter syntax expected by
            // SqlParameter.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (!name.StartsWith("@"))
            {
                throw new ArgumentException("The name of a parameter should start with '@'", "name");
            }

            this.Name = name;
            // A null value is kept as null here. It becomes DBNull only when converted to a
            // provider parameter.
            this.Value = value;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   Gets the name of the parameter.
        /// </summary>
        /// <value>
        ///   The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        ///   Gets the value of the parameter
        /// </summary>
        public object Value { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///   Returns the name of the parameter.
        /// </summary>
        /// <returns>Name of the parameter</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Converts current instance into array of a single parameter.
        /// </summary>
        /// <returns>Array with a single Parameter.</returns>
        public DbQueryParameter[] ConvertToArray()
        {
            return new[] { this };
        }

        /// <summary>
        ///   Instantiates SQL server compatible object
        /// </summary>
        /// <returns>Initialized <see cref="SqlParameter" />.</returns>
        public SqlParameter ConvertToSqlParameter()
        {
            // ADO.NET leaves out a parameter whose value is null, so null is mapped to DBNull to
            // send SQL NULL.
            return new SqlParameter(this.Name, this.Value == null ? (object)DBNull.Value : this.Value);
        }

        /// <summary>
        ///   Instantiates OleDB server compatible object
        /// </summary>
        /// <returns>Initialized <see cref="OleDbParameter" />.</returns>
        public OleDbParameter ConvertToOleDbParameter()
        {
            return new OleDbParameter(this.Name, this.Value == null ? (object)DBNull.Value : this.Value);
        }

        /// <summary>
        ///   Instantiates web service compatible object
        /// </summary>
        /// <returns>Initialized <see cref="WsQueryParameter" />.</returns>
        public WsQueryParameter ConvertToWsQueryParameter()
        {
            // The value is formatted with the invariant culture so the receiver can parse it
            // regardless of locale. A null value travels as an empty string typed System.String.
            return new WsQueryParameter
                       {
                           Name = this.Name, 
                           Value =
                               Convert.ToString(this.Value, CultureInfo.InvariantCulture), 
                           Type = (this.Value == null ? typeof(string) : this.Value.GetType()).ToString()
                       };
        }

        #endregion
    }
}
