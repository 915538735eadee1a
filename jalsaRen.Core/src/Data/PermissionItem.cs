/*
 * Identifies an item by GUID and folder name and reads its OwnerGUID from that folder's table on
 * first access, caching the result for later calls.
 */
using System;
using System.Data;
using System.Linq;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class PermissionItem : ItemIdentificator, IPermissionItem
	{
		private readonly ILocalItemStore itemStore;

		private Guid? ownerGuid;
		public PermissionItem(ILocalItemStore itemStore, IItemIdentificator itemIdentificator)
			: this(itemStore, itemIdentificator.ItemGuid, itemIdentificator.FolderName) { }
		public PermissionItem(ILocalItemStore itemStore, Guid itemGuid, string folderName)
		{
			if (itemStore == null)
				throw new ArgumentNullException(nameof(itemStore));
			if (string.IsNullOrEmpty(folderName))
				throw new ArgumentException("Argument cannot be null or empty", nameof(folderName));

			this.itemStore = itemStore;
			ItemGuid = itemGuid;
			FolderName = folderName;
		}

		/// <summary>
		/// The first read queries the store and caches even Guid.Empty, so a missing row is looked
		/// up and warned about only once per instance.
		/// </summary>
		public Guid OwnerGuid => ownerGuid ?? (ownerGuid = GetOwnerGuid()).Value;

		public bool IsRelation => false;

		public RelationInfo GetRelationInfo()
		{
			throw new NotSupportedException();
		}

		private Guid GetOwnerGuid()
		{
			// FolderName is placed in the query text as the table name; only the item id travels
			// as a parameter.
			var dataSet = itemStore.SearchItemsIntoDataSet(@"SELECT OwnerGUID FROM " + FolderName + " WHERE ItemID = @ItemGUID",
																new[] { new DbQueryParameter("@ItemGUID", ItemGuid) });
			if (!dataSet.DataSetHasData())
			{
				Logger.LogWarning($"Could not obtain item OwnerGUID, item with ItemID = {ItemGuid} was probably deleted from '{FolderName}' folder");
				return Guid.Empty;
			}

			var dataRow = dataSet.GetFirstRow();
			return dataRow.GetGuid("OwnerGUID").Value;
		}
	}
}
