/*
 * Turns each relation field's cell text into a single related item and records a relation between
 * the import item and it. ProcessField asks the related-items provider for matches in the field's
 * related table. No match goes through OnRelatedItemNotFound, several matches are reported as
 * ambiguous, and exactly one Guid is passed to TrySetValue. TrySetValue first resets the
 * container's relations of the field's relation type. It then removes the stored relation for
 * null, writes a string straight to a column, or adds a new relation for a Guid. Subclasses can
 * swap the provider, the not-found result, the related table and the relation type through virtual
 * methods.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	public class CreateRelationsProcessor : ImportProcessorBase<Guid?>
	{
		/// <summary>
		/// Created once per processor in the constructors; the provider comes from the virtual
		/// CreateRelatedItemsProvider.
		/// </summary>
		protected readonly IRelatedItemsProvider relatedItemsProvider;
		protected readonly jalsaRen.Core.Data.RelationsManager relationsManager;

		#region Constructors.

		public CreateRelationsProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider)
			: this(itemStore, GetUnreserved(fieldsProvider.GetRelationFields()))
		{ }

		public CreateRelationsProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition[] importFieldDefinitions)
			: base(itemStore, importFieldDefinitions)
		{
			this.relatedItemsProvider = CreateRelatedItemsProvider(itemStore);
			this.relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
		}

		public CreateRelationsProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition importFieldDefinition)
			: base(itemStore, importFieldDefinition)
		{
			this.relatedItemsProvider = CreateRelatedItemsProvider(itemStore);
			this.relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
		}

		#endregion

		#region Methods.

		/// <inheritdoc/>
		protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition relationField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			string data = itemContainer.GetOriginalDataValue(relationField);
			// Resolved through the virtual GetRelatedTable, so subclasses can redirect the lookup.
			var relatedTable = GetRelatedTable(relationField);

			if (string.IsNullOrEmpty(data))
			{
				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(itemContainer, relationField, out trySetResult, null))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
			else
			{
				var relatedItemsGuids = this.relatedItemsProvider.GetRelatedModuleItems(data, relatedTable);

				// Null means no match. If OnRelatedItemNotFound returns a result that is not an
				// ImportProcessFailedResultBase, the cast gives null, nothing is reported and the
				// field is left unset.
				if (relatedItemsGuids == null)
				{
					var importProcessorResult = this.OnRelatedItemNotFound(itemContainer, relationField) as ImportProcessFailedResultBase;
					if (importProcessorResult != null)
					{
						onProcessOperationFailed(importProcessorResult);
					}
					return;
				}

				// Several matches are never resolved by picking one; the field fails as ambiguous.
				if (relatedItemsGuids.Length > 1)
				{
					onProcessOperationFailed(new AmbiguousRelatedItemResult(itemContainer, relationField));
					return;
				}

				var relatedItemGuid = relatedItemsGuids[0];

				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(itemContainer, relationField, out trySetResult, relatedItemGuid))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
		}

		/// <summary>
		/// Sets relation guid to item container.
		/// </summary>
		/// <param name="itemContainer">Container for item that set guid.</param>
		/// <param name="fieldDefinition">Representation of data containing object for saving relations from Excel.</param>
		/// <param name="newValue">Guid of item to set.</param>
		/// <param name="result">Result of operation</param>
		/// <returns>True if operation was successful else false.</returns>
		public override bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
		{
			// The item must be an IItemIdentificator; its folder name is passed to
			// GetRelationType.
			var itemIdentifictor = itemContainer.Item as IItemIdentificator;
			string folderName = itemIdentifictor.FolderName;

			var finalFieldDefinition = fieldDefinition;
			var relatedTable = GetRelatedTable(fieldDefinition);
			var relationType = GetRelationType(folderName, finalFieldDefinition);
			var userGuid = this.itemStore.UserGuid;

			// This runs before every branch below, so it happens even when the value is then
			// rejected as an invalid format.
			itemContainer.ResetRelations(itemIdentifictor.ItemGuid, finalFieldDefinition.RelationType);

			if (newValue == null)
			{
				// A null value removes the relation already stored for this item, related table,
				// relation type and user, if any, and still counts as success.
				var existingRelation = this.GetExistingRelation(itemContainer, relatedTable, relationType, userGuid);

				if (existingRelation != null)
				{
					itemContainer.RemoveRelation(existingRelation);
				}

				result = this.CreateSuccessfulResult(itemContainer);
			}
			else if ((newValue is string) && finalFieldDefinition.TableColumn.RequiredColumns?.Exists(x => x.ColumnName == finalFieldDefinition.TableColumn.ColumnName) == true)
			{
				itemContainer.Item.TrySetFieldValue(finalFieldDefinition.TableColumn.ColumnName, typeof(string), (string)newValue);
				result = this.CreateSuccessfulResult(itemContainer);
			}
			else if (newValue is Guid)
			{
				var relatedItemGuid = (Guid)newValue;
				// The relation links the item's folder to the related table and carries the
				// store's user guid and the type from GetRelationType.
				itemContainer.AddRelation(
					this.CreateUniqueRelation(itemContainer.Item, relatedItemGuid, relatedTable, this.itemStore.UserGuid, relationType));
				result = this.CreateSuccessfulResult(itemContainer);
			}
			else
			{
				result = this.CreateInvalidFormatResult(itemContainer, finalFieldDefinition);
			}

			return result.Successful;
		}

		/// <summary>
		/// Try to set a relation value.
		/// </summary>
		/// <param name="value">String value which contain guid.</param>
		/// <param name="fieldDefinition">Definition for field.</param>
		/// <param name="formatedValue">Guid requested from string.</param>
		/// <returns>True if success or false if the data is in the incorrect format.</returns>
		public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out Guid? formatedValue)
		{
			// Empty text parses to null, meaning no relation; any other text must be a Guid
			// string.
			formatedValue = null;

			if (string.IsNullOrEmpty(value))
			{
				return true;
			}

			if (!Utility.IsGuid(value))
			{
				return false;
			}

			formatedValue = value.ToNullableGuid();
			return true;
		}

		#endregion

		#region Utils.

		protected virtual IRelatedItemsProvider CreateRelatedItemsProvider(ILocalItemStore itemStore)
		{
			return new RelatedItemsProvider(itemStore);
		}

		protected virtual IImportItemProcessorResult OnRelatedItemNotFound(ImportItemContainer itemContainer, ImportFieldDefinition relationField)
		{
			return new RelatedItemNotFoundResult(itemContainer, relationField);
		}

		protected UniqueRelation GetExistingRelation(ImportItemContainer itemContainer, string relatedTable, string relationType, Guid userGuid)
		{
			return this.relationsManager.SearchUniqueRelation(itemContainer.Item.ItemGuid, relatedTable, relationType, userGuid, true);
		}

		/// <summary>
		/// The relation type defaults to "GENERAL" when none is given.
		/// </summary>
		protected UniqueRelation CreateUniqueRelation(IItemIdentificator itemIdentificator, Guid relatedItemGuid, string relatedItemFolderName, Guid userGuid, string relationType = "GENERAL")
		{
			return new UniqueRelation(itemIdentificator.ItemGuid,
				relatedItemGuid, itemIdentificator.FolderName,
				relatedItemFolderName, userGuid, relationType);
		}

		protected UniqueRelation CreateUniqueRelation(IItemIdentificator itemIdentificator, IItemIdentificator relatedItemIdentificator, Guid userGuid, string relationType = "GENERAL")
		{
			return new UniqueRelation(itemIdentificator, relatedItemIdentificator, userGuid, relationType);
		}

		protected virtual string GetRelatedTable(ImportFieldDefinition fieldDefinition)
		{
			return fieldDefinition.RelatedTable;
		}

		/// <summary>
		/// The base version returns the field's own type; overrides also receive the item's folder
		/// name, so they can choose a type per folder.
		/// </summary>
		protected virtual string GetRelationType(string folderName, ImportFieldDefinition fieldDefinition)
		{
			return fieldDefinition.RelationType;
		}

		#endregion
	}
}
