/*
 * Holds the item fields that invoice lines and order lines share and that XmlSerializer writes for
 * both derived types. The text, unit, note and code setters shape values through
 * Utility.FormatStringForXml with limits 90, 10, 90 and 64. Optional values are dropped through
 * ShouldSerialize methods. StockItem and both currency blocks are also dropped when their IsEmpty
 * reports true.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	/// <summary>
	/// Invoice and order item
	/// </summary>
	public class InvoiceItemAndOrderItemBase : CustomParametersObjectBase, IContractContainer
	{
		[XmlElement("id")]
		public string Id
		{
			get;
			set;
		}
		private string text;
		[XmlElement("text")]
		public string Text
		{
			get { return this.text; }
			set { this.text = Utility.FormatStringForXml(value, 90, true); }
		}
		[XmlElement("quantity")]
		public decimal? Quantity { get; set; }

		private string unit;
		[XmlElement("unit")]
		public string Unit
		{
			get { return this.unit; }
			set { this.unit = Utility.FormatStringForXml(value, 10, true); }
		}
		[XmlElement("coefficient")]
		public decimal? Coefficient { get; set; }
		[XmlElement("payVAT")]
		public bool? PayVAT { get; set; } = false;
		[XmlElement("rateVAT")]
		public VatRateType RateVAT { get; set; }
		[XmlElement("percentVAT")]
		public decimal? PercentVAT { get; set; }
		[XmlElement("discountPercentage")]
		public decimal? DiscountPercentage { get; set; }
		[XmlElement("homeCurrency")]
		public ItemCurency HomeCurrency { get; set; }
		[XmlElement("foreignCurrency")]
		public ItemCurency ForeignCurrency { get; set; }
		private string note;
		[XmlElement("note")] public string Note
		{
			get { return this.note; }
			set { this.note = Utility.FormatStringForXml(value, 90, true); }
		}
		private string code;
		[XmlElement("code")]
		public string Code
		{
			get { return this.code; }
			// Goes through GetCodeFormatedForXml, so the 64-character rule for codes lives in one
			// static helper that other code in the assembly can also call.
			set { this.code = GetCodeFormatedForXml(value); }
		}
		
		[XmlElement("stockItem")]
		public StockItemType StockItem { get; set; }
		[XmlElement("centre")]
		public Reference Centre { get; set; }
		[XmlElement("activity")]
		public Reference Activity { get; set; }
		[XmlElement("contract")]
		public Reference Contract { get; set; }

		public bool ShouldSerializeQuantity()
		{
			return this.Quantity.HasValue;
		}
		public bool ShouldSerializeCoefficient()
		{
			return this.Coefficient.HasValue;
		}
		public bool ShouldSerializePayVAT()
		{
			return this.PayVAT.HasValue;
		}
		public bool ShouldSerializePercentVAT()
		{
			return this.PercentVAT.HasValue;
		}
		public bool ShouldSerializeDiscountPercentage()
		{
			return this.DiscountPercentage.HasValue;
		}
		public bool ShouldSerializeHomeCurrency()
		{
			return this.HomeCurrency != null && !this.HomeCurrency.IsEmpty();
		}
		public bool ShouldSerializeForeignCurrency()
		{
			return this.ForeignCurrency != null && !this.ForeignCurrency.IsEmpty();
		}
		public bool ShouldSerializeStockItem()
		{
			// Unlike Centre, Activity and Contract, a stock item that exists but reports IsEmpty
			// is omitted as well.
			return this.StockItem != null && !this.StockItem.IsEmpty();
		}
		public bool ShouldSerializeCentre()
		{
			return Centre != null;
		}
		public bool ShouldSerializeActivity()
		{
			return Activity != null;
		}
		public bool ShouldSerializeContract()
		{
			return Contract != null;
		}

		internal static string GetCodeFormatedForXml(string value)
		{
			return Utility.FormatStringForXml(value, 64, true);
		}
	}
}
