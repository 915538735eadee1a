/*
 * Specializes the general relations processor for relation fields that point to Companies. Lookups
 * go through a companies provider, and the related table is always Companies. The relation type
 * comes from the field, or from the item's folder when the field gives none.
 */
using System.Linq;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    public class CreateRelationsToCompaniesProcessor : CreateRelationsProcessor
    {
        /// <summary>
        /// Takes the field definitions as given, without the Companies filter that the other
        /// constructor applies.
        /// </summary>
        public CreateRelationsToCompaniesProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition importFieldDefinition)
            : base(itemStore, importFieldDefinition)
        {
        }

        /// <summary>
        /// Takes the not yet reserved relation fields to companies, before the general relations
        /// processor takes the rest.
        /// </summary>
        public CreateRelationsToCompaniesProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider)
            : base(itemStore, GetUnreserved(fieldsProvider.GetRelationFields())?.Where(x => ((ImportFieldDefinition)x).RelatedTable == Tables.Companies).ToArray())
        {
        }


        protected override IRelatedItemsProvider CreateRelatedItemsProvider(ILocalItemStore itemStore)
        {
            return new RelatedCompaniesProvider(itemStore);
        }

        protected override string GetRelatedTable(ImportFieldDefinition fieldDefinition)
        {
            return Tables.Companies;
        }

        protected override string GetRelationType(string folderName, ImportFieldDefinition fieldDefinition)
        {
            // A field's own RelationType takes priority; a null or empty one falls back to the
            // company relation type derived from the folder name.
            return string.IsNullOrEmpty(fieldDefinition.RelationType)
                      ? Relation.GetCompanyRelationType(folderName)
                      : fieldDefinition.RelationType;
        }
    }
}
