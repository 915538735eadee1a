/*
 * Implements the lead module: it supplies the module's metadata and layouts, creates the lead
 * form, and answers named requests from the host through GetSupportForFunctionality and
 * ExecuteFunctionality. ConvertLead turns a lead into a company, a contact and optionally a
 * project. It first finds or creates the company, then the contact (searching among that company's
 * contacts), links the two, and saves the lead with Probability 1 and its free-text name columns
 * cleared. It then either creates the project and queues a marketing revenue job, or opens the
 * company or contact. A project is tied to its lead by the shared HID value, which
 * GetProjectConvertedFromLead uses to find it again for the open-project and already-exists
 * checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Data.Copying;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Workflow;
using EFLead.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;
using CopyItemRelationInfo = jalsaRen.Core.Data.CopyItemRelationInfo;
using ItemManager = jalsaRen.Core.ItemManager;

namespace EFLead
{
    public partial class EFLeadModule : EmailAddressProvidingFormModuleBase<EFLeadForm>, IFormModule, IModule
    {
        /// <summary>
        /// Cached once per type so that GetResourceString can look up this module's localized
        /// strings without resolving the assembly on every call.
        /// </summary>
        private static readonly Assembly CurrentAssembly = typeof (EFLeadModule).Assembly;

        /// <summary>
        /// Builds the metadata for this module. The folder name "Leads" is the same one used when
        /// loading lead items and writing lead relations further down.
        /// </summary>
        protected override ModuleInformation CreateModuleInformation()
        {
            var moduleInfo = new ModuleInformation();
            moduleInfo.Folder = "Leads";
            moduleInfo.RelatedModules = new[]
            {
                "WorkReports", "MarketingList"
            };
            moduleInfo.Name = "EFLead";
            moduleInfo.TableDefinitionFileName = "Leads.xml";
            moduleInfo.HelpUrlShortCode = "HsZmd";
            return moduleInfo;
        }

        /// <summary>
        /// Requests with names not listed here are passed to the base class. Only "CanRemoveItem"
        /// can show UI, and only when related work reports exist.
        /// </summary>
        public override object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            switch (name)
            {
                case "GetContactInformation":
                    return this.GetContactInformation(parameters);
                case "GetRelationTypeForNewMail":
                    return "GENERAL";
                case "CanRemoveItem":
                    return this.CanRemoveRelatedWorkReports(parameters);
                default:
                    return base.GetSupportForFunctionality(name, parameters);
            }
        }

        /// <summary>
        /// Both values are read before the switch, so they are null when the key is missing or
        /// holds another type. The called helpers get them as they are. Unknown names return false,
        /// and "IsImportSupported" answers true without using either value.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            var item = parameters["LeadItem"] as OutlookItem;
            var store = parameters["ItemStore"] as IUserLicenseLocalItemStore;
            switch (name)
            {
                case "IsConvertToProjectAllowed":
                {
                    return IsConvertToProjectAllowed(store, item);
                }
                case "IsOpenProjectAllowed":
                {
                    return IsOpenProjectAllowed(store, item);
                }
                case "OpenProjectByLead":
                {
                    OpenProjectByLead(store, item);
                    return true;
                }

                case "IsImportSupported":
                    {
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Each call builds a new lead form, passing every argument through unchanged.
        /// </summary>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFLeadForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        /// <summary>
        /// Decides whether a lead may be removed. The table must contain ItemStore as an
        /// ILocalItemStore, otherwise an ArgumentException is thrown. ItemId is unboxed as a Guid,
        /// so a missing or non-Guid value throws.
        /// </summary>
        private bool CanRemoveRelatedWorkReports(Hashtable parameters)
        {
            if (!parameters.ContainsKey("ItemStore"))
            {
                throw new ArgumentException("parameters should contain ItemStore");
            }

            var itemStore = parameters["ItemStore"] as ILocalItemStore;
            
            if (itemStore == null)
            {
                throw new ArgumentException("parameter ItemStore should be ILocalItemStore");
            }

            // Used only as the owner window of the confirmation box and may be null here.
            var formWindow = parameters["ParentWindow"] as IWin32Window;

            if (itemStore == null)
            {
                throw new ArgumentException("parameters should contain ParentWindow");
            }

            var leadId = (Guid)parameters["ItemId"];

            var relManager = new RelationsManager(itemStore);
            
            // Counts the WorkReports items linked to the lead by the "PROJECT" relation type. A
            // count of 0 allows removal without asking the user anything.
            var relCount = relManager.GetCountRelatedItems(leadId,  "WorkReports", "PROJECT");

            if (relCount == 0)
            {
                return true;
            }

            // If the lead can no longer be loaded, removal is refused rather than asking about an
            // unknown item.
            var leadItem = itemStore.LoadItem(leadId, "Leads");

            if (leadItem == null)
            {
                return false;
            }

            // The lead's FileAs is formatted into the localized confirmation template. Removal
            // then goes ahead only if the user answers Yes.
            var message = string.Format(GetResourceString("REMOVE_WR_CONFIRM"), leadItem.FileAs);

            return MessageBoxHelper.Ask(
                formWindow,
                message,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        /// <summary>
        /// Returns a DataSet of address-book style rows for the given lead ids, or null when the id
        /// array is empty. Both parameters are cast directly, so a missing or mistyped value
        /// throws.
        /// </summary>
        private object GetContactInformation(Hashtable parameters)
        {
            var itemStore = (ILocalItemStore) parameters["ItemStore"];
            var itemGuids = (Guid[]) parameters["ItemGuids"];

            if (itemGuids.IsEmpty())
            {
                return null;
            }

            // Columns are aliased to contact-style names, and fields a lead does not have (Prefix,
            // MiddleName, Suffix, AddressCountry) come back as empty strings. The first and last
            // name both come from dbo.GetContactName on the lead's contact person, with 0
            // selecting the value for FirstName and 1 for LastName. For two ids a and b, the list
            // becomes IN ('a','b').
            var query = "SELECT ItemID, '' AS Prefix, dbo.GetContactName(dbo.GetLeadContactPerson(ItemId), 0) AS FirstName,"
                + "\r\n                        '' AS MiddleName, dbo.GetContactName(dbo.GetLeadContactPerson(ItemId), 1) AS LastName,"
                + "\r\n                        '' AS Suffix, dbo.GetLeadCustomer(ItemId) AS CompanyName, Street AS AddressStreet,"
                + "\r\n                        ZIP AS AddressPostalCode, City AS AddressCity, '' AS AddressCountry"
                + "\r\n                    FROM Leads WHERE ItemID IN ('"
                + string.Join("','", itemGuids) + "')";

            return itemStore.SearchItemsIntoDataSet(query);
        }

        /// <summary>
        /// Name of the embedded copy-rules resource for this module.
        /// </summary>
        protected override string CopyItemRulesResourceName => "EFLead.CopyItemRules.xml";

        /// <summary>
        /// A new container instance is returned on every access, as is the case for the modern
        /// layout below.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => new ClassicItemDetailContainer();

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => new ModernItemDetailContainer();

        /// <summary>
        /// True only when a project with the lead's HID exists and the current user has view
        /// permission on that project.
        /// </summary>
        public static bool IsOpenProjectAllowed(IUserLicenseLocalItemStore itemStore, OutlookItem leadItem)
        {
            var project = GetProjectConvertedFromLead(itemStore, leadItem);

            if (project == null)
            {
                return false;
            }

            var permissionManager = PermissionsManager.Create(itemStore);

            if (!permissionManager.RequestModulePermission(ModulePermission.mpView, project))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the project created from this lead by matching its HID. It returns null when the
        /// lead has no HID or nothing matches. When several projects match, the first one
        /// SearchItems returns is used.
        /// </summary>
        public static OutlookItem GetProjectConvertedFromLead(ILocalItemStore itemStore, OutlookItem leadItem)
        {
            if (leadItem["HID"] == null)
            {
                return null;
            }

            // The HID is passed as a query parameter rather than being written into the filter
            // text.
            var parameters = new[]
            {
                new DbQueryParameter("@HID", leadItem["HID"])
            };
            // Projects whose ItemState is 3 are excluded from the match.
            var projects = itemStore.SearchItems("HID = @HID AND ItemState <> 3", "Projects", parameters);

            if (projects == null || projects.Length == 0)
            {
                return null;
            }

            return projects[0];
        }

        /// <summary>
        /// Does nothing when no project is linked by HID. Otherwise it opens the project's window
        /// in its own folder.
        /// </summary>
        public static void OpenProjectByLead(ILocalItemStore itemStore, OutlookItem leadItem)
        {
            var project = GetProjectConvertedFromLead(itemStore, leadItem);
            if (project == null)
            {
                return;
            }

            WindowManager.OpenWindow(project.FolderName, project.ItemGuid, null);
        }

        /// <summary>
        /// Returns true whenever a matching project exists, whatever the user answers. The question
        /// only decides whether that project is opened, so a true result means no new project
        /// should be made.
        /// </summary>
        public static bool ProjectAlreadyExists(ILocalItemStore itemStore, OutlookItem leadItem)
        {
            var project = GetProjectConvertedFromLead(itemStore, leadItem);
            if (project == null)
            {
                return false;
            }

            var questionTemplate = StaticCachedResourceStringManager.GetResourceString(typeof(EFLeadModule).Assembly, "PROJECT_ALREADY_EXISTS");
            if (MessageBoxHelper.Ask(questionTemplate, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                WindowManager.OpenWindow(project.FolderName, project.ItemGuid);
            }
            return true;
        }

        /// <summary>
        /// True when the lead has an HID. Otherwise, including when the lead is null, the user is
        /// told that the HID field is empty and false is returned.
        /// </summary>
        public static bool IsHIDFieldFilled(OutlookItem leadItem)
        {
            if (leadItem != null && leadItem["HID"] != null)
            {
                return true;
            }

            var resourceKey = @"HID_FIELD_IS_EMPTY";
            var msg = StaticCachedResourceStringManager.GetResourceString(typeof(EFLeadModule).Assembly, resourceKey);
            MessageBoxHelper.Inform(msg, MessageBoxButtons.OK);
            return false;
        }

        /// <summary>
        /// Each check below returns false on failure, in this order: null inputs, create permission
        /// on the lead, the global "leads completed" setting, the lead type, and the resolved
        /// completed workflow state. The optional type and state values let callers pass them in
        /// instead of having them read from the lead's TypeEn and StateEn columns.
        /// </summary>
        public static bool IsConvertToProjectAllowed(IUserLicenseLocalItemStore localStore, OutlookItem lead, Guid? leadTypeGuid = null, Guid? currentStateGuid = null)
        {
            if (localStore == null || lead == null)
            {
                return false;
            }

            var permissionManager = PermissionsManager.Create(localStore);

            if (!permissionManager.RequestModulePermission(ModulePermission.mpCreate, lead))
            {
                return false;
            }

            var globalSettingsManager = new GlobalSettingsManager(localStore);

            var leadsCompletedStoreItemGuid = globalSettingsManager.LeadsCompletedState;

            // Without a configured completed state there is no target state to convert into, so
            // conversion is refused.
            if (string.IsNullOrEmpty(leadsCompletedStoreItemGuid))
            {
                return false;
            }

            if (!leadTypeGuid.HasValue)
            {
                leadTypeGuid = lead.GetGuid("TypeEn");
            }

            if (!leadTypeGuid.HasValue)
            {
                return false;
            }

            // Resolves the lead type's own workflow state that corresponds to the global completed
            // setting.
            var completeStateGuid =
                (Guid?)localStore.ExecuteScalarValuedFunction("GetWorkflowStateGuid", leadsCompletedStoreItemGuid,
                    leadTypeGuid);

            if (!completeStateGuid.HasValue)
            {
                return false;
            }

            if (!currentStateGuid.HasValue)
            {
                currentStateGuid = lead.GetGuid("StateEn");
            }

            // The final answer is whether that completed state is an available status for the lead
            // type, given the current state.
            if (BasicWorkflowManager.IsStatusItemAvailableByParentTypeGuid(localStore, leadTypeGuid.Value,
                completeStateGuid.Value, currentStateGuid))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the cart relations of type CUSTOMER that would be copied, keeping only carts
        /// that have no CUSTOMER relation yet. Existing customer links on carts are therefore left
        /// as they are.
        /// </summary>
        private static List<CopyItemRelationInfo> GetCustomerCartRelationsForCartsWithoutCustomer(
            ILocalItemStore itemStore, FormsCopyManager copyManager)
        {
            var result = copyManager.GetCartsCartRelationsToCopy("CUSTOMER");

            if (result.IsEmpty())
            {
                return result;
            }

            // The loop runs backwards so that RemoveAt does not shift entries still to be visited.
            // With three carts, removing index 2 first leaves indexes 0 and 1 in place.
            for (var i = result.Count - 1; i >= 0; i--)
            {
                var cart = result[i];
                if (itemStore.IsRelationPresent(cart.ItemGuid, "CUSTOMER"))
                {
                    result.RemoveAt(i);
                }
            }

            return result;
        }

        /// <summary>
        /// The two column arguments name the lead columns that hold free-text company and contact
        /// names. A column that is cleared at the end is one whose text has been replaced by a real
        /// item.
        /// </summary>
        public static void ConvertLead(bool createProject, bool createCompany, bool createContact,
            IUserLicenseLocalItemStore itemStore, OutlookItem lead, string contactCustomTextColumn,
            string companyCustomTextColumn)
        {
            // Convert.ToString turns a null column value into an empty string. An empty name stops
            // CreateCompany and CreateContact from creating new items.
            var customerCustomText = Convert.ToString(lead[companyCustomTextColumn]);
            var contactCustomText = Convert.ToString(lead[contactCustomTextColumn]);

            OutlookItem customer = null;
            var customerRelations = new List<CopyItemRelationInfo>();
            var copyManager = new FormsCopyManager(itemStore, lead);
            var permissionManager = PermissionsManager.Create(itemStore);
            var userGuid = permissionManager.UserGuid;

            var clearCustomerText = false;
            var clearContactPersonText = false;
            // The customer can stay null when no company is related to the lead, none has a
            // matching FileAs, and the free text is empty.
            if (createCompany)
            {
                customer = CreateCompany(itemStore, lead, customerCustomText, customerRelations, copyManager, userGuid);
            }

            if (customer != null)
            {
                // The list already holds the relations returned by CopyAdditionalFields for a
                // newly created company. The common relations, the contact persons and the carts
                // that still lack a customer are added to it, and the lead-to-company links are
                // saved before the copy runs.
                customerRelations.AddRange(GetCommonRelations(copyManager));
                customerRelations.AddRange(copyManager.GetRelationsToCopy("Contacts", "CONTACTPERSON", "GENERAL", false));
                customerRelations.AddRange(GetCustomerCartRelationsForCartsWithoutCustomer(itemStore, copyManager));
                SaveLeadCustomCompanyRelations(itemStore, lead, customer);
                copyManager.CopyRelations(customer, customerRelations);
                // Set only when a company exists, so the free-text company name is cleared only
                // after it has become an item.
                clearCustomerText = true;
            }

            OutlookItem contact = null;
            var contactCompanyRelations = new List<CopyItemRelationInfo>();
            var isNewContactCreated = false;
            if (createContact)
            {
                // The customer found above is passed in so that FindContact can search that
                // company's contacts. For this reason the company step must run first.
                contact = CreateContact(itemStore, lead, customer, contactCustomText, contactCompanyRelations, copyManager, userGuid, out isNewContactCreated);
            }

            if (contact != null)
            {
                contactCompanyRelations.AddRange(GetCommonRelations(copyManager));
                contactCompanyRelations.AddRange(copyManager.GetRelationsToCopy("Companies", "CUSTOMER", "GENERAL", false));
                SaveLeadCustomContactRelations(itemStore, lead, contact, userGuid);
                copyManager.CopyRelations(contact, contactCompanyRelations);
                clearContactPersonText = true;
            }

            // Does nothing unless both a contact and a company exist.
            CreateContactCompanyRelation(itemStore, contact, customer, isNewContactCreated);
            var resolver = new SaveItemConflictResolver(itemStore, lead);
            // The lead update runs as a callback through the conflict resolver. The callback sets
            // Probability to 1 and empties only the text columns that were converted into items.
            resolver.Save(x =>
            {
                x["Probability"] = 1;
                if (clearCustomerText)
                {
                    x[companyCustomTextColumn] = string.Empty;
                }

                if (clearContactPersonText)
                {
                    x[contactCustomTextColumn] = string.Empty;
                }
            });

            // The project is created after the lead is saved. A queued job then receives the
            // lead's id and its ItemChanged value, and the method returns without opening any
            // window.
            if (createProject)
            {
                CreateProject(itemStore,lead, contact, customer, copyManager);

                var parameters = new[]
                {
                new DbQueryParameter("@MarketingRelatedLeadId", lead.ItemGuid),
                    new DbQueryParameter("@ItemChanged", lead.ItemChanged)
                };
                itemStore.InsertIntoQueuedJobs("jalsaRenSPLocal_UpdateMarketingRevenue", parameters);

                return;
            }

            // With no project, the company is opened in preference to the contact. Nothing is
            // opened when neither exists.
            var itemToOpen = customer ?? contact;
            if (itemToOpen == null)
            {
                return;
            }

            WindowManager.OpenWindow(itemToOpen.FolderName, itemToOpen.ItemGuid);
        }

        /// <summary>
        /// Gathers the journal, email, document, user (GENERAL) and group relations that every
        /// converted item receives. The flag, which only project creation sets, turns the users'
        /// GENERAL relations into TEAM relations.
        /// </summary>
        private static List<CopyItemRelationInfo> GetCommonRelations(FormsCopyManager copyManager, bool convertUsersGeneralRelationTypeToTeamRelationType = false)
        {
            var relations = new List<CopyItemRelationInfo>();
            relations.AddRange(copyManager.GetJournalsCommonRelationsToCopy(true));
            relations.AddRange(copyManager.GetEmailsCommonRelationsToCopy());
            relations.AddRange(copyManager.GetDocumentsCommonRelationsToCopy());
            relations.AddRange(copyManager.GetUsersRelationsToCopy("GENERAL", convertUsersGeneralRelationTypeToTeamRelationType? "TEAM" : null));
            relations.AddRange(copyManager.GetGroupsGroupRelationsToCopy());

            return relations;
        }

        /// <summary>
        /// Returns an existing contact when one is found, and null when none is found and the name
        /// is empty. isNewContactCreated becomes true only when a new contact is saved.
        /// </summary>
        private static OutlookItem CreateContact(ILocalItemStore itemStore, OutlookItem lead, OutlookItem customer,
                string contactName, List<CopyItemRelationInfo> relations, FormsCopyManager copyManager, Guid userGuid, out bool isNewContactCreated)
        {
            isNewContactCreated = false;
            var result = FindContact(itemStore, contactName, customer, lead);

            if (result != null || string.IsNullOrEmpty(contactName))
            {
                return result;
            }

            isNewContactCreated = true;
            return SaveLeadCustomContact(itemStore, lead, contactName, relations, copyManager, userGuid);
        }

        /// <summary>
        /// Same rule as CreateContact: an existing company wins, an empty name gives null, and
        /// otherwise a new company is saved.
        /// </summary>
        private static OutlookItem CreateCompany(ILocalItemStore itemStore, OutlookItem lead,
            string customerName, List<CopyItemRelationInfo> relations, FormsCopyManager copyManager, Guid userGuid)
        {
            var result = FindCustomer(itemStore, customerName, lead);

            if (result != null || string.IsNullOrEmpty(customerName))
            {
                return result;
            }

            return SaveLeadCustomCompany(itemStore, lead, customerName, relations, copyManager, userGuid);
        }
        /// <summary>
        /// Links contact and company by GENERAL whenever both exist. A newly created contact also
        /// receives a COMPANY relation, while an existing contact keeps its current company links
        /// apart from this GENERAL one.
        /// </summary>
        private static void CreateContactCompanyRelation(ILocalItemStore itemStore, OutlookItem contact,
            OutlookItem customer, bool isNewContactCreated)
        {
            if (contact == null || customer == null)
            {
                return;
            }

            new Relation(contact.ItemGuid, customer.ItemGuid, "Contacts", "Companies", itemStore.UserGuid, "GENERAL")
                    .SaveRelation(itemStore);

            if (isNewContactCreated == false)
            {
                return;
            }

            new Relation(contact.ItemGuid, customer.ItemGuid, "Contacts", "Companies", itemStore.UserGuid, "COMPANY")
                    .SaveRelation(itemStore);
        }

        /// <summary>
        /// Creates the project of a converted lead: it takes the lead's name, HID (by which the
        /// project is found again), price and currency, is linked to the lead by PROJECT_ORIGIN and
        /// to the customer and contact, and receives the lead's common relations.
        /// </summary>
        private static void CreateProject(ILocalItemStore itemStore, OutlookItem lead, OutlookItem contact,
            OutlookItem customer, FormsCopyManager copyManager)
        {
            var project = new OutlookItem("Projects");
            project.SetString("FileAs", lead.GetString("FileAs"));
            project.SetString("ProjectName", lead.GetString("FileAs"));
            project["HID"] = lead["HID"];
            project.SetGuid("CurrencyEn", lead.GetGuid("CurrencyEn"));
            project["EstimatedPrice"] = lead["Price"];
            // Creation and change fields are stamped with the store's user before the additional
            // fields are copied and the project is saved.
            ItemManager.SetCreatedItemCompulsoryFields(project, itemStore.UserGuid);
            ItemManager.SetChangedItemCompulsoryFields(project, itemStore.UserGuid);
            var relations = copyManager.CopyAdditionalFields(project);
            itemStore.SaveItem(project);

            // The PROJECT_ORIGIN link is written after SaveItem, so it refers to a project that is
            // already stored.
            CreateProjectOriginRelation(itemStore, project, lead);
            if (customer != null)
            {
                new UniqueRelation(project.ItemGuid, customer.ItemGuid, "Projects", "Companies", itemStore.UserGuid, "CUSTOMER").SaveRelation(itemStore);
            }

            if (contact != null)
            {
                new UniqueRelation(project.ItemGuid, contact.ItemGuid, "Projects", "Contacts", itemStore.UserGuid, "CONTACTPERSON").SaveRelation(itemStore);
            }

            // True turns the users' GENERAL relations into TEAM relations on the project.
            relations.AddRange(GetCommonRelations(copyManager, true));
            copyManager.CopyRelations(project, relations);
        }

        private static void CreateProjectOriginRelation(ILocalItemStore itemStore, OutlookItem project,
            OutlookItem lead)
        {
            new Relation(project, lead, itemStore.UserGuid, "PROJECT_ORIGIN").SaveRelation(itemStore);
        }

        /// <summary>
        /// A company already related to the lead by CUSTOMER wins. Otherwise the first company
        /// whose FileAs equals the free text is used, or null when the text is empty or nothing
        /// matches.
        /// </summary>
        private static OutlookItem FindCustomer(ILocalItemStore itemStore, string companyCustomText,
            OutlookItem leadItem)
        {
            var related = new RelationsManager(itemStore);
            var result = related.GetSingleRelatedItem(leadItem.ItemGuid, "Companies", "CUSTOMER");
            if (result == null)
            {
                if (string.IsNullOrEmpty(companyCustomText))
                {
                    return null;
                }

                var parameters = new[] 
                {
                    new DbQueryParameter("@Customer", companyCustomText)
                };
                var companies = itemStore.SearchItems("FileAs = @Customer", "Companies", parameters);
                if (companies == null || companies.Length == 0)
                {
                    return null;
                }

                result = companies[0];
            }

            return result;
        }

        /// <summary>
        /// A contact already related to the lead by CONTACTPERSON wins. Without a customer there is
        /// nowhere else to search, so null is returned.
        /// </summary>
        private static OutlookItem FindContact(ILocalItemStore itemStore, string contactCustomText,
            OutlookItem customerItem, OutlookItem leadItem)
        {
            var related = new RelationsManager(itemStore);
            var result = related.GetSingleRelatedItem(leadItem.ItemGuid, "Contacts", "CONTACTPERSON");
            if (result != null)
            {
                return result;
            }

            if (customerItem == null)
            {
                return null;
            }

            // Only contacts related to the customer by GENERAL are examined.
            var dataSet = related.GetRelatedItems(
                customerItem.ItemGuid, "Contacts", "GENERAL");
            if (dataSet.Tables.Count <= 0)
            {
                return null;
            }

            // The first row that matches on name (FileAs), on the lead's Phone in any of four
            // phone fields, or on the lead's Email in any of three email fields is loaded. For
            // example, lead Email "a@x" matches a row whose Email2Address is "A@X".
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                if (IsStringInDataRow(row, contactCustomText, "FileAs")
                    || IsStringInDataRow(row, (string)leadItem["Phone"], "TelephoneNumber1", "TelephoneNumber2", "TelephoneNumber3", "TelephoneNumber4")
                    || IsStringInDataRow(row, (string)leadItem["Email"], "Email1Address", "Email2Address", "Email3Address")
                )
                {
                    result = OutlookItem.LoadItemFromDataRow(row, "ItemID", "Contacts");
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true if any listed field equals the searched value, compared case-insensitively
        /// with the invariant culture. Empty values on either side never count as a match, so two
        /// blank phone numbers do not link a contact.
        /// </summary>
        private static bool IsStringInDataRow(DataRow row, string searchedValue, params string[] fields)
        {
            if (string.IsNullOrEmpty(searchedValue) || fields == null)
            {
                return false;
            }

            foreach (var field in fields)
            {
                var fieldValue = row[field] as string;
                if (!string.IsNullOrEmpty(fieldValue) && fieldValue.Equals(searchedValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Links the lead to the company by both CUSTOMER and GENERAL. UniqueRelation is used for
        /// both links, and the user id comes from the permissions manager.
        /// </summary>
        private static void SaveLeadCustomCompanyRelations(IUserLicenseLocalItemStore itemStore,
            OutlookItem lead, OutlookItem customer)
        {
            if (customer == null)
            {
                return;
            }

            var userGuid = PermissionsManager.Create(itemStore).UserGuid;
            new UniqueRelation(lead.ItemGuid, customer.ItemGuid, "Leads", "Companies", userGuid, "CUSTOMER").SaveRelation(itemStore);
            new UniqueRelation(lead.ItemGuid, customer.ItemGuid, "Leads", "Companies", userGuid, "GENERAL").SaveRelation(itemStore);
        }

        /// <summary>
        /// Builds a company from the free text and the lead's contact data. The lead's Phone is
        /// stored as Mobile and its Zip as PostalCode.
        /// </summary>
        private static OutlookItem SaveLeadCustomCompany(ILocalItemStore itemStore,
            OutlookItem lead, string companyCustomText, List<CopyItemRelationInfo> relations,
            FormsCopyManager copyManager, Guid userGuid)
        {
            // The prefix chooses which set of company address columns receives the lead's address.
            // A prefix P gives the columns PStreet, PCity and so on.
            var sourcePrefix = CopyAddressHelperBase.GetSourceAddressPrefix(itemStore, "Companies");

            var customer = new OutlookItem("Companies");
            customer.SetString("FileAs", companyCustomText);
            customer.SetString("CompanyName", companyCustomText);
            customer.SetString("Email", lead.GetString("Email"));
            customer.SetString("Mobile", lead.GetString("Phone"));
            customer.SetString(sourcePrefix + "Street", lead.GetString("Street"));
            customer.SetString(sourcePrefix + "City", lead.GetString("City"));
            customer.SetString(sourcePrefix + "PostalCode", lead.GetString("Zip"));
            customer.SetGuid(sourcePrefix + "CountryEn", lead.GetGuid("CountryEn"));
            customer.SetString(sourcePrefix + "State", lead.GetString("State"));
            customer.SetString(sourcePrefix + "POBox", lead.GetString("POBox"));
            customer.SetBoolean("EmailOptOut", lead.GetBoolean("EmailOptOut"));
            ItemManager.SetCreatedItemCompulsoryFields(customer, userGuid);
            ItemManager.SetChangedItemCompulsoryFields(customer, userGuid);
            relations.AddRange(copyManager.CopyAdditionalFields(customer));
            itemStore.SaveItem(customer);
            return customer;
        }

        private static void SaveLeadCustomContactRelations(ILocalItemStore itemStore,
            OutlookItem lead, OutlookItem contact, Guid userGuid)
        {
            if (contact == null)
            {
                return;
            }

            new UniqueRelation(lead.ItemGuid, contact.ItemGuid, "Leads", "Contacts", userGuid, "CONTACTPERSON").SaveRelation(itemStore);
            new UniqueRelation(lead.ItemGuid, contact.ItemGuid, "Leads", "Contacts", userGuid, "GENERAL").SaveRelation(itemStore);
        }

        /// <summary>
        /// The lead's Phone goes into TelephoneNumber3, one of the fields FindContact compares, and
        /// its address goes into the business address columns.
        /// </summary>
        private static OutlookItem SaveLeadCustomContact(ILocalItemStore itemStore, OutlookItem lead,
            string contactCustomText, List<CopyItemRelationInfo> relations, FormsCopyManager copyManager, Guid userGuid)
        {
            var contact = new OutlookItem("Contacts");
            contact.SetString("Email1Address", lead.GetString("Email"));
            contact.SetString("TelephoneNumber3", lead.GetString("Phone"));
            contact.SetString("BusinessAddressCity", lead.GetString("City"));
            contact.SetString("BusinessAddressPostalCode", lead.GetString("Zip"));
            contact.SetString("BusinessAddressStreet", lead.GetString("Street"));
            contact.SetGuid("BusinessAddressCountryEn", lead.GetGuid("CountryEn"));
            contact.SetString("BusinessAddressState", lead.GetString("State"));
            contact.SetString("BusinessAddressPOBox", lead.GetString("POBox"));
            contact.SetBoolean("DoNotSendNewsletter", lead.GetBoolean("EmailOptOut"));
            ItemManager.SetCreatedItemCompulsoryFields(contact, userGuid);
            ItemManager.SetChangedItemCompulsoryFields(contact, userGuid);

            var parser = new ContactNameParser(contactCustomText);

            // When the parser yields a first and last name, FileAs is composed from them using the
            // store's naming standard. Otherwise the whole text becomes both FileAs and LastName.
            if (!parser.IsFirstNameOrLastNameNull())
            {
                contact.SetString("FirstName", parser.FirstName);
                contact.SetString("LastName", parser.LastName);
                contact.SetString("FileAs", NamingStandards.ComposeFullName(
                    itemStore, contact.GetString("FirstName"), null, contact.GetString("LastName")));
            }
            else
            {
                contact.SetString("FileAs", contactCustomText);
                contact.SetString("LastName", contactCustomText);
            }
            // Additional-field relations are collected into the caller's list. That list is copied
            // only after the lead-to-contact relations have been saved.
            relations.AddRange(copyManager.CopyAdditionalFields(contact));
            itemStore.SaveItem(contact);
            return contact;
        }

        protected override string GetEmailAddress(ILinkWithNewDataProvider itemDataProvider,
            ILocalItemStore itemStore)
        {
            // The lead's e-mail address is read from its "Email" column.
            return itemDataProvider.GetString("Email");
        }

        /// <summary>
        /// Looks up a localized string in this module's own assembly by key.
        /// </summary>
        private static string GetResourceString(string key)
        {
            return StaticCachedResourceStringManager.GetResourceString(CurrentAssembly, key);
        }

        /// <summary>
        /// Explicit interface members forward to the base class implementations.
        /// </summary>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            return base.GetItemDetailContainer(layoutType);
        }


        ModuleInformation IModule.ModuleInformation => base.ModuleInformation;
    }
}
