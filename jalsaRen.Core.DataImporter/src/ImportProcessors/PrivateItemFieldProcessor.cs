/*
 * Imports the Private boolean field and adds a license check when an item is being made private.
 * The field definition is the provider's single field whose internal name is Private.
 * SingleOrDefault gives null when there is no such field and throws when there are several.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using System.Linq;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class PrivateItemFieldProcessor : CopyBooleanFieldsData
    {
        public PrivateItemFieldProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider)
            : base(itemStore, fieldsProvider.Fields.SingleOrDefault(x => x.InternalName == "Private"))
        {
        }

        public override bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
        {
            // Only a boxed true is license-checked. False, null, or a string such as "true" fail
            // Equals(newValue, true) and go straight to the base boolean copy.
            if (!Equals(newValue, true))
            {
                return base.TrySetValue(itemContainer, fieldDefinition, out result, newValue);
            }

            if (itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.Private, out LicenseRestriction loadedLicenseMaxValue))
            {
                result = new FunctionalityRestrictedResult(itemContainer, fieldDefinition, loadedLicenseMaxValue, "Reasons_CouldNotMakeItemPrivateFunctionalityRestricted");
                return false;
            }

            return base.TrySetValue(itemContainer, fieldDefinition, out result, newValue);
        }
    }
}
