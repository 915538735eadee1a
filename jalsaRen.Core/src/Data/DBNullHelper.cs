using System;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Class DBNullHelper. This class cannot be inherited.
    /// </summary>
    public static class DBNullHelper
    {
        /// <summary>
        /// Gets the specified value.
        /// </summary>
        /// <typeparam name="T">Result type</typeparam>
        /// <param name="value">Value</param>
        /// <returns>Returns value in specified type. Null if value is DBNull</returns>
        /// <exception cref="System.ArgumentException">
        /// Parameter 'value' is null although generic parameter 'T' is set to ' + typeof(T).FullName + ' which is a value type. Value types cannot be set to null.
        /// or
        /// Parameter 'value' is ' + value.GetType().FullName + ', but generic parameter 'T' is set to ' + typeof(T).FullName + '.
        /// </exception>
        public static T Get<T>(object value)
        {
            // null and DBNull differ: null with a value type T throws, while DBNull returns
            // default(T), for example Get<int>(DBNull.Value) returns 0.
            if (value == null)
            {
                if (typeof(T).IsValueType)
                {
                    throw new ArgumentException(@"Parameter 'value' is null although generic parameter 'T' is set to '" + typeof(T).FullName + "' which is a value type. Value types cannot be set to null.", nameof(value));
                }

                return default(T);
            }

            if (value == DBNull.Value)
            {
                return default(T);
            }

            // The type must match exactly, with no conversion: a boxed long requested as int
            // throws. A boxed int requested as int? passes.
            if (!(value is T))
            {
                throw new ArgumentException(@"Parameter 'value' is '" + value.GetType().FullName + "', but generic parameter 'T' is set to '" + typeof(T).FullName + "'.", nameof(value));
            }

            return (T)value;
        }

        /// <summary>
        /// Gets the specified value to DBNull.
        /// </summary>
        /// <typeparam name="T">Struct type</typeparam>
        /// <param name="value">Value</param>
        /// <param name="defaultValue">Default value</param>
        /// <returns>DBNull if not set</returns>
        public static T Get<T>(object value, T defaultValue) where T : struct
        {
            // The cast only unboxes, so a value of another type throws InvalidCastException; for
            // example a boxed short read as int throws.
            if (value == DBNull.Value || value == null)
            {
                return defaultValue;
            }

            return (T)value;
        }
    }
}
