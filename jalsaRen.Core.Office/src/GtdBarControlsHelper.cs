using jalsaRen.Core.Collections;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.OutlookStub.Helpers;
using Microsoft.Office.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Office
{
	public class GtdBarControlsHelper
	{
		public const string GTD_CATEGORIZE_BUTTON = "GTD_Categorize";
		public const string GTD_TODAY_BUTTON = "GTD_Today";
		public const string GTD_TOMORROW_BUTTON = "GTD_Tomorrow";
		public const string GTD_CUSTOM_BUTTON = "GTD_Custom";

		/// <summary>
		/// The GTD buttons work on e-mails and tasks only: a button is enabled when the database is ready and
		/// every selected item is an e-mail or a task; the follow-up buttons make or change tasks, so they
		/// also need the right to create tasks.
		/// </summary>
		public static bool IsGtdButtonEnabled( ILocalItemStore itemStore, IEnumerable<IItemBase> selection,
			string controlTag )
		{
			if( string.IsNullOrEmpty( controlTag ) )
				throw new ArgumentNullException( "controlTag" );

			if( !ApplicationSettings.IsDatabaseReady )
				return false;

			if( selection.IsEmpty() || selection.Any( x => !( x is IMailItem || x is TaskItem ) ) )
				return false;

			switch( controlTag )
			{
				case GTD_CATEGORIZE_BUTTON:
					return true;
				case GTD_TODAY_BUTTON:
				case GTD_TOMORROW_BUTTON:
				case GTD_CUSTOM_BUTTON:
					return Addins.AddinsHelper.CanCreateNewRecordInModule( Tables.Tasks );
				default:
					return false;
			}
		}

		/// Call ItemStoreProvider.Instance.UpdateItemStoreConnection(...) before calling this method.
		public static bool IsGtdButtonPressed( ILocalItemStore itemStore, IEnumerable<IItemBase> selection,
			string controlTag )
		{
			// An empty tag is rejected before the database check, so a missing tag throws even
			// when the database is not ready.
			if( string.IsNullOrEmpty( controlTag ) )
				throw new ArgumentNullException( "controlTag" );

			// Bug #1025
			// In our product (jalsaRenCRM) and many other products which are depending on jalsaRenCRM Platform, Outlook's add-in uses ItemStore. 
			// Unfortunately, sometimes ItemStore wasn't initialized and exception has been thrown. So, when something is wrong with DB setup 
			// or security settings, add-in doesn't load and respond at all. 
			if( !ApplicationSettings.IsDatabaseReady )
				return false;

			switch( controlTag )
			{
				case GTD_TODAY_BUTTON:
					return IsGtdButtonPressed( itemStore, selection, TaskFollowUpType.Today );
				case GTD_TOMORROW_BUTTON:
					return IsGtdButtonPressed( itemStore, selection, TaskFollowUpType.Tomorrow );
				case GTD_CUSTOM_BUTTON:
					var taskFollowUpType = GetTaskFollowUpType( itemStore, selection );
					// The custom button also stands for ThisWeek and NextWeek, since the toolbar
					// has no buttons of their own.
					return taskFollowUpType == TaskFollowUpType.Custom ||
					       taskFollowUpType == TaskFollowUpType.NextWeek ||
					       taskFollowUpType == TaskFollowUpType.ThisWeek;
				default:
					return false;
			}
		}

		/// Call ItemStoreProvider.Instance.UpdateItemStoreConnection(...) before calling this method.
		public static bool IsGtdButtonPressed( ILocalItemStore itemStore, IEnumerable<IItemBase> selection,
			TaskFollowUpType taskFollowUpType )
		{
			return GetTaskFollowUpType( itemStore, selection ) == taskFollowUpType;
		}

		/// Call ItemStoreProvider.Instance.UpdateItemStoreConnection(...) before calling this method.
		public static TaskFollowUpType? GetTaskFollowUpType( ILocalItemStore itemStore, IEnumerable<IItemBase> selection )
		{
			// Any selection other than exactly one item reports no type, which never equals
			// Today or Tomorrow, so no follow-up button shows as pressed.
			if( selection.Count() > 1 )
				return null;

			var selectedItem = selection.FirstOrDefault();

			if( selectedItem == null )
				return null;

			OutlookItem taskItem = null;

			var mailItem = selectedItem as IMailItem;

			if( mailItem != null )
			{
				var taskItemOriginGuid =
					new EmailsHelper( itemStore ).GetStoredMailGuidByHash( mailItem.Hash );

				if( taskItemOriginGuid.HasValue )
					taskItem = new Data.RelationsManager( itemStore )
						.GetSingleRelatedItem( taskItemOriginGuid.Value, Tables.Tasks,
							"TASKORIGIN" );
			}
			else
			{
				var tasksItem = selectedItem as TaskItem;

				if( tasksItem != null && tasksItem.ItemGuid.HasValue )
					taskItem = itemStore.LoadItem( tasksItem.ItemGuid.Value, Tables.Tasks );
			}

			// No stored task, whether from a mail with no TASKORIGIN task or an unsaved task, is
			// also reported as no type.
			if( taskItem == null )
				return null;

			// A completed task reports no type so no follow-up button is pressed for it;
			// GetBoolean must return a value here or .Value throws.
			if( taskItem.GetBoolean( "Complete" ).Value )
				return null;

			var startDate = taskItem.GetDateTime( "StartDate" );
			var dueDate = taskItem.GetDateTime( "DueDate" );

			return TaskItemHelper.GetTaskFollowUpType( startDate, dueDate );
		}

		/// Call ItemStoreProvider.Instance.UpdateItemStoreConnection(...) before calling this method.
		public static void CategorizeSelectedItems( IUserLicenseLocalItemStore itemStore,
			IEnumerable<IItemBase> selection, Guid categoryGuid, bool remove = false )
		{
			GUI.Common.Design.DisplayWaitCursor( () =>
			{
				var selectedItems = selection.Where( x => x is IMailItem || x is TaskItem );
				if( selectedItems.IsEmpty() )
					return;

				// Each item is imported and categorized in its own ExecuteWithClientVersion call,
				// so a failed import shows a message and the loop goes on with the next item.
				foreach( var item in selectedItems )
					itemStore.ExecuteWithClientVersion( "ImportFromOutlook", itemStoreWithClientVersion =>
						CategorizeItem( itemStoreWithClientVersion, item, item.GetDescriptor(), categoryGuid, remove ) );
			} );
		}

		/// Call ItemStoreProvider.Instance.UpdateItemStoreConnection(...) before calling this method.
		public static void CategorizeItem( IUserLicenseLocalItemStore itemStore, IItemBase item,
			OutlookItemDescriptor itemDescriptor, Guid categoryGuid, bool removeCategories )
		{
			// The item is synchronized into the store first so that itemDescriptor.ItemGuid has a
			// value for the relations built below.
			var importResult = OutlookImportManager.SynchronizeSynchronously( itemStore, itemDescriptor, item );

			if( !importResult.IsSuccessful() )
			{
				OutlookImportManager.ShowImportFailedMessage( item, importResult );
				return;
			}

			var permissionsManager = PermissionsManager.Create( itemStore );
			var categoryItem = new CategoriesManager( itemStore, permissionsManager, useOutlookCategories: true)
				.GetCategoryItem( categoryGuid );

			var relation = new Relation( itemDescriptor.ItemGuid.Value, categoryGuid, item.FolderName, "Groups",
				itemStore.UserGuid, "GROUP" );
			Relation relationFromMailToTaskItem = null;

			// A category given to an email is also given to the task created from it, through the
			// TASKORIGIN relation.
			if( item.FolderName == Tables.Emails )
			{
				var taskItemGuid =
					new Data.RelationsManager( itemStore )
						.GetSingleRelatedItemGuid( itemDescriptor.ItemGuid.Value,
							"TASKORIGIN",
							Tables.Tasks );

				if( taskItemGuid.HasValue )
					relationFromMailToTaskItem = new Relation( taskItemGuid.Value, categoryGuid,
						Tables.Tasks, "Groups", itemStore.UserGuid,
						"GROUP" );
			}

			// don't allow categorize task with private category
			if( item.FolderName == Tables.Tasks && !categoryItem.IsCategory )
				return;

			if( !removeCategories )
			{
				relation.SaveRelation( itemStore );

				if( relationFromMailToTaskItem != null )
					relationFromMailToTaskItem.SaveRelation( itemStore );

				item.AddCategory( categoryItem.CategoryName );
			}
			else
			{
				relation.RemoveRelation( itemStore );

				if( relationFromMailToTaskItem != null )
					relationFromMailToTaskItem.RemoveRelation( itemStore );

				item.RemoveCategory( categoryItem.CategoryName );
			}

			// Saving only when the Outlook item changed avoids writing items whose category list
			// was already correct.
			if( !item.IsChanged )
				return;

			item.Save();
		}

		public static void SetTaskFollowUp( IUserLicenseLocalItemStore itemStore, Guid taskItemIdentifier,
			Hashtable parameters )
		{
			// Missing keys give null dates and no reminder, which are passed on to
			// TaskItemHelper.SetFollowUp as they are.
			var followUpStartDate = parameters.GetParameterValueOrDefault<DateTime?>( "FollowUpStartDate", null );
			var followUpDueDate = parameters.GetParameterValueOrDefault<DateTime?>( "FollowUpDueDate", null );
			var taskFollowUpReminder = parameters.GetParameterValueOrDefault( "FollowUpReminder", false );
			var followUpReminderDate = parameters.GetParameterValueOrDefault<DateTime?>( "FollowUpReminderDate", null );

			TaskItemHelper.SetFollowUp( itemStore, taskItemIdentifier, followUpStartDate, followUpDueDate,
				taskFollowUpReminder, followUpReminderDate );
		}

        /// <summary>
        /// Fills CommandBar categorize menu with categories
        /// Call method on logged thread
        /// </summary>
        /// <param name="itemStore"></param>
        /// <param name="categorizePopUp"></param>
        /// <param name="baseItem"></param>
        /// <param name="createSubMenuItem"></param>
        /// Call ItemStoreProvider.Instance.UpdateItemStoreConnection(...) before calling this method.
        public static void FillCategorizeMenu( IUserLicenseLocalItemStore itemStore,
		                                       CommandBarPopup categorizePopUp, ItemBase baseItem,
		                                       Func<KeyValuePair<Guid, CategoryItem>, CommandBarButton>
			                                       createSubMenuItem,
		                                       bool useOutlookCategories )
		{
			FillCategorizeMenu( itemStore, categorizePopUp, baseItem.ToEnumerable(), createSubMenuItem, useOutlookCategories );
		}

		/// <summary>
		/// Fills CommandBar categorize menu with categories
		/// Call method on logged thread
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="categorizePopUp"></param>
		/// <param name="selectedItems"></param>
		/// <param name="createSubMenuItem"></param>
		public static void FillCategorizeMenu( IUserLicenseLocalItemStore itemStore,
		                                       CommandBarPopup categorizePopUp, IEnumerable<IItemBase> selectedItems,
		                                       Func<KeyValuePair<Guid, CategoryItem>, CommandBarButton>
			                                       createSubMenuItem,
		                                       bool useOutlookCategories )
		{
			var categories = new CategoriesManager( itemStore, PermissionsManager.Create( itemStore ), useOutlookCategories ).GetCategoriesList();

			// With no categories the menu is left exactly as it was, including buttons for
			// categories that no longer exist.
			if( categories.IsEmpty() )
				return;

			// Every existing control is hidden first, and only categories still in the list are
			// shown again, so removed categories drop out without deleting their controls.
			foreach( CommandBarControl control in categorizePopUp.Controls )
			{
				control.Visible = false;
			}

			foreach( var categoryItem in categories )
			{
                // Try to find an existing control or create a new one.
                var commandBarButton = categorizePopUp.Controls.OfType<CommandBarButton>().FirstOrDefault(x=>x.Tag.EndsWith(string.Format("{0}.{1}", categoryItem.Value.CategoryName, categoryItem.Key)));

				if( commandBarButton != null )
					commandBarButton.Visible = true;
				else
					createSubMenuItem( categoryItem );
			}

			if( selectedItems.IsEmpty() )
				return;

			// Checked state is matched against the button caption, so the caption must equal
			// CategoryName for the check mark to show.
			var checkedCategories = GetCheckedCategories( itemStore, selectedItems ).ToArray();

			foreach( var barButton in categorizePopUp.Controls.OfType<CommandBarButton>() )
				ChangeBarButtonItemCheckedStyle( barButton, checkedCategories.Contains( barButton.Caption ) );
		}

		/// <summary>
		/// Gets collection of categories names
		/// Verifies categories among all items in collection and returns only names of categories found in each item
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="items"></param>
		/// Call ItemStoreProvider.Instance.UpdateItemStoreConnection(...) before calling this method.
		public static IEnumerable<string> GetCheckedCategories( IUserLicenseLocalItemStore itemStore,
		                                                        IEnumerable<IItemBase> items )
		{
			// For an empty selection nothing is yielded; items is enumerated more than once, so a
			// lazily built sequence is evaluated again each time.
			if( items.Count() == 0 )
			{
				yield break;
			}

			bool isFirst = true;
			var itemStoreCategories =
				new CategoriesManager( itemStore, PermissionsManager.Create( itemStore ) ).GetCategoriesList();
			var itemsCategories = new List<string>();

			foreach( var item in items )
			{
				// Load categories of again whenever item is changed
				if( isFirst || item.IsChanged )
				{
					itemsCategories.Clear();

					// The categories of an item are the groups related to it by the GROUP relation;
					// an item that is not stored yet has none.
					if( item.ItemGuid != null )
					{
						DataSet related = new Data.RelationsManager( itemStore ).GetRelatedItems( item.ItemGuid.Value, Tables.Groups,
							new[] { itemStore.GetPrimaryKeyColumnName() }, "GROUP" );
						var relatedGuids = related.Tables[0].Rows.Cast<DataRow>().Select( row => (Guid)row[0] ).ToList();

						foreach( var category in itemStoreCategories )
						{
							if( relatedGuids.Contains( category.Key ) && !itemsCategories.Contains( category.Value.CategoryName ) )
							{
								itemsCategories.Add( category.Value.CategoryName );
							}
						}
					}

					isFirst = false;
				}

				// Remove nonexisting categories found on first item from other items
				var removeCategories =
					itemsCategories.Where( x => !item.Categories.IndexOfIgnoreCase( x ).HasValue ).ToArray();

				foreach( var removeCategory in removeCategories )
				{
					itemsCategories.Remove( removeCategory );
				}
			}

			if( !itemsCategories.Any() )
			{
				yield break;
			}

			foreach( var categoryName in itemsCategories )
			{
				yield return categoryName;
			}
		}

		public static void ChangeBarButtonItemCheckedStyle( CommandBarButton barButton, bool isChecked )
		{
			if( isChecked )
			{
				// Checked buttons show the icon with FaceId 990 next to the caption; unchecked
				// ones show only the caption and keep their FaceId.
				barButton.FaceId = 990;
				barButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
			}
			else
			{
				barButton.Style = MsoButtonStyle.msoButtonCaption;
			}
		}

		public static void SetFollowUpOnItems( IUserLicenseLocalItemStore itemStore,
		                                       IEnumerable<IItemBase> items,
		                                       TaskFollowUpType taskFollowUpType )
		{
			GUI.Common.Design.DisplayWaitCursor( () =>
				{
					var parameters = GetFollowUpParameters( itemStore, items, taskFollowUpType );

					// A null result means the custom follow-up dialog returned nothing, and no
					// item is changed.
					if( parameters == null )
						return;

					// These two values are not used below; SetTaskFollowUp reads them again from
					// parameters.
					var followUpStartDate = parameters.GetParameterValueOrDefault<DateTime?>( "FollowUpStartDate", null );
					var followUpDueDate = parameters.GetParameterValueOrDefault<DateTime?>( "FollowUpDueDate", null );

					var mailItems = items.OfType<IMailItem>();

					if( !mailItems.IsEmpty() )
					{
						var emailsHelper = new EmailsHelper( itemStore );

						foreach( var emailItem in mailItems )
						{
							var taskItemOriginGuid =
								emailsHelper.GetStoredMailGuidByHash( emailItem.Hash );

							// A mail already linked to a task gets the new dates on that task;
							// otherwise the mail is converted into a new task carrying the same
							// parameters.
							if( taskItemOriginGuid.HasValue )
							{
								var taskItemGuid = new Data.RelationsManager( itemStore )
									.GetSingleRelatedItemGuid( taskItemOriginGuid.Value, "TASKORIGIN" );

								if( taskItemGuid.HasValue )
								{
									SetTaskFollowUp( itemStore, taskItemGuid.Value, parameters );
									continue;
								}
							}

							itemStore.ExecuteWithClientVersion( "ImportFromOutlook", store =>
								new ConvertToHelper( store, PermissionsManager.Create( store ) )
									.TryConvertTo( emailItem, Tables.Tasks, out taskItemOriginGuid, false,
										parameters ) );
						}
					}

					var taskItems = items.OfType<TaskItem>();

					if( !taskItems.IsEmpty() )
					{
						foreach( var taskItem in taskItems )
						{
							var taskDescriptor = taskItem.GetDescriptor();

							// A task not yet in the store is imported first and, when that succeeds,
							// gets the follow-up like the others; a failed import skips only this task.
							if( !taskDescriptor.ItemGuid.HasValue || !itemStore.ItemExists( taskDescriptor.ItemGuid.Value, taskDescriptor.FolderName ) )
							{
                                var importResult = ImportResult.Failed;

								// This import runs on FormManager.Instance.ItemStore, not on the
								// itemStore argument used by the rest of the method.
								FormManager.Instance.ItemStore.ExecuteWithClientVersion("ImportFromOutlook", store =>
                                    importResult = OutlookImportManager.SynchronizeSynchronously(store, taskDescriptor, taskItem));

                                if (!importResult.IsSuccessful())
								{
									OutlookImportManager.ShowImportFailedMessage( taskItem, importResult );
									continue;
								}
							}

							SetTaskFollowUp( itemStore, taskDescriptor.ItemGuid.Value, parameters );
						}
					}
				} );
		}


		private static Hashtable GetFollowUpParameters( ILocalItemStore itemStore, IEnumerable<IItemBase> items,
		                                                TaskFollowUpType taskFollowUpType )
		{
			switch( taskFollowUpType )
			{
				// Today and Tomorrow set start and due to the same local date with no time, for
				// example both 00:00 on the next day for Tomorrow.
				case TaskFollowUpType.Today:
					return new Hashtable
						{
							{ "FollowUpStartDate", DateTime.Now.Date },
							{ "FollowUpDueDate", DateTime.Now.Date }
						};
				case TaskFollowUpType.Tomorrow:
					return new Hashtable
						{
							{ "FollowUpStartDate", DateTime.Now.Date.AddDays( 1 ) },
							{ "FollowUpDueDate", DateTime.Now.Date.AddDays( 1 ) }
						};
				// Custom dates come from the Tasks module; a non-null result must be a Hashtable
				// or the cast throws.
				case TaskFollowUpType.Custom:
					var resultValue
						= ModuleManager.GetSupportForFunctionality( Tables.Tasks,
						                                            "GetTaskFollowUpParameters",
						                                            GetInputParametersForGetTaskFollowUpParametersFunctionality( itemStore, items ) );

					if( resultValue == null )
						return null;

					return (Hashtable)resultValue;
				default:
					// Any type other than Today, Tomorrow or Custom, including ThisWeek and
					// NextWeek, throws here.
					throw new InvalidOperationException( Enum.GetName( typeof( TaskFollowUpType ), taskFollowUpType ) +
					                                     " is unsupported TaskFollowUpType" );
			}
		}

		public static Hashtable GetInputParametersForGetTaskFollowUpParametersFunctionality(
			ILocalItemStore itemStore,
			IEnumerable<IItemBase>
				selectedItems )
		{
			var result = new Hashtable { { "ItemStore", itemStore } };

			var itemIdentificators = selectedItems.Select(
				x => new ItemIdentificator( x.ItemGuid ?? Guid.Empty, x.FolderName ) ).ToArray();

			result.Add( "ItemIdentificators", itemIdentificators );

			var taskItems = GetTaskItems( itemStore, selectedItems );

			if( taskItems.IsEmpty() )
				return result;

			// Each value is the first distinct one among the selected tasks, so differing dates
			// still give the first task's date and not null.
			result.Add( "FollowUpStartDate", taskItems.Select( x => (DateTime?)x["StartDate"] ).Distinct().FirstOrDefault() );
			result.Add( "FollowUpDueDate", taskItems.Select( x => (DateTime?)x["DueDate"] ).Distinct().FirstOrDefault() );
			result.Add( "FollowUpReminderDate", taskItems.Select( x => (DateTime?)x["ReminderDate"] ).Distinct().FirstOrDefault() );
			// The Reminder field must hold a bool or null, or this cast throws.
			result.Add( "FollowUpReminder", taskItems.Select( x => (bool?)x["Reminder"] ).Distinct().FirstOrDefault() );

			return result;
		}

		private static IEnumerable<OutlookItem> GetTaskItems( ILocalItemStore itemStore,
		                                                      IEnumerable<IItemBase> itemBaseCollection )
		{
			foreach( var itemBase in itemBaseCollection )
			{
				switch( itemBase.FolderName )
				{
					case Tables.Emails:
						var taskItemOriginGuid =
							new EmailsHelper( itemStore ).GetStoredMailGuidByHash( ( (IMailItem)itemBase ).Hash );

						if( taskItemOriginGuid.HasValue )
						{
							var taskItem = new Data.RelationsManager( itemStore )
								.GetSingleRelatedItem( taskItemOriginGuid.Value, "TASKORIGIN" );

							if( taskItem != null )
								yield return taskItem;
						}
						break;
					case Tables.Tasks:
						if( itemBase.ItemGuid != null )
						{
							var taskItem = itemStore.LoadItem( itemBase.ItemGuid.Value, Tables.Tasks );

							if( taskItem != null )
								yield return taskItem;
						}
						break;
					default:
						// Only emails and tasks are expected; any other folder throws, and because
						// this is an iterator the throw happens during enumeration, not at the
						// call.
						throw new InvalidOperationException( itemBase.FolderName + " is unexpected folder name" );
				}
			}
		}
	}
}
