using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Creates UniqueRelation
	/// </summary>
	public class BasicRelationsCreator
	{
		#region - Variables -

		private readonly Guid currentUserGuid;
		private readonly IItemStore itemStore;

		#endregion

		#region - Constructors -

		/// <summary>
		/// Initializes a new instance of the <see cref="BasicRelationsCreator"/> class.
		/// </summary>
		/// <param name="itemStore">Item store</param>
		/// <param name="currentUserGuid">current user guid (fallback to itemStore user guid)</param>
		public BasicRelationsCreator(IItemStore itemStore, Guid? currentUserGuid = null)
		{
			if(itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			// When no user is given, relations are recorded under the item store's user.
			this.currentUserGuid = currentUserGuid ?? itemStore.UserGuid;
			this.itemStore = itemStore;
		}

		#endregion

		#region - Public methods -

		/// <summary>
		/// Creates a general relation between two objects
		/// </summary>
		/// <param name="itemGuid1">Item one guid</param>
		/// <param name="itemGuid2">Item two guid</param>
		/// <param name="folderName1">Folder one name</param>
		/// <param name="folderName2">Folder two name</param>
		public void CreateGeneralRelation(Guid itemGuid1, Guid itemGuid2, string folderName1, string folderName2)
		{
			// Same as calling CreateRelation with relation type "GENERAL".
			UniqueRelation uniqueRelation = new UniqueRelation(itemGuid1, itemGuid2, folderName1, folderName2, currentUserGuid, "GENERAL");
			uniqueRelation.SaveRelation(itemStore);
		}

		/// <summary>
		/// Creates a relation of specified type between two objects
		/// </summary>
		/// <param name="itemGuid1">Item one guid</param>
		/// <param name="itemGuid2">Item two guid</param>
		/// <param name="folderName1">Folder one name</param>
		/// <param name="folderName2">Folder two name</param>
		/// <param name="relationType">Relation type name</param>
		public void CreateRelation(Guid itemGuid1, Guid itemGuid2, string folderName1, string folderName2, string relationType = "GENERAL")
		{
			// The relation is stored when SaveRelation is called. The relation type defaults to
			// "GENERAL".
			UniqueRelation uniqueRelation = new UniqueRelation(itemGuid1, itemGuid2, folderName1, folderName2, currentUserGuid, relationType);
			uniqueRelation.SaveRelation(itemStore);
		}

		#endregion
	}
}
