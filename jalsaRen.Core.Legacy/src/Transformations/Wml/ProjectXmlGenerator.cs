/*
 * Exports a project as XML under a "Project" root element in the "Projects" folder. The
 * constructor resolves four related items once by relation name: customer, contact person,
 * supervisor and superior project. After the base item body they are written as elements of the
 * same names. Those names are also listed as ignored root-element fields, and the same items are
 * exposed to templates as system variables keyed by the upper-case relation names.
 */
using System.Collections.Generic;
using System.Xml;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Transformations.Wml
{
    public class ProjectXmlGenerator : BasicXmlGenerator
    {
        private const string ROOT_ELEMENT_NAME = "Project";
        private readonly OutlookItem _customer;
        private readonly OutlookItem _contactPerson;
        private readonly OutlookItem _supervisor;
        private readonly OutlookItem _superiorProject;

        #region Constructors

        public ProjectXmlGenerator(IUserLicenseLocalItemStore itemStore, string transformation, OutlookItem projectItem)
            : base(itemStore, transformation,
                ROOT_ELEMENT_NAME,
                projectItem,
                "Projects")
        {
            // All four lookups go through one RelationsManager built over the store passed in.
            var relationsManager = new Core.Data.RelationsManager(itemStore);
            _customer = relationsManager.GetSingleRelatedItem(projectItem.ItemGuid, "CUSTOMER");
            _contactPerson = relationsManager.GetSingleRelatedItem(projectItem.ItemGuid, "CONTACTPERSON");
            _supervisor = relationsManager.GetSingleRelatedItem(projectItem.ItemGuid, "SUPERVISOR");
            _superiorProject = relationsManager.GetSingleRelatedItem(projectItem.ItemGuid, "SUPERIORPROJECT");
        }

        #endregion

        #region C'tor overrides

        protected override void WriteItemData(XmlWriter writer, string namespacePrefix)
        {
            // Related items follow the base body in this fixed order.
            base.WriteItemData(writer, namespacePrefix);
            WriteItem(writer, namespacePrefix, _customer, "Customer");
            WriteItem(writer, namespacePrefix, _contactPerson, "ContactPerson");
            WriteItem(writer, namespacePrefix, _supervisor, "Supervisor");
            WriteItem(writer, namespacePrefix, _superiorProject, "SuperiorProject");
        }

        protected override IEnumerable<string> GetRootElementIgnoredFields()
        {
            return new[] { "Customer", "ContactPerson", "Supervisor", "SuperiorProject" };
        }

        protected override string GetExportToWordFileNameSetting()
        {
            return GlobalSettingsManager.ProjectsExportToWordFileName;
        }

        protected override Dictionary<string, OutlookItem> GetSystemVariables()
        {
            var systemVariables = base.GetSystemVariables();

            // Indexer assignment replaces any same key the base dictionary already holds instead
            // of throwing as Add would.
            systemVariables["SUPERIORPROJECT"] = _superiorProject;
            systemVariables["SUPERVISOR"] = _supervisor;
            systemVariables["CONTACTPERSON"] = _contactPerson;
            systemVariables["CUSTOMER"] = _customer;

            return systemVariables;
        }
        #endregion
    }
}
