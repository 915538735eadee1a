#region Using directives

using System.Xml.Serialization;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Pohoda order item object
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
  // ReSharper disable once InconsistentNaming
  public class OrderItem : InvoiceItemAndOrderItemBase
  {
    #region Properties

    /// <summary>
    /// Gets or sets delivered.
    /// </summary>
    [XmlElement("delivered")]
    public decimal? Delivered { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Should serialize Delivered property.
    /// </summary>
    /// <returns>True - serialize this property.</returns>
    public bool ShouldSerializeDelivered()
    {
      // Delivered is written only when it has a value; null leaves the element out instead of
      // writing zero.
      return this.Delivered != null;
    }

    #endregion
  }

}
