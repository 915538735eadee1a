/*
 * Converts between SQL Server column types, framework types and literal SQL text, with no state
 * shared between calls. GetFrameworkType chooses the CLR type for an SqlDbType, and
 * DatabaseColumn.CreateDataColumn uses it to type its DataColumn. GetSqlDbType goes the other way
 * by matching the type's full name and falls back to NVarChar. Transform writes a value as a SQL
 * literal. The two mappings are not inverses: SmallInt becomes short, but short maps back to Int;
 * Float becomes double, but double maps back to Decimal.
 */
namespace jalsaRen.Core.Data
{
    using System;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// SQL data transformer
    /// </summary>
    public static class SqlDataTransformer
    {
        #region Methods
        /// <summary>
        /// Get framework type which correspond to sql data type.
        /// </summary>
        /// <param name="sqlType">Sql data type.</param>
        /// <returns>Framework type system framework type.</returns>
        public static Type GetFrameworkType(SqlDbType sqlType)
        {
            // Any member not listed, such as Xml, Variant or Image, reaches the default branch and
            // throws instead of returning a guess.
            switch (sqlType)
            {
                case SqlDbType.BigInt:
                    return typeof(long);
                case SqlDbType.Binary:
                    return typeof(byte[]);
                case SqlDbType.Bit:
                    return typeof(bool);
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime:
                case SqlDbType.Date:
                    return typeof(DateTime);
                case SqlDbType.DateTimeOffset:
                    return typeof(DateTimeOffset);
                case SqlDbType.Decimal:
                    return typeof(decimal);
                case SqlDbType.Float:
                    return typeof(double);
                case SqlDbType.Char:
                    return typeof(string);
                case SqlDbType.Int:
                    return typeof(int);
                case SqlDbType.Money:
                    return typeof(decimal);
                case SqlDbType.NChar:
                case SqlDbType.NText:
                case SqlDbType.NVarChar:
                    return typeof(string);
                case SqlDbType.Real:
                    return typeof(float);
                case SqlDbType.SmallInt:
                    return typeof(short);
                case SqlDbType.SmallMoney:
                    return typeof(decimal);
                case SqlDbType.Text:
                    return typeof(string);
                case SqlDbType.Timestamp:
                    return typeof(byte[]);
                case SqlDbType.TinyInt:
                    return typeof(byte);
                case SqlDbType.UniqueIdentifier:
                    return typeof(Guid);
                case SqlDbType.VarBinary:
                    return typeof(byte[]);
                case SqlDbType.VarChar:
                    return typeof(string);
                default:
                    throw new InvalidOperationException("No mapping exists for sql data type '" + sqlType.ToString() + "'.");
            }
        }

        /// <summary>
        /// Get sql type which correspond to a specified framework type.
        /// </summary>
        /// <param name="frameworkType">Framework type.</param>
        /// <returns>Sql data type which correspond framework data type.</returns>
        public static SqlDbType GetSqlDbType(Type frameworkType)
        {
            // Matching is done on the type name, so a nullable wrapper must be stripped first. For
            // example, typeof(int?) gives "System.Nullable`1[System.Int32]"; removing the prefix
            // leaves "System.Int32]", and dropping the last character gives "System.Int32".
            var type = frameworkType.ToString();
            if (type.IndexOf("System.Nullable`1[") > -1)
            {
                type = type.Replace("System.Nullable`1[", string.Empty);
                type = type.Substring(0, type.Length - 1);
            }

            // Int16 widens to Int, and Single and Double both map to Decimal. Every other name,
            // including String, Byte and DateTimeOffset, falls through to NVarChar.
            switch (type)
            {
                case "System.Int16":
                case "System.Int32":
                    return SqlDbType.Int;
                case "System.Int64":
                    return SqlDbType.BigInt;

                case "System.Double":
                case "System.Decimal":
                case "System.Single":
                    return SqlDbType.Decimal;

                case "System.DateTime":
                    return SqlDbType.DateTime;

                case "System.Boolean":
                    return SqlDbType.Bit;

                case "System.Guid":
                    return SqlDbType.UniqueIdentifier;

                case "System.Byte[]":
                    return SqlDbType.VarBinary;

                default:
                    return SqlDbType.NVarChar;
            }
        }

        /// <summary>
        /// Transform values.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>Transformed value</returns>
        public static string Transform(object value)
        {
            // A null value becomes the unquoted keyword NULL, so it can be placed directly into
            // the statement.
            if (value == null)
            {
                return "NULL";
            }
            else if (value is byte || value is short || value is int || value is long)
            {
                return value.ToString();
            }
            else if (value is float || value is double || value is decimal)
            {
                // Floating and decimal values are formatted with the invariant culture, so the
                // decimal separator is always a dot; 19.5m gives 19.5 under any locale.
                if (value is float)
                {
                    return ((float)value).ToString(CultureInfo.InvariantCulture);
                }

                if (value is double)
                {
                    return ((double)value).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return ((decimal)value).ToString(CultureInfo.InvariantCulture);
                }
            }
            else if (value is string)
            {
                // Strings are quoted, and each embedded single quote is doubled so the literal
                // stays closed; it's becomes 'it''s'.
                return string.Format("'{0}'", ((string)value).Replace("'", "''"));
            }
            else if (value is Guid)
            {
                // The doubled braces are escapes in the format string, so the Guid's default text
                // is written inside literal braces and single quotes.
                return string.Format("'{{{0}}}'", value);
            }
            else if (value is DateTime)
            {
                // The "s" format gives a sortable yyyy-MM-ddTHH:mm:ss form, so fractional seconds
                // are dropped and the DateTime's Kind is not shown.
                return "'" + ((DateTime)value).ToString("s") + "'";
            }
            else
            {
                // Every other type reaches this branch and throws, including bool, byte arrays and
                // DateTimeOffset.
                throw new NotSupportedException(string.Format("Conversion of type '{0}' to a SQL format is not supported", value.GetType()));
            }
        }
        #endregion
    }
}
