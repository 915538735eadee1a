/*
 * Extends an item identity with a version number and an item state, built either directly or from
 * a data row, and compares on all four values. ConvertDataRowsToItemVersions turns rows from one
 * table into versions. It decides once, from the first row's table, which GUID column to use and
 * whether to read the state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
[Serializable]
	public class ItemVersion : ItemIdentificator
	{
		#region Public Properties

		[XmlIgnore]
		public int Version { get; private set; }

		[XmlIgnore]
		public ItemState ItemState { get; private set; }

		#endregion Public Properties

		#region Constructors and Destructors

		private ItemVersion()
		{
		}

		/// <summary>
		/// Reads the GUID from the given column and the version from ItemVersion by direct cast, so
		/// those cells must hold a Guid and an int. ItemState goes through Convert.ToInt32, so any
		/// convertible numeric type works, and it is not read at all when useDefaultItemState is
		/// true.
		/// </summary>
		public ItemVersion(DataRow row, string folderName, string itemGuidColumnName, bool useDefaultItemState) :
			this((Guid)row[itemGuidColumnName], folderName, (int)row["ItemVersion"], useDefaultItemState ? ItemState.isUpdated : (ItemState)Convert.ToInt32(row["ItemState"]))
		{
		}

		public ItemVersion(Guid itemGuid, string folderName, int itemVersion, ItemState itemState) :
			base(itemGuid, folderName)
		{
			this.Version = itemVersion;
			this.ItemState = itemState;
		}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

		public CopyItemRelationInfo ToCopyItemRelationInfo(string relationType, bool isChildInRelationship = false)
		{
			return new CopyItemRelationInfo(this.ItemGuid, this.FolderName, relationType, isChildInRelationship);
		}

		public override int GetHashCode()
		{
			return this.ItemGuid.GetHashCode() + this.FolderName.GetHashCode() + this.Version + (int)this.ItemState;
		}

		public override bool Equals(object obj)
		{
			ItemVersion typedO = obj as ItemVersion;
			if (typedO == null)
				return false;

			return this.ItemGuid.Equals(typedO.ItemGuid) && this.FolderName.Equals(typedO.FolderName) && this.Version == typedO.Version && this.ItemState == typedO.ItemState;
		}

		#endregion Public Methods and Operators

		#region Static Methods and Operators

		public static ItemVersion[] ConvertDataRowsToItemVersions(IEnumerable<DataRow> rows, string folderName)
		{
			if (rows == null)
				throw new ArgumentNullException("rows");

			if (string.IsNullOrEmpty(folderName))
				throw new ArgumentNullException("folderName");

			if (rows.IsEmpty())
				return new ItemVersion[0];

			DataTable table = rows.First().Table;
			// ItemID is preferred when the table has both columns.
			var itemGuidFieldName = table.Columns.Contains("ItemID") ? "ItemID" : "ItemGUID";
			// When the table has no ItemState column, every version gets isUpdated.
			var missingItemState = table.Columns.Contains("ItemState") == false;
			return rows.Select(row => new ItemVersion(row, folderName, itemGuidFieldName, missingItemState)).ToArray();
		}

		#endregion Static Methods and Operators
	}
}
