/*
 * Sets the superior item of a journal item by finding the referenced item among projects and
 * leads, then storing it as a SUPERIORITEM relation. ProcessField takes the raw text from the
 * original import row and passes it to TrySetValue, which also accepts a Guid. A text value is
 * resolved by the related items provider in both folders and must match exactly one item across
 * them. A Guid must exist in one of the two folders. A null or empty value removes any existing
 * superior relation instead of adding one.
 */
using jalsaRen.Core.Constants;
using System;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class SuperiorItemFieldProcessor : CreateRelationsProcessor
    {
        /// <summary>
        /// Order matters for Guids: a Guid found in Projects is not looked up in Leads.
        /// </summary>
        private readonly string[] relatedFolderNames = new[] { Tables.Projects, Tables.Leads };

        public SuperiorItemFieldProcessor(IUserLicenseLocalItemStore itemStore, JournalFieldsProvider journalFieldsProvider)
            : base(itemStore, journalFieldsProvider.GetSuperiorItemField())
        {
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition relationField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            string originalRelatedItemIdentificator = itemContainer.GetOriginalDataValue(relationField);

            // The original, unparsed row value is used so that text is resolved in TrySetValue. A
            // failed result is cast to the failure base type for the callback.
            if(!TrySetValue(itemContainer, relationField, out IImportItemProcessorResult result, originalRelatedItemIdentificator))
            {
                onProcessOperationFailed((ImportProcessFailedResultBase)result);
            }
        }

        public override bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
        {
            ItemIdentificator relatedItem = null;

            if(newValue != null)
            {
                switch(newValue)
                {
                    case string stringValue:
                    {
                        // Empty text falls through with no related item, which clears the relation
                        // below.
                        if(string.IsNullOrEmpty(stringValue))
                        {
                            break;
                        }

                        ItemIdentificator[] possibleItems = null;

                        foreach (string relatedFolderName in relatedFolderNames)
                        {
                            Guid[] searchedItems = relatedItemsProvider.GetRelatedModuleItems(stringValue, relatedFolderName);

                            if(!searchedItems.IsEmpty())
                            {
                                // Ambiguity covers two cases: matches in a second folder, or
                                // several matches in one folder. Example: one project match plus
                                // one lead match gives AmbiguousRelatedItemResult.
                                if(!possibleItems.IsEmpty() || searchedItems.Length > 1)
                                {
                                    result = new AmbiguousRelatedItemResult(itemContainer, fieldDefinition);
                                    return false;
                                }

                                possibleItems = searchedItems.Select(x => new ItemIdentificator(x, relatedFolderName)).ToArray();
                            }
                        }

                        // Null here means neither folder returned any match.
                        if(possibleItems == null)
                        {
                            result = OnRelatedItemNotFound(itemContainer, fieldDefinition);
                            return false;
                        }

                        relatedItem = possibleItems.Single();
                        break;
                    }

                    case Guid guidValue:
                    {
                        foreach (string relatedFolderName in relatedFolderNames)
                        {
                            if (itemStore.ItemExists(guidValue, relatedFolderName))
                            {
                                relatedItem = new ItemIdentificator(guidValue, relatedFolderName);
                                break;
                            }
                        }

                        if(relatedItem == null)
                        {
                            result = OnRelatedItemNotFound(itemContainer, fieldDefinition);
                            return false;
                        }

                        break;
                    }

                    // Any other type, such as an int or a boxed bool, is rejected as an invalid
                    // format.
                    default:
                        result = CreateInvalidFormatResult(itemContainer, fieldDefinition, "Unexpected value data type");
                        return false;
                }
            }

            string relationType = GetRelationType(itemContainer.Item.FolderName, fieldDefinition);

            // No related item means the value was null or empty. The current user's existing
            // SUPERIORITEM relation, if any, is removed, and the result still counts as success.
            if(relatedItem == null)
            {
                var currentRelation = relationsManager.SearchUniqueRelation(itemContainer.Item.ItemGuid, relationType, itemStore.UserGuid);
                if(currentRelation != null)
                {
                    itemContainer.RemoveRelation(currentRelation);
                }
                result = CreateSuccessfulResult(itemContainer);
            }
            else
            {
                // The resolved identificator, carrying its folder (Projects or Leads), is passed
                // to CreateUniqueRelation.
                itemContainer.AddRelation(CreateUniqueRelation(itemContainer.Item, relatedItem, itemStore.UserGuid, relationType));
                result = CreateSuccessfulResult(itemContainer);
            }

            return result.Successful;
        }

        /// <summary>
        /// Null because the related folder is not fixed; TrySetValue resolves it per value among
        /// Projects and Leads.
        /// </summary>
        protected override string GetRelatedTable(ImportFieldDefinition fieldDefinition)
        {
            return null;
        }

        protected override string GetRelationType(string folderName, ImportFieldDefinition fieldDefinition)
        {
            return "SUPERIORITEM";
        }
    }
}
