/*
 * Collects what a new Leads, Projects, Journal, Tasks, Calendar or Emails item needs: field values
 * to prefill and relations to create. It takes these from a respondent record and one marketing
 * item. GetNewItemInfo runs the relation builder first and the field builder second. Both append
 * to the same CopyItemInfo list, so Customer and ContactPerson text taken from a lead comes before
 * the address fields. Journal responses are also saved to the store as relations while the lists
 * are built. The respondent field readers handle only Contacts, Companies and Leads, and throw for
 * any other folder.
 */
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.FormsCommon.Helpers
{
    /// <summary>
    /// Helper for creating a new Lead, Project or Journal item from a respondent. Example of respondent - Contact.
    /// </summary>
    public class RespondentToNewItemHelper
    {
        private readonly ILocalItemStore itemStore;
        private readonly OutlookItem respondent;
        private readonly Guid[] journalResponses;
        private readonly string newItemFolderName;
        private readonly Guid marketingGuid;

        /// <summary>
        /// Each of these six names has its own branch in CreateCopyItemRelationInfo. The
        /// constructor rejects any other name.
        /// </summary>
        private readonly string[] supportedModules = new string[] { "Leads", "Projects", "Journal", "Tasks", "Calendar", "Emails" };

        /// <param name="respondent">Contact or Company item.</param>
        public RespondentToNewItemHelper(ILocalItemStore itemStore, Guid marketingGuid, OutlookItem respondent, Guid[] journalResponses, string newItemFolderName)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (respondent == null)
            {
                throw new ArgumentNullException("respondent");
            }
            if (string.IsNullOrEmpty(newItemFolderName))
            {
                throw new ArgumentNullException("newItemFolderName");
            }
            // Contains uses ordinary string equality, so the match is case-sensitive: "leads" is
            // rejected.
            if (!supportedModules.Contains(newItemFolderName))
            {
                throw new ArgumentException("Unsupported module", "newItemFolderName");
            }
            this.itemStore = itemStore;
            this.marketingGuid = marketingGuid;
            this.respondent = respondent;
            this.journalResponses = journalResponses;
            this.newItemFolderName = newItemFolderName;
        }

        /// <summary>
        /// Always returns true. Any failure surfaces as an exception from the builders.
        /// </summary>
        public bool GetNewItemInfo(out List<CopyItemInfo> copyItemInfo, out List<CopyItemRelationInfo> copyItemRelationInfo)
        {
            copyItemInfo = new List<CopyItemInfo>();
            copyItemRelationInfo = null;
            // Relations are built first because AddContactPersonAndCustomerRelation may add
            // Customer or ContactPerson text to copyItemInfo before the field values are added.
            copyItemRelationInfo = CreateCopyItemRelationInfo(copyItemInfo, this.newItemFolderName, this.respondent, this.itemStore);
            FillCopyItemInfo(copyItemInfo, newItemFolderName, respondent);

            return true;
        }

        private List<CopyItemRelationInfo> CreateCopyItemRelationInfo(List<CopyItemInfo> copyItemInfo, string folderName, OutlookItem respondent, ILocalItemStore itemStore)
        {
            List<CopyItemRelationInfo> copyItemRelationInfoList = new List<CopyItemRelationInfo>();
            // Example: a lead created from a contact that has a company gets these relations in
            // order. Marketing as MARKETING, then marketing as GENERAL. Then the company as
            // CUSTOMER and GENERAL, the contact as CONTACTPERSON and GENERAL, and one GENERAL
            // relation for each journal response.
            switch (folderName)
            {
                case "Leads":
                    {
                        AddMarketingRelation("MARKETING", copyItemRelationInfoList);
                        AddMarketingRelation(RelationTypes.GENERAL, copyItemRelationInfoList);
                        AddContactPersonAndCustomerRelation(itemStore, respondent, copyItemRelationInfoList, copyItemInfo);
                        CreateRelationsToJournalResponses(itemStore, respondent, copyItemRelationInfoList);
                        break;
                    }
                case "Projects":
                    {
                        // Projects link the marketing item only as GENERAL, without the MARKETING
                        // relation that Leads get.
                        AddMarketingRelation(RelationTypes.GENERAL, copyItemRelationInfoList);
                        AddContactPersonAndCustomerRelation(itemStore, respondent, copyItemRelationInfoList, copyItemInfo);
                        CreateRelationsToJournalResponses(itemStore, respondent, copyItemRelationInfoList);
                        break;
                    }
                case "Journal":
                    {
                        AddMarketingRelation("MARKETING", copyItemRelationInfoList);
                        AddMarketingRelation(RelationTypes.GENERAL, copyItemRelationInfoList);
                        // A journal entry links to the respondent twice: once with a type chosen
                        // by the respondent's folder, and once as GENERAL.
                        AddSpecificJournalRelation(respondent, copyItemRelationInfoList);
                        AddGeneralRelation(respondent, copyItemRelationInfoList);
                        break;
                    }

                case "Tasks":
                    {
                        // The respondent becomes the task's parent and is also linked as GENERAL.
                        // Companies are added only when the respondent is a contact.
                        AddRelation(respondent, "TASKPARENT", copyItemRelationInfoList);
                        AddGeneralRelation(respondent, copyItemRelationInfoList);
                        AddMarketingRelation(RelationTypes.GENERAL, copyItemRelationInfoList);
                        if (respondent.FolderName == "Contacts")
                        {
                            AddAllCompaniesRelatedToContactRelations(itemStore, respondent, copyItemRelationInfoList);
                        }
                        break;
                    }
                case "Calendar":
                    {
                        // Calendar items link the respondent only as TASKPARENT, with no GENERAL
                        // relation to it.
                        AddRelation(respondent, "TASKPARENT", copyItemRelationInfoList);
                        AddMarketingRelation(RelationTypes.GENERAL, copyItemRelationInfoList);
                        break;
                    }
                case "Emails":
                    {
                        // For emails, the marketing item is linked as OUTLOOKPROJECT instead of
                        // MARKETING.
                        AddMarketingRelation("OUTLOOKPROJECT", copyItemRelationInfoList);
                        AddMarketingRelation(RelationTypes.GENERAL, copyItemRelationInfoList);
                        AddGeneralRelation(respondent, copyItemRelationInfoList);
                        break;
                    }
            }
            return copyItemRelationInfoList;
        }

        private void FillCopyItemInfo(List<CopyItemInfo> copy, string folderName, OutlookItem respondent)
        {
            // All five values are read for every target folder. A respondent outside Contacts,
            // Companies and Leads therefore throws here even when the target uses none of them.
            string sourceEmail = GetRespondentEmail(respondent);
            string sourcePhone = GetRespondentPhone(respondent);
            string sourcePostalCode = GetRespondentPostalCode(respondent);
            string sourceStreet = GetRespondentStreet(respondent);
            string sourceCity = GetRespondentCity(respondent);

            // Only Leads and Emails receive field prefills; every other target gets nothing from
            // this method.
            switch (folderName)
            {
                case "Leads":
                    copy.Add(new CopyItemInfo("Email", sourceEmail));
                    copy.Add(new CopyItemInfo("Phone", sourcePhone));
                    copy.Add(new CopyItemInfo("Street", sourceStreet));
                    copy.Add(new CopyItemInfo("Zip", sourcePostalCode));
                    copy.Add(new CopyItemInfo("City", sourceCity));
                    break;
                case "Emails":
                    copy.Add(new CopyItemInfo("To", sourceEmail));
                    break;
            }
        }

        private void AddMarketingRelation(string relationType, List<CopyItemRelationInfo> copy)
        {
            // Every marketing relation points at the marketing item passed to the constructor, in
            // the marketing table, with the given type.
            copy.Add(new CopyItemRelationInfo(this.marketingGuid, Tables.Marketing, relationType, false));
        }

        private void CreateRelationsToJournalResponses(ILocalItemStore itemStore, OutlookItem respondent, List<CopyItemRelationInfo> copyItemRelationInfoList)
        {
            // With no journal responses, no relations are added and nothing is written to the
            // store.
            if (this.journalResponses.IsEmpty())
            {
                return;
            }
            EnumerationsManager enumerationsManager = new EnumerationsManager(itemStore);
            foreach (Guid response in this.journalResponses)
            {
                // Each response gives one relation in the returned list. It also saves two
                // relations between that response and the respondent right now, rather than
                // leaving them to the caller: a GENERAL one, and one whose type depends on the
                // respondent's folder.
                copyItemRelationInfoList.Add(new CopyItemRelationInfo(response, Tables.Journal, RelationTypes.GENERAL));
                new UniqueRelation(response, respondent.ItemGuid, Tables.Journal, respondent.FolderName, itemStore.UserGuid, RelationTypes.GENERAL).SaveRelation(itemStore);
                new UniqueRelation(response, respondent.ItemGuid, Tables.Journal, respondent.FolderName, itemStore.UserGuid, MarketingListHelper.GetResponseRelationType(respondent.FolderName)).SaveRelation(itemStore);
            }
        }

        private void AddContactPersonAndCustomerRelation(ILocalItemStore itemStore, OutlookItem respondent, List<CopyItemRelationInfo> copyItemRelationInfo, List<CopyItemInfo> copyItemInfo)
        {
            Guid? customerGuid = null;
            Guid? contactPersonGuid = null;

            // A contact becomes the contact person, and its related company, if one is found,
            // becomes the customer. A company becomes the customer only. A lead contributes its
            // linked customer and contact person. Any other folder adds nothing.
            switch (respondent.FolderName)
            {
                case "Contacts":
                    {
                        contactPersonGuid = respondent.ItemGuid;
                        var contactsHelper = new ContactsHelper(itemStore);
                        customerGuid = contactsHelper.GetRelatedCompanyGuid(respondent.ItemGuid);
                        break;
                    }
                case "Companies":
                    {
                        customerGuid = respondent.ItemGuid;
                        break;
                    }
                case "Leads":
                    {
                        LeadsHelper leadsHelper = new LeadsHelper(itemStore);
                        customerGuid = leadsHelper.GetCustomerGuid(respondent.ItemGuid);
                        // When the lead has no linked company, its free-text Customer value is
                        // copied to the new item instead. ContactPerson below follows the same
                        // fallback.
                        if (customerGuid == null)
                        {
                            copyItemInfo.Add(new CopyItemInfo("Customer", respondent.GetString("Customer")));
                        }
                        contactPersonGuid = leadsHelper.GetContactPersonGuid(respondent.ItemGuid);
                        if (contactPersonGuid == null)
                        {
                            copyItemInfo.Add(new CopyItemInfo("ContactPerson", respondent.GetString("ContactPerson")));
                        }
                        break;
                    }
            }
            // Each Guid that was found yields two relations: its specific role first, then
            // GENERAL.
            if (customerGuid != null)
            {
                copyItemRelationInfo.Add(new CopyItemRelationInfo((Guid)customerGuid, Tables.Companies, RelationTypes.CUSTOMER));
                copyItemRelationInfo.Add(new CopyItemRelationInfo((Guid)customerGuid, Tables.Companies, RelationTypes.GENERAL));
            }
            if (contactPersonGuid != null)
            {
                copyItemRelationInfo.Add(new CopyItemRelationInfo((Guid)contactPersonGuid, Tables.Contacts, RelationTypes.CONTACTPERSON));
                copyItemRelationInfo.Add(new CopyItemRelationInfo((Guid)contactPersonGuid, Tables.Contacts, RelationTypes.GENERAL));
            }
        }

        private void AddGeneralRelation(OutlookItem item, List<CopyItemRelationInfo> copy)
        {
            AddRelation(item, RelationTypes.GENERAL, copy);
        }

        private void AddRelation(OutlookItem item, string relationType, List<CopyItemRelationInfo> copy)
        {
            // The relation targets the item's own Guid and folder, so the same helper serves any
            // respondent type.
            copy.Add(new CopyItemRelationInfo(item.ItemGuid, item.FolderName, relationType, false));
        }

        private void AddSpecificJournalRelation(OutlookItem item, List<CopyItemRelationInfo> copy)
        {
            string otherRelationType = null;

            // Marketing, lead and project items count as a superior item, companies as COMPANY and
            // contacts as CONTACT. Any other folder leaves the type empty, and no relation is
            // added.
            switch (item.FolderName)
            {
                case Tables.Marketing:
                case Tables.Leads:
                case Tables.Projects:
                    {
                        otherRelationType = "SUPERIORITEM";
                        break;
                    }
                case Tables.Companies:
                    {
                        otherRelationType = RelationTypes.COMPANY;
                        break;
                    }
                case Tables.Contacts:
                    {
                        otherRelationType = RelationTypes.CONTACT;
                        break;
                    }
            }

            if (string.IsNullOrEmpty(otherRelationType))
            {
                return;
            }
            copy.Add(new CopyItemRelationInfo(item.ItemGuid, item.FolderName, otherRelationType, false));
        }

        /// <summary>
        /// Joins FileAs and the phone number. For example, "Office" and "123 456" give "Office (123
        /// 456)". A name alone gives "Office", a phone alone gives "(123 456)", and both empty give
        /// "".
        /// </summary>
        private string CreateSubjectFromMarketing(OutlookItem respondent)
        {
            string name = respondent.FileAs;
            string phone = GetRespondentPhone(respondent);

            StringBuilder nameAndPhoneStringBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(name))
            {
                nameAndPhoneStringBuilder.Append(name);
            }
            if (!string.IsNullOrEmpty(phone))
            {
                if (nameAndPhoneStringBuilder.Length > 0)
                {
                    nameAndPhoneStringBuilder.Append(" ");
                }
                nameAndPhoneStringBuilder.AppendFormat("({0})", phone);
            }

            return nameAndPhoneStringBuilder.ToString();
        }

        private void AddAllCompaniesRelatedToContactRelations(ILocalItemStore itemStore, OutlookItem respondentContact, List<CopyItemRelationInfo> copy)
        {
            var relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
            // Finds companies linked to the contact by GENERAL relations. Each one is copied as a
            // GENERAL relation using its own Guid and folder.
            var ls_related = relationsManager.GetRelatedItemVersions(respondentContact.ItemGuid, Tables.Companies, RelationTypes.GENERAL);
            if (ls_related.IsEmpty())
            {
                return;
            }
            Array.ForEach(ls_related, x => copy.Add(new CopyItemRelationInfo(x.ItemGuid, x.FolderName, RelationTypes.GENERAL)));
        }


        private string GetRespondentEmail(OutlookItem respondent)
        {
            // Contacts, companies and leads keep email in different columns, so the column name is
            // chosen by folder. The other readers below follow the same pattern.
            switch (respondent.FolderName)
            {
                case "Contacts":
                    return Convert.ToString(respondent["Email1Address"]);
                case "Companies":
                case "Leads":
                    return Convert.ToString(respondent["Email"]);
                default:
                    throw new NotImplementedException();
            }
        }

        private string GetRespondentPhone(OutlookItem respondent)
        {
            switch (respondent.FolderName)
            {
                case "Contacts":
                    return Convert.ToString(respondent["TelephoneNumber1"]);
                case "Companies":
                case "Leads":
                    return Convert.ToString(respondent["Phone"]);
                default:
                    throw new NotImplementedException();
            }
        }

        private string GetRespondentStreet(OutlookItem respondent)
        {
            // Contacts supply their business address, companies their first address, and leads
            // their own Street field.
            switch (respondent.FolderName)
            {
                case "Companies":
                    return Convert.ToString(respondent["Address1Street"]);
                case "Contacts":
                    return Convert.ToString(respondent["BusinessAddressStreet"]);
                case "Leads":
                    return Convert.ToString(respondent["Street"]);
                default:
                    throw new NotImplementedException();
            }
        }

        private string GetRespondentPostalCode(OutlookItem respondent)
        {
            switch (respondent.FolderName)
            {
                case "Companies":
                    return Convert.ToString(respondent["Address1PostalCode"]);
                case "Contacts":
                    return Convert.ToString(respondent["BusinessAddressPostalCode"]);
                case "Leads":
                    return Convert.ToString(respondent["Zip"]);
                default:
                    throw new NotImplementedException();
            }
        }

        private string GetRespondentCity(OutlookItem respondent)
        {
            switch (respondent.FolderName)
            {
                case "Companies":
                    return Convert.ToString(respondent["Address1City"]);
                case "Contacts":
                    return Convert.ToString(respondent["BusinessAddressCity"]);
                case "Leads":
                    return Convert.ToString(respondent["City"]);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
