/*
 * Maps a SynchronizationObject value to the processor that handles it, with one method for export
 * and one for import. Every call constructs a new processor and hands it the caller's settings
 * provider, so no instance is shared between calls. Export processors come from several
 * namespaces. Import supports only five values, and they differ only in the TemplateType passed to
 * the single ImportProcessor class. A value without a case makes either method throw
 * InvalidOperationException.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;
using System;
using jalsaRen.Core.Api.Pohoda.Enumerations;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    public class DataProcessorsFactory
    {
        /// <summary>
        /// A new SynchronizationObject value needs its own case here, or exporting it ends in the
        /// default branch. The switch keeps no state, so the order of the cases does not matter.
        /// </summary>
        public static IExportProcessor GetExportProcessor(SynchronizationObject synchronizationObject, IWebServiceSettingsProvider settingsProvider)
        {
            switch (synchronizationObject)
            {
                case SynchronizationObject.PohodaExecutableExistenceCheck:
                    return new ExportProcessors.PohodaExecutableExistenceCheckProcessor(settingsProvider);
                case SynchronizationObject.ConnectionCheck:
                    return new ExportProcessors.ConnectionCheckProcessor(settingsProvider);
                case SynchronizationObject.DatabaseCheck:
                    return new ExportProcessors.DatabaseCheckExportProcessor(settingsProvider);
                case SynchronizationObject.PohodaSettings:
                    return new ExportProcessors.PohodaSettingsExportProcessor(settingsProvider);
                case SynchronizationObject.AccountingUnits:
                    return new ExportProcessors.AccountingUnitsExportProcessor(settingsProvider);
                case SynchronizationObject.CustomParameters:
                    return new ExportProcessors.CustomParametersExportProcessor(settingsProvider);
                case SynchronizationObject.Companies:
                    return new ExportProcessors.CompaniesExportProcessor(settingsProvider);
                case SynchronizationObject.Contacts:
                    return new ExportProcessors.ContactsExportProcessor(settingsProvider);
                // Goods maps to StockExportProcessor; the enum value and the class name differ, so
                // look for the case, not a matching name.
                case SynchronizationObject.Goods:
                    return new ExportProcessors.StockExportProcessor(settingsProvider);
                case SynchronizationObject.PriceListGroups:
                    return new ExportProcessors.PriceGroupsExportProcessor(settingsProvider);
                case SynchronizationObject.SetsOfGoods:
                    return new ExportProcessors.SetsOfGoodsExportProcessor(settingsProvider);
                // Invoices, Orders, Proposals and SalesVouchers use the carts processors. Their
                // item values below use the matching processors in the goods-in-carts namespace.
                case SynchronizationObject.Invoices:
                    return new ExportProcessors.CartsExportProcessors.InvoicesExportProcessor(settingsProvider);
                case SynchronizationObject.Orders:
                    return new ExportProcessors.CartsExportProcessors.OrdersExportProcessor(settingsProvider);
                case SynchronizationObject.Proposals:
                    return new ExportProcessors.CartsExportProcessors.ProposalsExportProcessor(settingsProvider);
                case SynchronizationObject.SalesVouchers:
                    return new ExportProcessors.CartsExportProcessors.SalesVouchersExportProcessor(settingsProvider);
                case SynchronizationObject.InvoiceItems:
                    return new ExportProcessors.GoodsInCartsExportProcessors.InvoiceItemsExportProcessor(settingsProvider);
                case SynchronizationObject.OrderItems:
                    return new ExportProcessors.GoodsInCartsExportProcessors.OrderItemsExportProcessor(settingsProvider);
                case SynchronizationObject.ProposalItems:
                    return new ExportProcessors.GoodsInCartsExportProcessors.ProposalItemsExportProcessor(settingsProvider);
                case SynchronizationObject.SalesVoucherItems:
                    return new ExportProcessors.GoodsInCartsExportProcessors.SalesVoucherItemsExportProcessor(settingsProvider);
                // IndividualDiscounts is served by IndividualPricesExportProcessor, another place
                // where the enum and class names do not match.
                case SynchronizationObject.IndividualDiscounts:
                    return new ExportProcessors.IndividualPricesExportProcessor(settingsProvider);
                case SynchronizationObject.SalePrices:
                    return new ExportProcessors.SalePricesExportProcessor(settingsProvider);
                case SynchronizationObject.Prices:
                    return new ExportProcessors.PricesExportProcessor(settingsProvider);
                case SynchronizationObject.Payments:
                    return new ExportProcessors.PaymentsExportProcessor(settingsProvider);
                case SynchronizationObject.Contracts:
                    return new ExportProcessors.ContractsExportProcessor(settingsProvider);
                case SynchronizationObject.Activities:
                    return new ExportProcessors.ActivitiesExportProcessor(settingsProvider);
                // Centre and Country use processors in the enumerations namespace, while Currency
                // and PaymentTypes use the general one.
                case SynchronizationObject.Centre:
                    return new ExportProcessors.EnumerationsExportProcessors.CentreExportProcessor(settingsProvider);
                case SynchronizationObject.Country:
                    return new ExportProcessors.EnumerationsExportProcessors.CountryExportProcessor(settingsProvider);
                case SynchronizationObject.Currency:
                    return new ExportProcessors.CurrencyExportProcessor(settingsProvider);
                case SynchronizationObject.PaymentTypes:
                    return new ExportProcessors.PaymentTypesExportProcessor(settingsProvider);
                case SynchronizationObject.ShippingAddresses:
                    return new ExportProcessors.ShippingAddressesExportProcessor(settingsProvider);
                // AccountsExportProcessor is in this namespace, so it needs no prefix; it throws
                // if asked for its base table name.
                case SynchronizationObject.Accounts:
                    return new AccountsExportProcessor(settingsProvider);
                case SynchronizationObject.VatClassificationItems:
                    return new ExportProcessors.ClassificationVatExportProcessor(settingsProvider);

                // Enum.GetName returns null for a number outside the enum, and null joins as an
                // empty string, so the message then reads '' is unsupported.
                default:
                    throw new InvalidOperationException("'" + Enum.GetName(typeof(SynchronizationObject), synchronizationObject) + "' is unsupported SynchronizationObject.");
            }
        }

        /// <summary>
        /// Only Companies, Contacts, Invoices, Orders and Contracts can be imported. All of them
        /// get the same processor type, and only the TemplateType argument differs.
        /// </summary>
        public static ImportProcessors.ImportProcessor GetImportProcessor(SynchronizationObject synchronizationObject, IWebServiceSettingsProvider settingsProvider)
        {
            switch (synchronizationObject)
            {
                // Companies maps to TemplateType.Company; each of the other values maps to the
                // template type with the same name.
                case SynchronizationObject.Companies:
                    return new ImportProcessors.ImportProcessor(settingsProvider, TemplateType.Company);
                case SynchronizationObject.Contacts:
                    return new ImportProcessors.ImportProcessor(settingsProvider, TemplateType.Contact);
                case SynchronizationObject.Invoices:
                    return new ImportProcessors.ImportProcessor(settingsProvider, TemplateType.Invoice);
                case SynchronizationObject.Orders:
                    return new ImportProcessors.ImportProcessor(settingsProvider, TemplateType.Order);
                case SynchronizationObject.Contracts:
                    return new ImportProcessors.ImportProcessor(settingsProvider, TemplateType.Contract);

                // Any other value throws here, including values that do have an export processor,
                // such as Goods.
                default:
                    throw new InvalidOperationException("'" + Enum.GetName(typeof(SynchronizationObject), synchronizationObject) + "' is unsupported SynchronizationObject.");
            }
        }
    }
}
