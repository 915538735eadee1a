/*
 * Loads text templates that are compiled into this assembly as manifest resources, chosen by
 * TemplateType. GetTemplateName turns the type into a file name. GetTemplate then finds the first
 * resource whose name ends with that file name and reads the whole resource as text.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using System;
using System.IO;
using System.Reflection;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    public class EmbeddedTemplateProvider
    {
        private static readonly Assembly Assembly = typeof(EmbeddedTemplateProvider).Assembly;
        private static readonly string AssemblyName = Assembly.GetName().Name;
        /// <summary>
        /// Resource names are read once, when the class is initialized, and reused for every
        /// lookup.
        /// </summary>
        private static readonly string[] ResourceNames = Assembly.GetManifestResourceNames();

        public static string GetTemplate(TemplateType templateType)
        {
            var resourceName = GetTemplateName(templateType);
            // Manifest resource names carry a namespace-style prefix, so matching is by suffix.
            // The first name in array order that ends with the file name wins, and the default
            // EndsWith comparison is case-sensitive.
            var fullTemplateName = Array.Find(ResourceNames, x => x.EndsWith(resourceName));

            if (string.IsNullOrEmpty(fullTemplateName))
            {
                // A known TemplateType whose resource is not embedded returns null rather than
                // throwing.
                return null;
            }

            using (var stream = Assembly.GetManifestResourceStream(fullTemplateName))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        private static string GetTemplateName(TemplateType templateType)
        {
            switch (templateType)
            {
                case TemplateType.Contact:
                    return "contact.xml";
                case TemplateType.Contract:
                    return "contract.xml";
                case TemplateType.Invoice:
                    return "invoice.xml";
                case TemplateType.Order:
                    return "order.xml";

                case TemplateType.ExportAdrressBookList:
                    return "ListAddressBookRequest.xml";
                case TemplateType.ExportInvoiceList:
                    return "ListInvoiceRequest.xml";
                case TemplateType.ExportOrderList:
                    return "ListOrderRequest.xml";
                case TemplateType.ExportStockList:
                    return "ListStockRequest.xml";
                case TemplateType.ExportSellingPriceList:
                    return "ListSellingPriceRequest.xml";
                case TemplateType.ExportIndividualPriceList:
                    return "ListIndividualPriceRequest.xml";
                case TemplateType.ExportCentreList:
                    return "ListCentreRequest.xml";
                case TemplateType.ExportCustomParameters:
                    return "ListParameterRequest.xml";
                case TemplateType.ExportAccountingUnits:
                    return "ListAccountingUnitRequest.xml";

                case TemplateType.PohodaXmlCommunicationConfigurationFile:
                    return "PohodaIniFile.ini";
                case TemplateType.PohodaXmlCommunicationConfigurationFileForMultipleFilesProcessing:
                    return "PohodaIniFileDirectoryProcessing.ini";

                // An unlisted TemplateType throws here, before any resource search.
                default:
                    throw new ArgumentOutOfRangeException("templateType", $"{templateType} is unknown TemplateType");
            }
        }
    }
}
