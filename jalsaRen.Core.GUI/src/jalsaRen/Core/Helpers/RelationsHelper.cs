using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;

using TableView = jalsaRen.Core.Xml.TableDefinition.TableView;

namespace jalsaRen.Core.Helpers
{
    /// <summary>
    /// A set of helping methods related to relations.
    /// </summary>
    internal static class RelationsHelper
    {
        #region Public Methods

        /// <summary> True if dataItemContainer.FolderName has general relation to the other item with identificator that 
        /// is the same as newRelatedItemIdentificator and if folder of the related item has general relation 
        /// definition to the dataItemContainer.FolderName. Returns false otherwise. </summary>
        public static bool CanKeepGeneralRelationOnDirectionalRelationIsBeingRemovedBetweenItems(IDataItemContainer dataItemContainer, ItemIdentificator newRelatedItemIdentificator)
        {
            // A missing relations control counts as having no general relation, so the method
            // returns false instead of throwing.
            IRelationsControl dataItemContainerRelationControl = dataItemContainer.RelationsControl;
            bool itemHasGeneralRelations = dataItemContainerRelationControl?.RelationItems.Items.Any(
                x => IsRelationItemGeneralRelation(x, newRelatedItemIdentificator.FolderName)) ?? false;

            if (!itemHasGeneralRelations)
            {
                return false;
            }

            // This second check runs only once the container holds a general relation to the other
            // folder, so both directions must be defined for the relation to stay.
            RelationItems newRelatedItemRelationsDefinition =
                dataItemContainer.FormManager.GetRelationItemsDefinition(newRelatedItemIdentificator.FolderName);

            // The check is symmetric: the related folder's definition must list the container's
            // folder as a general relation as well.
            bool relatedItemIsInGeneralRelationDefinitionWithContainerItem = newRelatedItemRelationsDefinition.Items.Any(
                x => IsRelationItemGeneralRelation(x, dataItemContainer.FolderName));

            if (!relatedItemIsInGeneralRelationDefinitionWithContainerItem)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Counts related records either through the grid data provider or through the module that
        /// owns the table, chosen by the view's data source type.
        /// </summary>
        public static int GetRelatedRecordsCount(RelationItem relationInfo, TableView tableView, IRelationGridParent parentOutlookForm)
        {
            switch (tableView.DataSourceType)
            {
                case DataSourceType.Standard:
                {
                    RelatedGridDataProvider relatedItemsProvider = new RelatedGridDataProvider(
                        parentOutlookForm.ItemStore,
                        tableView,
                        parentOutlookForm.ItemGuid,
                        relationInfo,
                        false);

                    int recordCount = relatedItemsProvider.GetCountRelatedItems();
                    return recordCount;
                }
                case DataSourceType.FromModule:
                {
                    // The module reads these exact key names, so renaming a key breaks the
                    // module-side count.
                    System.Collections.Hashtable parameteres = new System.Collections.Hashtable
                    {
                        {"ItemStore", parentOutlookForm.ItemStore},
                        {"ParentOutlookForm", parentOutlookForm},
                        {"RelationItem", relationInfo},
                        {"TableView", tableView}
                    };

                    // The module result is unboxed straight to int; any other returned type throws
                    // InvalidCastException.
                    return (int)ModuleManager.GetSupportForFunctionality(
                        relationInfo.TableName,
                        "GetRelatedRecordsCount",
                        parameteres);
                }
                default:
                    // Any data source type added later must get a branch here, or counting throws
                    // for it.
                    throw new System.NotImplementedException(
                    $"{nameof(DataSourceType)} {tableView.DataSourceType} not implemented.");
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Determines if the <paramref name="relationItem"/> is RelationItem that represents a General relation item definition
        /// with table name being equal to <paramref name="folderName"/> (folderName has general relation to the other item).
        /// </summary>
        internal static bool IsRelationItemGeneralRelation(RelationItem relationItem, string folderName)
        {
            // All three conditions must hold, and the relation type comparison is an exact,
            // case-sensitive match on "GENERAL".
            return relationItem.TableName == folderName && relationItem.AddExistRelation 
                && relationItem.AddExistRelationRelationType == "GENERAL";
        }

        #endregion Private Methods
    }
}
