/*
 * Holds an ordered list of Form objects on top of CollectionBase. UserApplicationContext keeps one
 * as its list of running forms, and UserForm adds itself to it when built and removes itself when
 * closed. Each member forwards to the base List, so order, duplicates and index rules are those of
 * CollectionBase.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace jalsaRen.Core.ApplicationFramework
{
	[Serializable()]
	public class FormCollection : System.Collections.CollectionBase 
	{
		public FormCollection() 
		{
		}
		
		public FormCollection(FormCollection value)
		{
			this.AddRange(value);
		}

		public FormCollection(System.Windows.Forms.Form[] value)
		{
			this.AddRange(value);
		}

		public System.Windows.Forms.Form this[int index] {
			get {
				return ((System.Windows.Forms.Form)(List[index]));
			}
			set {
				List[index] = value;
			}
		}
		
		/// <summary>
		/// Returns the zero-based index at which the form was stored.
		/// </summary>
		public int Add(System.Windows.Forms.Form value)
		{
			return List.Add(value);
		}
		
		public void AddRange(System.Windows.Forms.Form[] value) 
		{
			for (int i = 0; (i < value.Length); i = (i + 1)) 
			{
				this.Add(value[i]);
			}
		}
		
		public void AddRange(FormCollection value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1)) 
			{
				this.Add(value[i]);
			}
		}
		
		/// <summary>
		/// Matching uses Equals, which Form leaves as reference identity, so only the same form
		/// instance is found.
		/// </summary>
		public bool Contains(System.Windows.Forms.Form value)
		{
			return List.Contains(value);
		}
		
		public void CopyTo(System.Windows.Forms.Form[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(System.Windows.Forms.Form value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, System.Windows.Forms.Form value)
		{
			List.Insert(index, value);
		}
		
		/// <summary>
		/// Hides CollectionBase.GetEnumerator so that foreach over a FormCollection variable yields
		/// Form with no cast.
		/// </summary>
		public new FormEnumerator GetEnumerator()
		{
			return new FormEnumerator(this);
		}
		
		public void Remove(System.Windows.Forms.Form value)
		{
			List.Remove(value);
		}
		
		public class FormEnumerator : object, IEnumerator 
		{
			private IEnumerator baseEnumerator;
			
			private IEnumerable temp;
			
			public FormEnumerator(FormCollection mappings)
			{
				// The cast to IEnumerable reaches CollectionBase's own enumerator rather than the
				// hiding method above, so construction does not recurse.
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			
			public System.Windows.Forms.Form Current 
			{
				get 
				{
					return ((System.Windows.Forms.Form)(baseEnumerator.Current));
				}
			}
			
			object IEnumerator.Current 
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
			
			bool IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}
			
			void IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
