using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Class that represents extension IDataItem interface.
    /// </summary>
    public static class IDataItemExtension
    {
        /// <summary>
        /// Sets field's value as System.Boolean
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.Boolean"/> value.</exception>
        public static void SetBoolean(this IDataItem item, string fieldName, bool? value)
        {
            // Each setter rejects only a null or empty field name. The item itself is not checked,
            // and a null value is passed through to SetFieldValue as it is.
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(bool), value);
        }

        /// <summary>
        /// Sets field's value as System.Byte
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.Byte"/> value.</exception>
        public static void SetByte(this IDataItem item, string fieldName, byte? value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(byte), value);
        }

        /// <summary>
        /// Sets field's value as System.Byte[]
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.Byte[]"/> value.</exception>
        public static void SetByteArray(this IDataItem item, string fieldName, byte[] value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(byte[]), value);
        }

        /// <summary>
        /// Sets field's value as System.DateTime
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.DateTime"/> value.</exception>
        public static void SetDateTime(this IDataItem item, string fieldName, DateTime? value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(DateTime), value);
        }

        /// <summary>
        /// Sets field's value as System.DateTimeOffset
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.DateTimeOffset"/> value.</exception>
        public static void SetDateTimeOffset(this IDataItem item, string fieldName, DateTimeOffset? value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(DateTimeOffset), value);
        }

        /// <summary>
        /// Sets field's value as System.Decimal
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.Decimal"/> value.</exception>
        public static void SetDecimal(this IDataItem item, string fieldName, decimal? value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(decimal), value);
        }

        /// <summary>
        /// Sets field's value as System.Guid
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.Guid"/> value.</exception>
        public static void SetGuid(this IDataItem item, string fieldName, Guid? value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(Guid), value);
        }

        /// <summary>
        /// Sets field's value as System.Guid
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.Guid"/> value.</exception>
        public static void SetGuid(this IDataItem item, string fieldName, string value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            // A null or empty string becomes null before conversion, so blank input clears the
            // field instead of reaching ToNullableGuid.
            item.SetFieldValue(fieldName, typeof(Guid), !string.IsNullOrEmpty(value) ? value.ToNullableGuid() : null);
        }

        /// <summary>
        /// Sets field's value as System.Int32
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the <see cref="System.Int32"/> value.</exception>
        public static void SetInteger(this IDataItem item, string fieldName, int? value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(int), value);
        }

        /// <summary>
        /// Sets field's value as System.String
        /// </summary>
        /// <param name="item">Implementation of IDataItem interface.</param>
        /// <param name="fieldName">FieldName that value will be sets.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="fieldName"/> cannot be null or empty.</exception>
        /// <exception cref="System.InvalidCastException">Specified <paramref name="value"/> cannot be converted to the System.String value.</exception>
        public static void SetString(this IDataItem item, string fieldName, string value)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            item.SetFieldValue(fieldName, typeof(string), value);
        }
    }
}
