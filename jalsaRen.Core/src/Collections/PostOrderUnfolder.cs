/*
 * Produces a lazy sequence that yields, for each element of children in order, everything
 * childPostOrderSelector returns for it, and then root as the last item. The enumerator is a small
 * state machine: a children enumerator, the enumerator of the child currently being drained, and a
 * flag that lets root be yielded exactly once. Example: children [A, B] with selector results [A1,
 * A] and [B] give A1, A, B, root; empty children give just root. The selector is never called for
 * root, so a selector that unfolds each child recursively gives a full post-order walk.
 */
namespace jalsaRen.Core.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class PostOrderUnfolder<T> : IEnumerable<T> where T : class
    {
        private readonly Func<T, IEnumerable<T>> _childPostOrderSelector;

        private readonly IEnumerable<T> _children;

        private readonly T _root;

        public PostOrderUnfolder(T root, IEnumerable<T> children, Func<T, IEnumerable<T>> childPostOrderSelector)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            if (children == null)
                throw new ArgumentNullException("children");

            if (childPostOrderSelector == null)
                throw new ArgumentNullException("childPostOrderSelector");

            this._childPostOrderSelector = childPostOrderSelector;
            this._children = children;
            this._root = root;
        }

        /// <summary>
        /// Each call builds a fresh enumerator over the same children and selector, so the sequence
        /// can be walked more than once if children can.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return new Enumerator(this._root, this._children, this._childPostOrderSelector);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private class Enumerator : IEnumerator<T>
        {
            private readonly Func<T, IEnumerable<T>> _childPostOrderSelector;

            private readonly IEnumerator<T> _childrenEnumerator;

            private readonly T _root;

            /// <summary>
            /// Set when root has been yielded; after that MoveNext returns false.
            /// </summary>
            private bool _childrenExhausted;

            /// <summary>
            /// Null until the first child is taken from children; afterwards it holds the most
            /// recent child's selector enumerator.
            /// </summary>
            private IEnumerator<T> _currentChildEnumerator;

            private T _current;

            private bool _enumerationStarted;

            public Enumerator(T root, IEnumerable<T> children, Func<T, IEnumerable<T>> childPostOrderSelector)
            {
                if (root == null)
                    throw new ArgumentNullException("root");

                if (children == null)
                    throw new ArgumentNullException("children");

                if (childPostOrderSelector == null)
                    throw new ArgumentNullException("childPostOrderSelector");

                this._childPostOrderSelector = childPostOrderSelector;
                this._childrenEnumerator = children.GetEnumerator();
                this._root = root;
            }

            /// <summary>
            /// Throws before the first MoveNext; after MoveNext has returned false it still returns
            /// the last item, root.
            /// </summary>
            public T Current
            {
                get
                {
                    if (!this._enumerationStarted)
                        throw new InvalidOperationException("The enumeration has not yet started.");

                    return this._current;
                }
            }

            public void Dispose()
            {
                this._childrenEnumerator.Dispose();
            }

            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            public bool MoveNext()
            {
                this._enumerationStarted = true;

                // If there is no current child enumerator, immediately try to move enumeration on to _children
                if (this._currentChildEnumerator == null)
                {
                    if (this._childrenEnumerator.MoveNext())
                    {
                        T next = this._childrenEnumerator.Current;
                        this._currentChildEnumerator = this._childPostOrderSelector(next).GetEnumerator();
                    }
                    else
                    {
                        // Reached on this path only when children is empty on the first call: root
                        // is yielded at once and every later call returns false.
                        if (!this._childrenExhausted)
                        {
                            this._childrenExhausted = true;
                            this._current = this._root;

                            return true;
                        }
                        return false;
                    }
                }

                // Drains the current child's items; an empty selector result just moves on to the
                // next child, so children with nothing to yield are skipped.
                while (true)
                {
                    // Try to move further movement to the current child enumerator
                    if (this._currentChildEnumerator.MoveNext())
                    {
                        this._current = this._currentChildEnumerator.Current;

                        return true;
                        
                    }
                    // If the child enumerator has no more results, try to move to the __children enumerator to get the next child enumerator
                    if (this._childrenEnumerator.MoveNext())
                    {
                        T next = this._childrenEnumerator.Current;
                        this._currentChildEnumerator = this._childPostOrderSelector(next).GetEnumerator();
                    }
                    else
                        break;
                }

                // Move to RootNode and return true if not already done
                if (!this._childrenExhausted)
                {
                    this._childrenExhausted = true;
                    this._current = this._root;

                    return true;
                }

                return false;
            }

            public void Reset()
            {
                this._childrenEnumerator.Reset();
                // Clearing both flags lets root be yielded again on the next pass.
                this._childrenExhausted = false;
                this._enumerationStarted = false;
            }
        }
    }
}
