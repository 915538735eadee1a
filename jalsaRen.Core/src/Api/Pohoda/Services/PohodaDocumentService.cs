/*
 * Builds XML request documents from embedded templates and stamps each one with new data pack
 * GUIDs and the company identification number. Export requests are made by replacing text
 * placeholders before the template is parsed. Import documents are parsed first, and their
 * dat:dataPack and dat:dataPackItem attributes are then set through
 * FillDataPackGeneralImportInformation. CreateContactDocumentFromExistingContent copies one
 * address-book header out of a list response into a fresh import template. All XPath queries rely
 * on the prefixes registered in CreateNamespaceManager.
 */
using System;
using System.Text;
using System.Xml;

using jalsaRen.Core.Api.Pohoda.Enumerations;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    public class PohodaDocumentService
    {
        private readonly string companyIdentificationNumber;

        /// <summary>
        /// Only the company identification number is kept. It goes into every generated pack,
        /// either through the {CompanyIdentificationNumber} placeholder or through the ico
        /// attribute.
        /// </summary>
        public PohodaDocumentService(string itemType, string companyIdentificationNumber)
        {
            this.companyIdentificationNumber = companyIdentificationNumber;
        }

        /// <summary>
        /// Works on the template as text, so it only has to be well-formed XML after the three
        /// placeholders are replaced. Each call gets two new GUIDs, one for the pack and one for
        /// the item. Returns null when no template exists for templateType.
        /// </summary>
        public XmlDocument CreateExportRequestDocument(TemplateType templateType)
        {
            var template = EmbeddedTemplateProvider.GetTemplate(templateType);
            if (template == null)
            {
                return null;
            }

            var templateBuilder = new StringBuilder(template);
            templateBuilder.Replace("{DataPackId}", Guid.NewGuid().ToString());
            templateBuilder.Replace("{DataPackItemId}", Guid.NewGuid().ToString());
            templateBuilder.Replace("{CompanyIdentificationNumber}", companyIdentificationNumber);

            var document = new XmlDocument();
            // LoadXml throws XmlException if a substituted value leaves the markup malformed.
            document.LoadXml(templateBuilder.ToString());
            return document;
        }

        /// <summary>
        /// Picks the addressbookHeader whose adb:id equals pohodaId from a list response and puts
        /// it in place of the template's header in a fresh addressbook import document. Returns
        /// null for null or empty content, and also when no header matches, which is logged as a
        /// warning.
        /// </summary>
        public XmlDocument CreateContactDocumentFromExistingContent(string content, int pohodaId, TemplateType templateType)
        {
            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            var existingContentDocument = new XmlDocument();
            var mergingDocument = CreateEmptyXmlDocumentFromTemplate(templateType);
            // Each manager is built on its own document's NameTable, so each document needs its
            // own manager. Loading content afterwards is fine because LoadXml keeps using the same
            // NameTable.
            var existingContentDocumentNamespaceManager = CreateNamespaceManager(existingContentDocument);
            var mergingDocumentNamespaceManager = CreateNamespaceManager(mergingDocument);

            existingContentDocument.LoadXml(content);

            // pohodaId is an int, so the predicate compares adb:id with a number. For example,
            // pohodaId 42 gives [adb:id=42], which matches an id element whose text is 42.
            var adressbookXPath = $"/rsp:responsePack/rsp:responsePackItem/lAdb:listAddressBook/lAdb:addressbook/adb:addressbookHeader[adb:id={pohodaId}]";
            var contactNode = existingContentDocument.SelectSingleNode(adressbookXPath, existingContentDocumentNamespaceManager);
            if (contactNode == null)
            {
                Logger.LogWarning($@"Contact with ID {pohodaId} does not exist in Pohoda anymore. Skipping synchronization of changes from jalsaRen.");
                return null;
            }

            // The id element is removed from the response copy before import, so the header
            // written into the import document carries no id.
            var contactPohodaIdNode = contactNode.SelectSingleNode("adb:id", existingContentDocumentNamespaceManager);
            if (contactPohodaIdNode != null)
            {
                contactNode.RemoveChild(contactPohodaIdNode);
            }

            // The template already received pack ids inside CreateEmptyXmlDocumentFromTemplate;
            // this call replaces them with another set of new GUIDs.
            FillDataPackGeneralImportInformation(mergingDocument, mergingDocumentNamespaceManager);

            // The template must contain dat:dataPack/dat:dataPackItem/adb:addressbook with an
            // adb:addressbookHeader child; neither lookup result is checked for null before use.
            var contactTemplateNode = mergingDocument.SelectSingleNode("/dat:dataPack/dat:dataPackItem/adb:addressbook", mergingDocumentNamespaceManager);

            var contactToImportTemplateNode = contactTemplateNode.SelectSingleNode("adb:addressbookHeader", mergingDocumentNamespaceManager);

            // ImportNode with deep=true copies the header and all its descendants into
            // mergingDocument. A node owned by another document cannot be passed to ReplaceChild
            // directly.
            var importNode = mergingDocument.ImportNode(contactNode, true);
            contactTemplateNode.ReplaceChild(importNode, contactToImportTemplateNode);

            return mergingDocument;
        }

        /// <summary>
        /// Unlike CreateExportRequestDocument, no placeholders are replaced and the template is not
        /// checked for null. The pack identity is set only through existing attributes.
        /// </summary>
        public XmlDocument CreateEmptyXmlDocumentFromTemplate(TemplateType templateType)
        {
            var document = new XmlDocument();
            document.LoadXml(EmbeddedTemplateProvider.GetTemplate(templateType));

            FillDataPackGeneralImportInformation(document, CreateNamespaceManager(document));

            return document;
        }

        /// <summary>
        /// Puts new GUIDs into the id attributes of dat:dataPack and dat:dataPackItem and puts the
        /// company number into dat:dataPack's ico attribute. Only attributes the template already
        /// has are changed; nothing is added. dat:dataPack must exist, while a missing dataPackItem
        /// just ends the method early.
        /// </summary>
        private void FillDataPackGeneralImportInformation(XmlDocument document, XmlNamespaceManager namespaceManager)
        {
            var dataPack = document.SelectSingleNode("/dat:dataPack", namespaceManager);
            if (dataPack.Attributes["id"] != null)
            {
                dataPack.Attributes["id"].Value = Guid.NewGuid().ToString();
            }

            if (dataPack.Attributes["ico"] != null)
            {
                dataPack.Attributes["ico"].Value = companyIdentificationNumber;
            }

            var dataPackItem = document.SelectSingleNode("/dat:dataPack/dat:dataPackItem", namespaceManager);
            if (dataPackItem == null)
            {
                return;
            }

            if (dataPackItem.Attributes["id"] != null)
            {
                dataPackItem.Attributes["id"].Value = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Static and shared by both builders. Every prefix used in the XPath expressions above
        /// (rsp, lAdb, adb, dat) must be registered here, or SelectSingleNode throws XPathException
        /// for an undefined prefix.
        /// </summary>
        public static XmlNamespaceManager CreateNamespaceManager(XmlDocument document)
        {
            var namespaces = new XmlNamespaceManager(document.NameTable);
            namespaces.AddNamespace("rsp", "http://www.stormware.cz/schema/version_2/response.xsd");
            namespaces.AddNamespace("rdc", "http://www.stormware.cz/schema/version_2/documentresponse.xsd");
            namespaces.AddNamespace("typ", "http://www.stormware.cz/schema/version_2/type.xsd");
            namespaces.AddNamespace("lst", "http://www.stormware.cz/schema/version_2/list.xsd");
            namespaces.AddNamespace("lStk", "http://www.stormware.cz/schema/version_2/list_stock.xsd");
            namespaces.AddNamespace("lAdb", "http://www.stormware.cz/schema/version_2/list_addBook.xsd");
            namespaces.AddNamespace("acu", "http://www.stormware.cz/schema/version_2/accountingunit.xsd");
            namespaces.AddNamespace("inv", "http://www.stormware.cz/schema/version_2/invoice.xsd");
            namespaces.AddNamespace("vch", "http://www.stormware.cz/schema/version_2/voucher.xsd");
            namespaces.AddNamespace("int", "http://www.stormware.cz/schema/version_2/intDoc.xsd");
            namespaces.AddNamespace("stk", "http://www.stormware.cz/schema/version_2/stock.xsd");
            namespaces.AddNamespace("ord", "http://www.stormware.cz/schema/version_2/order.xsd");
            namespaces.AddNamespace("ofr", "http://www.stormware.cz/schema/version_2/offer.xsd");
            namespaces.AddNamespace("enq", "http://www.stormware.cz/schema/version_2/enquiry.xsd");
            namespaces.AddNamespace("vyd", "http://www.stormware.cz/schema/version_2/vydejka.xsd");
            namespaces.AddNamespace("pri", "http://www.stormware.cz/schema/version_2/prijemka.xsd");
            namespaces.AddNamespace("bal", "http://www.stormware.cz/schema/version_2/balance.xsd");
            namespaces.AddNamespace("pre", "http://www.stormware.cz/schema/version_2/prevodka.xsd");
            namespaces.AddNamespace("vyr", "http://www.stormware.cz/schema/version_2/vyroba.xsd");
            namespaces.AddNamespace("pro", "http://www.stormware.cz/schema/version_2/prodejka.xsd");
            namespaces.AddNamespace("con", "http://www.stormware.cz/schema/version_2/contract.xsd");
            namespaces.AddNamespace("adb", "http://www.stormware.cz/schema/version_2/addressbook.xsd");
            namespaces.AddNamespace("prm", "http://www.stormware.cz/schema/version_2/parameter.xsd");
            namespaces.AddNamespace("lCon", "http://www.stormware.cz/schema/version_2/list_contract.xsd");
            namespaces.AddNamespace("ctg", "http://www.stormware.cz/schema/version_2/category.xsd");
            namespaces.AddNamespace("ipm", "http://www.stormware.cz/schema/version_2/intParam.xsd");
            namespaces.AddNamespace("dat", "http://www.stormware.cz/schema/version_2/data.xsd");
            namespaces.AddNamespace("ftr", "http://www.stormware.cz/schema/version_2/filter.xsd");
            return namespaces;
        }
    }
}
