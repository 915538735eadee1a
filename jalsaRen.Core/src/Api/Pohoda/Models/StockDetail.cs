#region Using directives

using System.Xml.Serialization;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Stock details, essentially a container for StockDetailItems
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
  public class StockDetail
  {
    /// <summary>
    /// The contained stock details
    /// </summary>
    [XmlElement("stockItem", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
    public StockDetailItem[] StockDetailItems
    {
      // With XmlElement on an array, each stockItem is written directly under stockDetail with no
      // wrapping element; a null array writes nothing.
      get;
      set;
    }
  }
}
