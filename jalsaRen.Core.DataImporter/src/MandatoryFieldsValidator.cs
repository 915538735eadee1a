using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Constants;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.DataImporter
{
    /// <summary>
    /// Checks mandatory and unique-field rules on the main item and on the extra items to be
    /// created. Missing values and fields the user may not edit are reported as separate result
    /// types.
    /// </summary>
    public class MandatoryFieldsValidator
    {
        private readonly IUserLicenseLocalItemStore itemStore;
        private readonly IImportFieldsProvider importFieldsProvider;
        private readonly ImportItemContainer itemContainer;
        private readonly jalsaRen.Core.Data.ControlPermissions controlPermissions;

        /// <summary>
        /// Create an instance of MandatoryFieldsValidator
        /// </summary>
        /// <param name="itemStore">A store instance for getting access to relation container</param>
        /// <param name="importFieldsProvider">A provider containing field informations</param>
        /// <param name="itemContainer">A container containing a main item</param>
        public MandatoryFieldsValidator(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider,
            ImportItemContainer itemContainer)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (importFieldsProvider == null)
            {
                throw new ArgumentNullException(nameof(importFieldsProvider));
            }

            if (itemContainer == null)
            {
                throw new ArgumentNullException(nameof(itemContainer));
            }

            this.itemStore = itemStore;
            this.importFieldsProvider = importFieldsProvider;
            this.itemContainer = itemContainer;

            this.controlPermissions = new jalsaRen.Core.Data.ControlPermissions(itemStore);
        }

        /// <summary>
        /// A method for checking a validity of mandatory fields of the importItemContainer
        /// </summary>
        /// <param name="importItemFailedResults">When valid, it returns a null. Otherwise it will contain an array of check failure results</param>
        /// <returns>Whether the method was successful (true if the input item is valid)</returns>
        public bool Validate(out ImportProcessFailedResultBase[] importItemFailedResults)
        {
            var failedImportItemResults = new List<ImportProcessFailedResultBase>();
            importItemFailedResults = null;

            // Check the current unit
            CheckMandatoryRules(itemContainer.Item, importFieldsProvider, failedImportItemResults);

            // Check extra units
            foreach (OutlookItem outlookItem in itemContainer.OutlookItemsToCreate)
            {
                // Items whose folder has no table definition are skipped without any error.
                TableDefinition tableDefinition = ModuleManager.GetTableDefinition(this.itemStore, outlookItem.FolderName);

                if (tableDefinition == null)
                {
                    continue;
                }

                var provider = new ImportFieldsProvider(itemStore, outlookItem.FolderName, tableDefinition);

                CheckMandatoryRules(outlookItem, provider, failedImportItemResults);
            }

            if (failedImportItemResults.IsEmpty())
            {
                return true;
            }

            importItemFailedResults = failedImportItemResults.ToArray();
            return false;
        }

        /// <summary>
        /// Check all mandatory fields in the dataItem
        /// </summary>
        /// <param name="dataItem">A data item to be checked</param>
        /// <param name="importFieldsProvider">A field provider containing mandatory information</param>
        /// <param name="failedImportItemResults">A failed results</param>
        private void CheckMandatoryRules(IDataItem dataItem, IImportFieldsProvider importFieldsProvider,
            List<ImportProcessFailedResultBase> failedImportItemResults)
        {
            IEnumerable<IImportFieldDefinition> mandatoryFields;

            // If a unit is new just check all mandatory fields
            // If a unit is not new, only check for mandatory fields that have already been mapped
            if (dataItem is IImportBusinessObject importItem && !importItem.IsNewItem)
            {
                mandatoryFields = importFieldsProvider.Fields
                    .Where(x => !string.IsNullOrEmpty(x.MappedExcelField));
            }
            else
            {
                mandatoryFields = importFieldsProvider.Fields;
            }
            
            // Check all relevant mandatory fields
            // Verify whether each mandatory field contain a value
            foreach (ImportFieldDefinition mandatoryField in mandatoryFields)
            {
                //Skip BusinessCardId and ContactPersonId, because they are hidden in Business Card folder, so user cant move those fields
                if (CommonSystemFields.Collection.Contains(mandatoryField.InternalName))
                {
                    continue;
                }

                // Check if the field is mandatory
                var columnMandatoryType = controlPermissions.GetControlMandatoryType(importFieldsProvider.FolderName, mandatoryField.InternalName);

                switch (columnMandatoryType)
                {
                    case ColumnMandatoryType.No:
                        continue;

                    case ColumnMandatoryType.FormOnly:
                        // FormOnly rules apply only in forms, so import ignores them.
                        continue;

                    case ColumnMandatoryType.FormAndObject:
                        if (IsFilled(mandatoryField, dataItem))
                        {
                            continue;
                        }

                        break;

                    case ColumnMandatoryType.UniqueFormAndObject:
                        if (CheckIfValueIsUnique(mandatoryField, dataItem))
                        {
                            continue;
                        }
                        break;

                    default: 
                        // Any new ColumnMandatoryType member must get a case here, or validation
                        // throws.
                        throw new NotImplementedException($"'{columnMandatoryType}' is unexpected mandatory type");
                }

                // Check whether the mandatory field is editable
                if (itemContainer.IsFieldEditable(mandatoryField))
                {
                    // The folder name is reported only when the failing item is in a different
                    // folder from the main provider.
                    string folderName = (this.importFieldsProvider.FolderName == ((IItemIdentificator)dataItem).FolderName) ? null : ((IItemIdentificator)dataItem).FolderName;
                    failedImportItemResults.Add(new RequiredValueIsMissingResult(columnMandatoryType, itemContainer, mandatoryField, folderName));
                }
                else
                {
                    failedImportItemResults.Add(new InsufficientPermissionsResult(itemContainer, mandatoryField));
                }
            }
        }

        /// <summary>
        /// Check whether a dataItem field is filled or will be filled
        /// </summary>
        /// <param name="field">A field to be checked</param>
        /// <param name="dataItem">A data item corresponds to the field</param>
        /// <returns></returns>
        private bool IsFilled(ImportFieldDefinition field, IDataItem dataItem)
        {
            // Only OutlookItem is supported. Any other IDataItem throws.
            if (!(dataItem is OutlookItem outlookItem))
            {
                throw new ArgumentException($"{nameof(dataItem)} has to be instance of {nameof(OutlookItem)} type", nameof(dataItem));
            }

            if (!field.IsRelationField)
            {
                return outlookItem.IsValueSet(field.InternalName);
            }

            if (field.TableColumn.IsUnboundItemEnabledRelationField()
                && outlookItem.IsValueSet(field.InternalName))
            {
                //The field has multi-valued relation, but is used to show related items on form level
                return true;
            }

            // Pending relation additions and removals in the container are taken into account, so
            // a relation that is about to be set counts as filled.
            return ImportItemHelper.IsRelationSet(itemStore, itemContainer.Relations, itemContainer.RelationsToRemove, field.RelationType, ((IItemIdentificator)dataItem).ItemGuid);
        }

        /// <summary>
        /// Check if an item for the given field will be unique
        /// </summary>
        /// <param name="field">A field to be checked</param>
        /// <param name="dataItem">A data item corresponds to the field</param>
        /// <returns></returns>
        private bool CheckIfValueIsUnique(ImportFieldDefinition field, IDataItem dataItem)
        {
            // An empty value also fails the unique rule.
            if (!IsFilled(field, dataItem))
            {
                return false;
            }

            // The value is read from the checked item, which may be the main item or an extra item.
            var checkedItem = (OutlookItem)dataItem;
            var value = ((IIndexableDataItem)checkedItem)[field.InternalName];
            return MandatoryRuleValidationHelper.CheckIfValueIsUnique(this.itemStore, checkedItem, field.InternalName, value);
        }
    }
}
