/*
 * Links imported items to a superior item in the Goods table, taking the column from the goods
 * fields provider. CreateRelationsProcessor does the relation work, and these overrides fix the
 * Goods table and the SUPERIORGOOD relation type.
 */
using jalsaRen.Core.Constants;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class SuperiorGoodFieldProcessor : CreateRelationsProcessor
    {
        public SuperiorGoodFieldProcessor(IUserLicenseLocalItemStore itemStore, GoodsFieldsProvider goodsFieldsProvider)
            : base(itemStore, goodsFieldsProvider.GetSuperiorGoodColumn())
        {
        }

        protected override string GetRelatedTable(Data.ImportFieldDefinition fieldDefinition)
        {
            return Tables.Goods;
        }

        protected override string GetRelationType(string folderName, Data.ImportFieldDefinition fieldDefinition)
        {
            return "SUPERIORGOOD";
        }
    }
}
