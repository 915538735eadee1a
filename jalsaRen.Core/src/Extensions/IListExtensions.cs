using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Collections;

namespace jalsaRen.Core.Extensions
{
    // Summary:
    //     Provides a set of static (Shared in Visual Basic) methods for querying objects
    //     that implement System.Collections.Generic.IList<T>
    public static class IListExtensions 
    {   
        public static IIndexable<T> AsIndexable<T>(this IList<T> instance)
        {
            if(instance == null) {
                throw new NullReferenceException();
            }

            // create a new wrapper for source instance
            return new IndexableList<T>(instance);
        }

        /// <summary>
        /// The final sublist may be shorter. Example: 7 items with size 3 give 3, 3 and 1. A size
        /// of 0 never advances the index.
        /// </summary>
        public static IEnumerable<List<T>> SplitIntoSublists<T>(this List<T> list, int sublistSize)
        {
            int index = 0;
            for (; index < list.Count; index = index + sublistSize) {
                // GetRange copies the items, so changes to a sublist do not affect the source.
                yield return list.GetRange(index, Math.Min(sublistSize, list.Count - index));
            }
        }
    }
}
