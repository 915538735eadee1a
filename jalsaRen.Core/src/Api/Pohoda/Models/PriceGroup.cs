using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Represents a price group object.
  /// </summary>
  public class PriceGroup : IPohodaEnumerationSynchronizationObject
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
    [XmlElement("ids")]
    public string Code
    {
      // Code maps to the "ids" element and Name to "code", so the property names do not match the
      // element names.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [XmlElement("code")]
    public string Name
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the default currency code.
    /// </summary>
    public string DefaultCurrencyCode
    {
      // The two currency code properties carry no Xml attribute, so XmlSerializer writes them as
      // elements named after the properties.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the selling price currency code.
    /// </summary>
    public string SellingPriceCurrencyCode
    {
      get;
      set;
    }
  }
}
