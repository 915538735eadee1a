/*
 * Exports a lead as XML under a "Lead" root element in the "Leads" folder and appends the related
 * customer and contact person after the base item body. Both are resolved once in the constructor
 * by relation name. They are reused for output, for system variables, and for the two text fields
 * overridden in GetXmlFieldValue. That override changes only fields of the lead itself, so
 * CustomerText and ContactPersonText follow the related items when these exist.
 */
using System.Collections.Generic;
using System.Xml;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Transformations.Wml
{
    public class LeadXmlGenerator : BasicXmlGenerator
    {
        private readonly OutlookItem _customer;
        private readonly OutlookItem _contactPerson;
        private const string ROOT_ELEMENT_NAME = "Lead";

        #region Constructors

        public LeadXmlGenerator(IUserLicenseLocalItemStore itemStore, string transformation, OutlookItem leadItem) 
            : base(itemStore, transformation, 
                ROOT_ELEMENT_NAME, 
                leadItem, 
                "Leads")
        {
            var relationsManager = new Core.Data.RelationsManager(itemStore);
            _customer = relationsManager.GetSingleRelatedItem(leadItem.ItemGuid, "CUSTOMER");
            _contactPerson = relationsManager.GetSingleRelatedItem(leadItem.ItemGuid, "CONTACTPERSON");
        }

        #endregion

        #region C'tor overrides

        protected override void WriteItemData(XmlWriter writer, string namespacePrefix)
        {
            base.WriteItemData(writer, namespacePrefix);
            WriteItem(writer, namespacePrefix, _customer, "Customer");
            WriteItem(writer, namespacePrefix, _contactPerson, "ContactPerson");
        }

        protected override string GetXmlFieldValue(OutlookItem item, string fieldName)
        {
            // This is a reference comparison: related items and any other item go straight to the
            // base, so only the lead's own fields can be replaced.
            if (item != Item)
            {
                return base.GetXmlFieldValue(item, fieldName);
            }

            switch (fieldName)
            {
                // When a customer was found, its FileAs is used. If no customer is related, or its
                // FileAs is null, the lead's own "Customer" field is returned as it stands. With
                // no relation, for example, the result is whatever that field holds.
                case "CustomerText":
                    return _customer?.FileAs ?? item.GetString("Customer");
                case "ContactPersonText":
                    // The contact person uses the same fallback, to the lead's "ContactPerson"
                    // field.
                    return _contactPerson?.FileAs ?? item.GetString("ContactPerson");
            }

            return base.GetXmlFieldValue(item, fieldName);
        }

        protected override IEnumerable<string> GetRootElementIgnoredFields()
        {
            // Matches the element names WriteItemData uses for the two related items.
            return new[] { "Customer", "ContactPerson" };
        }

        protected override string GetExportToWordFileNameSetting()
        {
            return GlobalSettingsManager.LeadsExportToWordFileName;
        }

        protected override Dictionary<string, OutlookItem> GetSystemVariables()
        {
            var systemVariables = base.GetSystemVariables();

            systemVariables["CONTACTPERSON"] = _contactPerson;
            systemVariables["CUSTOMER"] = _customer;

            return systemVariables;
        }

        #endregion
    }
}
