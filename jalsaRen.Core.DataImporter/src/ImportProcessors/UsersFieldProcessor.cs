/*
 * Imports a lead's users field as a semicolon-separated list. The one-to-many base relates the
 * item to each listed user in the Users table with a GENERAL relation.
 */
using jalsaRen.Core.Constants;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class UsersFieldProcessor : CreateOneToManyRelationsProcessor
    {
        protected override string RelatedFolderName { get { return Tables.Users; } }
        protected override string RelationType { get { return RelationTypes.GENERAL; } }
        public override char ValuesSeparator { get { return ';'; } }

        public UsersFieldProcessor(IUserLicenseLocalItemStore itemStore, LeadFieldsProvider leadFieldsProvider) : base(itemStore, leadFieldsProvider.GetUsersField())
        {
        }
    }
}
