/*
 * Wraps one spreadsheet row while it is imported into a folder. The constructor checks create or
 * edit permission, gets the business object from the factory, and either fills the compulsory
 * fields of a new item or loads the existing one. Processors then set fields on Item, read cell
 * values through GetOriginalDataValue, and queue side work: extra items, relations to add or
 * remove, enumeration value relations and team roles. SaveItem writes the item and then every
 * queue in a fixed order. Anything queued after it runs is not written by that call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Exceptions;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;

using JetBrains.Annotations;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.DataImporter.Data
{
    public class ImportItemContainer : IItemIdentificator
    {
        #region fields

        /// <summary>
        /// Built once from the item store in the constructor and used only by CheckPermissions.
        /// </summary>
        private readonly PermissionsManager permissionsManager;

        private readonly IImportBusinessObjectFactory importBusinessObjectFactory;

        /// <summary>
        /// Backing field for the ControlPermissions property, created on demand; null until a
        /// field's editability is first asked.
        /// </summary>
        private ControlPermissions controlPermissions;

        #endregion fields

        /// <summary>
        /// Extra items saved after the main item; filled by AddItemToCreate.
        /// </summary>
        private List<OutlookItem> outlookItemsToCreate = new List<OutlookItem>();

        /// <summary>
        /// Relations queued by AddRelation and saved in SaveItem. ResetRelations can drop entries
        /// before then.
        /// </summary>
        private List<UniqueRelation> relations = new List<UniqueRelation>();

        /// <summary>
        /// Relations queued by RemoveRelation for removal from the store. ResetRelations also
        /// prunes this list.
        /// </summary>
        private List<UniqueRelation> relationsToRemove = new List<UniqueRelation>();

        /// <summary>
        /// Enumeration value relations to save, queued by AddEnumValueRelation. ResetRelations
        /// leaves this list and the removal list below untouched.
        /// </summary>
        private List<EnumValuesRelation> enumValuesRelations = new List<EnumValuesRelation>();

        private List<EnumValuesRelation> enumValuesRelationsToRemove = new List<EnumValuesRelation>();

        /// <summary>
        /// Team roles queued by AddTeamRole; SaveItem assigns them last.
        /// </summary>
        private List<TeamRole> teamRolesToCreate = new List<TeamRole>();

        #region constructors

        /// <summary>
        ///     Creates an <see cref="ImportItemContainer" /> instance.
        /// </summary>
        /// <param name="importBusinessObjectFactory"></param>
        /// <param name="itemStore">An entry point for data operations.</param>
        /// <param name="originalData">An unaltered excel row that contains the original data.</param>
        /// <param name="existingItemGuid">
        ///     Will be used to load an existing item if provided; otherwise a new item is created in
        ///     memory.
        /// </param>
        /// <param name="processWorkflowActions">
        ///     When true; the item is validated and its before and after save actions are run when it is saved.
        /// </param>
        public ImportItemContainer(
            [NotNull] IImportBusinessObjectFactory importBusinessObjectFactory,
            [NotNull] IUserLicenseLocalItemStore itemStore,
            [NotNull] DataRow originalData,
            [NotNull] string folderName,
            Guid? existingItemGuid = null,
            bool processWorkflowActions = false,
            bool createCompanyWhileImportingContacts = false)
        {
            if (importBusinessObjectFactory == null)
            {
                throw new ArgumentNullException("importBusinessObjectFactory");
            }

            if (originalData == null)
            {
                throw new ArgumentNullException("originalData");
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // Both null and empty folder names throw here.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            ItemStore = itemStore;
            FolderName = folderName;
            this.importBusinessObjectFactory = importBusinessObjectFactory;
            OriginalData = originalData;
            ProcessWorkflowActions = processWorkflowActions;
            CreateCompanyWhileImportingContacts = createCompanyWhileImportingContacts;
            permissionsManager = PermissionsManager.Create(itemStore);
            // Runs last, because CreateImportOutlookItem uses ItemStore, permissionsManager and
            // the factory assigned above. The factory receives this container while its Item is
            // still null.
            Item = CreateImportOutlookItem(this, folderName, existingItemGuid);
        }

        #endregion constructors

        #region properties

        public string FolderName { get; }

        public Guid ItemGuid
        {
            get
            {
                return Item.ItemGuid;
            }
        }

        public IEnumerable<OutlookItem> OutlookItemsToCreate
        {
            get
            {
                return this.outlookItemsToCreate;
            }
        }

        public IEnumerable<UniqueRelation> Relations
        {
            get
            {
                return this.relations;
            }
        }

        public IEnumerable<UniqueRelation> RelationsToRemove
        {
            get
            {
                return this.relationsToRemove;
            }
        }

        private IEnumerable<EnumValuesRelation> EnumValuesRelations
        {
            get
            {
                return this.enumValuesRelations;
            }
        }

        private IEnumerable<EnumValuesRelation> EnumValuesRelationsToRemove
        {
            get
            {
                return this.enumValuesRelationsToRemove;
            }
        }

        private IEnumerable<TeamRole> TeamRoleContainers
        {
            get
            {
                return this.teamRolesToCreate;
            }
        }

        public IImportBusinessObject Item { get; }

        /// <summary>
        ///     A row from Excel worksheet containing original data.
        /// </summary>
        public DataRow OriginalData { get; }

        /// <summary>
        ///     A row number of Excel worksheet containing original data.
        /// </summary>
        public long ExcelRowNumber
        {
            get
            {
                // Reads the cell named by ExcelDataReader.RowNumberColumnName. The cell must hold
                // a boxed long, because the cast unboxes; any other type, DBNull included, throws
                // InvalidCastException.
                return (long)OriginalData[ExcelDataReader.RowNumberColumnName];
            }
        }

        public IUserLicenseLocalItemStore ItemStore { get; }

        public bool CreateCompanyWhileImportingContacts { get; }

        public bool ProcessWorkflowActions { get; }

        private ControlPermissions ControlPermissions
        {
            get
            {
                // Created on first use and reused for every later IsFieldEditable call on this
                // container.
                return this.controlPermissions ?? (this.controlPermissions = new ControlPermissions(ItemStore));
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// A throw at any step leaves the writes made before it in the store; nothing here undoes
        /// them.
        /// </summary>
        public void SaveItem()
        {
            if (ProcessWorkflowActions)
            {
                // Both checks run before anything is written, so a failure here leaves the store
                // untouched.
                if (!Item.Validate())
                {
                    throw new InvalidOperationException("Validation should be already done by import processors");
                }

                if (!Item.OnBeforeSave())
                {
                    throw new InvalidOperationException("OnBeforeSave actions should be checked by import processors");
                }
            }

            // Runs on every save, whether or not workflow actions are processed, and before the
            // type check below.
            var currencyExchange = new CurrencyExchangeRateHelper(ItemStore, false);
            currencyExchange.SetEmptyPriceChangedFields(Item);

            // The pattern match checks the type and also yields the OutlookItem that the store
            // save needs.
            if (!(Item is OutlookItem item))
            {
                throw new InvalidOperationException("Item is expected to be instance of OutlookItem type");
            }

            // The return value is ignored, since the private overload either returns true or
            // throws.
            SaveItem(item);

            // After-save actions run once the main item is stored and before any queued side work
            // is written.
            if (ProcessWorkflowActions)
            {
                Item.OnAfterSave();
            }

            // Unlike the main item, a false result from these saves is not checked.
            foreach (OutlookItem outlookItem in OutlookItemsToCreate)
            {
                ItemStore.SaveItem(outlookItem);
            }

            foreach (UniqueRelation relation in Relations)
            {
                relation.SaveRelation(ItemStore);
            }

            // Removals are applied after all additions, so when the same relation sits in both
            // lists, the removal runs last.
            foreach (UniqueRelation relation in RelationsToRemove)
            {
                relation.RemoveRelation(ItemStore);
            }

            foreach (EnumValuesRelation enumValuesRelation in EnumValuesRelations)
            {
                enumValuesRelation.SaveRelation(ItemStore);
            }

            foreach (EnumValuesRelation relation in EnumValuesRelationsToRemove)
            {
                relation.RemoveRelation(ItemStore);

            }

            // Team roles come after the relation loops. A TEAM relation queued in Relations for
            // the same project and user is therefore already stored when SaveRole looks for it. A
            // false result aborts with an exception.
            foreach (TeamRole teamRole in TeamRoleContainers)
            {
                if (!teamRole.SaveRole(ItemStore))
                {
                    throw new InvalidOperationException("Team role could not be assigned");
                }
            }
        }

        /// <summary>
        /// On ItemConflictException it reloads the stored copy, copies its ItemVersion onto this
        /// item and tries the save again. This repeats for as long as each attempt conflicts.
        /// </summary>
        private bool SaveItem(OutlookItem item)
        {
            try
            {
                // A plain false from the store is not retried; only a conflict exception is.
                if (false == ItemStore.SaveItem(item))
                {
                    throw new InvalidOperationException("Item could not be saved");
                }
            }
            catch (ItemConflictException)
            {
                OutlookItem existingItem = ItemStore.LoadItem(item.ItemGuid, item.FolderName);
                item["ItemVersion"] = existingItem["ItemVersion"];
                return SaveItem(item);
            }

            return true;
        }

        public void AddItemToCreate(OutlookItem item)
        {
            this.outlookItemsToCreate.Add(item);
        }

        public void AddRelation(UniqueRelation relation)
        {
            this.relations.Add(relation);
        }

        public void AddTeamRole(TeamRole teamRole)
        {
            this.teamRolesToCreate.Add(teamRole);
        }

        /// <summary>
        /// Passes the field's internal name and whether the item is new, so the answer can differ
        /// between creating and editing.
        /// </summary>
        internal bool IsFieldEditable([NotNull] ImportFieldDefinition fieldDefinition)
        {
            return this.ControlPermissions.IsFieldEditable(Item, fieldDefinition.InternalName, Item.IsNewItem);
        }

        public void RemoveRelation(UniqueRelation relation)
        {
            this.relationsToRemove.Add(relation);
        }

        /// <summary>
        /// Drops every pending relation of the given type that involves the item on either side,
        /// from both the add queue and the remove queue. For example, resetting type T for Guid G
        /// removes queued (G, X, T) and (X, G, T) but keeps (G, X, U). Enumeration value relations
        /// and relations already in the store are untouched.
        /// </summary>
        internal void ResetRelations(Guid itemGuid, string relationType)
        {
            // This local holds both lists, not just the removal queue.
            var relationsToRemove = new[] { relations, this.relationsToRemove };
            foreach (List<UniqueRelation> collection in relationsToRemove)
            {
                // ToArray takes the matches first, because removing from a List while enumerating
                // it would throw InvalidOperationException.
                foreach (UniqueRelation relation in
                    collection.Where(x => (x.ItemGuid1 == itemGuid || x.ItemGuid2 == itemGuid)
                                          && x.RelationType == relationType).ToArray())
                {
                    collection.Remove(relation);
                }
            }
        }

        internal void AddEnumValueRelation(EnumValuesRelation newEnumValuesRelation)
        {
            this.enumValuesRelations.Add(newEnumValuesRelation);
        }

        internal void RemoveEnumValueRelation(EnumValuesRelation relationToRemove)
        {
            this.enumValuesRelationsToRemove.Add(relationToRemove);
        }

        /// <summary>
        /// Returns null for a field with no mapped column, so callers can tell an unmapped field
        /// from an empty cell, which yields an empty string.
        /// </summary>
        public string GetOriginalDataValue([NotNull] ImportFieldDefinition field)
        {
            if (field.MappedExcelField == null)
            {
                return null;
            }

            return GetOriginalDataValue(field.MappedExcelField);
        }

        /// <summary>
        /// Resolves a field name through the provider to its spreadsheet caption. An unknown name
        /// throws here instead of returning null, unlike the other overloads.
        /// </summary>
        public string GetOriginalDataValue([NotNull] ImportFieldsProvider importFieldsProvider, [NotNull] string field)
        {
            string excelColumnCaption = importFieldsProvider.GetExcelColumnCaption(field);
            if (excelColumnCaption == null)
            {
                throw new InvalidOperationException("'" + field + "' is unknown field name");
            }

            return GetOriginalDataValue(excelColumnCaption);
        }

        /// <summary>
        /// A missing column gives null. A present cell is converted with ToString and trimmed, so a
        /// DBNull cell becomes an empty string and " 5 " becomes "5".
        /// </summary>
        private string GetOriginalDataValue([NotNull] string columnName)
        {

            // If the field is not mapped, return null
            if (OriginalData == null || !OriginalData.Table.Columns.Contains(columnName))
            {
                return null;
            }

            return OriginalData[columnName]?.ToString().Trim();
        }

        private IImportBusinessObject CreateImportOutlookItem(
            ImportItemContainer importItemContainer,
            string folderName,
            Guid? existingItemGuid = null)
        {
            IImportBusinessObject item = importBusinessObjectFactory.GetBusinessObjectForImport(importItemContainer, folderName, existingItemGuid);

            // No Guid means a new item, which needs create permission on the folder. A Guid means
            // edit permission, checked against the item object. Either failure throws
            // InsufficientPermissionsException before any field is set.
            CheckPermissions(item, !existingItemGuid.HasValue ? ModulePermission.mpCreate : ModulePermission.mpEdit);

            if (!existingItemGuid.HasValue)
            {
                ItemManager.SetCreatedItemCompulsoryFields(item, ItemStore.UserGuid);
            }
            else
            {
                // The load happens after the edit permission check, so that check sees the object
                // as the factory returned it.
                item.LoadFromDatabase();
            }

            // Runs for both new and loaded items, after the branch above, with the same user Guid.
            ItemManager.SetChangedItemCompulsoryFields(item, ItemStore.UserGuid);
            return item;
        }

        private void CheckPermissions(
            [NotNull] IPermissionItem item,
            ModulePermission modulePermission)
        {
            switch (modulePermission)
            {
                case ModulePermission.mpCreate:
                    if (!permissionsManager.CanCreateItemsInModule(item.FolderName))
                    {
                        throw new InsufficientPermissionsException(
                            item.FolderName, ModulePermission.mpCreate);
                    }

                    break;
                case ModulePermission.mpEdit:
                    if (!permissionsManager.RequestModulePermission(
                        ModulePermission.mpEdit, item))
                    {
                        throw new InsufficientPermissionsException(
                            item.FolderName, ModulePermission.mpEdit);
                    }

                    break;
                // CreateImportOutlookItem passes only create or edit. Any other value throws
                // NotImplementedException.
                default:
                    throw new NotImplementedException(
                        string.Format("'{0}' is unexpected module permission.", modulePermission));
            }
        }

        #endregion methods
    }
}
