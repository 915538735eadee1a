/*
 * Maps an invoice header to the invoiceHeader element of invoice.xsd, and it can also be a root
 * element in that namespace. Text and symbol setters pass values through
 * Utility.FormatStringForXml with a limit per field: 20 for symVar and symPar, 32 for document and
 * order numbers, and 4, 16, 7 and 240 for the rest. Values are therefore shaped when they are
 * assigned, not when they are serialized. The nullable dates and flags, the two identities and the
 * payment account each have a ShouldSerialize method that XmlSerializer calls to omit them when
 * they are unset.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType("invoiceHeader", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
	[XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd", IsNullable = false)]
	public class InvoiceHeader : CustomParametersObjectBase, IPohodaInvoiceOrOrderHeader
	{
		[XmlElement("id")]
		public string Id { get; set; }
		[XmlElement("invoiceType")]
		public InvoiceType InvoiceType { get; set; }
		[XmlElement("sphereType")]
		public string SphereType { get; set; }
		[XmlElement("number")]
		public NumberType Number { get; set; }
		
		private string variableSymbol;
		[XmlElement("symVar")]
		public string VariableSymbol
		{
			get { return this.variableSymbol; }
			set { this.variableSymbol = Utility.FormatStringForXml(value, 20, true); }
		}

		private string originalDocument;
		[XmlElement("originalDocument")]
		public string OriginalDocument
		{
			get { return this.originalDocument; }
			set
			{
				this.originalDocument = Utility.FormatStringForXml(value, 32, true);
				// After formatting, a value still longer than 32 is cut with Utility.Trim to
				// length 29 and given a three-character "...". If Trim keeps 29 characters, the
				// result is exactly 32 long.
				if (this.originalDocument.Length > 32)
				{
					this.originalDocument = Utility.Trim(this.originalDocument, 29, false, false) + "...";
				}
			}
		}

		private string originalDocumentNumber;
		[XmlElement("originalDocumentNumber")]
		public string OriginalDocumentNumber
		{
			get { return this.originalDocumentNumber; }
			set { this.originalDocumentNumber = Utility.FormatStringForXml(value, 32, true); }
		}

		private string pairedSymbol;
		[XmlElement("symPar")]
		public string PairedSymbol
		{
			get { return this.pairedSymbol; }
			set { this.pairedSymbol = Utility.FormatStringForXml(value, 20, true); }
		}
		/// <summary>
		/// DataType date writes only the calendar date, as yyyy-MM-dd, and drops any time of day
		/// held in the DateTime.
		/// </summary>
		[XmlElement("date", DataType = "date")]
		public DateTime? Date { get; set; }
		[XmlElement("dateTax", DataType = "date")]
		public DateTime? DateTax { get; set; }
		[XmlElement("dateAccounting", DataType = "date")]
		public DateTime? DateAccounting { get; set; }
		[XmlElement("dateApplicationVAT", DataType = "date")]
		public DateTime? DateApplicationVat { get; set; }
		[XmlElement("dateDelivery", DataType = "date")]
		public DateTime? DateDelivery { get; set; }
		[XmlElement("dateDue", DataType = "date")]
		public DateTime? DateDue { get; set; }
		[XmlElement("accounting")]
		public AccountingType Accounting { get; set; }
		[XmlElement("classificationVAT")]
		public Reference ClassificationVAT { get; set; }

		private string text;
		[XmlElement("text")]
		public string Text
		{
			get { return this.text; }
			set { this.text = Utility.FormatStringForXml(value, 240, true); }
		}

		[XmlElement("partnerIdentity")]
		public Identity PartnerIdentity { get; set; }
		[XmlElement("myIdentity")]
		public MyIdentity MyIdentity { get; set; }
		[XmlElement("order")]
		public Reference Order { get; set; }

		private string orderNumber;
		[XmlElement("numberOrder")]
		public string OrderNumber
		{
			get { return this.orderNumber; }
			set { this.orderNumber = Utility.FormatStringForXml(value, 32, true); }
		}
		[XmlElement("dateOrder", DataType = "date")]
		public DateTime? DateOrder { get; set; }
		[XmlElement("priceLevel")]
		public Reference PriceLevel { get; set; }
		[XmlElement("paymentType")]
		public PaymentType PaymentType { get; set; }
		[XmlElement("account")]
		public AccountType Account { get; set; }

		private string constantSymbol;
		[XmlElement("symConst")]
		public string ConstantSymbol
		{
			get { return this.constantSymbol; }
			set { this.constantSymbol = Utility.FormatStringForXml(value, 4, true); }
		}

		private string specificSymbol;
		[XmlElement("symSpec")]
		public string SpecificSymbol
		{
			get { return this.specificSymbol; }
			set { this.specificSymbol = Utility.FormatStringForXml(value, 16, true); }
		}

		[XmlElement("paymentAccount")]
		public MyGroupOfAccount PaymentAccount { get; set; }
		[XmlElement("paymentTerminal")]
		public bool? PaymentTerminal { get; set; }
		[XmlElement("centre")]
		public Reference Centre { get; set; }
		[XmlElement("activity")]
		public Reference Activity { get; set; }
		[XmlElement("contract")]
		public Reference Contract { get; set; }
		[XmlElement("regVATinEU")]
		public Reference RegVATinEU { get; set; }
		[XmlElement("MOSS")]
		public SingleIdentificatorType Moss { get; set; }
		[XmlElement("evidentiaryResourcesMOSS")]
		public SingleIdentificatorType EvidentiaryResourcesMoss { get; set; }

		private string accountingPeriodMoss;
		[XmlElement("accountingPeriodMOSS")]
		public string AccountingPeriodMoss
		{
			get { return this.accountingPeriodMoss; }
			set { this.accountingPeriodMoss = Utility.FormatStringForXml(value, 7, true); }
		}
		[XmlElement("carrier")]
		public Reference Carrier { get; set; }
		/// <summary>
		/// Note and intNote are stored as assigned, without the FormatStringForXml step the other
		/// text fields use. When null, XmlSerializer simply does not write them.
		/// </summary>
		[XmlElement("note")] public string Note { get; set; }
		[XmlElement("intNote")] public string NoteInternal { get; set; }
		[XmlElement("liquidation")]
		public Liquidation Liquidation { get; set; }
		/// <summary>
		/// With XmlElement on an array, each Reference is written as its own labels element, not
		/// inside a wrapper element.
		/// </summary>
		[XmlElement("labels")]
		public Reference[] Labels { get; set; }
		[XmlElement("validate")]
		public bool? Validate { get; set; }

		/// <summary>
		/// XmlSerializer pairs ShouldSerializeX with property X by name only, so renaming either
		/// side silently stops this check from being used.
		/// </summary>
		public bool ShouldSerializeDate()
		{
			return Date.HasValue;
		}
		public bool ShouldSerializeDateDue()
		{
			return DateDue.HasValue;
		}
		public bool ShouldSerializeDateTax()
		{
			return DateTax.HasValue;
		}
		public bool ShouldSerializeDateAccounting()
		{
			return DateAccounting.HasValue;
		}

		public bool ShouldSerializeDateApplicationVat()
		{
			return DateApplicationVat.HasValue;
		}
		public bool ShouldSerializeDateDelivery()
		{
			return DateDelivery.HasValue;
		}
		public bool ShouldSerializeDateOrder()
		{
			return DateOrder.HasValue;
		}

		public bool ShouldSerializePartnerIdentity()
		{
			return PartnerIdentity != null && !PartnerIdentity.IsEmpty();
		}
		public bool ShouldSerializeMyIdentity()
		{
			return MyIdentity != null && !MyIdentity.IsEmpty();
		}

		/// <summary>
		/// Writes paymentAccount only when both AccountNo and BankCode are filled. If both are
		/// empty, or PaymentAccount is null (the ?. turns that into null), it returns false without
		/// logging; the direct accesses below therefore only run when the object exists. Example:
		/// AccountNo "123" with an empty BankCode logs the BankCode warning and drops the element.
		/// </summary>
		public bool ShouldSerializePaymentAccount()
		{
			if (string.IsNullOrEmpty(PaymentAccount?.AccountNo) && string.IsNullOrEmpty(PaymentAccount?.BankCode))
			{
				return false;
			}

			if (string.IsNullOrEmpty(PaymentAccount.AccountNo))
			{
				Logger.LogWarning("AccountNo should not be empty when BankCode is specified");
				return false;
			}

			if (string.IsNullOrEmpty(PaymentAccount.BankCode))
			{
				Logger.LogWarning("BankCode should not be empty when AccountNo is specified");
				return false;
			}

			return true;
		}
		public bool ShouldSerializePaymentTerminal()
		{
			return PaymentTerminal.HasValue;
		}

		public bool ShouldSerializeValidate()
		{
			return Validate.HasValue;
		}
	}
}
