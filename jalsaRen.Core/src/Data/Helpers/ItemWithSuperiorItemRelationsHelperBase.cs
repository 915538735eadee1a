using System;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Base class for helpers working with superior item relations (Documents/Appointments)
	/// </summary>
	public abstract class ItemWithSuperiorItemRelationsHelperBase
	{
		#region Fields
		/// <summary>
		/// Local itemstore
		/// </summary>
		protected readonly IItemStore itemStore;

		/// <summary>
		/// Folder name of item being processed by this class
		/// </summary>
		private string FolderName { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="itemStore">Local itemstore</param>
		/// <param name="folderName">Name of folder</param>
		public ItemWithSuperiorItemRelationsHelperBase(IItemStore itemStore, string folderName)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			if (String.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			this.itemStore = itemStore;
			FolderName = folderName;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Gets item's superior item from relations
		/// </summary>
		/// <param name="itemGuid">ItemGuid of item</param>
		/// <returns>ItemIdentificator (guid and folder name) of item's superior item</returns>
		public ItemIdentificator GetSuperiorItem(Guid itemGuid)
		{
			// Lookup order is fixed: the specific superior item first, then the company, then the
			// contact; the first hit wins and the rest are not queried.
			var relationManager = new RelationsManager(itemStore);

			// if current folder has specific superior item relation type
			if (!String.IsNullOrEmpty(GetSuperiorItemRelationType()))
			{
				var specificSuperiorItem = relationManager.GetSingleRelatedItemIdentificator(itemGuid, GetSuperiorItemRelationType());
				if (specificSuperiorItem != null)
				{
					// A lead that has been converted is replaced by the project it became, so
					// items follow the conversion instead of pointing at the old lead.
					if (specificSuperiorItem.FolderName == Constants.Tables.Leads)
					{
						var leadsHelper = new LeadsHelper(itemStore);
						var leadProject = leadsHelper.GetConvertedProject(specificSuperiorItem.ItemGuid);
						if (leadProject.HasValue)
						{
							return new ItemIdentificator(leadProject.Value, Constants.Tables.Projects);
						}
					}
					// An unconverted lead, or any other specific superior item, is returned as is.
					return specificSuperiorItem;
				}
			}

			// get relation to company
			var relatedCompany = relationManager.GetSingleRelatedItemIdentificator(itemGuid, Relation.GetCompanyRelationType(FolderName));
			// A company relation outranks a contact relation when both exist.
			if (relatedCompany != null)
			{
				return relatedCompany;
			}

			// if none of the above then provide the contact
			var relatedContact = relationManager.GetSingleRelatedItemIdentificator(itemGuid, Relation.GetContactRelationType(FolderName));
			if (relatedContact != null)
			{
				return relatedContact;
			}

			// no relations found
			return null;
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// Gets relation type of specific superior item (for projects and marketing campaigns)
		/// </summary>
		/// <returns>Superior item relation type</returns>
		protected virtual string GetSuperiorItemRelationType()
		{
			return Relation.GetSuperiorItemRelationType(FolderName);
		}
		#endregion
	}
}
