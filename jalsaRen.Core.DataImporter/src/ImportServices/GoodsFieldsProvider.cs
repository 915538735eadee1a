/*
 * Caches the goods import field definitions by internal name in one dictionary, and exposes typed
 * getters for the name, code, structure and superior good fields.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using System.Collections.Generic;
    using Core.Interfaces;
    using Core.Interfaces.DataImport;

    public class GoodsFieldsProvider : ImportFieldsProvider
    {
        /// <summary>
        /// Keyed by internal name. Unlike the per-field caches in the other providers, a null
        /// lookup result is stored too, so a missing field is searched for only once.
        /// </summary>
        private readonly Dictionary<string, IImportFieldDefinition> columnDefinitions = new Dictionary<string, IImportFieldDefinition>();

        public GoodsFieldsProvider(IUserLicenseLocalItemStore itemStore) 
            : base(itemStore, "Goods")
        {
        }

        /// <summary>
        /// The good name role maps to the internal name FileAs.
        /// </summary>
        public IImportFieldDefinition GetGoodNameColumn()
        {
            return this.GetColumnDefinition("FileAs");
        }

        public IImportFieldDefinition GetGoodCodeColumn()
        {
            return this.GetColumnDefinition("Code");
        }

        public IImportFieldDefinition GetGoodStructureColumn()
        {
            return this.GetColumnDefinition("Structure");
        }

        public IImportFieldDefinition GetSuperiorGoodColumn()
        {
            return this.GetColumnDefinition("SuperiorGood");
        }

        /// <summary>
        /// Returns the stored entry when the name was seen before; otherwise it runs GetImportField
        /// with an exact match on the name and adds the result, even when that result is null.
        /// </summary>
        private IImportFieldDefinition GetColumnDefinition(string columnName)
        {
            if (this.columnDefinitions.TryGetValue(columnName, out var columnDefinition))
            {
                return columnDefinition;
            }

            this.columnDefinitions.Add(columnName, columnDefinition = this.GetImportField((x) => x.InternalName.Equals(columnName)));
            return columnDefinition;
        }
    }
}
