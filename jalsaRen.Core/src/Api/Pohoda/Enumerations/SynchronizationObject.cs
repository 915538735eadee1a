/*
 * Enumerates what a synchronization step can handle, from environment checks through settings and
 * accounting units to the individual data agendas. Members get implicit values by position, so
 * inserting one in the middle shifts the number of every later member.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum SynchronizationObject
    {
        /// <summary>
        /// The first three members are named as checks rather than data objects.
        /// </summary>
        PohodaExecutableExistenceCheck,
        ConnectionCheck,
        DatabaseCheck,

        PohodaSettings,
        AccountingUnits,
        
        Contacts,
        Companies,
        Contracts,
        Invoices,
        InvoiceItems,
        Orders,
        OrderItems,
        Proposals,
        ProposalItems,
        Goods,
        SetsOfGoods,
        PriceListGroups,
        IndividualDiscounts,
        SalePrices,
        Prices,
        Payments,
        CustomParameters,
        Activities,
        Centre,
        Country,
        Currency,
        PaymentTypes,
        Accounts,
        SalesVouchers,
        SalesVoucherItems,
        VatClassificationItems,
        ShippingAddresses,

    }
}
