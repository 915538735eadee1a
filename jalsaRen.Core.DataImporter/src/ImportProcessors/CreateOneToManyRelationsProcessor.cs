/*
 * Turns one imported cell that lists several related items into the item's set of relations of one
 * type. ProcessField reads the raw cell text and passes it to TrySetValue. TrySetValue splits the
 * text on ValuesSeparator and resolves each part, either as a Guid or by a name lookup in
 * RelatedFolderName. It rejects parts that stay unresolved or are ambiguous, then syncs the
 * relations: new targets are added, unchanged ones kept, and targets no longer listed are removed.
 * Subclasses supply the folder, the relation type and the separator, and may create items that are
 * missing.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Extensions;
using System.Linq;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public abstract class CreateOneToManyRelationsProcessor : ImportProcessorBase<string>
    {
        protected readonly IRelatedItemsProvider relatedItemsProvider;
        protected readonly PermissionsManager permissionsManager;
        protected abstract string RelatedFolderName { get; }
        protected abstract string RelationType { get; }
        public abstract char ValuesSeparator { get; }


        public CreateOneToManyRelationsProcessor(
            IUserLicenseLocalItemStore itemStore,
            IImportFieldDefinition fieldDefinition)
            : base(itemStore, fieldDefinition)
        {
            // Both helpers use the same item store; permissionsManager supplies the user Guid
            // stamped on every relation built in GetItemRelation.
            this.relatedItemsProvider = new RelatedItemsProvider(itemStore);
            this.permissionsManager = PermissionsManager.Create(itemStore);
        }


        protected override void ProcessField(
            ImportItemContainer itemContainer,
            ImportFieldDefinition fieldDefinition,
            Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            if (fieldDefinition == null)
            {
                return;
            }

            // A missing cell becomes an empty string, which resolves to no identifiers, so every
            // existing relation of this type is removed.
            string newValue = itemContainer.GetOriginalDataValue(fieldDefinition) ?? string.Empty;

            IImportItemProcessorResult result;
            if (TrySetValue(itemContainer, fieldDefinition, out result, newValue))
            {
                return;
            }

            // Only failure results reach the callback; any other non-null result from TrySetValue
            // is dropped.
            ImportProcessFailedResultBase failResult = result as ImportProcessFailedResultBase;
            if (failResult != null)
            {
                onProcessOperationFailed(failResult);
            }
        }

        public override bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
        {
            // The current targets are read before anything changes; the loops below consume this
            // list until only the targets to remove are left.
            var existingRelations = GetExistingRelations(itemContainer);
            itemContainer.ResetRelations(itemContainer.ItemGuid, RelationType); //entire responsibility of the import processor to manage relations
            // ToArray runs the lazy lookup once, so the checks below repeat no provider calls; a
            // non-string newValue throws ArgumentException at this point.
            var relationsInfo = GetItemIdentifiersToBeRelated(newValue).ToArray(); //if newValue contains only white spaces result is empty collection

            // A part lacks a Guid only when its name matched nothing and
            // CreateMissingItemToBeRelated returned null; the first such name is reported along
            // with the Guids that did resolve.
            if (relationsInfo.Any(x => !x.Item1.HasValue))
            {
                string firstNotFoundValue = relationsInfo.First(x => !x.Item1.HasValue).Item2;

                Guid[] existingValues = relationsInfo.Where(x => x.Item1.HasValue).Select(x => x.Item1.Value).ToArray();

                result = new ValueNotFoundInTheModuleResult(itemContainer, fieldDefinition, firstNotFoundValue, RelatedFolderName, existingValues);
                return false;
            }

            // The first test catches one item listed twice, e.g. "Acme;Acme" both resolving to the
            // same Guid. The second catches one name matching several items. Guid literals carry a
            // null name and are left out of the second test. Every entry has a Guid by now, so
            // .Value below cannot throw.
            if (relationsInfo.GroupBy(x => x.Item1).Any(x => x.Count() > 1)
                || relationsInfo.Where(x => x.Item2 != null).GroupBy(x => x.Item2).Any(x => x.Select(y => y.Item1).Distinct().Count() > 1))
            {
                Guid[] relatedItemIdentifiers = relationsInfo.Select(x => x.Item1.Value).Distinct().ToArray();
                result = new AmbiguousRelatedItemResult(itemContainer, fieldDefinition, relatedItemIdentifiers);
                return false;
            }

            // Example: existing {A, B} and a cell listing B and C. B is found and dropped from the
            // list, C is added, and A, still in the list, is removed by the next loop.
            foreach (var relation in relationsInfo.Select(x => x.Item1.Value))
            {
                if (existingRelations.Contains(relation))
                {
                    existingRelations.Remove(relation); //remove it from the list so the relations are kept the same
                }
                else
                {
                    itemContainer.AddRelation(GetItemRelation(itemContainer, relation)); //add relations to the related Ids
                }
            }

            //remove relations which are not mentioned in Excel file anymore
            foreach (var relationToBeRemoved in existingRelations)
            {
                itemContainer.RemoveRelation(GetItemRelation(itemContainer, relationToBeRemoved));
            }

            result = null;
            return true;
        }

        public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out string formatedValue)
        {
            formatedValue = value;
            return true; //leave the value in its original format
        }

        /// <summary>
        /// The default returns null, so names with no matching item fail the row; an override can
        /// return the Guid of an item it creates.
        /// </summary>
        protected virtual Guid? CreateMissingItemToBeRelated(string itemName)
        {
            return null;
        }

        /// <summary>
        /// A null result from the manager counts as no relations; a fresh list is returned because
        /// TrySetValue removes entries from it.
        /// </summary>
        private List<Guid> GetExistingRelations(ImportItemContainer importItem)
        {
            var relationManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
            var existingRelations = relationManager.GetRelatedItemIdentifiers(importItem.Item.ItemGuid, RelationType, RelatedFolderName);
            var rels = existingRelations?.ToList() ?? new List<Guid>();
            return rels;
        }

        /// <summary>
        /// Builds the relation from the imported item to the target in RelatedFolderName, with
        /// RelationType and the current user; it is used both for adding and for removing.
        /// </summary>
        private UniqueRelation GetItemRelation(ImportItemContainer importItem, Guid itemGuid)
        {
            if (importItem == null)
            {
                throw new ArgumentNullException(nameof(importItem));
            }

            var itemRelation = new UniqueRelation(
                importItem.Item.ItemGuid,
                itemGuid,
                importItem.Item.FolderName,
                RelatedFolderName,
                permissionsManager.UserGuid,
                RelationType);

            return itemRelation;
        }

        /// <summary>
        /// Lazily yields one tuple per target: the Guid, or null if unresolved, and the source
        /// name, or null if the part was a Guid literal.
        /// </summary>
        private IEnumerable<Tuple<Guid?, string>> GetItemIdentifiersToBeRelated(object newValue)
        {
            var newValueAsString = newValue as string;
            if (newValueAsString == null)
            {
                throw new ArgumentException("Parameter value of string data type is expected", nameof(newValue));
            }

            // With separator ';' the text " A ; ;B " gives the parts "A" and "B"; the empty middle
            // part is skipped after trimming.
            foreach (var value in newValueAsString.Split(ValuesSeparator))
            {
                string trimedValue = value.Trim();

                if (string.IsNullOrEmpty(trimedValue))
                {
                    // skipping any empty values
                }
                else if (Utility.IsGuid(trimedValue))
                {
                    // A Guid literal is used directly, with no lookup in RelatedFolderName.
                    yield return new Tuple<Guid?, string>(new Guid(trimedValue), null);
                }
                else
                {
                    var categoryGuids = relatedItemsProvider.GetRelatedModuleItems(trimedValue, RelatedFolderName);

                    if (categoryGuids.IsEmpty())
                    {
                        var itemId = CreateMissingItemToBeRelated(trimedValue);
                        yield return new Tuple<Guid?, string>(itemId, trimedValue);
                    }
                    else
                    {
                        // A name matching several items yields all of them, which the ambiguity
                        // check in TrySetValue reports.
                        foreach (var categoryGuid in categoryGuids)
                        {
                            yield return new Tuple<Guid?, string>(categoryGuid, trimedValue);
                        }
                    }
                }
            }
        }
    }
}
