using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
    /// <summary>
    /// Static helpers that resolve the e-mail address of a CRM record, either from the record
    /// itself or from its superior record.
    /// </summary>
    public static class OutlookFormHelper
    {
        /// <summary>
        /// Gets the email address from OutlookForm control.
        /// </summary>
        /// <param name="form">The OutlookForm control.</param>
        /// <returns>Email address of item managed by OurlookForm control.</returns>
        public static string GetEmailAddress(Form form)
        {
            OutlookForm outlookForm = form as OutlookForm;
            if (outlookForm == null)
            {
                return null;
            }
            // The form is passed under the key "ParentOutlookForm"; the module registered for the
            // form's folder does the actual lookup, and the result is cast to string, so a
            // non-string result throws InvalidCastException.
            Hashtable functionalityParams = new Hashtable() { { "ParentOutlookForm", outlookForm } };
            string email = (string)ModuleManager.GetSupportForFunctionality(outlookForm.FolderName, "GetEmail", functionalityParams);
            return email;
        }

        /// <summary>
        /// Contacts and Companies return their own address; every other supported folder falls back
        /// to the address of its superior record. Null itemStore or empty folderName throws, and an
        /// unsupported folder throws InvalidOperationException.
        /// </summary>
        public static string GetEmailAddress(ILocalItemStore itemStore, Guid itemIdentifier, string folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            // Assigned in every case that reaches the superior lookup; the cases that return
            // directly and the default throw never use it.
            ItemWithSuperiorItemRelationsHelperBase helper;

            switch (folderName)
            {
                case Tables.Contacts:
                    return new ContactsHelper(itemStore).GetContactEmail(itemIdentifier);
                case Tables.Companies:
                    return new CompaniesHelper(itemStore).GetCompanyEmail(itemIdentifier);
                case Tables.Carts:
                    helper = new CartsHelper(itemStore);
                    break;
                case Tables.Journal:
                    helper = new JournalHelper(itemStore);
                    break;
                // A lead's own address wins; only when it is null or empty does the lead fall
                // through to its superior record.
                case Tables.Leads:
                    helper = new LeadsHelper(itemStore);
                    string leadsEmailAddress = ((LeadsHelper)helper).GetLeadEmail(itemIdentifier);
                    if (!string.IsNullOrEmpty(leadsEmailAddress))
                        return leadsEmailAddress;
                    break;
                case Tables.Projects:
                    helper = new ProjectsHelper(itemStore);
                    break;
                case Tables.Tasks:
                    helper = new TasksHelper(itemStore);
                    break;
                default:
                    throw new InvalidOperationException(folderName + " is unsupported folder name");
            }

            // A null superior, or a superior in a folder not listed below, yields null.
            ItemIdentificator superior = helper.GetSuperiorItem(itemIdentifier);
            string emailAddress = null;
            if (superior != null)
            {
                switch (superior.FolderName)
                {
                    case Tables.Companies:
                        emailAddress = new CompaniesHelper(itemStore).GetCompanyEmail(superior.ItemGuid);
                        break;
                    case Tables.Contacts:
                        emailAddress = new ContactsHelper(itemStore).GetContactEmail(superior.ItemGuid);
                        break;
                    case Tables.Leads:
                        emailAddress = new LeadsHelper(itemStore).GetLeadEmail(superior.ItemGuid);
                        break;
                    case Tables.Projects:
                        // For a Projects superior the address comes from the project's contact,
                        // not from a field of the project itself.
                        emailAddress = new ProjectsHelper(itemStore).GetContactEmail(superior.ItemGuid);
                        break;
                }
            }

            return emailAddress;
        }

        /// <summary>
        /// Gets Email address of items specified by item identificators and field name which contains email address.
        /// </summary>
        /// <param name="itemStore">LocalItemStore.</param>
        /// <param name="itemIdentifiers">Identificators of items from which the email address wiill be retrieved.</param>
        /// <param name="folderName">Folder of items</param>
        /// <param name="emailAddressFieldName">Field name from which email address will be retrieved.</param>
        /// <returns>Email address of items or null</returns>
        /// <remarks>
        /// If emailAddressFieldName is null or empty AND count of itemIdentifiers is greater than 1
        /// helper will return null.
        /// If emailAddressFieldName is null or empty AND count of itemIdentifiers is less or equal 1
        /// helper will retrieve email address from Contact, Company, Lead, super-ordinate Contacts, Companies or Leads linked to final items.
        /// If emailAddressFieldName is not null or empty and count of itemIdentifiers is greater than 1
        /// email for each item specified by itemIdentifiers will be retrieved but emails will be separated by semicolon.
        /// </remarks>
        public static string GetEmailAddresses(ILocalItemStore itemStore, IEnumerable<Guid> itemIdentifiers, string folderName, string emailAddressFieldName)
        {
            // Without a field name each item needs the superior-record lookup, which is only done
            // for a single item; two or more items return null. itemIdentifiers is enumerated
            // again below, so it must be re-enumerable.
            if (string.IsNullOrEmpty(emailAddressFieldName) && (itemIdentifiers.Count() > 1))
                return null;

            StringBuilder emails = new StringBuilder();
            // Items with no address are skipped, so the list holds only found addresses.
            foreach (Guid guid in itemIdentifiers)
            {
                string email;
                if (!string.IsNullOrEmpty(emailAddressFieldName))
                {
                    var item = itemStore.LoadItem(guid, folderName);
                    email = item.GetString(emailAddressFieldName, string.Empty);
                }
                else
                    email = GetEmailAddress(itemStore, guid, folderName);

                if (!string.IsNullOrEmpty(email))
                {
                    emails.Append(email);
                    emails.Append(";");
                }
            }

            // Null rather than an empty string when no item produced an address.
            return emails.Length > 0 ? emails.ToString() : null;
        }

        /// <summary>
        /// Lists the folders for which GetEmailAddress finds an address, Journal aside; keep it in
        /// step with the switch there.
        /// </summary>
        internal static bool IsGetEmailAddressSupportedFolderName(string folderName)
        {
            return (folderName == Tables.Contacts ||
                folderName == Tables.Companies ||
                folderName == Tables.Carts ||
                folderName == Tables.Leads ||
                folderName == Tables.Projects ||
                folderName == Tables.Tasks);
        }
    }
}
