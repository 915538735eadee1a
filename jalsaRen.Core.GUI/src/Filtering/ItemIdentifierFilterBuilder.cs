/*
 * Turns a set of item identifiers into a grid column filter that shows only those items, paired
 * with a localized caption saying why they are shown. Each public method picks a resource key and
 * passes the name for the caption and the identifiers to one shared builder.
 */
using System;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Resources;
using DevExpress.XtraGrid.Columns;

namespace jalsaRen.Core.GUI.Filtering
{
    public class ItemIdentifierFilterBuilder
    {
        public ColumnFilterInfo BuildCompaniesOfContactFilter(string contactName, Guid[] companyIdentifiers)
        {
            return BuildNamedFilter("FilterCompaniesOfContact", contactName, companyIdentifiers);
        }

        public ColumnFilterInfo BuildContactsOfCompanyFilter(string companyName, Guid[] contactsIdentifiers)
        {
            return BuildNamedFilter("FilterContactsOfCompany", companyName, contactsIdentifiers);
        }

        public ColumnFilterInfo BuildResponsesOfContactFilter(string contactName, Guid[] responsesIdentifiers)
        {
            return BuildNamedFilter("FilterResponsesOfContact", contactName, responsesIdentifiers);
        }

        public ColumnFilterInfo BuildTasksOfSuperiorItemFilter(string superiorItemName, Guid[] tasksIdentifiers)
        {
            return BuildNamedFilter("FilterTasksOfSuperiorItem", superiorItemName, tasksIdentifiers);
        }
        public ColumnFilterInfo BuildProjectsLeadsByEmailFilter(string emailAddress, Guid[] projectsLeads)
        {
            return BuildNamedFilter("FilterProjectsLeadsByEmail", emailAddress, projectsLeads);
        }

        private ColumnFilterInfo BuildNamedFilter(string resourceKey, string nameFilledIntoResourcesString, Guid[] identifiers)
        {
            // When IsEmpty reports no identifiers, null is returned instead of a filter, so every
            // caller of the public methods must handle a null result.
            if (identifiers.IsEmpty())
            {
                return null;
            }

            // The resource string is used as a format pattern and the given name is its single
            // argument, so a contact or company name appears inside the caption.
            string defaultFilter = string.Format(ResourceManager.GetResourceString(resourceKey), nameFilledIntoResourcesString);

            // Each Guid is wrapped in braces and the list is joined, so identifiers a and b give
            // the criteria [ItemID] IN ({a}, {b}), which is stored with the caption.
            return new ColumnFilterInfo(identifiers.IsEmpty() ? string.Empty : "[ItemID] IN ({" + string.Join("}, {", identifiers) + "})", defaultFilter);
        }
    }
}
