/*
 * Creates relations from imported items to Marketing table items, using the marketing field from
 * the fields provider. CreateRelationsProcessor does the relation work, and these overrides fix
 * the table and the MARKETING relation type.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class MarketingFieldProcessor : CreateRelationsProcessor
    {
        public MarketingFieldProcessor(IUserLicenseLocalItemStore itemStore, IMarketingFieldsProvider fieldsProvider) : base(itemStore, fieldsProvider.GetMarketingField())
        {
        }
        protected override string GetRelatedTable(ImportFieldDefinition fieldDefinition)
        {
            return "Marketing";
        }

        protected override string GetRelationType(string folderName, ImportFieldDefinition fieldDefinition)
        {
            return "MARKETING";
        }
    }
}
