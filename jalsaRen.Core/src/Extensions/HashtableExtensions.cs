/*
 * Reads and writes named entries of a Hashtable used as a parameter bag.
 */
using System;
using System.Collections;

namespace jalsaRen.Core.Extensions
{
    public static class HashtableExtensions
    {
        public static T GetParameterValueOrDefault<T>(this Hashtable parameters, string parameterName, T defaultValue = default(T))
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            var value = parameters[parameterName];
            // A missing key and a key stored with a null value both yield defaultValue.
            if (value == null)
            {
                return defaultValue;
            }

            // This is a plain cast, not a conversion: a boxed int read as long throws
            // InvalidCastException.
            return (T)value;
        }

        public static void AddOrUpdate(this Hashtable parameters, string parameterName, object value)
        {
            // New names are added and existing names are overwritten, so a repeated name never
            // makes this call fail.
            if (!parameters.ContainsKey(parameterName))
            {
                parameters.Add(parameterName, value);
                return;
            }

            parameters[parameterName] = value;
        }
    }
}
