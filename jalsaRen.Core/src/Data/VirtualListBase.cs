using System.Collections;
using System.ComponentModel;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// VirtualListBase is an abstract class that you can derive if you need to create a list of objects on the fly.
    /// It is most useful when you need to create a list of a specific format
    /// that has a record count set upfront.
    /// </summary>
    public abstract class VirtualListBase : IList, ITypedList
    {
        private int recordCount;
        private int columnCount;
        
        /// <summary>
        /// Returns an element from the structure at a specific index
        /// </summary>
        /// <param name="row">DataRow from the search result</param>
        /// <param name="colIndex">Column index</param>
        /// <returns></returns>
        public abstract object GetRowValue(object row, int colIndex);

        /// <summary>
        /// Sets an element from the structure at a specific index
        /// </summary>
        /// <param name="row">DataRow from the search result</param>
        /// <param name="colIndex">Column index</param>
        /// <param name="value">Value</param>
        public abstract void SetRowValue(object row, int colIndex, object value);

        /// <summary>
        /// Create a collection of columns we will be returning
        /// </summary>
		protected abstract void CreateColumnCollection();
		
		/// <summary>
        /// PropertyDescriptorCollection contains all column names, types, stuff
        /// </summary>
		protected PropertyDescriptorCollection columnCollection;

		/// <summary>
        /// Initializes variables for recordCount and columnCount.
        /// </summary>
        /// <param name="recordCount"></param>
        protected void Initialize(int recordCount)
		{
			// Order matters: CreateColumnCollection must assign columnCollection before its Count
			// is read.
			this.recordCount = recordCount;
			this.CreateColumnCollection();
			this.columnCount = this.columnCollection.Count;
		}

        /// <summary>
        /// Gets or sets the number of records in our list.  Be careful not to set this to a number larger
        /// than you can return!
        /// </summary>
        public int RecordCount
		{
			get
			{ 
				return this.recordCount;
			}
			set
			{
				// Negative values are clamped to 0.
				if (value < 1)
				{
					value = 0;
				}
				if(this.RecordCount == value)
				{
					return;
				}
				this.recordCount = value;
			}
		}

        /// <summary>
        /// Gets or sets the number of columns in our list. Be careful not to set this higher
        /// than our design-time settings.
        /// </summary>
        public int ColumnCount
		{
			get
			{ 
				return this.columnCount;
			}
			set
			{
				if (value < 1)
				{
					value = 0;
				}
				if(this.ColumnCount == value)
				{
					return;
				}
				// columnCount is updated before the rebuild, so CreateColumnCollection can read
				// the new value.
				this.columnCount = value;
				this.CreateColumnCollection();
			}
		}

        /// <summary>
        /// Returns the type of each column.
        /// </summary>
        /// <param name="descs"></param>
        /// <returns></returns>
        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] descs) => columnCollection;

        /// <summary>
        /// Returns the name of the list, which is always empty.
        /// </summary>
        /// <param name="descs"></param>
        /// <returns></returns>
        string ITypedList.GetListName(PropertyDescriptor[] descs)
		{
			return string.Empty;
		}

        /// <summary>
        /// Returns the number of records in the list.
        /// </summary>
        public virtual int Count => RecordCount;

        /// <summary>
        /// Gets a value indicating whether access to the object is synchronized (thread safe).
        /// </summary>
        public virtual bool IsSynchronized => true;

        /// <summary>
        /// Gets an object that can be used to synchronize access to the object.
        /// </summary>
        public virtual object SyncRoot => true;

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public virtual bool IsReadOnly => false;

        /// <summary>
        /// Gets a value indicating whether the collection is of a fixed size.
        /// </summary>
        public virtual bool IsFixedSize => true;

        /// <summary>
        /// The row object is the index itself, and this int is what descriptors pass to GetRowValue
        /// as the row. Writes through the indexer are ignored.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                // index is the row we want.
                return index;
            }
            set
            {
                // we never set anything, because the get handles everything.
            }
        }

        /// <summary>
        /// Gets the enumerator for this collection.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerator GetEnumerator()
        {
            return null;
        }

        /// <summary>
        /// Copies the collection to an array; does nothing by default.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public virtual void CopyTo(System.Array array, int index)
		{
		}

        /// <summary>
        /// Adds val to the collection; not supported by default.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public virtual int Add(object val)
		{
            throw new System.NotSupportedException();
		}

		/// <summary>
		/// Clears the collection.
		/// </summary>
		public virtual void Clear()
		{
            throw new System.NotSupportedException();
		}

		/// <summary>
		/// Checks to see if the collection contains val.
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		public virtual bool Contains(object val)
		{
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns the IndexOf the collection.
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public virtual int IndexOf(object val)
		{
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Inserts val into the collection.
		/// </summary>
		/// <param name="fIndex"></param>
		/// <param name="val"></param>
		public virtual void Insert(int fIndex, object val)
		{
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Removes val from the collection.
		/// </summary>
		/// <param name="val"></param>
		public virtual void Remove(object val)
		{
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Removes a row at index fIndex from the list.
		/// </summary>
		/// <param name="fIndex"></param>
		public virtual void RemoveAt(int fIndex)
		{
            throw new System.NotSupportedException();
        }
	}
}
