/*
 * Identifies a stored item by ID, parent, version and state. It is serializable and compared by
 * value through its Equals and GetHashCode overrides.
 */
using System;

namespace jalsaRen.Core.DataInterface
{
	[Serializable]
	public class ItemVersion
	{
	   #region Members

		public string ItemID;
	
		public string ParentID;
	
		public int Version;
	
		public int ItemState;

		#endregion
	
	   #region Public Members
	
		/// <summary>
		/// Adds the hashes of the same four fields that Equals compares, so equal instances always
		/// get equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return ItemID.GetHashCode() + ParentID.GetHashCode() + this.Version + this.ItemState;
		}
	
		public override bool Equals(object obj)
		{
			bool equal = false;
	
			if( obj is ItemVersion )
			{
				ItemVersion i2 = obj as ItemVersion;
				equal = ItemID.Equals(i2.ItemID) && this.ParentID.Equals(i2.ParentID) && this.ItemState == i2.ItemState && this.Version == i2.Version;
			}
			return equal;
		}
	
		#endregion
	}
}
