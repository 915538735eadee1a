/*
 * Exports a contact item as XML under a "Contact" root element and appends the contact's related
 * company after the base item body. The company is resolved once in the constructor: its guid is
 * found among the "Companies" relations and that item is then loaded from the store.
 */
using System.Collections.Generic;
using System.Xml;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Transformations.Wml
{
    public class ContactXmlGenerator : BasicXmlGenerator
    {
        private const string ROOT_ELEMENT_NAME = "Contact";
        private readonly OutlookItem _company;

        #region Constructors

        public ContactXmlGenerator(IUserLicenseLocalItemStore itemStore, string transformation, OutlookItem contactItem) 
            : base(itemStore, 
                transformation, 
                ROOT_ELEMENT_NAME, 
                contactItem, 
                "Contacts")
        {

            var relationsManager = new Core.Data.RelationsManager(ItemStore);

            // With no company relation the guid is null and _company stays null; WriteItemData
            // still passes it on to WriteItem.
            var companyGuid = relationsManager.GetSingleRelatedItemGuid(contactItem.ItemGuid, "COMPANY", "Companies");
            if (companyGuid != null)
            {
                _company = itemStore.LoadItem(companyGuid.Value, "Companies");
            }
        }

        #endregion

        #region C'tor overrides

        protected override void WriteItemData(XmlWriter writer, string namespacePrefix)
        {
            base.WriteItemData(writer, namespacePrefix);
            WriteItem(writer, namespacePrefix, _company, "Company");
        }

        protected override IEnumerable<string> GetRootElementIgnoredFields()
        {
            // Matches the "Company" element name written for the related item.
            return new[] {"Company"};
        }

        protected override string GetExportToWordFileNameSetting()
        {
            return GlobalSettingsManager.ContactsExportToWordFileName;
        }

        #endregion
    }
}
