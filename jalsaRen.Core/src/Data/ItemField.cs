/*
 * Pairs a value with a required Type that is fixed at construction; the value and a read-only flag
 * stay settable.
 */
using System;
using System.Diagnostics;

namespace jalsaRen.Core.Data
{
[Serializable]	[DebuggerDisplay("Value", Type = "Type")]
	public class ItemField
	{
		private ItemField()
		{
		}

		public ItemField(Type itemType, object itemValue)
		{
			if (itemType == null)
				throw new ArgumentNullException("itemType");

			this.Type = itemType;
			this.Value = itemValue;
		}

		public Type Type { get; }

		public object Value { get; set; }

		public bool IsReadOnly { get; set; }
	}
}
