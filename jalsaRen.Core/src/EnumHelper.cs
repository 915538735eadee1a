/*
 * Wraps enum parsing and value listing in generic helpers. Parse throws on unknown text as
 * Enum.Parse does. TryParse returns null for null, empty or unmatched text. GetValues yields every
 * declared member of an enum type and rejects any other type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core
{
    public static class EnumHelper
    {
        public static T Parse<T>(string stringValue)
        {
            return (T)Enum.Parse(typeof(T), stringValue);
        }

        public static T? TryParse<T>(string stringValue)
            where T : struct
        {
            if (string.IsNullOrEmpty(stringValue))
                return null;

            T value;
            // Enum.TryParse also accepts numeric text, so "5" yields a value even when no member
            // has that number.
            if (!Enum.TryParse(stringValue, out value))
                return null;
            
            return value;
        }

        public static IEnumerable<T> GetValues<T>()
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException(string.Format("Generic parameter T is expected to be an Enum. Got '{0}'.", typeof(T).FullName));
            }

            return Enum.GetValues(typeof(T)).Cast<T>();
        }
    }
}
