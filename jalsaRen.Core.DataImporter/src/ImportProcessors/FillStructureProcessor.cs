/*
 * Imports the goods structure text and makes sure the field ends up holding an empty string rather
 * than null.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public class FillStructureProcessor : CopyTextFieldsData
    {
        
        public FillStructureProcessor(
            IUserLicenseLocalItemStore itemStore,
            GoodsFieldsProvider goodsFieldsProvider)
            : base(itemStore, goodsFieldsProvider.GetGoodStructureColumn())
        {
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition structureField, System.Action<ImportItemResults.ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            base.ProcessField(itemContainer, structureField, onProcessOperationFailed);

            // This runs after the base copy whether or not it reported a failure, so a field still
            // null after a blank or failed cell becomes an empty string.
            if (itemContainer.Item.GetString(structureField.InternalName) == null)
            {
                itemContainer.Item.SetString(structureField.InternalName, string.Empty);
            }

        }

    }
}
