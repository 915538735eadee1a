/*
 * Imports a project team as several users in one cell, separated by semicolons. The one-to-many
 * base creates a TEAM relation from the item to each user found in the Users table.
 */
using jalsaRen.Core.Constants;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class TeamFieldProcessor : CreateOneToManyRelationsProcessor
    {
        public TeamFieldProcessor(IUserLicenseLocalItemStore itemStore, ProjectsFieldsProvider projectsFieldsProvider)
            : base(itemStore, projectsFieldsProvider.GetTeamField())
        {
        }

        protected override string RelatedFolderName { get { return Tables.Users; } }
        protected override string RelationType { get { return RelationTypes.TEAM; } }
        public override char ValuesSeparator { get { return ';'; } }
    }
}
