using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Represents collection of <see cref="CopyItemInfo"/> fields.
	/// </summary>
	public class CopyItemInfoCollection : ICollection<CopyItemInfo>, IDataItem, IItemIdentificator
	{
		#region Private fields

		/// <summary>
		/// The inner collection where are all <see cref="CopyItemInfo"/> instances stored.
		/// </summary>
		readonly List<CopyItemInfo> innerCollection = new List<CopyItemInfo>();

		#endregion Private fields

		#region Constructors

		/// <summary>
		/// Initializes new instance of <see cref="CopyItemInfoCollection"/>.
		/// </summary>
		/// <param name="folderName">Name of folder that represents type of this <see cref="CopyItemInfoCollection"/>.</param>
		public CopyItemInfoCollection(string folderName)
		{
			// An empty name is rejected too, although the exception type names only null.
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException(nameof(folderName));
			}

			FolderName = folderName;
		}

		#endregion Constructors

		#region ICollection<CopyItemInfo> Interface

		#region Properties

		/// <summary>
		/// Gets the number of elements contained in this collection.
		/// </summary>
		public int Count => innerCollection.Count;

		/// <summary>
		/// Gets a value indicating whether this collection is read-only.
		/// </summary>
		public bool IsReadOnly => false;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Adds a <see cref="CopyItemInfo"/> item to this collection.
		/// </summary>
		/// <param name="item">The external item objects need to add.</param>
		public void Add(CopyItemInfo item)
		{
			innerCollection.Add(item);
		}

		/// <summary>
		/// Adds the elements of the specified collection to the end of this collection.
		/// </summary>
		/// <param name="collection">The collection whose elements should be added to the end of the this collection.</param>
		public void AddRange(IEnumerable<CopyItemInfo> collection)
		{
			// No duplicate check is made here; items with an existing name are appended as they
			// are.
			innerCollection.AddRange(collection);
		}

		/// <summary>
		/// Removes all items from this collection.
		/// </summary>
		public void Clear()
		{
			innerCollection.Clear();
		}

		/// <summary>
		/// Determines whether this collection contains a specific value.
		/// </summary>
		/// <param name="item">The <see cref="CopyItemInfo"/> object to locate in this collection.</param>
		/// <returns><value>true</value> if <paramref name="item"/> is found in this collection another way <value>false</value>.</returns>
		public bool Contains(CopyItemInfo item)
		{
			return innerCollection.Contains(item);
		}

		/// <summary>
		/// Copies the elements of this collection to array, starting at a particular array index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the <see cref="CopyItemInfo"/> elements copied from this collection. The Array must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public void CopyTo(CopyItemInfo[] array, int arrayIndex)
		{
			innerCollection.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>Enumerator that can be used to iterate through the collection.</returns>
		public IEnumerator<CopyItemInfo> GetEnumerator()
		{
			return innerCollection.GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>Enumerator enumerates the elements of a collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return innerCollection.GetEnumerator();
		}

		/// <summary>
		/// Removes the first occurrence of a specific <see cref="CopyItemInfo"/> from this collection.
		/// </summary>
		/// <param name="item">The <see cref="CopyItemInfo"/> to remove from this collection.</param>
		/// <returns><value>true</value> if <paramref name="item"/> is successfully removed; another way <value>false</value>. This method also returns <value>false</value> if <paramref name="item"/> was not found in the this collection.</returns>
		public bool Remove(CopyItemInfo item)
		{
			return innerCollection.Remove(item);
		}

		#endregion Methods

		#endregion ICollection<CopyItemInfo> Interface

		#region Methods

		/// <summary>
		/// Sets the value of the first field named fieldName, or appends a new field when none
		/// exists. Names are compared exactly, so "Name" and "name" are separate fields; an
		/// existing field keeps its original type and only its value is replaced.
		/// </summary>
		public void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
		{
			// Only the first match is updated; duplicates added through Add or AddRange are never
			// reached by name.
			var field = innerCollection.Where(x => x.ItemName == fieldName).FirstOrDefault();

			if (field == null)
			{
				// A new field needs either a type or a non-null value, so a null value with no
				// type is rejected here rather than stored untyped.
				if (itemValue == null && itemType == null)
					throw new InvalidOperationException("Value cannot be null when ItemType is null");

				Add(new CopyItemInfo(fieldName, itemValue, itemType ?? itemValue.GetType()));
			}
			else
			{
				field.ItemValue = itemValue;
			}
		}

		public bool ContainsField(string fieldName)
		{
			// Exact, case-sensitive name match, consistent with SetFieldValue and the indexer.
			return innerCollection.Exists(x => x.ItemName == fieldName);
		}

		#endregion Methods

		#region IDataItem Interface

		#region Properties

		/// <summary>
		/// Enumerates names of all columns inside this collection.
		/// </summary>
		public IEnumerable<string> ColumnNames => innerCollection.Select(x => x.ItemName);

		/// <summary>
		/// Global identification of the item inside all the folders and database.
		/// </summary>
		public Guid ItemGuid => throw new NotSupportedException();

		/// <summary>
		/// Type of this collection.
		/// </summary>
		public string FolderName { get; }

		#endregion Properties

		#region Indexers

		/// <summary>
		/// Gets or sets the data field which is stored inside the collection and has specified name.
		/// </summary>
		/// <param name="fieldName">Name of data field that we want to read or write its value.</param>
		/// <returns>Requested data field value.</returns>
		public object this[string fieldName]
		{
			get
			{
				// A missing field reads as null, the same as a field whose value is null, so use
				// ContainsField to tell the two apart.
				return innerCollection.Where(x => x.ItemName == fieldName).FirstOrDefault()?.ItemValue;
			}
			set
			{
				// Assigning through the indexer passes no type, so assigning null to a field name
				// not yet present throws InvalidOperationException.
				SetFieldValue(fieldName, itemValue: value);
			}
		}

		#endregion Indexers

		#endregion IDataItem Interface
	}
}
