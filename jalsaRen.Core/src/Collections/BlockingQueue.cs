/*
 * Wraps a Queue<T> so that enqueue, dequeue, peek, try-dequeue, clear and remove each run under a
 * lock on the inner queue, which SyncRoot also exposes. Callers can lock SyncRoot themselves to
 * group several steps, such as a Count check and an enumeration, with no locked member running in
 * between. Nothing waits: Dequeue and Peek on an empty queue throw InvalidOperationException from
 * Queue<T>, and TryDequeue returns false instead. The ICollection and ICollection<T> members let
 * the queue be passed where those interfaces are expected, with Add mapped to Enqueue.
 */
namespace jalsaRen.Core.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class BlockingQueue<T> : ICollection<T>, ICollection
    {
        /// <summary>
        /// Inner FIFO store; it is also the lock object for every locked member.
        /// </summary>
        private readonly Queue<T> implementation;

        public BlockingQueue()
        {
            this.implementation = new Queue<T>();
        }

        public BlockingQueue(IEnumerable<T> collection)
        {
            this.implementation = new Queue<T>(collection);
        }

        public BlockingQueue(int capacity)
        {
            this.implementation = new Queue<T>(capacity);
        }

        public virtual void Enqueue(T item)
        {
            lock (this.SyncRoot)
            {
                this.implementation.Enqueue(item);
            }
        }

        public virtual T Dequeue()
        {
            lock (this.SyncRoot)
            {
                return this.implementation.Dequeue();
            }
        }

        public virtual T Peek()
        {
            lock (SyncRoot)
            {
                return implementation.Peek();
            }
        }

        /// <summary>
        /// The Count check and the Dequeue share one lock, so no other locked call can empty the
        /// queue between them; on an empty queue item is default(T), e.g. null or 0.
        /// </summary>
        public virtual bool TryDequeue(out T item)
        {
            lock (this.SyncRoot)
            {
                if (this.Count > 0)
                {
                    item = this.implementation.Dequeue();
                    return true;
                }

                item = default(T);

                return false;
            }
        }

        #region ICollection implementation
        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)this.implementation).CopyTo(array, index);
        }

        int ICollection.Count
        {
            get
            {
                return this.Count;
            }
        }

        #endregion

        #region ICollection<T> implementation

        public bool IsSynchronized
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Because this returns the inner queue, outside code that locks SyncRoot blocks Enqueue,
        /// Dequeue and the other locked members for as long as it holds the lock.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this.implementation;
            }
        }

        /// <summary>
        /// Add goes through Enqueue so it takes the same lock.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            this.Enqueue(item);
        }

        public void Clear()
        {
            lock (this.SyncRoot)
            {
                this.implementation.Clear();
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.implementation.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return this.implementation.Count;
            }
        }

        public bool Contains(T item)
        {
            return this.implementation.Contains(item);
        }

        public bool IsReadOnly
        {
            get
            {
                // The queue accepts additions and removals.
                return false;
            }
        }

        /// <summary>
        /// Example: with queue [a, b, a] and item a, the first a is dropped, then b and the second
        /// a are re-enqueued, leaving [b, a]; with no match every item goes round once and false is
        /// returned.
        /// </summary>
        bool ICollection<T>.Remove(T item)
        {
            lock (this.SyncRoot)
            {
                // Rotate the queue once, dropping the first matching item and keeping the order.
                bool removed = false;
                int count = this.implementation.Count;
                for (int i = 0; i < count; i++)
                {
                    T current = this.implementation.Dequeue();
                    if (!removed && EqualityComparer<T>.Default.Equals(current, item))
                    {
                        removed = true;
                        continue;
                    }

                    this.implementation.Enqueue(current);
                }

                return removed;
            }
        }

        #endregion

        #region IEnumerable implementation
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.implementation.GetEnumerator();
        }

        #endregion
    }
}
