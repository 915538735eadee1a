/*
 * Exports a journal entry as XML under a "Journal" root element, stored in the "Journal" folder.
 * The constructor resolves four related items once by relation name: superior item, company,
 * contact and marketing. WriteItemData appends them after the base item body in that order.
 * GetRootElementIgnoredFields lists the same element names, and GetSystemVariables exposes the
 * same items to templates.
 */
using System.Collections.Generic;
using System.Xml;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Transformations.Wml
{
    public class JournalXmlGenerator : BasicXmlGenerator
    {
        private readonly OutlookItem _superiorItem;
        private readonly OutlookItem _company;
        private readonly OutlookItem _contact;
        private readonly OutlookItem _marketing;
        private const string ROOT_ELEMENT_NAME = "Journal";

        #region Constructors

        /// <summary>
        /// The definition argument is passed to the base as its transformation.
        /// </summary>
        public JournalXmlGenerator(IUserLicenseLocalItemStore itemStore, string definition, OutlookItem journalItem) 
            : base(itemStore, definition, 
                ROOT_ELEMENT_NAME, 
                journalItem, 
                "Journal")
        {
            var relationsManager = new Core.Data.RelationsManager(itemStore);
            _superiorItem = relationsManager.GetSingleRelatedItem(journalItem.ItemGuid, "SUPERIORITEM");
            _company = relationsManager.GetSingleRelatedItem(journalItem.ItemGuid, "COMPANY");
            _contact = relationsManager.GetSingleRelatedItem(journalItem.ItemGuid, "CONTACT");
            _marketing = relationsManager.GetSingleRelatedItem(journalItem.ItemGuid, "MARKETING");
        }

        #endregion

        #region C'tor overrides

        protected override void WriteItemData(XmlWriter writer, string namespacePrefix)
        {
            base.WriteItemData(writer, namespacePrefix);
            // The element order in the output follows these calls: SuperiorItem, Company, Contact,
            // then Marketing.
            WriteItem(writer, namespacePrefix, _superiorItem, "SuperiorItem");
            WriteItem(writer, namespacePrefix, _company, "Company");
            WriteItem(writer, namespacePrefix, _contact, "Contact");
            WriteItem(writer, namespacePrefix, _marketing, "Marketing");
        }

        protected override IEnumerable<string> GetRootElementIgnoredFields()
        {
            return new[] {"SuperiorItem", "Company", "Contact", "Marketing"};
        }

        protected override string GetExportToWordFileNameSetting()
        {
            return GlobalSettingsManager.JournalExportToWordFileName;
        }

        protected override Dictionary<string, OutlookItem> GetSystemVariables()
        {
            var systemVariables = base.GetSystemVariables();

            // The key is "SUPERIOR_ITEM" with an underscore, unlike the "SUPERIORITEM" key the
            // cart generator uses, so templates must use the spelling of the generator they run
            // under. Indexer assignment replaces any same key from the base.
            systemVariables["SUPERIOR_ITEM"] = _superiorItem;
            systemVariables["COMPANY"] = _company;
            systemVariables["CONTACT"] = _contact;
            systemVariables["MARKETING"] = _marketing;

            return systemVariables;
        }

        #endregion
    }
}
