#region Using directives

using System.Xml.Serialization;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// A data pack item.
  /// </summary>
  [XmlType("dataPackItem", Namespace = "http://www.stormware.cz/schema/version_2/data.xsd")]
  public class DataPackItem : VersionedPohodaDataObject
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DataPackItem"/> class.
    /// </summary>
    public DataPackItem() : base(false)
    {
      
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataPackItem"/> class.
    /// </summary>
    /// <param name="id">The id.</param>
    public DataPackItem(string id) : base(true)
    {
      // The item id is taken as given; unlike DataPack, no id is generated here.
      this.Id = id;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the address book.
    /// </summary>
    [XmlElement("addressbook", Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
    public AddressBook AddressBook
    {
      // Each payload property uses its own schema namespace, so the element names stay unique even
      // though they share one parent.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the invoice.
    /// </summary>
    [XmlElement("invoice", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
    public Invoice Invoice
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the order.
    /// </summary>
    [XmlElement("order", Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
    public Order Order
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the contract.
    /// </summary>
    [XmlElement("contract", Namespace = "http://www.stormware.cz/schema/version_2/contract.xsd")]
    public Contract Contract
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the stock.
    /// </summary>
    [XmlElement("stock", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
    public Stock Stock
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    [XmlAttribute("id")]
    public string Id
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the object state.
    /// </summary>
    [XmlAttribute("state")]
    public string State
    {
      // State is a free string, not an enumeration, and is written as an attribute only when it is
      // non-null.
      get;
      set;
    }

    #endregion
  }
}
