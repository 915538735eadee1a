/*
 * Collects one named property, or one indexer entry, from each item in an array into an array of
 * reference type R, converting values where needed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace jalsaRen.Core.Generic
{
    public class Utility
    {
        /// <summary>
        /// Gets property values of items as array of desired type R
        /// </summary>
        /// <typeparam name="P">Property value source type</typeparam>
        /// <typeparam name="R">Result type of property</typeparam>
        /// <param name="propertyName">Name of property to iterate</param>
        /// <param name="isIndexerProperty">True if property has indexed parameter type</param>
        public static R[] GetPropertyValuesAsArray<P, R>(P[] items, string propertyName, bool isIndexerProperty)
            where R:class
        {
            // Null or empty input gives null, not an empty array.
            if (items == null || items.Length < 1)
                return null;

            List<R> result = new List<R>();

            // The property is looked up once on the first item's runtime type and then reused to
            // read every item.
            Type itemType = items[0].GetType();
            PropertyInfo pi = null;
            // For an indexer, the property named Item is used and propertyName becomes the index
            // argument, as in item["Subject"].
            if (isIndexerProperty)
                pi = itemType.GetProperty("Item");
            else
                pi = itemType.GetProperty(propertyName);

            if (null == pi)
                throw new ArgumentException("Type does not declare such property", "propertyName");
            
            foreach (P item in items)
            {
                object propertyValue = null;
                if (isIndexerProperty)
                    propertyValue = pi.GetValue(item, new object [] {propertyName});
                else
                    propertyValue = pi.GetValue(item, null);

                // Null values stay as null entries, so the result has one entry per item in the
                // same order; values already of type R are added unchanged.
                if (null == propertyValue)
                    result.Add(null);
                else if (typeof(R).IsInstanceOfType(propertyValue))
                    result.Add((R)propertyValue);
                else
                {
                    // Otherwise the value's TypeConverter is tried, for example to turn an int
                    // into a string; if it cannot convert, the plain cast throws
                    // InvalidCastException.
                    System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(propertyValue.GetType());
                    if (converter.CanConvertTo(typeof(R)))
                        result.Add((R)converter.ConvertTo(propertyValue, typeof(R)));
                    else
                        result.Add((R)propertyValue);
                }
            }

            return result.ToArray();
        }
    }
}
