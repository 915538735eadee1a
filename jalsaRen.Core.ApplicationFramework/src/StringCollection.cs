/*
 * Holds an ordered list of strings on top of CollectionBase, built the same way as FormCollection.
 * StartupArgumentsEventArgs copies the command-line arguments into one. Each member forwards to
 * the base List, which keeps insertion order and allows duplicates.
 */
using System;

namespace jalsaRen.Core.ApplicationFramework
{
	[Serializable()]
	public class StringCollection : System.Collections.CollectionBase 
	{
		public StringCollection() 
		{
		}
		
		public StringCollection(StringCollection value)
		{
			this.AddRange(value);
		}
		
		public StringCollection(string[] value)
		{
			this.AddRange(value);
		}
		
		public string this[int index] {
			get {
				return ((string)(List[index]));
			}
			set {
				List[index] = value;
			}
		}
		
		public int Add(string value)
		{
			return List.Add(value);
		}
		
		/// <summary>
		/// Appends in array order, so {"a","b"} lands at indexes 0 and 1 after any existing
		/// entries.
		/// </summary>
		public void AddRange(string[] value) 
		{
			for (int i = 0; (i < value.Length); i = (i + 1)) 
			{
				this.Add(value[i]);
			}
		}
		
		public void AddRange(StringCollection value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1)) 
			{
				this.Add(value[i]);
			}
		}
		
		/// <summary>
		/// Matching uses string equality, not reference identity, so an equal copy of a stored
		/// string is found; IndexOf and Remove act on the first match.
		/// </summary>
		public bool Contains(string value)
		{
			return List.Contains(value);
		}
		
		public void CopyTo(string[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(string value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, string value)
		{
			List.Insert(index, value);
		}
		
		/// <summary>
		/// Hides the base GetEnumerator so that foreach yields string directly.
		/// </summary>
		public new StringEnumerator GetEnumerator()
		{
			return new StringEnumerator(this);
		}
		
		public void Remove(string value)
		{
			List.Remove(value);
		}
		
		public class StringEnumerator : object, System.Collections.IEnumerator 
		{
			private System.Collections.IEnumerator baseEnumerator;
			
			private System.Collections.IEnumerable temp;
			
			public StringEnumerator(StringCollection mappings)
			{
				// The IEnumerable cast reaches CollectionBase's own enumerator, not the hiding
				// method, which avoids recursion.
				this.temp = ((System.Collections.IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			
			public string Current 
			{
				get 
				{
					return ((string)(baseEnumerator.Current));
				}
			}
			
			object System.Collections.IEnumerator.Current 
			{
				get 
				{
					return baseEnumerator.Current;
				}
			}
			
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			bool System.Collections.IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}
			
			void System.Collections.IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
