using System;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Represents a selling price object.
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
  public class SellingPrice : IPohodaEnumerationSynchronizationObject
  {
    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    [XmlElement("id")]
    public string Id
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    [XmlElement("code")]
    public string Code
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [XmlElement("name")]
    public string Name
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the discount validity.
    /// </summary>
    [XmlElement("discountValidity")]
    public string DiscountValidity
    {
      // DiscountValidity, PriceType, Calculation and Rounding are kept as raw strings, so any
      // value the XML carries is accepted unchecked.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the date from.
    /// </summary>
    [XmlElement("dateFrom", DataType = "date")]
    public DateTime? DateFrom
    {
      // DateFrom and DateTill use the xsd date type, so only the date part is written and read.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the date till.
    /// </summary>
    [XmlElement("dateTill", DataType = "date")]
    public DateTime? DateTill
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the type of the price.
    /// </summary>
    [XmlElement("priceType")]
    public string PriceType
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the margin.
    /// </summary>
    [XmlElement("margin")]
    public decimal? Margin
    {
      // Margin, Rebate, DiscountPercentage and Rate have no ShouldSerialize methods, so
      // XmlSerializer handles null as it does for nullable value types without one.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the rebate.
    /// </summary>
    [XmlElement("rebate")]
    public decimal? Rebate
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the discount percentage.
    /// </summary>
    [XmlElement("discountPercentage")]
    public decimal? DiscountPercentage
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the calculation.
    /// </summary>
    [XmlElement("calculation")]
    public string Calculation
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the rounding.
    /// </summary>
    [XmlElement("rounding")]
    public string Rounding
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the currency.
    /// </summary>
    [XmlElement("currency")]
    public Reference Currency
    {
      // Currency is a Reference to a currency record, not a code string.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the rate.
    /// </summary>
    [XmlElement("rate")]
    public decimal? Rate
    {
      get;
      set;
    }
  }
}
