#region Using directives

using System.Xml.Serialization;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// A stock attach.
  /// Only for compatibility, "invoice" is defined.
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
  public class StockAttach
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="StockAttach"/> class.
    /// </summary>
    public StockAttach()
    {
      
    }

    #endregion
  }

}
