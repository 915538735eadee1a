/*
 * Fills a Pohoda partner Identity from a local contact item, a company item, or both. When the
 * chosen item already has a Server_PohodaId, only that id is set. Otherwise the address is built
 * from the items' fields, with company data overriding contact data, and the phone numbers are
 * finally set to prefer the contact's.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.Models.Extensions
{
    public static class IdentityExtensions
    {
        public static void Fill(this Identity instance, OutlookItem contactItem, OutlookItem companyItem)
        {
            // Items from the wrong folder are rejected before anything is written.
            if (contactItem != null && contactItem.FolderName != "Contacts")
            {
                throw new ArgumentException("Parameter FolderName has to be of 'Contacts' object type.", "contactItem");
            }

            if (companyItem != null && companyItem.FolderName != "Companies")
            {
                throw new ArgumentException("Parameter FolderName has to be of 'Companies' object type.", "companyItem");
            }

            // The company's id wins over the contact's. At least one item must be non-null;
            // SetCustomer ensures this by returning early when both are missing.
            var idAddresar = companyItem != null
                ? companyItem.GetInteger("Server_PohodaId")
                : contactItem.GetInteger("Server_PohodaId");
            if (idAddresar.HasValue)
            {
                instance.Id = Convert.ToString(idAddresar.Value);
                return;
            }

            // The contact's FileAs is used as the name even when a company is present, but its
            // address fields are copied only for a contact without a company.
            if (contactItem != null)
            {
                instance.Address.Name = contactItem.FileAs;
                if(companyItem == null) {
                    instance.Address.Division = contactItem.GetString("Department");
                    instance.Address.City = contactItem.GetString("BusinessAddressCity");
                    instance.Address.Street = contactItem.GetString("BusinessAddressStreet");
                    instance.Address.Zip = contactItem.GetString("BusinessAddressPostalCode");
                    instance.Address.Email = contactItem.GetString("Email1Address");
                    instance.Address.Phone = contactItem.GetString("TelephoneNumber1");
                    instance.Address.MobilPhone = contactItem.GetString("TelephoneNumber3");
                }
            }

            if (companyItem != null)
            {
                instance.Address.Company = companyItem.FileAs;
                instance.Address.Ico = companyItem.GetString("IdentificationNumber");
                instance.Address.Dic = companyItem.GetString("VatNumber");
                instance.Address.Email = companyItem.GetString("Email");
                instance.Address.Phone = companyItem.GetString("Phone");
                instance.Address.MobilPhone = companyItem.GetString("Mobile");
                instance.Address.Fax = companyItem.GetString("Fax");
                instance.Address.Division = companyItem.GetString("Department");
                instance.Address.City = companyItem.GetString("Address1City");
                instance.Address.Street = companyItem.GetString("Address1Street");
                instance.Address.Zip = companyItem.GetString("Address1PostalCode");
            }

            // These lines run last and override both earlier branches: the contact's number wins
            // unless it is null. For example, a contact whose TelephoneNumber1 is null and a
            // company Phone of "123" yield "123".
            instance.Address.Phone = contactItem?.GetString("TelephoneNumber1") ??
                                     companyItem?.GetString("Phone");
            instance.Address.MobilPhone = contactItem?.GetString("TelephoneNumber3") ??
                                          companyItem?.GetString("Mobile");
        }
    }
}
