/*
 * Decides whether an item's status may be changed under the loaded license. The checks run in
 * order: the item-type count limit, whether the item's own type is inactive, the basic custom
 * workflow definitions limit, and finally advanced workflow definitions. The first check that
 * fails returns true. Its functionality and restriction are left in the out values, together with
 * itemsCount (item-type check only) and restrictionTip (inactive-type and non-limiting advanced
 * cases only). These out values match the parameters of FunctionalityLockedRepositoryItem's first
 * constructor. The item's type is read from the item store by its guid.
 */
using System;
using System.Data;
using System.Linq;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.RepositoryItems
{
    internal class ItemStatusGridLookUpEditRepositoryItem : AutoSaveRepositoryItemGridLookUpEdit
    {
        private readonly TableColumn columnDefinition;
        private readonly ILocalItemStore itemStore;

        private readonly EnumerationsManager enumerationsManager;

        public ItemStatusGridLookUpEditRepositoryItem(TableColumn columnDefinition, ILocalItemStore itemStore)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException(nameof(columnDefinition));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.columnDefinition = columnDefinition;
            this.itemStore = itemStore;
            enumerationsManager = new EnumerationsManager(itemStore, true);
        }

        public bool IsFunctionalityRestrictedByLicence(
            ItemIdentificator itemIdentificator, 
            out LicenseRestriction restriction, 
            out Functionality functionality, 
            out int itemsCount, 
            out string restrictionTip)
        {
            // itemsCount stays -1 when the item-type count is never taken. restrictionTip stays
            // null unless a check supplies its own message.
            itemsCount = -1;
            restrictionTip = null;

            // The enumeration to count is the workflow parent type when one is set. Otherwise it
            // is mapped from the column's enum type, so Absence becomes VacationType.
            var parentType = !string.IsNullOrEmpty(columnDefinition.WorkflowParentType)
                ? columnDefinition.WorkflowParentType
                : GetTypeEnumName(columnDefinition.EnumType);
            
            // functionality is assigned inside each call, so on return it names the last check
            // reached. restriction behaves the same way.
            if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(functionality = Functionality.ItemTypes, out restriction) 
                && restriction.IsLimiting)
            {
                // For example, with CurrentLimit 4 and five non-system types, 5 > 4 returns true
                // with functionality ItemTypes and itemsCount 5.
                itemsCount = enumerationsManager
                    .LoadEnumeration(parentType, true)
                    .Count(x => !x.IsSystem);

                if (itemsCount > restriction.CurrentLimit)
                {
                    return true;
                }
            }

            // A null guid, returned when the item is not found, skips this check. Otherwise, a
            // type whose enum value is not visible locks the status with its own tip.
            var itemTypeGuid = GetItemTypeGuid(itemIdentificator);
            if (itemTypeGuid != null && !enumerationsManager.GetEnumValueItem(itemTypeGuid.Value, parentType).Visible)
            {
                restrictionTip = this.GetResourceString("StatusOfItemWithInactiveTypeCouldNotBeChanged");
                return true;
            }
            
            // Both counts are fetched once, before the basic and advanced workflow checks that
            // compare them.
            BasicWorkflowManager.GetCustomWorkflowDefinitionsCount(columnDefinition.WorkflowParentType ?? columnDefinition.EnumType, itemStore, out var basicWorkflowDefinitionsCount, out var advancedWorkflowDefinitionsCount);
                
            if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(functionality = Functionality.CustomWorkflowDefinitionsLimit, out restriction) 
                && restriction.IsLimiting)
            {
                if (basicWorkflowDefinitionsCount > restriction.CurrentLimit)
                {
                    return true;
                }
            }

            if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(functionality = Functionality.AdvancedWorkflowDefinitions, out restriction))
            {
                if (restriction.IsLimiting)
                {
                    if (advancedWorkflowDefinitionsCount > restriction.CurrentLimit)
                    {
                        return true;
                    }
                }
                else
                {
                    // A non-limiting restriction allows no advanced definitions at all. Even one
                    // definition locks the status, with a tip that joins the feature message and
                    // the upgrade hint.
                    if (advancedWorkflowDefinitionsCount > 0)
                    {
                        restrictionTip =
                            this.GetResourceString("AdvancedWorkflowDefinitionsRestricted") +
                            Environment.NewLine + Environment.NewLine +
                            this.GetSharedResourceString("LicenseUpgradeToUnlockFeatureTip");
                        
                        return true;
                    }
                }
            }
            
            // When no check fails, the out values keep what the last check assigned:
            // AdvancedWorkflowDefinitions and its restriction.
            return false;
        }

        private Guid? GetItemTypeGuid(ItemIdentificator itemIdentificator)
        {
            // Only the item-type field of the single item matching the guid in its folder is read.
            // When nothing is found, the error is logged and null is returned.
            var itemTypeFieldName = CommonSystemFields.GetItemTypeFieldName(itemIdentificator.FolderName);

            var resultSet = itemStore.SearchItemsIntoDataSet($"{CommonSystemFields.ItemGuid} = @ItemID", itemIdentificator.FolderName, new[]
            {
                new DbQueryParameter($"@{CommonSystemFields.ItemGuid}", itemIdentificator.ItemGuid), 
            }, fields: itemTypeFieldName);

            if (!resultSet.DataSetHasData())
            {
                Logger.LogError($"Could not load item with {CommonSystemFields.ItemGuid} = '{itemIdentificator.ItemGuid}' in folder = '{itemIdentificator.FolderName}'");
                return null;
            }
            
            return resultSet.GetFirstRow().GetGuid(itemTypeFieldName);
        }

        private string GetTypeEnumName(string workflowEnumType)
        {
            // Maps a workflow enum type to the enumeration that holds its item types. Values other
            // than the two listed throw.
            switch (workflowEnumType)
            {
                case "Absence":
                    return "VacationType";
                case "Bonus":
                    return "BonusType";
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
