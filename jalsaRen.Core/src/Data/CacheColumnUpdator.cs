/*
 * Refreshes cached columns in the local item store by running stored procedures whose names come
 * from CachedColumnTableRelation entries or from additional fields. Update(folderName, itemGuid)
 * is the broad entry point. It first runs every relation registered for the folder in
 * CachedColumnTableRelations, then each cached-column additional field that the
 * AdditionalFieldsManager reports for it. Every path ends in UpdateSingleCachedColumn, which calls
 * ExecuteScalar on the store. The store given to the constructor is also the one the
 * AdditionalFieldsManager built there reads from.
 */
using System;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Updates content of cached columns.
	/// Used when smth changes and it requires updating corresponding cached column.
	/// Instance of class created every time when item should be uploaded to the server.
	/// </summary>
	public class CacheColumnUpdator
	{
		/// <summary>
		/// Throws ArgumentNullException for a null store; the additional fields manager created
		/// here works on the same store.
		/// </summary>
		public CacheColumnUpdator(ILocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			ItemStore = itemStore;
			additionalFieldsManager = new AdditionalFieldsManager(ItemStore);
		}

		public ILocalItemStore ItemStore { get; private set; }

		/// <summary>
		/// Runs one cache-update procedure, optionally limited to an updated item, a related item
		/// or both; a non-null newValue is passed as an extra argument, otherwise the procedure
		/// gets only the two GUIDs.
		/// </summary>
		public void UpdateSingleCachedColumn(string procedureName, Guid? updatedItemGuid = null, Guid? relatedItemGuid = null, string newValue = null)
		{
			if (string.IsNullOrEmpty(procedureName))
			{
				throw new ArgumentNullException("procedureName");
			}
			Logger.LogDebug(string.Format("Calling '{0}' with item GUID '{1}' and related item GUID '{2}'", procedureName, updatedItemGuid, relatedItemGuid) + (newValue != null ? " with specified new value = '" + newValue + "'" : ""));

			// Remove pending caching columns updater;
			if (updatedItemGuid == null && relatedItemGuid == null)
			{
				// Only when neither GUID is given are queued jobs for this procedure removed
				// before it runs.
				ItemStore.RemoveProcedureFromQueuedJobs(procedureName);
			}

			if (newValue == null)
			{
				ItemStore.ExecuteScalar(procedureName, updatedItemGuid, relatedItemGuid);
			}
			else
			{
				ItemStore.ExecuteScalar(procedureName, updatedItemGuid, relatedItemGuid, newValue);
			}
		}

		public void Update(string folderName, CachedColumnTableRelation cachedColumnRelation, Guid? updatedItemGuid = null, Guid? relatedItemGuid = null)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}
			if (cachedColumnRelation == null)
			{
				throw new ArgumentNullException("cachedColumnRelation");
			}
			// The procedure name is built from the folder and the relation, and no new value is
			// passed.
			UpdateSingleCachedColumn(cachedColumnRelation.GetProcedureName(folderName), updatedItemGuid, relatedItemGuid, null);
		}

		public void Update(string folderName, Guid itemGuid)
		{
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}
			// A folder with no registered relations goes straight to its additional fields.
			if (CachedColumnTableRelations.Collection.ContainsKey(folderName))
			{
				foreach (var cachedColumnRelation in CachedColumnTableRelations.Collection[folderName])
				{
					// itemGuid is passed as the updated item GUID, so each relation's procedure is
					// limited to that item.
					Update(folderName, cachedColumnRelation, itemGuid);
				}
			}
			var additionalFields = additionalFieldsManager.GetCachedColumnsAdditionalFields(folderName);
			if (!additionalFields.IsEmpty())
			{
				foreach (var additionalField in additionalFields)
				{
					switch (additionalField.Type)
					{
						case AdditionalFieldType.Relation:
							// Relation fields go through the private overload with itemGuid as the
							// related item GUID and no related item, so newValue stays null there.
							Update(folderName, additionalField.GetRelatedTable(), additionalField.RelationType, itemGuid);
							break;
						case AdditionalFieldType.MultiSelectComboBox:
							UpdateSingleCachedColumn(additionalField.GetUpdateCachedColumnProcedureName(folderName), itemGuid);
							break;
						default:
							// Any additional field type other than Relation or MultiSelectComboBox
							// throws.
							throw new NotImplementedException();
					}					
				}
			}
		}

		#region Implementation
		private readonly AdditionalFieldsManager additionalFieldsManager;

		/// <summary>
		/// Updates columns that depend on a related table. Relation types the
		/// AdditionalFieldsManager recognises run that field's procedure. Other types run every
		/// relation registered for the folder with this table and type, and finding none throws
		/// InvalidOperationException. When a related item is given, single-item relations pass its
		/// display value as newValue.
		/// </summary>
		private void Update(string folderName, string relatedTable, string relationType, Guid? relatedItemGuid = null, OutlookItem relatedItem = null)
		{
			if (AdditionalFieldsManager.IsAdditionalFieldRelationType(relationType))
			{
				string newValue = null;
				var additionalField = additionalFieldsManager.GetRelationAdditionalFieldItem(folderName, relationType);
				if (relatedItem != null)
				{
					newValue = relatedItem.GetString(additionalField.GetRelatedTableDisplayField());
				}
				UpdateSingleCachedColumn(additionalField.GetUpdateCachedColumnProcedureName(folderName), relatedItemGuid: relatedItemGuid, newValue: newValue);
			}
			else
			{
				var relations = CachedColumnTableRelations.Collection[folderName].GetRelations(relatedTable, relationType);
				if (relations.IsEmpty())
				{
					throw new InvalidOperationException("Unable to find table relation for folderName='" + folderName + "', relatedTable='" + relatedTable + "', relationType='" + relationType + "'");
				}
				string newValue = null;
				foreach (CachedColumnTableRelation cachedColumnRelation in relations)
				{
					if (!cachedColumnRelation.MultipleItemsRelated)
					{
						if (relatedItem != null)
						{
							// A FileAsExpression such as "RelatedTable.Name" becomes the field
							// name "Name" before it is read from the related item.
							newValue = relatedItem.GetString(cachedColumnRelation.FileAsExpression.Replace("RelatedTable.", ""));
						}
					}
					UpdateSingleCachedColumn(cachedColumnRelation.GetProcedureName(folderName), relatedItemGuid: relatedItemGuid, newValue: newValue);
				}
			}
		}
		#endregion
	}
}
