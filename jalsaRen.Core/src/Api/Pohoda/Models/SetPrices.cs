#region Using directives

using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Types;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Set prices.
  /// </summary>
  [XmlType(AnonymousType = true, Namespace = "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
  [XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/individualPrice.xsd", IsNullable = false)]
  public class SetPrices
  {
    #region Properties

    /// <summary>
    /// Gets and sets SetPricesPriceGroups property.
    /// </summary>
    [XmlElement("priceGroups")]
    public SetPricesPriceGroups PriceGroups { get; set; }

    /// <summary>
    /// Gets or sets stockItems.
    /// </summary>
    [XmlArray("stocks")]
    [XmlArrayItem("stockItem", IsNullable = false)]
    public SetPricesStockItem[] StockItems { get; set; }

    #endregion
  }

  /// <summary>
  /// Represents the set prices price groups object.
  /// </summary>
  [XmlType(AnonymousType = true, Namespace = "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
  public class SetPricesPriceGroups
  {
    /// <summary>
    /// Gets and sets PriceGroupItem property.
    /// </summary>
    [XmlElement("priceGroupItem")]
    public PriceGroupItemType PriceGroupItem { get; set; }
  }

  /// <summary>
  /// Represents SetPricesStockItem.
  /// </summary>
  [XmlType(AnonymousType = true, Namespace = "http://www.stormware.cz/schema/version_2/individualPrice.xsd")]
  public class SetPricesStockItem
  {
    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    [XmlElement("id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    [XmlElement("ids")]
    public string Code { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [XmlElement("name")]
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the master stock.
    /// </summary>
    [XmlElement("storage")]
    public Reference Store { get; set; }

    /// <summary>
    /// Gets or sets the price.
    /// </summary>
    [XmlElement("price")]
    public decimal? Price { get; set; }

    /// <summary>
    /// Gets or sets the discount percentage.
    /// </summary>
    [XmlElement("discountPercentage")]
    public decimal? DiscountPercentage { get; set; }

    /// <summary>
    /// Gets or sets the individual price.
    /// </summary>
    [XmlElement("individualPrice")]
    public decimal? IndividualPrice { get; set; }

    /// <summary>
    /// Gets or sets the currency.
    /// </summary>
    [XmlElement("currency")]
    public Reference Currency { get; set; }
    
    /// <summary>
    /// Gets or sets the payVAT.
    /// </summary>
    [XmlElement("payVAT")]
    public bool? payVAT { get; set; }
  }

}
