/*
 * Yields a root item and then, for each child in the given order, every item of the sequence that
 * the selector returns for that child. If each selector result is that child's own subtree in
 * pre-order, for instance another instance of this type, the whole run is a pre-order walk of the
 * tree. The enumerable only stores its arguments. Each GetEnumerator call builds a fresh
 * Enumerator that walks the children lazily, draining one child sequence at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace jalsaRen.Core.Collections
{
    public class PreOrderUnfolder<T> : IEnumerable<T> where T : class
    {
        /// <summary>
        /// Called lazily during enumeration, once per child, to get the items emitted for that
        /// child.
        /// </summary>
        private readonly Func<T, IEnumerable<T>> _childPreOrderSelector;
        private readonly IEnumerable<T> _children;
        private readonly T _root;

        /// <summary>
        /// All three arguments are required. Nothing is enumerated here, so the children and the
        /// selector are first touched when enumeration starts.
        /// </summary>
        public PreOrderUnfolder(T root, IEnumerable<T> children,
                                Func<T, IEnumerable<T>> childPreOrderSelector)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }
            if (children == null)
            {
                throw new ArgumentNullException("children");
            }
            if (childPreOrderSelector == null)
            {
                throw new ArgumentNullException("childPreOrderSelector");
            }

            _childPreOrderSelector = childPreOrderSelector;
            _children = children;
            _root = root;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new Enumerator(_root, _children, _childPreOrderSelector);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class Enumerator : IEnumerator<T>
        {
            private readonly Func<T, IEnumerable<T>> _childPreOrderSelector;
            private readonly IEnumerator<T> _childrenEnumerator;

            private readonly T _root;

            /// <summary>
            /// Enumerator of the child sequence being drained; null until the first child is
            /// reached.
            /// </summary>
            private IEnumerator<T> _currentChildEnumerator;
            private T _current;
            /// <summary>
            /// False before the first MoveNext and again after Reset; while it is false, Current
            /// throws.
            /// </summary>
            private bool _enumerationStarted;

            public Enumerator(T root, IEnumerable<T> children,
                              Func<T, IEnumerable<T>> childPreOrderSelector)
            {
                if (root == null)
                {
                    throw new ArgumentNullException("root");
                }
                if (children == null)
                {
                    throw new ArgumentNullException("children");
                }
                if (childPreOrderSelector == null)
                {
                    throw new ArgumentNullException("childPreOrderSelector");
                }

                _childPreOrderSelector = childPreOrderSelector;
                // The children enumerator is taken here, so each GetEnumerator call on the outer
                // type enumerates the children sequence anew.
                _childrenEnumerator = children.GetEnumerator();
                _root = root;
            }

            public T Current
            {
                get
                {
                    if (!_enumerationStarted)
                    {
                        throw new InvalidOperationException("The enumeration has not yet started.");
                    }
                    return _current;
                }
            }

            public void Dispose()
            {
                _childrenEnumerator.Dispose();
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Example: root R, children [A, B], selector A -&gt; [A, A1], B -&gt; []. Successive
            /// calls return R, A, A1 and then false, because B's empty sequence is skipped inside
            /// the loop.
            /// </summary>
            public bool MoveNext()
            {
                if (!_enumerationStarted)
                {
                    _current = _root;
                    _enumerationStarted = true;
                    return true;
                }

                // Reached only on the first call after the root: it starts the first child's
                // sequence, or ends at once when there are no children.
                if (_currentChildEnumerator == null)
                {
                    if (!_childrenEnumerator.MoveNext())
                    {
                        return false;
                    }

                    var childItemWithRelations = _childrenEnumerator.Current;
                    _currentChildEnumerator = _childPreOrderSelector(childItemWithRelations).GetEnumerator();
                }

                bool next;
                // An exhausted child sequence is disposed and replaced by the next child's, so
                // empty sequences yield nothing and are passed over.
                while (!(next = _currentChildEnumerator.MoveNext()))
                {
                    _currentChildEnumerator.Dispose();

                    if (!_childrenEnumerator.MoveNext())
                    {
                        break;
                    }

                    var nextChildItemWithRelations = _childrenEnumerator.Current;
                    _currentChildEnumerator = _childPreOrderSelector(nextChildItemWithRelations).GetEnumerator();
                }
                if (next)
                {
                    _current = _currentChildEnumerator.Current;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// The next MoveNext returns the root again. Whether the children enumerator supports
            /// Reset depends on its source.
            /// </summary>
            public void Reset()
            {
                _childrenEnumerator.Reset();
                _enumerationStarted = false;
            }
        }
    }
}
