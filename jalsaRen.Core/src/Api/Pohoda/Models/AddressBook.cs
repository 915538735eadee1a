/*
 * XML serialization models for Pohoda import documents: address book entries, contracts, custom
 * parameters, individual prices and invoices, each mapped to its Stormware schema namespace.
 * Parameterless constructors exist so XmlSerializer can create objects while reading XML. The
 * constructors that take arguments build a ready-to-fill object graph and pass true to the
 * VersionedPohodaDataObject base, while the parameterless ones pass false. Nullable values and
 * child objects are paired with ShouldSerialize methods or IsEmpty checks, so unset data produces
 * no XML element rather than an empty or nil one.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models
{
    /// <summary>
    /// Root of an address book record: an action type, a header and an optional bank-account block.
    /// </summary>
    public class AddressBook : VersionedPohodaDataObject
    {
        /// <summary>
        /// Leaves ActionType, header and account null; this constructor is the one XmlSerializer
        /// uses when reading XML.
        /// </summary>
        public AddressBook() : base(false)
        {
        }

        /// <summary>
        /// The id, when given, travels into ActionType together with the action. For example, an
        /// update of record 12 would be built as new AddressBook(ImportActionType.Update, 12).
        /// </summary>
        public AddressBook(ImportActionType actionType, int? id = null) : base(true)
        {
            ActionType = new ActionType(actionType, id);
            this.AddressbookHeader = new AddressbookHeader();
            // The account block is always created here even though it starts empty;
            // ShouldSerializeAddressbookAccount keeps that empty shell out of the output.
            AddressbookAccount = new AddressbookHeaderAccount();
        }

        [XmlElement("actionType", Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
        public ActionType ActionType { get; set; }

        [XmlElement("addressbookHeader", Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
        public AddressbookHeader AddressbookHeader { get; set; }

        [XmlElement("addressbookAccount", Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
        public AddressbookHeaderAccount AddressbookAccount { get; set; }

        public bool ShouldSerializeAddressbookHeader()
        {
            return this.AddressbookHeader != null;
        }

        /// <summary>
        /// Writes the account element only when an AccountItem with data exists. After the argument
        /// constructor with nothing filled in, the account is non-null but IsEmpty returns true, so
        /// the element is skipped.
        /// </summary>
        public bool ShouldSerializeAddressbookAccount()
        {
            if (this.AddressbookAccount == null) {
                return false;
            }

            if (this.AddressbookAccount.IsEmpty()) {
                return false;
            }

            return true;
        }

    }

    /// <summary>
    /// Header of an address book record. It inherits the custom parameter list from
    /// CustomParametersObjectBase and holds the contact, accounting and classification data of one
    /// entry.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
    [XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd", IsNullable = false)]
    public class AddressbookHeader : CustomParametersObjectBase, IPohodaHeaderObject, IContractContainer
    {

        /// <summary>
        /// Id and several other plain auto-properties (notes, salutation, sex type, personal
        /// identification number) are stored exactly as assigned, without passing through
        /// FormatStringForXml.
        /// </summary>
        [XmlElement("id")]
        public string Id { get; set; }

        [XmlElement("identity")]
        public Identity Identity { get; set; }

        private string region;

        [XmlElement("region")]
        public string Region {
            get { return this.region; }
            set { this.region = Utility.FormatStringForXml(value, 32, true); }
        }

        private string phone;

        [XmlElement("phone")]
        public string Phone {
            get { return this.phone; }
            set { this.phone = Utility.FormatStringForXml(value, 40, true); }
        }

        private string mobil;

        [XmlElement("mobil")]
        public string Mobil {
            get { return this.mobil; }
            set { this.mobil = Utility.FormatStringForXml(value, 24, true); }
        }

        private string fax;

        [XmlElement("fax")]
        public string Fax {
            get { return this.fax; }
            set { this.fax = Utility.FormatStringForXml(value, 24, true); }
        }

        private string email;

        [XmlElement("email")]
        public string Email {
            get { return this.email; }
            set { this.email = Utility.FormatStringForXml(value, 98, true); }
        }

        private string web;

        [XmlElement("web")]
        public string Web {
            get { return this.web; }
            set { this.web = Utility.FormatStringForXml(value, 32, true); }
        }

        private string icq;

        [XmlElement("ICQ")]
        public string Icq {
            get { return this.icq; }
            set { this.icq = Utility.FormatStringForXml(value, 12, true); }
        }

        private string skype;

        [XmlElement("Skype")]
        public string Skype {
            get { return this.skype; }
            set { this.skype = Utility.FormatStringForXml(value, 32, true); }
        }

        private string gps;

        [XmlElement("GPS")]
        public string Gps {
            get { return this.gps; }
            set { this.gps = Utility.FormatStringForXml(value, 38, true); }
        }

        private string adGroup;

        /// <summary>
        /// The C# name Group differs from the XML element adGroup; renaming the property leaves the
        /// XML unchanged, but editing the attribute changes the document Pohoda receives. The same
        /// split applies to Key, SalePrice, Other and Other2.
        /// </summary>
        [XmlElement("adGroup")]
        public string Group {
            get { return this.adGroup; }
            set { this.adGroup = Utility.FormatStringForXml(value, 255, true); }
        }

        private string adKey;

        [XmlElement("adKey")]
        public string Key {
            get { return this.adKey; }
            set { this.adKey = Utility.FormatStringForXml(value, 255, true); }
        }

        /// <summary>
        /// Nullable numbers like Credit are paired with ShouldSerialize methods below; without them
        /// a null value could not be written as a plain decimal element.
        /// </summary>
        [XmlElement("credit")]
        public decimal? Credit { get; set; }

        private string priceIds;

        [XmlElement("priceIDS")]
        public string SalePrice {
            get { return this.priceIds; }
            set { this.priceIds = Utility.FormatStringForXml(value, 10, true); }
        }

        [XmlElement("maturity")]
        public short? Maturity { get; set; }

        /// <summary>
        /// Reference-typed elements such as PaymentType and the accounting and classification
        /// references have no ShouldSerialize method; XmlSerializer omits them by default when they
        /// are null.
        /// </summary>
        [XmlElement("paymentType")]
        public PaymentType PaymentType { get; set; }

        private string agreement;

        [XmlElement("agreement")]
        public string Agreement {
            get { return this.agreement; }
            set { this.agreement = Utility.FormatStringForXml(value, 12, true); }
        }

        [XmlElement("number")]
        public NumberType Number { get; set; }

        private string ost1;

        [XmlElement("ost1")]
        public string Other {
            get { return this.ost1; }
            set { this.ost1 = Utility.FormatStringForXml(value, 8, true); }
        }

        private string ost2;

        [XmlElement("ost2")]
        public string Other2 {
            get { return this.ost2; }
            set { this.ost2 = Utility.FormatStringForXml(value, 8, true); }
        }

        private string function;

        [XmlElement("function")]
        public string Function {
            get { return this.function; }
            set { this.function = Utility.FormatStringForXml(value, 32, true); }
        }

        [XmlElement("personalIdentificationNumber")]
        public string PersonalIdentificationNumber { get; set; }

        [XmlElement("salutation")]
        public string Salutation { get; set; }

        [XmlElement("sexType")]
        public string SexType { get; set; }

        /// <summary>
        /// DataType "date" makes the serializer write only the calendar-day part, dropping any time
        /// of day.
        /// </summary>
        [XmlElement("dateOfBirth", DataType = "date")]
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// P1 to P6 are three-state flags: null leaves the element out, while false is still
        /// written explicitly.
        /// </summary>
        [XmlElement("p1")]
        public bool? P1 { get; set; }

        [XmlElement("p2")]
        public bool? P2 { get; set; }

        [XmlElement("p3")]
        public bool? P3 { get; set; }

        [XmlElement("p4")]
        public bool? P4 { get; set; }

        [XmlElement("p5")]
        public bool? P5 { get; set; }

        [XmlElement("p6")]
        public bool? P6 { get; set; }

        private string message;

        [XmlElement("message")]
        public string Message {
            get { return this.message; }
            set { this.message = Utility.FormatStringForXml(value, 64, true); }
        }

        [XmlElement("note")]
        public string Note { get; set; }

        [XmlElement("intNote")]
        public string NoteInternal { get; set; }

        [XmlElement("accountingReceivedInvoice")]
        public AccountingType AccountingReceivedInvoice { get; set; }

        [XmlElement("accountingIssuedInvoice")]
        public AccountingType AccountingIssuedInvoice { get; set; }

        [XmlElement("classificationVATReceivedInvoice")]
        public ClassificationVatType ClassificationVATReceivedInvoice { get; set; }

        [XmlElement("classificationVATIssuedInvoice")]
        public ClassificationVatType ClassificationVATIssuedInvoice { get; set; }

        [XmlElement("classificationKVDPHReceivedInvoice")]
        public Reference ClassificationKVDPHReceivedInvoice { get; set; }

        [XmlElement("classificationKVDPHIssuedInvoice")]
        public Reference ClassificationKVDPHIssuedInvoice { get; set; }

        [XmlElement("accountForInvoicing")]
        public AccountType AccountForInvoicing { get; set; }

        [XmlElement("responsiblePerson")]
        public ResponsiblePersonType ResponsiblePerson { get; set; }

        [XmlElement("toleranceMaturity")]
        public short? ToleranceMaturity { get; set; }

        [XmlElement("centre")]
        public Reference Centre { get; set; }

        [XmlElement("activity")]
        public Reference Activity { get; set; }

        [XmlElement("contract")]
        public Reference Contract { get; set; }

        [XmlElement("turnover")]
        public decimal? Turnover { get; set; }

        [XmlElement("turnover2")]
        public decimal? Turnover2 { get; set; }

        [XmlElement("refAddress")]
        public AddressReferenceType AddressReference { get; set; }


        /// <summary>
        /// Returns HasValue, so an explicit false for P1 is sent and only null is suppressed.
        /// </summary>
        public bool ShouldSerializeP1()
        {
            return this.P1.HasValue;
        }

        public bool ShouldSerializeP2()
        {
            return this.P2.HasValue;
        }

        public bool ShouldSerializeP3()
        {
            return this.P3.HasValue;
        }

        public bool ShouldSerializeP4()
        {
            return this.P4.HasValue;
        }

        public bool ShouldSerializeP5()
        {
            return this.P5.HasValue;
        }

        public bool ShouldSerializeP6()
        {
            return this.P6.HasValue;
        }

        /// <summary>
        /// The remaining HasValue checks (credit, birth date, maturities, turnovers) follow the
        /// same rule: null is omitted, while zero or any other value is written.
        /// </summary>
        public bool ShouldSerializeCredit()
        {
            return this.Credit.HasValue;
        }

        public bool ShouldSerializeDateOfBirth()
        {
            return this.DateOfBirth.HasValue;
        }

        public bool ShouldSerializeMaturity()
        {
            return this.Maturity.HasValue;
        }

        public bool ShouldSerializeToleranceMaturity()
        {
            return this.ToleranceMaturity.HasValue;
        }

        public bool ShouldSerializeTurnover()
        {
            return this.Turnover.HasValue;
        }

        public bool ShouldSerializeTurnover2()
        {
            return this.Turnover2.HasValue;
        }
    }

    /// <summary>
    /// Wrapper for the single account item of an address book entry.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
    public class AddressbookHeaderAccount
    {
        [XmlElement("accountItem")]
        public AccountItem AccountItem { get; set; }

        /// <summary>
        /// A missing AccountItem counts as empty; otherwise the decision is delegated to
        /// AccountItem.IsEmpty. AddressBook relies on this to drop the whole accountItem block.
        /// </summary>
        internal bool IsEmpty()
        {
            if (this.AccountItem == null) {
                return true; 
            }

            return this.AccountItem.IsEmpty();
        }
    }

    /// <summary>
    /// Centre is serialized in the list namespace with id, code and name as XML attributes rather
    /// than child elements, and is used in enumeration synchronization through
    /// IPohodaEnumerationSynchronizationObject.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class Centre : IPohodaEnumerationSynchronizationObject
    {
        [XmlAttribute("id")] public string Id { get; set; }
        [XmlAttribute("code")] public string Code { get; set; }
        [XmlAttribute("name")] public string Name { get; set; }
    }

    /// <summary>
    /// Contract document: a versioned wrapper whose only payload is the contract description.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/contract.xsd")]
    public class Contract : VersionedPohodaDataObject
    {
        public Contract() : base(false)
        {
        }


        /// <summary>
        /// The flag is passed unchanged through ContractDesc into the partner Identity constructor,
        /// which decides how that identity is set up.
        /// </summary>
        public Contract(bool fillDeliveryAddressWhenIsSameAsMainAddress) : base(true)
        {
            this.ContractDesc = new ContractDesc(fillDeliveryAddressWhenIsSameAsMainAddress);
        }

        [XmlElement("contractDesc", Namespace = "http://www.stormware.cz/schema/version_2/contract.xsd")]
        public ContractDesc ContractDesc { get; set; }
    }

    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/contract.xsd")]
    public class ContractDesc : CustomParametersObjectBase
    {
        public ContractDesc()
        {
        }

        /// <summary>
        /// Creates the partner identity and presets the number with the fixed Id "13Zak", so every
        /// contract built by this constructor carries that same Id. The parameterless constructor
        /// sets neither.
        /// </summary>
        public ContractDesc(bool fillDeliveryAddressWhenIsSameAsMainAddress)
        {
            this.PartnerIdentity = new Identity(fillDeliveryAddressWhenIsSameAsMainAddress);
            this.Number = new NumberType { Id = "13Zak" };
        }

        [XmlElement("id")]
        public string Id { get; set; }

        [XmlElement("number")]
        public NumberType Number { get; set; }

        [XmlElement("datePlanStart", DataType = "date")]
        public DateTime? DatePlanStart { get; set; }

        [XmlElement("datePlanDelivery", DataType = "date")]
        public DateTime? DatePlanDelivery { get; set; }

        [XmlElement("dateStart", DataType = "date")]
        public DateTime? DateStart { get; set; }

        [XmlElement("dateDelivery", DataType = "date")]
        public DateTime? DateDelivery { get; set; }

        [XmlElement("dateWarranty", DataType = "date")]
        public DateTime? DateWarranty { get; set; }

        private string text;

        [XmlElement("text")]
        public string Text {
            get { return this.text; }
            // The text goes through the same FormatStringForXml call as other limited strings,
            // with 90 as its number.
            set { this.text = Utility.FormatStringForXml(value, 90, true); }
        }

        [XmlElement("partnerIdentity")]
        public Identity PartnerIdentity { get; set; }

        [XmlElement("responsiblePerson")]
        public Reference ResponsiblePerson { get; set; }

        [XmlElement("contractState")]
        public string ContractState { get; set; }

        private string ost1;

        [XmlElement("ost1")]
        public string Ost1 {
            get { return this.ost1; }
            set { this.ost1 = Utility.FormatStringForXml(value, 8, true); }
        }

        private string ost2;

        [XmlElement("ost2")]
        public string Ost2 {
            get { return this.ost2; }
            set { this.ost2 = Utility.FormatStringForXml(value, 8, true); }
        }

        [XmlElement("note")]
        public string Note { get; set; }

        /// <summary>
        /// With XmlElement on an array, each Reference is written as its own repeated labels
        /// element, with no wrapping element; a null array writes none.
        /// </summary>
        [XmlElement("labels")]
        public Reference[] Labels { get; set; }

        public bool ShouldSerializeDatePlanStart()
        {
            return this.DatePlanStart.HasValue;
        }

        public bool ShouldSerializeDatePlanDelivery()
        {
            return this.DatePlanDelivery.HasValue;
        }

        public bool ShouldSerializeDateStart()
        {
            return this.DateStart.HasValue;
        }

        public bool ShouldSerializeDateDelivery()
        {
            return this.DateDelivery.HasValue;
        }

        public bool ShouldSerializeDateWarranty()
        {
            return this.DateWarranty.HasValue;
        }

        /// <summary>
        /// The argument constructor always creates a PartnerIdentity, so the IsEmpty check is what
        /// keeps an untouched identity out of the XML.
        /// </summary>
        public bool ShouldSerializePartnerIdentity()
        {
            return this.PartnerIdentity != null && !this.PartnerIdentity.IsEmpty();
        }
    }

    /// <summary>
    /// One named custom field. Typically only the value member matching the parameter's kind is
    /// set, and the ShouldSerialize methods drop the unset nullable ones.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class CustomParameter
    {
        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("textValue")]
        public string TextValue { get; set; }

        [XmlElement("memoValue")]
        public string MemoValue { get; set; }

        [XmlElement("currencyValue")]
        public decimal? CurrencyValue { get; set; }

        [XmlElement("booleanValue")]
        public bool? BooleanValue { get; set; }

        [XmlElement("numberValue")]
        public decimal? NumberValue { get; set; }

        /// <summary>
        /// Like the other date fields, written as a date only, with no time part.
        /// </summary>
        [XmlElement("datetimeValue", DataType = "date")]
        public DateTime? DatetimeValue { get; set; }

        [XmlElement("listValueRef")]
        public Reference ListValueRef { get; set; }

        [XmlElement("listValue")]
        public string ListValue { get; set; }

        [XmlElement("integerValue")]
        public int? IntegerValue { get; set; }

        public bool ShouldSerializeCurrencyValue()
        {
            return this.CurrencyValue.HasValue;
        }

        public bool ShouldSerializeBooleanValue()
        {
            return this.BooleanValue.HasValue;
        }

        public bool ShouldSerializeNumberValue()
        {
            return this.NumberValue.HasValue;
        }

        public bool ShouldSerializeDatetimeValue()
        {
            return this.DatetimeValue.HasValue;
        }

        /// <summary>
        /// Unlike the nullable value members, ListValueRef is a reference; it is omitted when null.
        /// </summary>
        public bool ShouldSerializeListValueRef()
        {
            return ListValueRef != null;
        }

        public bool ShouldSerializeIntegerValue()
        {
            return this.IntegerValue.HasValue;
        }
    }

    /// <summary>
    /// Base class that gives derived models a parameters array in the type.xsd namespace.
    /// </summary>
    public class CustomParametersObjectBase
    {
        /// <summary>
        /// XmlSerializer writes an empty wrapper element for a non-null empty list, so this check
        /// leaves out parameters entirely when no parameter was added.
        /// </summary>
        public bool ShouldSerializeCustomParameters()
        {
            return this.CustomParameters != null && !this.CustomParameters.IsEmpty();
        }

        [XmlArray("parameters")]
        [XmlArrayItem("parameter", Namespace = ("http://www.stormware.cz/schema/version_2/type.xsd"))]
        public List<CustomParameter> CustomParameters { get; set; } = new List<CustomParameter>();
    }

    /// <summary>
    /// Individual price record pairing a partner identity with the prices to set, both in the
    /// individualPrice namespace; it has no ShouldSerialize logic, so null children are simply
    /// omitted.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
    public class IndividualPrice
    {
        [XmlElement("partnerIdentity", Namespace = "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
        public IndividualPriceIdentity PartnerIdentity { get; set; }

        [XmlElement("setPrices", Namespace = "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
        public SetPrices SetPrices { get; set; }
    }

    /// <summary>
    /// Invoice document. The type sits in the list namespace while its links, header, detail and
    /// summary elements use the invoice namespace.
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public class Invoice : VersionedPohodaDataObject
    {
        public Invoice() : base(false)
        {
        }

        /// <summary>
        /// Only creates new invoices: Update is rejected by throwing before any member is built, so
        /// no partially built object is returned.
        /// </summary>
        public Invoice(ImportActionType actionType,
            OutlookItem cart,
            PohodaSynchronizationSettingsProviderBase settingsProvider) : base(true)
        {
            if (actionType == ImportActionType.Update) {
                throw new InvalidOperationException("Invoice object cannot be updated");
            }

            this.Links = new List<Link>();
            this.InvoiceHeader = new InvoiceHeader();
            // Initialize is called right after construction and receives the delivery-address
            // setting from the settings provider.
            this.InvoiceHeader.Initialize(settingsProvider.FillDeliveryAddressWhenIsSameAsMainAddress);
            // ClassificationVatCode.UD.ToString() yields the enum member name "UD", which becomes
            // the Reference code.
            this.InvoiceHeader.ClassificationVAT = new Reference
            {
                Code = ClassificationVatCode.UD.ToString()
            };
            this.InvoiceDetail = new InvoiceDetail
            {
                InvoiceItems = new List<InvoiceItem>()
            };
            // Both summary currency blocks start empty, and VAT rounding and document rounding
            // take the same value from one setting.
            this.InvoiceSummary = new InvoiceSummary
            {
                HomeCurrency = new HomeCurrency(),
                ForeignCurrency = new ForeignCurrency(),
                RoundingVAT = settingsProvider.SummaryPriceAndVatRoundingTypeDuringImportToPohoda, 
                RoundingDocument = settingsProvider.SummaryPriceAndVatRoundingTypeDuringImportToPohoda
            };

            // Reads the cart's "ItemCreated" value with DateTimeOffset.Now as the second argument;
            // .Value requires the call to return a non-null result.
            var createdOn = cart.GetDateTimeOffset("ItemCreated", DateTimeOffset.Now).Value;
            // DateTimeOffset.DateTime drops the offset and keeps the clock time of that offset, so
            // 23:30 at +02:00 stays 23:30 on its own day rather than being converted to UTC. The
            // issue, tax and accounting dates all get this same value.
            this.InvoiceHeader.Date = createdOn.DateTime;
            this.InvoiceHeader.DateTax = createdOn.DateTime;
            this.InvoiceHeader.DateAccounting = createdOn.DateTime;
        }

        [XmlArray("links", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
        [XmlArrayItem("link", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
        public List<Link> Links { get; set; }

        [XmlElement("invoiceHeader", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
        public InvoiceHeader InvoiceHeader { get; set; }

        [XmlElement("invoiceDetail", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
        public InvoiceDetail InvoiceDetail { get; set; }

        [XmlElement("invoiceSummary", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
        public InvoiceSummary InvoiceSummary { get; set; }

        /// <summary>
        /// Links starts as an empty list, so without this check an empty links wrapper would be
        /// written.
        /// </summary>
        public bool ShouldSerializeLinks()
        {
            return !this.Links.IsEmpty();
        }

        /// <summary>
        /// Detail is written only when it is non-null and its own IsEmpty reports content; the
        /// summary below follows the same rule.
        /// </summary>
        public bool ShouldSerializeInvoiceDetail()
        {
            return this.InvoiceDetail != null && !this.InvoiceDetail.IsEmpty();
        }

        public bool ShouldSerializeInvoiceSummary()
        {
            return this.InvoiceSummary != null && !this.InvoiceSummary.IsEmpty();
        }

    }
}
