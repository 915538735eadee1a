/*
 * Builds the field values and relations that prefill a new form opened from an existing data item,
 * based on the source item's folder and the target form's folder. GetNewItemCopyInfo first derives
 * a general entry from the sender control's text and takes the base relations. A switch on the
 * source folder then adds, merges or replaces entries: Contacts and WorkReports union extra fields
 * onto the general entry, GoodsInCart replaces it, Leads puts mapped fields ahead of it through
 * the private helpers, and Emails may hand both outputs to CopyItemHelper. Where
 * FormsCopyManager.CopyAdditionalFields is called, its relations are appended to the shared list.
 */
using jalsaRen.Core.Data.Copying;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub.Helpers;
using System.Linq;
using System.Collections.Generic;
using System;

namespace jalsaRen.Core.GUI.Data
{
    /// <summary>
    /// Provides functionality for copying of single or multiple data items together with their relations to other data items.
    /// </summary>
    public class ItemCopyManager : ItemCopyManagerBase<IIndexableDataItem, IUserLicenseLocalItemStore>
    {

        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="jalsaRen.Core.GUI.Data.ItemCopyManager"/> for specific <see cref="IDataItem"/> object.
        /// </summary>
        /// <param name="parentDataItem"><see cref="IDataItem"/> object for which the copy object will be created.</param>
        /// <param name="itemStore"><see cref="jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore"/> object which provides communication with the data provider and object model cache.</param>
        public ItemCopyManager(IIndexableDataItem parentDataItem, IUserLicenseLocalItemStore itemStore) : base(parentDataItem, itemStore, PermissionsManager.Create(itemStore))
        { }
        #endregion

        #region Public methods

        #region Get new item copy info

        /// <summary>
        /// Returns array of <see cref="CopyItemInfo"/> object containing information relevant for creation of new item copy from source item.
        /// Source item is a data item which is the subject of <see cref="jalsaRen.Core.GUI.Data.ItemCopyManager"/> instance.
        /// </summary>
        /// <param name="newFormFolderName">Name of the folder of MetaObject for which new form will be opened.</param>
        /// <param name="copyItemInfo">Array of <see cref="CopyItemInfo"/> object containing information relevant for creation of new item copy from source item.</param>
        /// <param name="copyItemRelationInfo">Array of <see cref="CopyItemRelationInfo"/> objects containing information about relations between single copy item and other data items.</param>
        public void GetNewItemCopyInfo(string newFormFolderName, out CopyItemInfo[] copyItemInfo, out CopyItemRelationInfo[] copyItemRelationInfo, string senderControlValue = null, string senderControlField = null)
        {
            // Runs first so every branch below starts from the general entry: null when
            // senderControlValue is empty, otherwise one display-field entry. It also throws if
            // newFormFolderName is empty.
            GetNewItemGeneralCopyInfo(newFormFolderName, out copyItemInfo, senderControlValue);
            // Declared outside the branch so the GoodsInCart and Leads cases can add to the base
            // relations. It stays null for Emails parents and when the base returns null.
            List<CopyItemRelationInfo> relations = null;

            // Email parents skip the base relation lookup; any relations for them come from
            // CopyItemHelper in the Emails case below.
            if (ParentDataItem.FolderName != "Emails")
            {
                relations = GetNewItemCopyRelationInfo(newFormFolderName);
                copyItemRelationInfo = relations?.ToArray();
            }
            else
            {
                copyItemRelationInfo = null;
            }

            // Source folders without a case, and unmatched target folders within a case, leave
            // both outputs as computed above.
            switch (ParentDataItem.FolderName)
            {
                case "Contacts":
                {
                    if (newFormFolderName == "Companies")
                    {
                        var contactInfo = new []
                        {
                            new CopyItemInfo("Address1Street", ParentDataItem.GetString("BusinessAddressStreet")),
                            new CopyItemInfo("Address1City", ParentDataItem.GetString("BusinessAddressCity")),
                            new CopyItemInfo("Address1State", ParentDataItem.GetString("BusinessAddressState")),
                            new CopyItemInfo("Address1PostalCode", ParentDataItem.GetString("BusinessAddressPostalCode")),
                            new CopyItemInfo("Address1CountryEn", ParentDataItem.GetGuid("BusinessAddressCountryEn")),
                            new CopyItemInfo("Address1POBox", ParentDataItem.GetString("BusinessAddressPOBox")),
                            new CopyItemInfo("WebPage", ParentDataItem.GetString("WebPage")),
                            new CopyItemInfo("Phone", ParentDataItem.GetString("TelephoneNumber1")),
                            new CopyItemInfo("Mobile", ParentDataItem.GetString("TelephoneNumber3")),
                            new CopyItemInfo("Fax", ParentDataItem.GetString("TelephoneNumber6")),
                            new CopyItemInfo("Email", ParentDataItem.GetString("Email1Address")),
                            new CopyItemInfo("Note", ParentDataItem.GetString("Note")),
                            new CopyItemInfo("PhoneNormalized", PhoneNumberHelper.GetNormalizedPhoneNumber(ParentDataItem.GetString("TelephoneNumber1"))),
                            new CopyItemInfo("MobileNormalized", PhoneNumberHelper.GetNormalizedPhoneNumber(ParentDataItem.GetString("TelephoneNumber3")))
                        };

                            // Union yields the general entry followed by the 14 contact entries.
                            // For example, with senderControlValue "Acme" the result begins with
                            // the target's display field set to "Acme". With no general entry, the
                            // contact array is used as is.
                            copyItemInfo = copyItemInfo.IsEmpty() ? contactInfo : copyItemInfo.Union(contactInfo).ToArray();
                    }
                    break;
                }

                case "GoodsInCart":
                {
                    if (newFormFolderName == "Goods")
                    {
                        // The sender value overrides either Code or FileAs below, so the caller
                        // must say which field it came from; a value without a field throws.
                        if (!string.IsNullOrEmpty(senderControlValue) && string.IsNullOrEmpty(senderControlField))
                        {
                            throw new InvalidOperationException("senderControlField parameter has to be specified");
                        }

                        // Unlike the Contacts and WorkReports cases, this collection replaces the
                        // general entry instead of merging with it. ListPrice becomes SalePrice
                        // and Quantity becomes InventoryQuantity, missing numbers become 0 and a
                        // missing VATIncluded becomes false. Example: senderControlField "Code"
                        // with value "X1" gives Code "X1", while FileAs still comes from the cart
                        // item.
                        var ps = new CopyItemInfoCollection("Goods")
                        {
                            new CopyItemInfo("Code", senderControlField == "Code" ? senderControlValue : ParentDataItem.GetString("Code")),
                            new CopyItemInfo("FileAs", senderControlField == "FileAs" ? senderControlValue : ParentDataItem.GetString("FileAs")),
                            new CopyItemInfo("SalePrice", ParentDataItem.GetDecimal("ListPrice") ?? 0),
                            new CopyItemInfo("InventoryQuantity", ParentDataItem.GetDecimal("Quantity") ?? 0),
                            new CopyItemInfo("UnitEn", ParentDataItem.GetGuid("UnitEn")),
                            new CopyItemInfo("Note", ParentDataItem.GetString("Note")),
                            new CopyItemInfo("SaleCurrencyEn", ParentDataItem.GetGuid("SaleCurrencyEn")),
                            new CopyItemInfo("PurchasePrice", ParentDataItem.GetDecimal("PurchasePrice") ?? 0),
                            new CopyItemInfo("PurchaseCurrencyEn", ParentDataItem.GetGuid("PurchaseCurrencyEn")),
                            new CopyItemInfo("VATRate", ParentDataItem.GetDecimal("VATRate") ?? 0),
                            new CopyItemInfo("VATIncluded", ParentDataItem.GetBoolean("VATIncluded") ?? false),
                            new CopyItemInfo("Description", ParentDataItem.GetString("Description"))
                        };

                        // The base may have returned null, so a fresh list is needed to collect
                        // the additional-field relations.
                        if (relations == null)
                            relations = new List<CopyItemRelationInfo>();

                        // FormsCopyManager receives the finished collection, and the relations it
                        // returns are added after the base relations. Both outputs are then
                        // overwritten with arrays.
                        relations.AddRange(new FormsCopyManager(ItemStore, ParentDataItem).CopyAdditionalFields(ps));
                        copyItemInfo = ps.ToArray();
                        copyItemRelationInfo = relations.ToArray();
                    }
                    break;
                }
                case "Emails":
                {
                    //Vyhmatový konstrukt, který je zde z důvodu robení nových itemů z email formu
                    //companies, contacts, leads atp.

                    copyItemRelationInfo = null;
                    // Two shapes of parent are handled: a window wrapper whose inner item must be
                    // a MailItem, or a parent that is itself a MailItem. In any other case
                    // copyItemInfo keeps the general entry and relations stay null.
                    var mailItem = ParentDataItem as IOutlookWindowWrapper;
                    if (mailItem != null) //in a DevExpress Form
                    {
                        // The inner item from GetItemBase is disposed at the end of this block,
                        // after CopyItemHelper has filled both outputs.
                        using (var item = mailItem.GetItemBase())
                        {
                            var oli = item as MailItem;
                            if (oli != null) //inner MailItem has to be an OutlookItem, not a MetaObject
                            {
                                new CopyItemHelper(ItemStore)
                                    .GetEmailsNewItemCopyInfo(oli, newFormFolderName,
                                        out copyItemInfo, out copyItemRelationInfo, senderControlValue);
                            }
                        }
                    }
                    else 
                    {
                        var mi = ParentDataItem as MailItem;
                        if (mi != null) //outer MailItem has to be an OutlookItem or uninitialized
                        {
                            new CopyItemHelper(ItemStore)
                                .GetEmailsNewItemCopyInfo(mi, newFormFolderName, out copyItemInfo,
                                    out copyItemRelationInfo, senderControlValue);
                        }
                    }
                    break;
                }
                case "Leads":
                {
                    // Gives the helpers a list to append to, so copyItemRelationInfo is never null
                    // for a Leads parent, even for targets other than Companies and Contacts.
                    if (relations == null)
                        relations = new List<CopyItemRelationInfo>();

                    // Only Companies and Contacts targets get lead mappings; other targets keep
                    // the general entry and the base relations.
                    switch (newFormFolderName)
                    {
                        case "Companies":
                        {
                            GetNewLeadsCopyInfoForCompanies(ref copyItemInfo, relations);
                            break;
                        }

                        case "Contacts":
                        {
                            GetNewLeadsCopyInfoForContacts(ref copyItemInfo, relations);
                            break;
                        }
                    }

                    copyItemRelationInfo = relations.ToArray();
                    break;
                }
                case "WorkReports":
                {
                    if (newFormFolderName == "WorkReports")
                    {
                        // Copies the times, date, WorkReportEn, project, task and user from the
                        // source report. The project value is read from ProjectName but written to
                        // vw_ProjectLead.
                        var wrCopyItemInfo = new[]
                        {
                        new CopyItemInfo("FromTime", ParentDataItem.GetDateTime("FromTime")),
                        new CopyItemInfo("ToTime", ParentDataItem.GetDateTime("ToTime")),
                        new CopyItemInfo("Date", ParentDataItem.GetDateTime("Date")),
                        new CopyItemInfo("WorkReportEn", ParentDataItem.GetGuid("WorkReportEn")),
                        new CopyItemInfo("vw_ProjectLead", ParentDataItem.GetGuid("ProjectName")),
                        new CopyItemInfo("Task", ParentDataItem.GetGuid("Task")),
                        new CopyItemInfo("UserName", ParentDataItem.GetGuid("UserName"))
                    };
                            // Same merge as the Contacts case: the general entry first, then these
                            // seven fields.
                            copyItemInfo = copyItemInfo.IsEmpty() ? wrCopyItemInfo : copyItemInfo.Union(wrCopyItemInfo).ToArray();
                    }
                    break;
                }
            }
        }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Returns array of <see cref="CopyItemInfo"/> object containing information relevant for creation of new item copy from source item.
        /// </summary>
        /// <param name="targetItemFolderName">Name of the folder of MetaObject for which new form will be opened.</param>
        /// <param name="copyItemInfo">Array of <see cref="CopyItemInfo"/> object containing information relevant for creation of new item copy from source item.</param>
        private void GetNewItemGeneralCopyInfo(string targetItemFolderName, out CopyItemInfo[] copyItemInfo, string parentControlValue = null)
        {
            // Checked even when no sender value is given, so an empty target folder always fails
            // before any other work.
            if (string.IsNullOrEmpty(targetItemFolderName))
                throw new ArgumentException("Parameter cannot be null or empty", nameof(targetItemFolderName));

            // Without a sender control value, no general entry is produced and copyItemInfo is
            // null.
            if (string.IsNullOrEmpty(parentControlValue))
            {
                copyItemInfo = null;
                return;
            }

            // The sender's text goes into whichever field the target table's default view
            // displays. ModuleManager looks up that table definition through the item store.
            string displayField = ModuleManager.GetTableDefinition(ItemStore, targetItemFolderName).DefaultView.DisplayField;
            copyItemInfo = new[]
            {
                new CopyItemInfo(displayField, parentControlValue)
            };
        }

        /// <summary>
        /// Maps lead address and contact fields to the Address1* and company phone fields and puts
        /// any general entry after them. It then collects relations from FormsCopyManager and
        /// replaces copyItemInfo through ref.
        /// </summary>
        private void GetNewLeadsCopyInfoForCompanies(ref CopyItemInfo[] copyItemInfo, List<CopyItemRelationInfo> relations)
        {
            var leadInfo = new CopyItemInfoCollection("Companies")
            {
                new CopyItemInfo("Address1City", ParentDataItem.GetString("City")),
                new CopyItemInfo("Address1PostalCode", ParentDataItem.GetString("Zip")),
                new CopyItemInfo("Address1Street", ParentDataItem.GetString("Street")),
                new CopyItemInfo("Address1POBox", ParentDataItem.GetString("POBox")),
                new CopyItemInfo("Address1State", ParentDataItem.GetString("State")),
                new CopyItemInfo("Address1CountryEn", ParentDataItem.GetGuid("CountryEn")),
                new CopyItemInfo("Phone", ParentDataItem.GetString("Phone")),
                new CopyItemInfo("Email", ParentDataItem.GetString("Email")),
                new CopyItemInfo("Note", ParentDataItem.GetString("Note")),
                new CopyItemInfo("PhoneNormalized", PhoneNumberHelper.GetNormalizedPhoneNumber(ParentDataItem.GetString("Phone"))),
            };

            // The general entry, such as the display field filled from the sender control, is
            // added after the mapped fields rather than before them.
            if (!copyItemInfo.IsEmpty())
                leadInfo.AddRange(copyItemInfo);

            // Relations produced for the additional fields are appended to the caller's list,
            // which GetNewItemCopyInfo then turns into copyItemRelationInfo.
            relations.AddRange(new FormsCopyManager(ItemStore, ParentDataItem).CopyAdditionalFields(leadInfo));

            copyItemInfo = leadInfo.ToArray();
        }

        /// <summary>
        /// Same flow as the Companies helper, using Contacts field names. The lead phone lands in
        /// TelephoneNumber3, the field that the Contacts-to-Companies case copies to Mobile, and a
        /// text Customer value becomes Company.
        /// </summary>
        private void GetNewLeadsCopyInfoForContacts(ref CopyItemInfo[] copyItemInfo, List<CopyItemRelationInfo> relations)
        {
            var leadInfo = new CopyItemInfoCollection("Contacts")
            {
                new CopyItemInfo("BusinessAddressCity", ParentDataItem.GetString("City")),
                new CopyItemInfo("BusinessAddressPostalCode", ParentDataItem.GetString("Zip")),
                new CopyItemInfo("BusinessAddressStreet", ParentDataItem.GetString("Street")),
                new CopyItemInfo("BusinessAddressPOBox", ParentDataItem.GetString("POBox")),
                new CopyItemInfo("BusinessAddressState", ParentDataItem.GetString("State")),
                new CopyItemInfo("BusinessAddressCountryEn", ParentDataItem.GetGuid("CountryEn")),
                new CopyItemInfo("TelephoneNumber3", ParentDataItem.GetString("Phone")),
                new CopyItemInfo("Email1Address", ParentDataItem.GetString("Email")),
                new CopyItemInfo("Note", ParentDataItem.GetString("Note")),
                new CopyItemInfo("TelephoneNumber3Normalized", PhoneNumberHelper.GetNormalizedPhoneNumber(ParentDataItem.GetString("Phone")))
            };

            // Customer may hold an ItemIdentificator, which is skipped, or a string, which is
            // copied to Company; any other type throws.
            var customer = ParentDataItem["Customer"];
            if (customer != null && !(customer is ItemIdentificator))
            {
                var leadCompanyName = customer as string;
                if (leadCompanyName == null)
                    throw new InvalidOperationException("Field 'Customer' returns value of unexpected data type");

                leadInfo.Add(new CopyItemInfo("Company", leadCompanyName));
            }

            if (!copyItemInfo.IsEmpty())
                leadInfo.AddRange(copyItemInfo);

            relations.AddRange(new FormsCopyManager(ItemStore, ParentDataItem).CopyAdditionalFields(leadInfo));

            // The ref parameter replaces the caller's array, so the general entry survives only
            // because it was added to leadInfo above.
            copyItemInfo = leadInfo.ToArray();
        }
        #endregion
    }
}
