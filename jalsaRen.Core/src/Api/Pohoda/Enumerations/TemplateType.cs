/*
 * Template kinds numbered 0 to 15: five record templates from Company to Order, then export list
 * templates from 5 to 13, then two communication configuration file variants at 14 and 15.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    public enum TemplateType
    {
        Company = 0,
        Contact = 1,
        Contract = 2,
        Invoice = 3,
        Order = 4,
        ExportAdrressBookList = 5,
        ExportInvoiceList = 6,
        ExportOrderList = 7,
        ExportStockList = 8,
        ExportSellingPriceList = 9,
        ExportIndividualPriceList = 10,
        ExportCentreList = 11,
        ExportCustomParameters = 12,
        ExportAccountingUnits = 13,
        PohodaXmlCommunicationConfigurationFile = 14,
        PohodaXmlCommunicationConfigurationFileForMultipleFilesProcessing = 15
    }
}
