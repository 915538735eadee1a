namespace jalsaRen.Core.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using jalsaRen.Core.Extensions;

    /// <summary>
    /// Represents a database column.
    /// </summary>
    [Serializable]
    public class DatabaseColumn
    {
        /// <summary>
        /// Keys are upper-case enum names, for example "NVARCHAR" maps to NVarChar, which matches
        /// the upper-case rule on ColumnType.
        /// </summary>
        private static Dictionary<string, SqlDbType> _sqlTypes = EnumHelper.GetValues<SqlDbType>().ToDictionary(x => x.ToString().ToUpperInvariant());
        
        /// <summary>
        /// Prevents a default instance of the <see cref="DatabaseColumn"/> class from being created.
        /// </summary>
        private DatabaseColumn()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseColumn"/> class.
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="columnType">Column type</param>
        /// <param name="nullable">Nullable if set to <c>true</c> [nullable]</param>
        /// <param name="defaultValue">Default column value</param>
        public DatabaseColumn(string columnName, string columnType, bool nullable, string defaultValue)
            : this(columnName, columnType, nullable, defaultValue, 0, 0, 0, false, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseColumn"/> class.
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="columnType">Column type</param>
        /// <param name="nullable">Nullable if set to <c>true</c> [nullable]</param>
        /// <param name="defaultValue">Default column value</param>
        /// <param name="size">Character maximul size length</param>
        public DatabaseColumn(string columnName, string columnType, bool nullable, string defaultValue, int size)
            : this(columnName, columnType, nullable, defaultValue, size, 0, 0, false, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseColumn"/> class.
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="columnType">Column type</param>
        /// <param name="nullable">Nullable if set to <c>true</c> [nullable]</param>
        /// <param name="defaultValue">Default column value</param>
        /// <param name="precision">Precision for numeric columns</param>
        /// <param name="scale">Scale</param>
        public DatabaseColumn(string columnName, string columnType, bool nullable, string defaultValue, int precision, int scale)
            : this(columnName, columnType, nullable, defaultValue, 0, precision, scale, false, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseColumn"/> class.
        /// </summary>
        /// <param name="row">Data row with attributes.</param>
        public DatabaseColumn(DataRow row)
            : this(
            DatabaseColumn.GetStringFromDataRow(row, "COLUMN_NAME"), 
            DatabaseColumn.GetStringFromDataRow(row, "DATA_TYPE"),
            Convert.ToBoolean(row.GetColumnValueNormalized("IS_NULLABLE") ?? 1), 
            DatabaseColumn.GetStringFromDataRow(row, "COLUMN_DEFAULT"),
            DatabaseColumn.GetIntegerFromDataRow(row, "CHARACTER_MAXIMUM_LENGTH"), 
            Convert.ToInt32(row.GetColumnValueNormalized("NUMERIC_PRECISION") ?? row.GetColumnValueNormalized("DATETIME_PRECISION") ?? 0),
            DatabaseColumn.GetIntegerFromDataRow(row, "NUMERIC_SCALE"), 
            DatabaseColumn.GetBooleanFromDataRow(row, "IS_IDENTITY"),
            DatabaseColumn.GetBooleanFromDataRow(row, "IS_COMPUTED"))
            {
            }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseColumn"/> class.
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="columnType">Column type</param>
        /// <param name="nullable">Nullable if set to <c>true</c> [nullable]</param>
        /// <param name="defaultValue">Default column value</param>
        /// <param name="size">Character maximul size length</param>
        /// <param name="precision">Precision</param>
        /// <param name="scale">Scale</param>
        /// <param name="identity">Identity</param>
        /// <param name="isComputed">Is computed</param>
        public DatabaseColumn(string columnName, string columnType, bool nullable, string defaultValue, int size, int precision, int scale, bool identity, bool isComputed)
        {
            // Null or empty throws ArgumentNullException; whitespace-only names are rejected just
            // below with ArgumentException.
            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            if (columnName.Trim() == string.Empty)
            {
                throw new ArgumentException("Column name cannot be blank.", "columnName");
            }

            if (string.IsNullOrEmpty(columnType))
            {
                throw new ArgumentNullException("columnType");
            }

            if (columnType.Trim() == string.Empty)
            {
                throw new ArgumentException("Column type cannot be blank.", "columnType");
            }

            // Rejects a CLR type name such as "System.String" passed in place of an SQL type name.
            if (columnType.StartsWith("System."))
            {
                throw new ArgumentException("Type '" + columnType + "' is not valid SQL data type");
            }

            // Upper case is required because the dictionary lookup and the type switches compare
            // exact strings; "nvarchar" would find nothing.
            if (!columnType.Equals(columnType.ToUpperInvariant(), StringComparison.InvariantCulture))
            {
                throw new ArgumentException("Parameter has to be UPPER CASE", "columnType");
            }

            // -1 is allowed and stands for MAX, rendered as "(MAX)" by GetTextColumnFullSqlType;
            // the shorter constructors pass 0.
            if (size < -1)
            {
                throw new ArgumentOutOfRangeException("size", size, "Size cannot be less than -1.");
            }

            if (scale < -1)
            {
                throw new ArgumentOutOfRangeException("scale", scale, "Scale cannot be less than -1.");
            }

            if (precision < -1)
            {
                throw new ArgumentOutOfRangeException("precision", precision, "Precision cannot be less than -1.");
            }

            this.ColumnName = columnName;
            this.ColumnType = columnType;
            // An unrecognized type name throws here, so no instance is returned.
            this.SqlDbType = GetSqlDataType(columnType);
            this.Nullable = nullable;
            this.DefaultValue = defaultValue;
            this.Size = size;
            this.Precision = precision;
            this.Scale = scale;
            this.Identity = identity;
            // Throws NotImplementedException for any name missing from its switch, even one
            // GetSqlDataType accepted.
            this.FrameworkDataType = this.GetFrameworkColumnTypeFromSqlColumnType(this.ColumnType);
            this.IsComputed = isComputed;
        }

        /// <summary>
        /// Gets or sets column referenced column
        /// </summary>
        public ReferencedColumn ReferencedColumn { get; set; }

        /// <summary>
        /// Gets or sets column name
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the column type.
        /// </summary>
        public string ColumnType { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public SqlDbType SqlDbType { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public string FrameworkDataType { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the precision.
        /// </summary>
        public int Precision { get; set; }

        /// <summary>
        /// Gets or sets the scale.
        /// </summary>
        public int Scale { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the column is consisting of null.
        /// </summary>
        public bool Nullable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether identity column is set.
        /// </summary>
        public bool Identity { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether computed column is set.
        /// </summary>
        public bool IsComputed { get; set; }

        /// <summary>
        /// Determines whether this columntype supports the precision attribute.
        /// </summary>
        /// <returns><c>true</c> if the column type supports precision; otherwise <c>false</c>.</returns>
        public bool SupportsPrecision()
        {
            // Only these types use Precision when GetFullSqlType builds the type text.
            switch (ColumnType)
            {
                case "NUMERIC":
                case "DECIMAL":
                case "DATETIMEOFFSET":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets the full type of the SQL.
        /// </summary>
        /// <returns>SQL type containing all type specific information.</returns>
        public string GetFullSqlType()
        {
            switch (this.ColumnType)
            {
                case "NUMERIC":
                    // Precision 18 and Scale 2 give "NUMERIC(18, 2)".
                    return string.Format(CultureInfo.InvariantCulture, "NUMERIC({0}, {1})", this.Precision, this.Scale);

                case "DECIMAL":
                    return string.Format(CultureInfo.InvariantCulture, "DECIMAL({0}, {1})", this.Precision, this.Scale);

                case "DATETIMEOFFSET":
                    // Only Precision is written, for example "DATETIMEOFFSET(7)".
                    return string.Format(CultureInfo.InvariantCulture, "DATETIMEOFFSET({0})", this.Precision);

                case "CHAR":
                case "NCHAR":
                case "VARCHAR":
                case "NVARCHAR":
                    return this.GetTextColumnFullSqlType(this.ColumnType, this.Size);

                case "TEXT":
                    // TEXT and NTEXT are written as VARCHAR(MAX) and NVARCHAR(MAX); Size is not
                    // used.
                    return GetTextColumnFullSqlType("VARCHAR", -1);

                case "NTEXT":
                    return GetTextColumnFullSqlType("NVARCHAR", -1);

                case "VARBINARY":
                    // Size is not used; every VARBINARY is written as MAX.
                    return "VARBINARY(MAX)";

                default:
                    // Other types such as INT or DATETIME take no length and are written as
                    // stored.
                    return this.ColumnType;
            }
        }

        /// <summary>
        /// Creates the data column.
        /// </summary>
        /// <returns>Data column.</returns>
        public DataColumn CreateDataColumn()
        {
            // Throws InvalidOperationException when the SqlDbType has no mapping there.
            var type = SqlDataTransformer.GetFrameworkType(this.SqlDbType);
            var dataColumn = new DataColumn()
            {
                AllowDBNull = this.Nullable,
                ColumnName = this.ColumnName,
                DataType = type,
            };

            return dataColumn;
        }

        /// <summary>
        /// Gets the type of the column via SQL data type name.
        /// </summary>
        /// <param name="columnType">Column type in string form.</param>
        /// <returns>Column type from SqlServer data types defined.</returns>
        /// <exception cref="InvalidOperationException">Column type from SqlServer data types defined was not found.</exception>
        public static SqlDbType GetSqlDataType(string columnType)
        {
            if (string.IsNullOrEmpty(columnType))
            {
                throw new ArgumentNullException("columnType");
            }

            // NUMERIC has no SqlDbType member, so it maps to Decimal explicitly.
            if (columnType == "NUMERIC")
            {
                return SqlDbType.Decimal;
            }

            SqlDbType type;
            // The lookup is case-sensitive against upper-case keys, so lower-case input throws
            // below.
            if (_sqlTypes.TryGetValue(columnType, out type))
            {
                return type;
            }

            throw new InvalidOperationException(
                string.Format(CultureInfo.InvariantCulture, "Column's data type is set to an unrecognized value '{0}' which cannot be transformed to {1}.", columnType, typeof(SqlDbType)));
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return this.ColumnName;
        }

        /// <summary>
        /// Gets the full type of the text column SQL.
        /// </summary>
        /// <param name="columnType">Type of the column.</param>
        /// <param name="size">The size.</param>
        /// <returns>Sql full size text column type</returns>
        private string GetTextColumnFullSqlType(string columnType, int size)
        {
            // Sizes above 4000 and -1 become MAX: 50 gives "NVARCHAR(50)", 8000 gives
            // "VARCHAR(MAX)".
            return columnType + "(" + ((size > 4000 || size == -1 ? "MAX" : size.ToString(CultureInfo.InvariantCulture)) + ")");
        }

        /// <summary>
        /// Gets the framework column type from SQL column type.
        /// </summary>
        /// <param name="sqlColumnType">Type of the SQL column.</param>
        /// <returns>Framework data type.</returns>
        /// <exception cref="NotImplementedException">Unknown column type '" + sqlColumnType + "'</exception>
        private string GetFrameworkColumnTypeFromSqlColumnType(string sqlColumnType)
        {
            switch (sqlColumnType)
            {
                case "TINYINT":
                    return typeof(byte).ToString();

                case "INT":
                case "SMALLINT":
                    return typeof(int).ToString();

                case "BIGINT":
                    return typeof(long).ToString();

                case "FLOAT":
                case "REAL":
                case "DECIMAL":
                case "NUMERIC":
                case "MONEY":
                    // FLOAT and REAL are reported as System.Decimal in this string form.
                    return typeof(decimal).ToString();

                case "DATE":
                case "DATETIME":
                case "SMALLDATETIME":
                    return typeof(DateTime).ToString();

                case "DATETIMEOFFSET":
                    return typeof(DateTimeOffset).ToString();

                case "BIT":
                    return typeof(bool).ToString();

                case "UNIQUEIDENTIFIER":
                    return typeof(Guid).ToString();

                case "CHAR":
                case "NCHAR":
                case "VARCHAR":
                case "NVARCHAR":
                case "TEXT":
                case "NTEXT":
                    return typeof(string).ToString();

                case "VARBINARY":
                    return typeof(byte[]).ToString();

                default:
                    throw new NotImplementedException("Unknown column type '" + sqlColumnType + "'");
            }
        }

        /// <summary>
        /// Gets the value of a column from data row.
        /// </summary>
        /// <param name="row">Row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>Column value.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if any of the arguments is null</exception>
        private static string GetStringFromDataRow(DataRow row, string columnName)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            return row.Get<string>(columnName);
        }

        /// <summary>
        /// Gets the value of a column from data row.
        /// </summary>
        /// <param name="row">Row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>Column value.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if any of the arguments is null</exception>
        private static int GetIntegerFromDataRow(DataRow row, string columnName)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            return row.Get<int>(columnName, 0);
        }

        /// <summary>
        /// Gets the value of a column from data row.
        /// </summary>
        /// <param name="row">Row.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>Column value.</returns>
        /// <exception cref="System.ArgumentNullException">Is thrown if any of the arguments is null</exception>
        private static bool GetBooleanFromDataRow(DataRow row, string columnName)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (string.IsNullOrEmpty(columnName))
            {
                throw new ArgumentNullException("columnName");
            }

            // Any non-zero integer counts as true.
            return row.Get<int>(columnName, 0) != 0;
        }
    }
}
