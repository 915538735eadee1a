/*
 * Keeps a contact's full name and its name parts consistent. With no spreadsheet column mapped,
 * the full name is composed from the parts already on the item. With a column mapped, the cell is
 * parsed into first, middle and last name plus prefix and suffix; these are stored and then
 * recomposed into the full name. SatisfiedBy always returns true, so the processor runs for every
 * item whatever the columns.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Extensions;
using System.Data;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public class FillFullNameProcessor : CopyTextFieldsData
    {
        private readonly GlobalSettingsManager globalSettingsManager;
        private readonly EnumerationsManager enumerationsManager;

        public FillFullNameProcessor(
            IUserLicenseLocalItemStore itemStore,
            ContactFieldsProvider contactFieldsProvider)
            : base(itemStore, contactFieldsProvider.GetFullNameColumn())
        {
            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
            // Enumerations are read in the default language from the global settings.
            this.enumerationsManager = new EnumerationsManager(itemStore, false, globalSettingsManager.DefaultLanguage);
        }
        
        public override bool SatisfiedBy(DataColumnCollection dataColumns, bool isNewItem)
        {
            return true;
        }
        
        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, System.Action<ImportItemResults.ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            string fullName;
            
            if (string.IsNullOrEmpty(fieldDefinition.MappedExcelField))
            {
                fullName = NamingStandards.ComposeFullName(itemStore, itemContainer.Item);
                itemContainer.Item.SetString(fieldDefinition.InternalName, fullName);
                return;
            }

            var parser = new FullNameParser(itemContainer.GetOriginalDataValue(fieldDefinition), globalSettingsManager, itemStore);
            itemContainer.Item.SetString(NameFields.FirstName, parser.FirstName);
            itemContainer.Item.SetString(NameFields.LastName, parser.LastName);
            itemContainer.Item.SetString(NameFields.MiddleName, parser.MiddleName);
            itemContainer.Item.SetGuid("PrefixEn", parser.PrefixIdentifier);
            itemContainer.Item.SetGuid("SuffixEn", parser.SuffixIdentifier);
            // The stored full name is rebuilt from the parsed parts rather than copied from the
            // cell, so it follows the same naming standard as the composed case.
            itemContainer.Item.SetString(fieldDefinition.InternalName, NamingStandards.ComposeFullName(itemStore, parser.FirstName, parser.MiddleName, parser.LastName, parser.PrefixIdentifier, parser.SuffixIdentifier));
        }
    }
}
