#region Using directives

using System.Xml.Serialization;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Serial number item.
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
  public class SerialNumberItem
  {
    #region Properties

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
    /// Gets or sets the serial number.
    /// </summary>
    [XmlElement("serialNumber")]
    public string SerialNumber
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the count.
    /// </summary>
    [XmlElement("count")]
    public decimal? Count
    {
      // Count is a decimal, so fractional counts are accepted.
      get;
      set;
    }

    #endregion
  }

}
