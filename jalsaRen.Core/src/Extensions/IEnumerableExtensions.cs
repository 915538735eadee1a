/*
 * Sequence helpers for wrapping a sequence as an IIndexable, building order-independent hash
 * codes, testing emptiness and content equality, writing delimited strings, taking items by
 * position, and simple iteration. GetRange and Split are lazy, and Split, ContentEqual and
 * ToStringExplicit walk their source more than once. The source should therefore be one that can
 * be enumerated repeatedly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    //
    // Summary:
    //     Provides a set of static (Shared in Visual Basic) methods for querying objects
    //     that implement System.Collections.Generic.IEnumerable<T>.
    public static class IEnumerableExtensions 
    {
        /// <summary>
        /// A List&lt;T&gt; is passed on without copying; any other sequence, arrays included, is
        /// first materialised with ToList.
        /// </summary>
        public static IIndexable<T> AsIndexable<T>(this IEnumerable<T> instance)
        {
            if(instance == null) {
                throw new NullReferenceException();
            }

            IList<T> list = instance as List<T>;
            
            if(list == null) {
                list = instance.ToList();
            }

            return IListExtensions.AsIndexable(list);
        }

        public static int GetSequenceHashCode(this IEnumerable instance)
        {
            // XOR ignores order, and equal items cancel out: two items that both hash to 5 give 0,
            // the same as an empty sequence.
            return GetSequenceHashCode(instance, (a, h) => a ^ h);
        }

        public static int GetSequenceHashCode(this IEnumerable instance, Func<int, int, int> combinator)
        {
            if(instance == null) {
                throw new NullReferenceException();
            }

            var result = 0;
            foreach(var item in instance) {
                // A null item throws here when GetHashCode is called on it.
                result = combinator(result, item.GetHashCode());
            }
            return result;
        }

        public static bool IsEmpty(this IEnumerable instance)
        {
            if(instance == null) {
                return true;
            }

            // Only the first element is requested, so a long or infinite sequence is not walked.
            return instance.GetEnumerator().MoveNext() == false;
        }

        public static bool IsEmpty<T>(this IEnumerable<T> instance)
        {
            if(instance == null) {
                return true;
            }

            return instance.Any() == false;
        }

        public static string ToStringExplicit<T>(this IEnumerable<T> instance, string delimiter)
        {
            return ToStringExplicit(instance, null, delimiter, null);
        }

        public static string ToStringExplicit<T>(this IEnumerable<T> instance, string openingString, string delimiter, string closingString)
        {
            return ToStringExplicit(instance, openingString, delimiter, delimiter, closingString);
        }

        public static string ToStringExplicit<T>(this IEnumerable<T> enumeration, string openingString, string delimiter, string lastDelimiter, string closingString)
        {
            if(enumeration == null) {
                throw new NullReferenceException();
            }

            var result = new StringBuilder();
            result.Append(openingString);

            var index = 0;
            // The count is taken first to know which gap is the last one, and lastDelimiter goes
            // only before the final item. For [1,2,3] with ", " and " and " the output is "1, 2
            // and 3"; two items give "1 and 2".
            var totalCount = enumeration.Count();
            foreach(var instance in enumeration) {
                if(index != 0) {
                    if(index > 0 && index < totalCount-1) {
                        result.Append(delimiter);
                    }
                    else {
                        result.Append(lastDelimiter);
                    }
                }
                result.Append(instance);
                index++;
            }

            result.Append(closingString);
            return result.ToString();
        }

        public static IEnumerable<T> GetRange<T>(this IEnumerable<T> source, int start, int end)
        {
            // Yields items whose zero-based position is at least start and below end, and stops
            // the loop once end is passed. Start 2 and end 4 yield the third and fourth items.
            var index = 0;
            foreach(var item in source) {
                if (++index > end) {
                    break;
                }
                if (index > start) {
                    yield return item;
                }
            }
        }

        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, int size)
        {
            // The number of parts is the count divided by size, rounded up. For example, 7 items
            // with size 3 give (7+2)/3 = 3 parts, covering positions 0-2, 3-5 and 6. Each part is
            // a fresh GetRange that enumerates source from the start.
            var splitParts = (source.Count() + size - 1) / size;
            for (int i = 0; i < splitParts; i++)
            {
                yield return source.GetRange(i * size, (i + 1) * size);
            }
        }

        public static List<T> ToSortedList<T>(this IEnumerable<T> source, Comparison<T> comparison)
        {
            var list = source.ToList();
            list.Sort(comparison);
            return list;
        }

        public static bool ContentEqual<T>(this IEnumerable<T> instantce, IEnumerable<T> compareWith)
        {
            // Null counts as empty on either side. Items are matched by containment only, so
            // duplicates are not balanced: {1,1,2} and {1,2,2} both have three items and every
            // item appears in the other, so they compare equal.
            if(instantce.IsEmpty() && compareWith.IsEmpty()) {
                return true;
            }
            if (instantce.IsEmpty() && !compareWith.IsEmpty() || 
                !instantce.IsEmpty() && compareWith.IsEmpty()) {
                return false;
            }

            if (instantce.Count() != compareWith.Count()) {
                return false;
            }

            return instantce.All(a => compareWith.Contains(a)) && compareWith.All(b => instantce.Contains(b));
        }

        public static void ForEach<T>(this IEnumerable<T> instance, Action<T> action)
        {
            // A null action throws before any item is visited; otherwise the action runs eagerly,
            // in sequence order.
            if(action == null) {
                throw new ArgumentNullException("action");
            }
            foreach(var instanceItem in instance) {
                action(instanceItem);
            }
        }

        public static bool All(this IEnumerable enumerable, Predicate<object> predicate)
        {            
            // Stops at the first item that fails the predicate, and an empty sequence gives true.
            foreach (object instanceItem in enumerable) {
                if (!predicate(instanceItem))
                    return false;
            }
            return true;
        }

        public static int IndexOf<T>(this IEnumerable<T> enumerable, Predicate<T> predicate)
        {            
            // Returns the zero-based position of the first match, or -1 when nothing matches or
            // the sequence is empty.
            int index = 0;
            foreach (T instanceItem in enumerable) {
                if (predicate(instanceItem))
                    return index;
                index++;
            }

            return -1;            
        }
    }
}
