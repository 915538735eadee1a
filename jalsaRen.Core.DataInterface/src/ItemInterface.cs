/*
 * Declares the storage contracts for OutlookItem records. IItemStore covers saving, loading,
 * deleting and searching items scoped by a parent ID, along with schema queries, relation checks
 * and an AbortEvent for stopping work. ILocalItemStore extends it with table and column creation,
 * data import, explicit transactions and picking changed or removed identifiers up to a cutoff
 * time. IRemoteItemStore extends it with a synchronization side that works on long change
 * counters. Both derived interfaces are disposable through IItemStore.
 */
using System;
using System.Data;
using System.Threading;

namespace jalsaRen.Core.DataInterface
{
	/// <summary>
	/// The values start at 1, so a zero in ItemVersion.ItemState, which is a plain int, matches
	/// none of them.
	/// </summary>
	public enum ItemState { isUpdated = 1, isChanged = 2, isRemoved = 3, isNew = 4 }

	/// <summary>
	/// Interface pre spravy DiItemov 
	/// </summary>
	public interface IItemStore : IDisposable
	{
		#region Methods

		bool SaveItem(OutlookItem item);
	
		/// <summary>
		/// Method to load one DiItem. Returns null if the DiItem is not found.
		/// </summary>
		OutlookItem LoadItem(string ItemID, string ParentID);

		OutlookItem[] LoadItems(string[] itemIDs, string ParentID);
	
		void DeleteItem(string ItemID, string ParentID);

		OutlookItem[] SearchItems(string filterCondition, string ParentID);

		DataSet SearchItemsIntoDataSet(string filterCondition, string ParentID);

		/// <summary>
		/// Returns ItemVersion identifiers (ID, parent, version, state) instead of whole items.
		/// </summary>
		ItemVersion[] SearchItemsIdentifiers(string filterCondition, string ParentID);

		#endregion

		#region Properties

		//Pomocou tohoto manualResetEventu sa da vynutit ukoncenie prace (vratia sa prazdne vysledky a ukonci sa napr. aj transakcia)
		ManualResetEvent AbortEvent { get; set;}

		#endregion

		#region Methods for obtaining structuralinformation from server

		string[] GetFolderList();

		DatabaseColumn[] GetFields(string parentId);

		ObjectTypeItem[] GetObjectTypes();

		#endregion

		#region Methods of Relations

		bool IsRelationPresent(string itemId1, string itemId2, string relationType, int? direction);

		bool IsRelationPresent(string itemId, int objectTypeId1, int objectTypeID2, string relationType, int? direction);

		#endregion
	}

	/// <summary>
	/// Rozhranie pre DiItem repozitar na klientovi
	/// </summary>
	public interface ILocalItemStore : IItemStore, IDisposable
	{
		#region Proporties

		bool ThrowExceptionForNonexistingColumn {set; get;}

		#endregion

		#region create table methods

		void CreateTable( string tableName );

		int CountItems(string query, string ParentID);

		/// <summary>
		/// This overload takes a complete SQL query and no parent ID, unlike the inherited
		/// SearchItemsIntoDataSet.
		/// </summary>
		DataSet SearchItemsIntoDataSet(string sqlQuery);

		void CreateObjectTypes(ObjectTypeItem[] objectTypes);

		void CreateColumns(string parentId, DatabaseColumn[] columns);

		void RemoveColumns(string localTableId, DatabaseColumn[] remoteColumns);

		void DoPostDatabaseCreateSteps();

		void SetServerMemoryUsage(int usage);

		void CreateGroupListFunction(string tableName);

		void ImportData(DataSet data);

		#region Methods for transaction support

		void BeginTransaction();

		void CommitTransaction();

		void RollbackTransaction();

		bool ActiveTransaction { get; }

		#endregion

		#endregion

		#region Methods for synchronization

		/// <summary>
		/// Local change picking is bounded by a DateTime cutoff, while the remote side uses a long
		/// change ID.
		/// </summary>
		ItemVersion[] PickChangedItemsIdentifiers(DateTime till);

		ItemVersion[] PickRemovedItemsIdentifiers(DateTime till);

		void UpdateItemChanges(OutlookItem item, bool removed);

		#endregion
	}

	/// <summary>
	/// Rozhranie pre DiItem repozitar na serveri
	/// </summary>
	public interface IRemoteItemStore : IItemStore, IDisposable
	{
		#region Methods

		#region methods related to synchronization
		
		/// <summary>
		/// lastChange is the counter passed in, and newLastChangeId is a ref parameter so the
		/// implementation can hand back the updated counter along with the identifiers.
		/// </summary>
		ItemVersion[] GetChangedItemsIdentifiers(long lastChange, ref long newLastChangeId);

		ItemVersion[] GetRemovedItemsIdentifiers(long lastChange, ref long newLastChangeId);

		/// <summary>
		/// Returns the latest change as a long and gives its time through the out parameter.
		/// </summary>
		long GetItemsLastChange(out DateTime lastChange);

		void ReserveRemoveItem(string itemId, string folderName);

		#endregion

		#endregion
	}
}
