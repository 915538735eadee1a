/*
 * XML mapping for the header of a Pohoda stock card in stock.xsd, extending
 * CustomParametersObjectBase. Each public read/write property maps to one child element. Nullable
 * numbers and flags are left out of the output while null, so only assigned values are sent.
 * IsPriceSum is a computed, get-only property, which XmlSerializer neither reads nor writes.
 */
using jalsaRen.Core.Api.Pohoda.Models.Types;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
    public class StockHeader : CustomParametersObjectBase
    {
        /// <summary>
        /// True only for the exact, case-sensitive StockType text "package"; any other value,
        /// including null, gives false.
        /// </summary>
        public bool IsPriceSum => StockType == "package";
       

        /// <summary>
        /// Kept as a string, so it is written only when non-null and is not parsed as a number.
        /// </summary>
        [XmlElement("id")]
        public string Id { get; set; }


        [XmlElement("stockType")]
        public string StockType { get; set; }

        [XmlElement("code")]
        public string Code { get; set; }

        [XmlElement("EAN")]
        public string Ean { get; set; }

        /// <summary>
        /// int? lets PLU be absent; a value of 0 is still written.
        /// </summary>
        [XmlElement("PLU")]
        public int? Plu { get; set; }

        /// <summary>
        /// Leaving any of these bool? flags null omits the element, which is not the same as
        /// sending false.
        /// </summary>
        [XmlElement("isSales")]
        public bool? IsSales { get; set; }

        [XmlElement("isSerialNumber")]
        public bool? IsSerialNumber { get; set; }

        [XmlElement("isInternet")]
        public bool? IsInternet { get; set; }

        [XmlElement("isBatch")]
        public bool? IsBatch { get; set; }

        /// <summary>
        /// VAT rates are passed as raw text and are not checked against any set of values here.
        /// </summary>
        [XmlElement("purchasingRateVAT")]
        public string PurchasingRateVAT { get; set; }

        [XmlElement("sellingRateVAT")]
        public string SellingRateVAT { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("nameComplement")]
        public string NameComplement { get; set; }

        [XmlElement("unit")]
        public string Unit { get; set; }

        [XmlElement("unit2")]
        public string Unit2 { get; set; }

        [XmlElement("unit3")]
        public string Unit3 { get; set; }

        /// <summary>
        /// Null coefficients are omitted; decimal values are written in XML's culture-invariant
        /// number format.
        /// </summary>
        [XmlElement("coefficient2")]
        public decimal? Coefficient2 { get; set; }

        [XmlElement("coefficient3")]
        public decimal? Coefficient3 { get; set; }

        /// <summary>
        /// Storage, price type and TypeRP are Reference objects, nested as child elements rather
        /// than plain text.
        /// </summary>
        [XmlElement("storage")]
        public Reference Storage { get; set; }
       
        [XmlElement("typePrice")]
        public Reference PriceType { get; set; }

        [XmlElement("weightedPurchasePrice")]
        public decimal? WeightedPurchasePrice { get; set; }

        [XmlElement("purchasingPrice")]
        public decimal? PurchasingPrice { get; set; }

        [XmlElement("sellingPrice")]
        public decimal? SellingPrice { get; set; }

        [XmlElement("limitMin")]
        public decimal? LimitMin { get; set; }

        [XmlElement("limitMax")]
        public decimal? LimitMax { get; set; }

        [XmlElement("mass")]
        public decimal? Mass { get; set; }

        [XmlElement("volume")]
        public decimal? Volume { get; set; }

        /// <summary>
        /// Quantities such as count, orders and reservation are decimal?, so fractional amounts are
        /// kept and unset ones are omitted.
        /// </summary>
        [XmlElement("count")]
        public decimal? Count { get; set; }

        [XmlElement("countReceivedOrders")]
        public decimal? CountReceivedOrders { get; set; }

        [XmlElement("reservation")]
        public decimal? Reservation { get; set; }

        /// <summary>
        /// Supplier and TypeServiceMOSS use CodelessReference instead of Reference.
        /// </summary>
        [XmlElement("supplier")]
        public CodelessReference Supplier { get; set; }

        [XmlElement("orderName")]
        public string OrderName { get; set; }

        [XmlElement("orderQuantity")]
        public decimal? OrderQuantity { get; set; }

        [XmlElement("countIssuedOrders")]
        public decimal? CountIssuedOrders { get; set; }

        [XmlElement("reclamation")]
        public decimal? Reclamation { get; set; }

        [XmlElement("shortName")]
        public string ShortName { get; set; }

        [XmlElement("typeRP")]
        public Reference TypeRP { get; set; }

        [XmlElement("guaranteeType")]
        public string GuaranteeType { get; set; }

        /// <summary>
        /// Guarantee is a whole number, kept apart from its GuaranteeType text.
        /// </summary>
        [XmlElement("guarantee")]
        public int? Guarantee { get; set; }

        [XmlElement("producer")]
        public string Producer { get; set; }

        [XmlElement("yield")]
        public string Yield { get; set; }

        [XmlElement("cost")]
        public string Cost { get; set; }

        /// <summary>
        /// The four VAT and KVDPH classifications share ClassificationVatType; each is written
        /// under its own element name.
        /// </summary>
        [XmlElement("classificationVATReceipt")]
        public ClassificationVatType ClassificationVATReceipt { get; set; }

        [XmlElement("classificationKVDPHReceipt")]
        public ClassificationVatType ClassificationKVDPHReceipt { get; set; }

        [XmlElement("classificationVATIssue")]
        public ClassificationVatType ClassificationVATIssue { get; set; }

        [XmlElement("classificationKVDPHIssue")]
        public ClassificationVatType ClassificationKVDPHIssue { get; set; }

        [XmlElement("classOfStock")]
        public string ClassOfStock { get; set; }

        [XmlElement("acc")]
        public string Acc { get; set; }

        [XmlElement("typeServiceMOSS")]
        public CodelessReference TypeServiceMOSS { get; set; }

        /// <summary>
        /// Intrastat data is a nested InstrastatType element.
        /// </summary>
        [XmlElement("intrastat")]
        public InstrastatType Intrastat { get; set; }

        /// <summary>
        /// These remaining flags are bool? and, like the other flags, are omitted while null.
        /// </summary>
        [XmlElement("news")]
        public bool? News { get; set; }

        [XmlElement("clearanceSale")]
        public bool? ClearanceSale { get; set; }

        [XmlElement("sale")]
        public bool? Sale { get; set; }

        [XmlElement("recommended")]
        public bool? Recommended { get; set; }

        [XmlElement("discount")]
        public bool? Discount { get; set; }

        [XmlElement("prepare")]
        public bool? Prepare { get; set; }

        [XmlElement("availability")]
        public string Availability { get; set; }

        [XmlElement("handlingInformation")]
        public string HandlingInformation { get; set; }

        /// <summary>
        /// Foreign names come in two numbered pairs, each name with its own complement element.
        /// </summary>
        [XmlElement("foreignName1")]
        public string ForeignName1 { get; set; }

        [XmlElement("foreignNameComplement1")]
        public string ForeignNameComplement1 { get; set; }

        [XmlElement("foreignName2")]
        public string ForeignName2 { get; set; }

        [XmlElement("foreignNameComplement2")]
        public string ForeignNameComplement2 { get; set; }

        [XmlElement("description")]
        public string Description { get; set; }

        [XmlElement("description2")]
        public string Description2 { get; set; }

        [XmlElement("note")]
        public string Note { get; set; }

        /// <summary>
        /// An array with XmlElement is written as repeated labels elements with no surrounding
        /// wrapper; a null or empty array writes none.
        /// </summary>
        [XmlElement("labels")]
        public Reference[] Labels { get; set; }
    }
}
