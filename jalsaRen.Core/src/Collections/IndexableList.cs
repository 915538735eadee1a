// ReSharper disable once CheckNamespace
namespace jalsaRen.Core.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    ///     Adapter to properly modify <see cref="IList" /> without changing its visibility.
    /// </summary>
    public class IndexableList<T> : IIndexable<T>
    {
        /// <summary>
        ///     Source collection.
        /// </summary>
        private readonly IList<T> source;

        /// <summary>
        /// Wraps a new empty List&lt;T&gt;, so Count starts at 0.
        /// </summary>
        public IndexableList() : this(new List<T>())
        {
        }

        /// <summary>
        /// Keeps the given list by reference, not a copy, so later changes to it show through
        /// Count, the indexer and enumeration; the null check lets every member assume source is
        /// set.
        /// </summary>
        public IndexableList(IList<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            this.source = source;
        }

        #region IIndexable<T>

        public int Count
        {
            get
            {
                return this.source.Count;
            }
        }

        /// <summary>
        /// Read-only access; an out-of-range index is handled by the wrapped list, which for
        /// List&lt;T&gt; throws ArgumentOutOfRangeException.
        /// </summary>
        public T this[int index]
        {
            get
            {
                return this.source[index];
            }
        }

        /// <summary>
        /// Returns -1 when the item is absent, as IList&lt;T&gt; defines.
        /// </summary>
        public int IndexOf(T item)
        {
            return this.source.IndexOf(item);
        }

        #endregion

        #region IEnumerable<T>

        public IEnumerator<T> GetEnumerator()
        {
            return this.source.GetEnumerator();
        }

        #endregion

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.source.GetEnumerator();
        }

        #endregion
    }
}
