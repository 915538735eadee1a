#region Using directives

using System;
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Api.Pohoda.Interfaces;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Pohoda order header object.
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
  public class OrderHeader : CustomParametersObjectBase, IPohodaInvoiceOrOrderHeader, IPohodaHeaderObject, IContractContainer
  {
    #region Properties

    /// <summary>
    /// Gets or sets Order ID.
    /// </summary>
    [XmlElement("id")]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets order type.
    /// </summary>
    [XmlElement("orderType")]
    public OrderType OrderType { get; set; }

    /// <summary>
    /// Gets or sets number identificator type.
    /// </summary>
    [XmlElement("number")]
    public NumberType Number { get; set; }

    /// <summary>
    /// Gets or sets order number.
    /// </summary>
    [XmlElement("numberOrder")]
    public string OrderNumber { get; set; }

    /// <summary>
    /// Document date.
    /// </summary>
    [XmlElement("date", DataType = "date")]
    public DateTime? Date { get; set; }

    /// <summary>
    /// Gets or sets delivery date.
    /// </summary>
    [XmlElement("dateDelivery", DataType = "date")]
    public DateTime? DateDelivery { get; set; }

    /// <summary>
    /// Gets or sets period from.
    /// </summary>
    [XmlElement("dateFrom", DataType = "date")]
    public DateTime? DateFrom { get; set; }

    /// <summary>
    /// Gets or sets period to.
    /// </summary>
    [XmlElement("dateTo", DataType = "date")]
    public DateTime? DateTo { get; set; }

    /// <summary>
    /// Text is stored already passed through Utility.FormatStringForXml with a limit of 240, so the
    /// getter may return something other than what was assigned.
    /// </summary>
    private string text;
    /// <summary>
    /// Gets and sets text.
    /// </summary>
    [XmlElement("text")]
    public string Text
    {
      get { return text; }
      // Every assignment, including one made by the XmlSerializer while reading, goes through the
      // formatter, so incoming text is reshaped the same way as outgoing text.
      set { text = Utility.FormatStringForXml(value, 240, true); }
    }

    /// <summary>
    /// Gets or sets partner identity.
    /// </summary>
    [XmlElement("partnerIdentity")]
    public Identity PartnerIdentity { get; set; }

    /// <summary>
    /// Gets or sets my identity.
    /// </summary>
    [XmlElement("myIdentity")]
    public MyIdentity MyIdentity { get; set; }

    /// <summary>
    /// Gets or sets payment type.
    /// </summary>
    [XmlElement("paymentType")]
    public PaymentType PaymentType { get; set; }

    /// <summary>
    /// Gets or sets price level.
    /// </summary>
    [XmlElement("priceLevel")]
    public Reference PriceLevel { get; set; }

    /// <summary>
    /// Gets or sets a "is executed" flag.
    /// </summary>
    [XmlElement("isExecuted")]
    public bool? IsExecuted { get; set; }

    /// <summary>
    /// Gets or sets a "is delivered" flag.
    /// </summary>
    [XmlElement("isDelivered")]
    public bool? IsDelivered { get; set; }

    /// <summary>
    /// Gets or sets a "is reserved" flag.
    /// </summary>
    [XmlElement("isReserved")]
    public bool? IsReserved { get; set; }

    /// <summary>
    /// Gets or sets a date cancellaction.
    /// </summary>
    [XmlElement("dateCancellation", DataType = "date")]
    public DateTime? DateCancellation { get; set; }

    /// <summary>
    /// Gets or sets centre.
    /// </summary>
    [XmlElement("centre")]
    public Reference Centre { get; set; }

    /// <summary>
    /// Gets or sets activity.
    /// </summary>
    [XmlElement("activity")]
    public Reference Activity { get; set; }

    /// <summary>
    /// Gets or sets contract.
    /// </summary>
    [XmlElement("contract")]
    public Reference Contract { get; set; }

    /// <summary>
    /// Gets or sets registred vat.
    /// </summary>
    [XmlElement("regVATinEU")]
    public Reference RegVATinEU { get; set; }

    /// <summary>
    /// Gets or sets moss identificator.
    /// </summary>
    [XmlElement("MOSS")]
    public SingleIdentificatorType Moss { get; set; }

    /// <summary>
    /// Gets or sets identificator evidence resourses.
    /// </summary>
    [XmlElement("evidentiaryResourcesMOSS")]
    public SingleIdentificatorType EvidentiaryResourcesMoss { get; set; }

    /// <summary>
    /// AccountingPeriodMoss is stored already passed through Utility.FormatStringForXml with a
    /// limit of 7.
    /// </summary>
    private string accountingPeriodMoss;
    /// <summary>
    /// Gets or sets accounting period.
    /// </summary>
    [XmlElement("accountingPeriodMOSS")]
    public string AccountingPeriodMoss
    {
      get { return accountingPeriodMoss; }
      // The limit of 7 is applied on every set, so a longer value never reaches the XML unchanged.
      set { accountingPeriodMoss = Utility.FormatStringForXml(value, 7, true); }
    }

    /// <summary>
    /// Gets or sets "permament document" flag.
    /// </summary>
    [XmlElement("permamentDocument")]
    public bool? PermamentDocument { get; set; }

    /// <summary>
    /// Gets or sets note.
    /// </summary>
    [XmlElement("note")]
    public string Note { get; set; }

    /// <summary>
    /// Gets or sets carrier.
    /// </summary>
    [XmlElement("carrier")]
    public Reference Carrier { get; set; }

    /// <summary>
    /// Gets or sets noteInternal.
    /// </summary>
    [XmlElement("intNote")]
    public string NoteInternal { get; set; }

    #endregion
    
    #region Methods

    /// <summary>
    /// Should serialize "date" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeDate()
    {
      // XmlSerializer calls ShouldSerializeX by name; returning false drops the date element
      // entirely instead of writing an empty or nil element.
      return this.Date != null;
    }

    /// <summary>
    /// Should serialize "dateDelivery" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeDateDelivery()
    {
      return this.DateDelivery != null;
    }

    /// <summary>
    /// Should serialize the "dateFrom" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeDateFrom()
    {
      return this.DateFrom != null;
    }

    /// <summary>
    /// Should serialize the "dateTo" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeDateTo()
    {
      return this.DateTo != null;
    }

    /// <summary>
    /// Should serialize the "partnerIdentity" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializePartnerIdentity()
    {
      // A PartnerIdentity that exists but reports IsEmpty is left out, so a blank identity object
      // never reaches the output as an empty element.
      return this.PartnerIdentity != null && !this.PartnerIdentity.IsEmpty();
    }

    /// <summary>
    /// Should serialize the "MyIdentity" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeMyIdentity()
    {
      // MyIdentity is left out on the same rule as PartnerIdentity: null or IsEmpty means no
      // element.
      return this.MyIdentity != null && !this.MyIdentity.IsEmpty();
    }

    /// <summary>
    /// Should serialize the "IsExecuted" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeIsExecuted()
    {
      // Only a set value is written; null leaves the flag out rather than writing false.
      return this.IsExecuted != null;
    }

    /// <summary>
    /// Should serialize the "IsReserved" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeIsReserved()
    {
      return this.IsReserved != null;
    }

    /// <summary>
    /// Should serialize the "IsDelivered" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeIsDelivered()
    {
      return this.IsDelivered != null;
    }

    /// <summary>
    /// Should serialize the "DateCancellation" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializeDateCancellation()
    {
      // The cancellation date is written only when it has a value.
      return this.DateCancellation != null;
    }

    /// <summary>
    /// Should serialize the "PermamentDocument" property.
    /// </summary>
    /// <returns>True - serializes this property.</returns>
    public bool ShouldSerializePermamentDocument()
    {
      // Null leaves the element out, so the receiving side keeps its own default for the flag.
      return this.PermamentDocument != null;
    }

    #endregion
  }
}
