#region Using directives

using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Types;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// An individual stock detail
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
  public class StockDetailItem
  {
    /// <summary>
    /// Gets or sets the Id of the stock details.
    /// </summary>
    [XmlElement("id")]
    public string Id
    {
      get;
      set;
    }

    /// <summary>
    /// The technical reference to the storage/store object
    /// </summary>
    [XmlElement("storage")]
    public Reference Storage
    {
      get;
      set;
    }

    /// <summary>
    /// The ids of the item. / The identification number of the item.
    /// </summary>
    [XmlElement("code")]
    public string Code
    {
      // Code maps to the "code" element here, whereas in SetPricesStockItem the code maps to
      // "ids".
      get;
      set;
    }

    /// <summary>
    /// The name of the item.
    /// </summary>
    [XmlElement("name")]
    public string Name
    {
      get;
      set;
    }

    /// <summary>
    /// The amount of items in stock.
    /// </summary>
    [XmlElement("count")]
    public decimal? Count
    {
      // Count holds the number of items, while Quantity holds the amount in the unit given by
      // Unit.
      get;
      set;
    }

    /// <summary>
    /// The amount of items in stock in natural units (kilogram, metre,...)
    /// </summary>
    [XmlElement("quantity")]
    public decimal? Quantity
    {
      get;
      set;
    }

    /// <summary>
    /// Unit in which the item's amount is measured
    /// </summary>
    [XmlElement("unit")]
    public string Unit
    {
      get;
      set;
    }

    /// <summary>
    /// The order of the stock.
    /// </summary>
    [XmlElement("stockOrder")]
    public int? StockOrder
    {
      // StockOrder is nullable, so an element that is missing leaves it null instead of 0.
      get;
      set;
    }
  }
}
