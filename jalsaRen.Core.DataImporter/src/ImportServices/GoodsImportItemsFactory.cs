/*
 * Matches an imported goods row to a stored good, first through the base lookup and then by the
 * row's code together with its structure value, with GoodsHelper doing the store search. The goods
 * fields provider supplies which spreadsheet columns hold the code and the structure.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using System;
    using System.Data;
    using Data;
    using Core.Data.Helpers;
    using Extensions;
    using Core.Data;
    using Core.Extensions;
    using Core.Interfaces;
    using Core.Interfaces.DataImport;
    using Core.Interfaces.DataImport.Interfaces;

    internal class GoodsImportItemsFactory : ImportItemsFactory
    {
        private readonly GoodsFieldsProvider fieldsProvider;

        public GoodsImportItemsFactory(IUserLicenseLocalItemStore itemStore, GoodsFieldsProvider fieldsProvider,
            IImportBusinessObjectFactory importBusinessObjectFactory)
            : base(itemStore, "Goods", importBusinessObjectFactory)
        {
            this.fieldsProvider = fieldsProvider;
        }

        /// <summary>
        /// Null means the row is imported as a new good.
        /// </summary>
        protected override Guid? GetExistingItemIdentificator(DataRow dataRow, IImportFieldsProvider importFieldsProvider)
        {
            var itemIdentifier = base.GetExistingItemIdentificator(dataRow, importFieldsProvider);
            if (itemIdentifier.HasValue)
            {
                return itemIdentifier;
            }

            return this.GetItemIdentificatorByCodeAndStructure(dataRow, out itemIdentifier)
                ? itemIdentifier
                : null;
        }

        /// <summary>
        /// An unmapped code column or an empty trimmed code returns false without a search.
        /// Otherwise the trimmed structure cell, or null when that column is unmapped, goes with
        /// the code to GoodsHelper.GetGoodByCode, and a found good's Guid gives true. For example,
        /// the code " A1 " with no structure mapping searches for "A1" with a null structure.
        /// </summary>
        private bool GetItemIdentificatorByCodeAndStructure(DataRow dataRow, out Guid? goodIdentificator)
        {
            var codeColumnName = this.fieldsProvider.GetGoodCodeColumn()?.MappedExcelField;
            var code = !string.IsNullOrEmpty(codeColumnName) ? dataRow.GetString(codeColumnName, string.Empty).Trim() : null;
            if (string.IsNullOrEmpty(code))
            {
                goodIdentificator = null;
                return goodIdentificator.HasValue;
            }

            var structureColumnName = this.fieldsProvider.GetGoodStructureColumn()?.MappedExcelField;
            var structure = !string.IsNullOrEmpty(structureColumnName) ? dataRow.GetString(structureColumnName, string.Empty).Trim() : null;
            goodIdentificator = new GoodsHelper(itemStore)
                .GetGoodByCode(code, structure)
                ?.ItemGuid;

            return goodIdentificator.HasValue;
        }
    }
}
