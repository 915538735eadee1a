/*
 * Pairs a value with a declared Type, which OutlookItem uses as the entries of its field table.
 * Both parts can be changed after construction, and the class is marked serializable.
 */
using System;

namespace jalsaRen.Core.DataInterface
{
	[Serializable]
	public class ItemField
	{
		#region Members

		private Type itemType;
		private object itemValue;

		#endregion

		#region Constructor

		/// <summary>
		/// A value given without a type is recorded as String, whatever its runtime type is.
		/// </summary>
		public ItemField( object itemValue ):this(typeof(String), itemValue)
		{
		}

		public ItemField( Type itemType, object itemValue )
		{
			this.itemType = itemType;
			this.itemValue = itemValue;
		}

		#endregion
		#region Properties

		public Type Type
		{
			get
			{
				return itemType;
			}
			set
			{
				itemType = value;
			}
		}

		public object Value
		{
			get
			{
				return itemValue;
			}
			set
			{
				itemValue = value;
			}
		}

		#endregion
	}
}
