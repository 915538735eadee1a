/*
 * Prepares and fills the partner side of an invoice or order header. Initialize creates fresh
 * PartnerIdentity and MyIdentity objects, and it must run before SetCustomer, which writes into
 * PartnerIdentity.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Api.Pohoda.Models.Extensions
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;

    public static class IPohodaInvoiceOrOrderHeaderExtensions
    {
        public static void Initialize(this IPohodaInvoiceOrOrderHeader instance, bool fillDeliveryAddressWhenIsSameAsMainAddress)
        {
            instance.PartnerIdentity = new Identity(fillDeliveryAddressWhenIsSameAsMainAddress);
            instance.MyIdentity = new MyIdentity();
        }

        public static void SetCustomer(this IPohodaInvoiceOrOrderHeader header, RelationsManager relationsManager, OutlookItem item, string value)
        {
            // A non-empty value is taken as the Pohoda address-book id, and related items are not
            // consulted.
            if (!string.IsNullOrEmpty(value))
            {
                header.PartnerIdentity.Id = Convert.ToString(value);
            }
            else
            {
                var contact = relationsManager.GetSingleRelatedItem(item.ItemGuid, "Contacts", "CONTACTPERSON");
                var company = relationsManager.GetSingleRelatedItem(item.ItemGuid, "Companies", "CUSTOMER");
                // With no related contact person and no customer company, PartnerIdentity is left
                // as it was.
                if (contact == null && company == null)
                {
                    return;
                }

                header.PartnerIdentity.Fill(contact, company);
            }
        }
    }
}
