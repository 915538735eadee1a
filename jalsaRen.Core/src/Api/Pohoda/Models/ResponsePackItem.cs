#region Using directives

using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Lists;
using jalsaRen.Core.Api.Pohoda.Models.Responses;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// A response pack item.
  /// </summary>
  [XmlType("responsePackItem", Namespace = "http://www.stormware.cz/schema/version_2/response.xsd")]
  public class ResponsePackItem : VersionedPohodaDataObject
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ResponsePackItem"/> class.
    /// </summary>
    public ResponsePackItem() : base(false)
    {

    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the list of accounting units.
    /// </summary>
    [XmlElement("listAccountingUnit", Namespace = "http://www.stormware.cz/schema/version_2/accountingunit.xsd")]
    public ListAccountingUnit ListAccountingUnits
    {
      // Each list element has a fixed name and namespace, and an element read with a different
      // namespace is not bound to the property.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of address books.
    /// </summary>
    [XmlElement("listAddressBook", Namespace = "http://www.stormware.cz/schema/version_2/list_addBook.xsd")]
    public ListAddressBook ListAddressBook
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of centres.
    /// </summary>
    [XmlElement("listCentre", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public ListCentre ListCentre
    {
      // Centre, invoice, order, selling price, individual price and parameter lists share the
      // list.xsd namespace, while address book, stock and accounting unit lists each have their
      // own.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of invoices.
    /// </summary>
    [XmlElement("listInvoice", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public ListInvoice ListInvoice
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of orders.
    /// </summary>
    [XmlElement("listOrder", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public ListOrder ListOrders
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of stocks.
    /// </summary>
    [XmlElement("listStock", Namespace = "http://www.stormware.cz/schema/version_2/list_stock.xsd")]
    public ListStock ListStock
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of selling prices.
    /// </summary>
    [XmlElement("listSellingPrice", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public ListSellingPrice ListSellingPrices
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of individual prices.
    /// </summary>
    [XmlElement("listIndividualPrice", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public ListIndividualPrice ListIndividualPrices
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list of parameters.
    /// </summary>
    [XmlElement("listParameter", Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
    public ListParameter ListParameters
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the addressbook response.
    /// </summary>
    [XmlElement("addressbookResponse", Namespace = "http://www.stormware.cz/schema/version_2/addressbook.xsd")]
    public DocumentResponseType AddressbookResponse
    {
      // All four document responses share DocumentResponseType and are told apart only by element
      // name and namespace.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the invoice response.
    /// </summary>
    [XmlElement("invoiceResponse", Namespace = "http://www.stormware.cz/schema/version_2/invoice.xsd")]
    public DocumentResponseType InvoiceResponse
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the order response.
    /// </summary>
    [XmlElement("orderResponse", Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
    public DocumentResponseType OrderResponse
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the contract response.
    /// </summary>
    [XmlElement("contractResponse", Namespace = "http://www.stormware.cz/schema/version_2/contract.xsd")]
    public DocumentResponseType ContractResponse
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
      // The id attribute is the one that lets a response item be matched to the request item with
      // the same id.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the object state.
    /// </summary>
    [XmlAttribute("state")]
    public string State
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the note.
    /// </summary>
    [XmlAttribute("note")]
    public string Note
    {
      get;
      set;
    }

    #endregion
  }
}
