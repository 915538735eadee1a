namespace jalsaRen.Core.OutlookStub
{
	using System.Collections.Generic;
	using System.Linq;
	using jalsaRen.Core.Extensions;
	using jalsaRen.Core.OutlookAccess.Extensions;

	using Core = jalsaRen.Core;
	using Data = jalsaRen.Core.Data;
	using Extensions = jalsaRen.Core.Extensions;
	using OutlookAccess = jalsaRen.Core.OutlookAccess;

	/// <summary>
	/// Implementation of <see cref="ImportItemBase"/> that handles task items.
	/// </summary>
	internal class TaskImportItem : ImportItemBase
	{
		#region Constructors and Destructor

		public TaskImportItem(
			Core.Interfaces.IUserLicenseLocalItemStore itemStore,
			OutlookAccess.Interfaces.IItemBase itemBase,
			OutlookAccess.OutlookItemDescriptor itemDescriptor)
			: base(itemStore, itemBase, itemDescriptor)
		{
			if (this.IsRemoving)
			{
				return;
			}

			// A task without its own item GUID takes the one of the database item so both stay
			// linked.
			if (!itemBase.ItemGuid.HasValue)
			{
				itemBase.ItemGuid = Item.ItemGuid;
			}

			// Copy the categories.
			this.categories = itemBase.GetCategoriesList();
			// Categories and the IMAP flag are read here, while the Outlook item is at hand,
			// because Import later works only with these copies.
			this.isStoreImap = itemBase.IsStoreImap();
		}

		#endregion

		#region Methods

		/// <summary>
		/// The import result is ignored; post-import categorizing depends only on the application
		/// setting.
		/// </summary>
		public override bool RequiresPostImportChanges(ImportResult importResult)
		{
			return this.ShouldAddDefaultCategories();
		}

		public override void PerformPostImportChanges(OutlookAccess.Interfaces.IItemBase itemBase, Core.Interfaces.IUserLicenseLocalItemStore itemStore)
		{
			// Any item that is not a task is rejected, although the exception type names a null
			// argument.
			if (!(itemBase is OutlookAccess.Interfaces.ITaskItem))
			{
				throw new System.ArgumentNullException("itemBase", "Invalid item type");
			}

			OutlookAccess.Helpers.CategorizationHelper.AddCategoriesFromRelations(
				itemStore, this.permissionsManager, itemBase, this.Item.ItemGuid, processCategoryColorsFromSettings: true, allowCategoryColorsModification: false);
			if (itemBase.IsChanged)
			{
				itemBase.Save();
			}
		}

		protected override ImportResult Import(Core.Interfaces.IUserLicenseLocalItemStore itemStore, Data.OutlookItem databaseItem)
		{
			#region Process which relates to isNewDatabaseItem flag

			// Indicates if the item is new
			var isNewDatabaseItem = databaseItem == null;

			// Merge the items to get the one to save (overwrite distinct fields).
			var itemToSave = this.MergeItems(databaseItem, this.Item, itemStore);

			// Globs
			var globSettings = new Data.GlobalSettingsManager(itemStore, null);
			var categoriesManager = new Data.CategoriesManager(itemStore, this.permissionsManager);

			// Remove Journals collection because it is not required to contain it.
			OutlookAccess.Library.RemoveJournalsFromNote(itemToSave);

			// Save the item
			if (isNewDatabaseItem || !OutlookAccess.Library.CompareItems(databaseItem, itemToSave))
			{
				if (!itemStore.SaveItem(itemToSave))
				{
					return ImportResult.Failed;
				}

				var prevItemState = databaseItem?.GetGuid("StateEn");
				var currentItemState = itemToSave.GetGuid("StateEn");

				// Call workflow if changed
				if (currentItemState.HasValue && prevItemState != currentItemState)
				{
					Core.Workflow.BasicWorkflowManager.WorkflowStatusChanged(itemStore, itemToSave, itemStore.UserGuid, prevItemState, currentItemState.Value);
				}

				// Category
				if (isNewDatabaseItem && this.ShouldAddDefaultCategories())
				{
					categoriesManager.CreateCategoriesRelations(this.Item, Core.ApplicationSettings.CategorizedSavedTaskCategories, true, false);
				}
			}

			// Categories sync
			if (globSettings.SynchronizeTaskCategories && !isStoreImap)
			{
				categoriesManager.CreateCategoriesRelations(this.Item, this.categories?.ToArray() ?? new string[0], true, !isNewDatabaseItem);
			}

			return ImportResult.Success;

			#endregion
		}

		protected override void MergeItemFieldData(string fieldName, Data.OutlookItem item, Data.OutlookItem newVersion, Core.Interfaces.IUserLicenseLocalItemStore itemStore)
		{
			// Completion and state fields are left unchanged when the complete flag flips and the
			// user lacks rights on the owner's task; other fields merge normally.
			if (fieldName is "Complete"
				or "CompletedDate"
				or "PercentCompleteDecimal"
				or "StateEn"
				or "PrevStateEn")
			{
				if (this.IsCompleteStatusChanged(item, newVersion) && !Data.Helpers.BasicTaskItemHelper.CanSetTaskCompletedRelatedFields(new Data.ControlPermissions(itemStore), item.OwnerGuid))
				{
					Logger.LogWarning($"Field '{fieldName}' on item '{this.ItemDescriptor.ItemGuid.Value}' from folder '{this.ItemDescriptor.FolderName}' won't be set due to user insufficient permissions");

					// Don't change the value
					return;
				}
			}

			base.MergeItemFieldData(fieldName, item, newVersion, itemStore);
		}

		/// <summary>
		/// Checks whether complete status has been changed.
		/// </summary>
		/// <param name="item">The source item.</param>
		/// <param name="newVersion">The new version of the item.</param>
		/// <returns>Retunrs bool information if the value has been changed.</returns>
		private bool IsCompleteStatusChanged(Data.OutlookItem item, Data.OutlookItem newVersion)
		{
			// A missing Complete value counts as false on both sides.
			return newVersion.GetBoolean("Complete", false).Value != item.GetBoolean("Complete", false).Value;
		}

		protected override ImportResult RemoveFromDatabase(Core.Interfaces.IUserLicenseLocalItemStore itemStore, Data.OutlookItem item)
		{
			var settings = new Data.GlobalSettingsManager(itemStore, null);
			// With extended task functionality, a task is removed from the database only when
			// removal is enabled and the user has a TASKSOLVER relation to it; otherwise nothing
			// is done.
			if (settings.EnableExtendedTasksFunctionality)
			{
				if (!Core.ApplicationSettings.RemoveeWayTasks)
				{
					return ImportResult.Success_NoAction;
				}

				if (!itemStore.IsRelationPresent(itemStore.UserGuid, item.ItemGuid, "TASKSOLVER", false))
				{
					return ImportResult.Success_NoAction;
				}
			}

			return base.RemoveFromDatabase(itemStore, item);
		}

		/// <summary>
		/// Determines whether the current item being synchronized should have its categories set according
		/// to the CRM settings.
		/// </summary>
		/// <returns>True if the item-in-sync should be categorized with Tasks' default categories.</returns>
		private bool ShouldAddDefaultCategories()
		{
			return Core.ApplicationSettings.CategorizeSavedTasksAutomatically;
		}

		#endregion

		#region Field Declarations

		/// <summary>
		/// The categories of the task.
		/// </summary>
		private readonly IEnumerable<string> categories;

		/// <summary>
		/// Indicates whether the distributed store is imap.
		/// </summary>
		private readonly bool isStoreImap;

		#endregion
	}
}
