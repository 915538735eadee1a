#region Using directives

using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Api.Pohoda.Interfaces;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Order summary object.
  /// </summary>
  [XmlType("invoiceSummary", Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
  [XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/order.xsd", IsNullable = false)]
  public class OrderSummary : IPohodaInvoiceOrOrderSummary
  {
    #region Properties

    /// <summary>
    /// Gets or sets the rounding document.
    /// </summary>
    [XmlElement("roundingDocument")]
    public RoundingType? RoundingDocument { get; set; }

    /// <summary>
    /// Gets or sets the rounding type.
    /// </summary>
    [XmlElement("roundingVAT")]
    public RoundingType? RoundingVAT { get; set; }

    /// <summary>
    /// Gets or sets the home currency.
    /// </summary>
    [XmlElement("homeCurrency")]
    public HomeCurrency HomeCurrency { get; set; }

    /// <summary>
    /// Gets or sets the foreign currency.
    /// </summary>
    [XmlElement("foreignCurrency")]
    public ForeignCurrency ForeignCurrency { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// The summary counts as empty only when both roundings are unset and each currency block is
    /// null or itself empty; callers can use this to leave out the whole summary.
    /// </summary>
    public bool IsEmpty()
    {
      if (RoundingDocument.HasValue)
      {
        return false;
      }

      if (RoundingVAT.HasValue)
      {
        return false;
      }

      // A currency object that exists but reports IsEmpty does not make the summary non-empty,
      // matching ShouldSerializeHomeCurrency.
      if (HomeCurrency != null && !HomeCurrency.IsEmpty())
      {
        return false;
      }

      if(ForeignCurrency != null && !ForeignCurrency.IsEmpty())
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Test whether serialize the "RoundingDocument" property.
    /// </summary>
    /// <returns>True - serialize.</returns>
    public bool ShouldSerializeRoundingDocument()
    {
      return this.RoundingDocument != null;
    }

    /// <summary>
    /// Test whether serialize the RoundingVAT property.
    /// </summary>
    /// <returns>True - serialize.</returns>
    public bool ShouldSerializeRoundingVAT()
    {
      return this.RoundingVAT != null;
    }

    /// <summary>
    /// Test whether serialize the HomeCurrency property.
    /// </summary>
    /// <returns>True - serialize.</returns>
    public bool ShouldSerializeHomeCurrency()
    {
      // The ShouldSerialize methods use the same tests as IsEmpty, so an empty summary writes no
      // child elements.
      return this.HomeCurrency != null && !this.HomeCurrency.IsEmpty();
    }

    /// <summary>
    /// Test whether serialize the "ForeignCurrency" property.
    /// </summary>
    /// <returns>True - serialize.</returns>
    public bool ShouldSerializeForeignCurrency()
    {
      return this.ForeignCurrency != null && !this.ForeignCurrency.IsEmpty();
    }

    #endregion
  }

}
