/*
 * Typed readers over an item whose indexer returns raw field values by name. Each reader first
 * rejects a null or empty field name, then reads the value once; a null value yields the caller's
 * default, or null. Other values are converted through System.Convert, unboxed with a cast, or,
 * for Guid, taken from an ItemIdentificator. The Convert-based readers accept text and other
 * numeric types, while the casting ones demand the exact boxed type.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    public static class IIndexableDataItemExtensions
    {
        public static bool? GetBoolean(this IIndexableDataItem item, string fieldName, bool? defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                // Only a null reference selects the default; every other value goes on to
                // conversion.
                return defaultValue;
            }

            // Convert.ToBoolean accepts "True"/"False" text and numbers, where any non-zero number
            // is true.
            return Convert.ToBoolean(value);
        }

        public static byte? GetByte(this IIndexableDataItem item, string fieldName, byte? defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                return defaultValue;
            }

            // Values outside 0–255, such as 300, throw OverflowException; fractional values round
            // to the nearest even, so 2.5 becomes 2.
            return Convert.ToByte(value);
        }

        public static byte[] GetData(this IIndexableDataItem item, string fieldName)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // There is no default here: a null value comes back as null, and a value that is not a
            // byte array throws InvalidCastException.
            return (byte[])item[fieldName];
        }

        public static DateTime? GetDateTime(this IIndexableDataItem item, string fieldName, DateTime? defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                return defaultValue;
            }

            // Text values are parsed with the current culture's date format.
            return Convert.ToDateTime(value);
        }

        public static DateTimeOffset? GetDateTimeOffset(this IIndexableDataItem item, string fieldName, DateTimeOffset? defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                return defaultValue;
            }

            // Unboxing needs a stored DateTimeOffset exactly; a DateTime value throws
            // InvalidCastException rather than being converted.
            return (DateTimeOffset)value;
        }

        public static decimal? GetDecimal(this IIndexableDataItem item, string fieldName, decimal? defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                return defaultValue;
            }

            return Convert.ToDecimal(value);
        }

        public static Guid? GetGuid(this IIndexableDataItem item, string fieldName, Guid? defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                return defaultValue;
            }

            // A field holding an item reference yields that item's Guid, so reference fields and
            // plain Guid fields give the same type.
            var itemIdentificator = value as ItemIdentificator;
            if (itemIdentificator != null)
            {
                return itemIdentificator.ItemGuid;
            }

            // A Guid stored as text is not parsed and throws InvalidCastException.
            return (Guid)value;
        }

        public static int? GetInteger(this IIndexableDataItem item, string fieldName, int? defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                return defaultValue;
            }

            // Fractional values round to the nearest even integer, so 2.5 gives 2 and 3.5 gives 4;
            // out-of-range values throw OverflowException.
            return Convert.ToInt32(value);
        }

        public static string GetString(this IIndexableDataItem item, string fieldName, string defaultValue = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var value = item[fieldName];
            if (value == null)
            {
                return defaultValue;
            }

            // Numbers and dates are formatted with the current culture.
            return Convert.ToString(value);
        }
    }
}
