using System;
using System.Linq;

using jalsaRen.Core.Extensions;

using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Helper for basic operation on Groups.
	/// </summary>
	public class GroupsHelper
	{
		#region Constants and Fields

		/// <summary>
		/// Name of digit fields for categories.
		/// </summary>
		public const string CATEGORIES_COLUMN_NAME = "Categories";

		/// <summary>
		/// Item store to manage the itemst.
		/// </summary>
		private readonly IItemStore itemStore;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor to specify itemStore.
		/// </summary>
		/// <param name="itemStore"> An itemStore to manage the Items. </param>
		public GroupsHelper(IItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			this.itemStore = itemStore;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Gets the project manager group.
		/// </summary>
		/// <returns>The GroupVersion.</returns>
		public ItemVersion GetProjectManagerGroup()
		{
			// This finds a role group marked as project manager. If several such groups exist, the
			// first one returned is used.
			string filter = "[IsPM] = 1 AND [IsRole] = 1";
			ItemVersion[] groups = itemStore.SearchItemsIdentifiers(filter, "Groups", null, null);
			return groups.IsEmpty() ? null : groups.First();
		}
		#endregion
	}
}
