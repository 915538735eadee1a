/*
 * Manages Outlook task items. On import, it rejects tasks that were neither made locally nor
 * delegated. It also rejects tasks whose solver emails, other than the current user's, match no
 * Users record. After a task is created or changed, it keeps the store's relations in step:
 * TASKDELEGATOR and TASKSOLVER links to users, an optional link taken from the item's
 * LinkWithChange user properties, and a TOPLEVELPROJECT link plus a Level column found by walking
 * up the TASKPARENT chain. Filter strings are built with single quotes doubled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookStub;
using welmeVia;
using welmeVia.ItemManagers;
using welmeVia.Utils;
using Microsoft.Office.Interop.Outlook;
using OutlookApplication = jalsaRen.Core.OutlookAccess.Application;
using TaskItem = jalsaRen.Core.OutlookAccess.TaskItem;

namespace dorveTra.ItemManagers
{
	/// <summary>
	/// Managers for task item type.
	/// </summary>
	[ComVisible(false)]
	public class TaskItemManager : ItemManagerBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TaskItemManager"/> class.
		/// </summary>
		/// <param name="outlookApplication">The MS Outlook application instance.</param>
		/// <param name="windowManager">Window manager.</param>
		public TaskItemManager(OutlookApplication outlookApplication, OutlookWindowsManager windowManager) : base(outlookApplication, windowManager)
		{
		}

		/// <summary>
		/// Gets the type of the outlook item that manager handles.
		/// </summary>
		/// <value>The type of the outlook item.</value>
		public override OlItemType FolderItemType
		{
			get
			{
				return OlItemType.olTaskItem;
			}
		}

		/// <summary>
		/// Gets the folder type.
		/// </summary>
		/// <value>The default folders.</value>
		public override OlDefaultFolders DefaultFolders
		{
			get
			{
				return OlDefaultFolders.olFolderTasks;
			}
		}

		/// <summary>
		/// Called when item import failed.
		/// </summary>
		/// <param name="importResult">The import result.</param>
		protected override void OnImportFailed(ImportResult importResult)
		{
			// Import failures are only logged; no exception is raised.
			Logger.LogEntry(string.Format("Failed to import new task into jalsaRen. ImportResult={0}", importResult), LogEntryType.Error);
		}

		/// <summary>
		/// Called after the outlook item was created in jalsaRen.
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="item">The imported item.</param>
		protected override void OnAfterItemCreated(ILocalItemStore itemStore, ItemBase item)
		{
			// The base handler runs first. The Level column is written only when a project
			// ancestor is found, so tasks not under any project keep their stored Level.
			base.OnAfterItemCreated(itemStore, item);

			// On creation, the current user becomes the delegator and also the fallback solver
			// when no solver email resolves.
			string userId = ApplicationSettings.GetUserId(itemStore);

			CreateDelegatorRelation((TaskItem) item, itemStore, userId);
			CreateSolverRelations((TaskItem) item, itemStore, userId);
			CreateSuperiorItemRelation(itemStore, item);
			int countLevel;
			// countLevel counts steps from the task up to its project. A task directly under a
			// project gives 1; task, then parent task, then project gives 2.
			if (UpdateTopLevelProject(itemStore, item, out countLevel))
			{
				UpdateTaskLevel(itemStore, item, countLevel);
			}
		}

		/// <summary>
		/// Called after the outlook item was changed in jalsaRen.
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="item">The modified item.</param>
		protected override void OnAfterItemChanged(ILocalItemStore itemStore, ItemBase item)
		{
			base.OnAfterItemChanged(itemStore, item);

			// The solver is picked as follows: the only listed solver, otherwise the current user
			// unless the task is delegated. Several solvers on a delegated task leave it null, and
			// nothing is updated.
			IList<string> taskSolvers = ((TaskItem)item).Solvers;
			string solverEmail = null;
			if (taskSolvers.Count == 1)
			{
				solverEmail = taskSolvers[0];
			}
			else if (!((TaskItem)item).IsDelegator)
			{
				solverEmail = OutlookApplication.Instance.CurrentUserEmail;
			}
			
			if (string.IsNullOrEmpty(solverEmail))
			{
				return;
			}		

			string solverId = GetSolverId(itemStore, solverEmail);
			string userId = ApplicationSettings.GetUserId(itemStore);
			// Relations are rebuilt only when the picked solver is not yet linked as TASKSOLVER;
			// otherwise the change is ignored.
			if (!RelationsManager.IsRelationPresent(itemStore, item.ItemId, solverId, "TASKSOLVER"))
			{
				// This branch runs when the current user is linked as the task's delegator.
				if (RelationsManager.IsRelationPresent(itemStore, item.ItemId, userId, "TASKDELEGATOR"))
				{
					//solver changed - add solver as delegator, add delegator as solver
					if (solverId == userId)
					{
						//if user is changing to itself - no need to reparent
						CreateDelegatorRelation((TaskItem)item, itemStore, solverId);
						// Both calls only add missing relations; CreateSolverRelations also drops
						// solver links not in the task's list.
						CreateSolverRelations((TaskItem)item, itemStore, solverId);
					}
					else
					{
						//Transfer it to someone else. Validate immediately.
						OutlookItem delegatorItem = RelationsManager.GetSingleRelatedItem(itemStore, item.ItemId, "Users", "TASKSOLVER");
						if (delegatorItem != null)
						{
							//New task delegator, new solver
							string newDelegatorId = delegatorItem.ItemID;
							CreateDelegatorRelation((TaskItem)item, itemStore, newDelegatorId);
							CreateSolverRelations((TaskItem)item, itemStore, newDelegatorId);
						}
					}
				}
				else if (RelationsManager.IsRelationPresent(itemStore, item.ItemId, userId, "TASKSOLVER"))
				{
					//delegator re-assigned it to you  - validate immediately
					CreateDelegatorRelation((TaskItem)item, itemStore, userId);
					// Here the current user is linked as solver but the picked solver is not, so
					// relations are rebuilt with the user as delegator.
					CreateSolverRelations((TaskItem)item, itemStore, userId);
				}
			}
		}

		private void CreateSuperiorItemRelation(ILocalItemStore itemStore, ItemBase item)
		{
			// Items without the LinkWithChange-Type property get no extra relation.
			object val = item.GetOutlookItemUserPropertyValue("LinkWithChange-Type");
			if (val != null)
			{
				ItemChangeType changeType = (ItemChangeType)Convert.ToInt32(val);
				
				//check whether relation already exists
				string itemGuid1 = base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-ItemId1").ToString();
				string itemGuid2 = base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-ItemId2").ToString();
				string relationType = base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-RelationType").ToString();
				// If the relation with these two ids and this type already exists, it returns
				// early, so repeated events don't save it twice.
				if (itemStore.IsRelationPresent(itemGuid1, itemGuid2, relationType))
				{
					return;
				}
				
				bool differDirection = Convert.ToBoolean(base.GetUserPropertyValue(item, "LinkWithChange-DifferDirection"));
				byte objectType1 = Convert.ToByte(base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-TypeId1"), CultureInfo.CurrentCulture);
				byte objectType2 = Convert.ToByte(base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-TypeId2"), CultureInfo.CurrentCulture);
				bool unique1 = Convert.ToBoolean(base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-Unique1"));
				bool unique2 = Convert.ToBoolean(base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-Unique2"));
				string userId = base.GetUserPropertyValue(item, "LinkWithChange-RelationItem-UserId").ToString();
				
				// Both ends are placed in the Tasks folder. Type ids, uniqueness flags and owner
				// are copied from the item's user properties.
				UniqueRelation byTypeRelation = new UniqueRelation(itemStore, itemGuid1, itemGuid2, "Tasks", "Tasks");
				byTypeRelation.ObjectTypeId1 = objectType1;
				byTypeRelation.ObjectTypeId2 = objectType2;
				byTypeRelation.RelationType = relationType;
				byTypeRelation.UniqueRelation1 = unique1;
				byTypeRelation.UniqueRelation2 = unique2;
				byTypeRelation.UserId = userId;
				
				// NewItem saves and Delete removes. Any other change type throws, and the throw
				// leaves OnAfterItemCreated.
				if (changeType == ItemChangeType.NewItem)
				{
					byTypeRelation.SaveRelation(differDirection);			
				}
				else if (changeType == ItemChangeType.Delete)
				{
					byTypeRelation.RemoveRelation();
				}
				else
				{
					throw new NotImplementedException("Not implemented item change type");
				}
			}
		}
		
		private void UpdateTaskLevel(ILocalItemStore itemStore, ItemBase item, int level)
		{
			// This loads the task's own stored record through its descriptor and saves it with the
			// new Level value.
			OutlookItemDescriptor taskDescr = item.GetDescriptor(null);
			OutlookItem projectItem = itemStore.LoadItem(taskDescr.ItemId, taskDescr.FolderName);
			projectItem["Level"] = level;
			itemStore.SaveItem(projectItem);
		}

		private bool UpdateTopLevelProject(ILocalItemStore itemStore, ItemBase item, out int countLevel)
		{
			OutlookItemDescriptor taskDescr = item.GetDescriptor(null);
			// A null result means no project was found, so no TOPLEVELPROJECT relation is made and
			// the caller skips the Level update.
			string topParentItemGuid = FindTopLevelProject(itemStore, taskDescr, out countLevel);
			if (topParentItemGuid == null)
			{
				return false;
			}
			
			// The link goes from the task to the project, with UniqueRelation2 set. The owner
			// comes from the store singleton, not the itemStore argument.
			UniqueRelation topRel = new UniqueRelation(itemStore, taskDescr.ItemId, topParentItemGuid, taskDescr.FolderName, "Projects");
			topRel.RelationType = "TOPLEVELPROJECT";
			topRel.UniqueRelation2 = true;
			topRel.UserId = ApplicationSettings.GetUserId(welmeVia.Utils.jalsaRenCoreUtils.Instance.ItemStoreSingleton);
			topRel.SaveRelation(true);
			return true;
		}
		
		private string FindTopLevelProject(ILocalItemStore itemStore, OutlookItemDescriptor itemDescriptor, out int countLevel)
		{
			// countLevel stays -1 when the item has no parent at all.
			countLevel = -1;
			
			int relatedItemTypeId = -1;
			// Each parent's ObjectTypeID2 is compared with this id to tell whether the climb has
			// reached a project.
			int projectTypeId = jalsaRen.Core.Data.ObjectTypeItem.ObjectTypeId(itemStore, "Projects");
			
			string parentItemGuid = FindParent(itemStore, itemDescriptor.ItemId, out relatedItemTypeId);
			if (relatedItemTypeId == -1)
			{
				return null;
			}
			countLevel = 1;
			
			// Each pass checks the current parent and then fetches its parent, counting levels
			// along the way.
			while (true)
			{
				if (relatedItemTypeId == projectTypeId)
				{
					return parentItemGuid; // when parent is Project
				}
				parentItemGuid = FindParent(itemStore, parentItemGuid, out relatedItemTypeId);
				if (relatedItemTypeId == -1)
				{
					break;
				}
				// The post-increment compares the old value. When countLevel was already 25, the
				// climb stops and returns null, which bounds cyclic or very deep parent chains.
				if (countLevel++ == 25)
				{
					//Let's consider 25 as max level for Tasks, Projects (this is because gantt chart runs to infinity...)
					break;
				}
			}
			
			return null;
		}

		private void CreateDelegatorRelation(TaskItem taskItem, ILocalItemStore itemStore, string userId)
		{
			// A new TASKDELEGATOR relation is created only when none exists for this task and
			// user, so calling it again adds nothing.
			OutlookItem[] taskDelegatorRelationItems = RelationsManager.GetRelationItems(itemStore, taskItem.ItemId, userId, "TASKDELEGATOR");
			if (taskDelegatorRelationItems == null || taskDelegatorRelationItems.Length == 0)
			{
				//create delegator relation
				UniqueRelation relation = new UniqueRelation(itemStore, taskItem.ItemId, userId, "Tasks", "Users");
				relation.RelationType = "TASKDELEGATOR";
				relation.UniqueRelation1 = true;
				relation.UserId = userId;
				relation.SaveRelation(true);
			}
		}
		
		private void CreateSolverRelations(TaskItem taskItem, ILocalItemStore itemStore, string delegatorId)
		{
			string userId = ApplicationSettings.GetUserId(itemStore);

			//taskSolverIds will contain solver relation owners
			IList<string> taskSolverIds = new List<string>();
			//taskSolverEmails will contain outlook solver emails
			IList<string> taskSolverEmails = taskItem.Solvers;
			//existingSolverIds will contain ids of users already related as solvers
			IList<Guid> existingSolverIds;
			
			//get ids of existing solver relations
			existingSolverIds = DataSetUtility<Guid>.GetValuesFromDataSet(RelationsManager.GetRelatedItems(itemStore, taskItem.ItemId, "Users", new string[]{jalsaRen.Core.ItemManager.PrimaryKey}, "TASKSOLVER", null), jalsaRen.Core.ItemManager.PrimaryKey);
			
			//needed for build targeted Dataset - list of user ids for items searched by email
			foreach (string solverEmail in taskSolverEmails)
			{
				string foundSolverId = GetSolverId(itemStore, solverEmail);
				if (foundSolverId != null)
				{
					taskSolverIds.Add(foundSolverId);
				}
			}
			// If no email resolves, the delegator becomes the only solver, so the target list is
			// never empty.
			if (taskSolverIds.Count == 0)
			{
				taskSolverIds.Add(delegatorId);
			}
			
			// Reconciliation works like this. Targets already linked are struck from the existing
			// list, missing ones are saved, and leftovers are removed afterwards. For example,
			// existing {A,B} and targets {B,C} create C, keep B and remove A.
			foreach (string solverId in taskSolverIds)
			{
				// new Guid requires each id to be GUID text; other formats throw FormatException.
				int typeObjectIndex = existingSolverIds.IndexOf(new Guid(solverId));
				if (typeObjectIndex != -1)
				{
					existingSolverIds.RemoveAt(typeObjectIndex);
				}
				else
				{
					UniqueRelation taskSolverRel = new UniqueRelation(itemStore, taskItem.ItemId, solverId, "Tasks", "Users");
					taskSolverRel.RelationType = "TASKSOLVER";
					taskSolverRel.UniqueRelation1 = true;
					taskSolverRel.UserId = userId;
					taskSolverRel.SaveRelation(false);
				}
			}
			
			foreach (Guid id in existingSolverIds)
			{
				jalsaRen.Core.RelationsManager.RemoveRelations(itemStore, jalsaRen.Core.RelationsManager.GetRelationItems(itemStore, taskItem.ItemId, id.ToString(), "TASKSOLVER"));
			}
		}
		
		private string GetSolverId(ILocalItemStore itemStore, string taskSolverEmail)
		{
			string taskSolverId = null;
			// A user matches on either email address. When several match, the first record wins,
			// and no match returns null.
			OutlookItem[] solversDt = itemStore.SearchItems(string.Format("[Email1Address] = '{0}' OR [Email2Address] = '{0}'", EscapeFilterValue(taskSolverEmail)), "Users");
			if (solversDt != null && solversDt.Length > 0)
			{
				taskSolverId = solversDt[0].ItemID;
			}
			return taskSolverId;
		}

		private string FindParent(ILocalItemStore itemStore, string itemId, out int relatedItemTypeId)
		{
			relatedItemTypeId = -1;
			// This takes the first TASKPARENT relation that starts from this item with Direction
			// 1, skipping those whose ItemState is 3.
			OutlookItem[] relations = itemStore.SearchItems(string.Format("ItemGUID1 = '{0}' AND RelationType = 'TASKPARENT' AND ItemState <> {1} AND Direction = 1", 
			                                                               EscapeFilterValue(itemId), 
			                                                               3), 
			                                                               "Relations");
			if (relations == null || relations.Length < 1)
			{
				return null;
			}
			// The parent's type id is set only when a relation is found; -1 tells the caller the
			// chain has ended.
			relatedItemTypeId = Convert.ToInt32(relations[0]["ObjectTypeID2"]);
			return relations[0]["ItemGUID2"].ToString();
		}

		private static string EscapeFilterValue(string value)
		{
			// Single quotes are doubled so a value can sit inside the quoted filter, e.g. O'Neil
			// becomes O''Neil; null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// This method is called before new item is created in jalsaRen. You can prevent automatic item import by retuning false. 
		/// </summary>
		/// <param name="item">The outlook item that should be imported.</param>
		/// <returns><c>true</c> if item should be imported; otherwise, <c>false</c>.</returns>
		protected override bool OnBeforeNewItemImport(ItemBase item)
		{
			// A veto from the base class wins before any task checks.
			if (!base.OnBeforeNewItemImport(item))
			{
				return false;
			}
			TaskItem task = item as TaskItem;
			ILocalItemStore itemStore = jalsaRenCoreUtils.Instance.ItemStoreSingleton;
			// Non-task items, or a missing store singleton, are imported without further checks.
			if (task != null && itemStore != null)
			{
				// Tasks neither made locally nor delegated by this user are rejected.
				if (!task.ItemLocalyOriginated && !task.IsDelegator)
				{
					return false;
				}
				
				IList<string> solvers = task.Solvers;
				if (solvers.Count == 0)
				{
					return true;
				}
				else
				{
					List<string> solversWithoutUser = new List<string>();
					foreach (string email in solvers)
					{
						// The current user's own email never has to match a Users record.
						if (email != OutlookApplication.Instance.CurrentUserEmail)
						{
							OutlookItem[] solversDt = itemStore.SearchItems(string.Format("[Email1Address] = '{0}' OR [Email2Address] = '{0}'", EscapeFilterValue(email)), "Users");
							if (solversDt == null || solversDt.Length == 0)
							{
								solversWithoutUser.Add(email);
							}
						}
					}
					
					if (solversWithoutUser.Count > 0)
					{
						string solverString = string.Empty;
						// This builds a quoted, comma-separated list, e.g. 'a', 'b', inserts it
						// into the EMAIL_NOT_ASSIGNED resource text, and rejects the import after
						// the warning.
						for (int i = 0; i < solversWithoutUser.Count - 1; i++)
						{
							solverString += string.Format("'{0}', ", solversWithoutUser[i]);
						}
						solverString += string.Format("'{0}'", solversWithoutUser[solversWithoutUser.Count - 1]);
						MessageBox.ShowUnlocalized(string.Format(jalsaRen.Core.ResourceManager.GetResourceString(GetType().Assembly, "EMAIL_NOT_ASSIGNED"), solverString), 
						                           System.Windows.Forms.MessageBoxButtons.OK, 
						                           System.Windows.Forms.MessageBoxIcon.Exclamation);
						return false;
					}
				}
			}
			return true;
		}
	}
}
