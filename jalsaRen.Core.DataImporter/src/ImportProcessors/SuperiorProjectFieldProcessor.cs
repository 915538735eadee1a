/*
 * Supplies the base relation processor with the superior project column, a fixed related table and
 * a fixed relation type, overriding only these two lookups.
 */
using jalsaRen.Core.Constants;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    /// <summary>
    /// Links a project to its parent project in the projects table with the SUPERIORPROJECT type.
    /// </summary>
    internal class SuperiorProjectFieldProcessor : CreateRelationsProcessor
    {
        /// <summary>
        /// The column to read comes from the projects fields provider and is handed to the base
        /// constructor.
        /// </summary>
        public SuperiorProjectFieldProcessor(IUserLicenseLocalItemStore itemStore, ProjectsFieldsProvider projectsFieldsProvider)
            : base(itemStore, projectsFieldsProvider.GetSuperiorProjectField())
        {
        }

        /// <summary>
        /// Fixed for every field, unlike the superior item processor, which returns null and
        /// searches two folders.
        /// </summary>
        protected override string GetRelatedTable(Data.ImportFieldDefinition fieldDefinition)
        {
            return Tables.Projects;
        }

        /// <summary>
        /// Both arguments are ignored, so every row gets the same relation type.
        /// </summary>
        protected override string GetRelationType(string folderName, Data.ImportFieldDefinition fieldDefinition)
        {
            return "SUPERIORPROJECT";
        }
    }
}
