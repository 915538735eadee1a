#region Using directives

using System;
using System.Xml.Serialization;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Represents a data pack object.
  /// </summary>
  [XmlType("dataPack", Namespace = "http://www.stormware.cz/schema/version_2/data.xsd")]
  public class DataPack : VersionedPohodaDataObject
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DataPack"/> class.
    /// </summary>
    public DataPack() : base(false)
    {
      
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DataPack"/> class.
    /// </summary>
    /// <param name="companyIdentificationNumber">The company identification number.</param>
    public DataPack(string companyIdentificationNumber) : base(true)
    {
      // This constructor passes true to the base, while the parameterless one used by
      // XmlSerializer passes false.
      this.CompanyIdentificationNumber = companyIdentificationNumber;
      // A new GUID is created for each constructed pack, so two packs never share an id.
      this.Id = Guid.NewGuid().ToString();
      // Application and Note get fixed values here and can still be overwritten through the
      // setters.
      this.Application = "jalsaRen-CRM";
      this.Note = "Import from jalsaRen";
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the data pack item.
    /// </summary>
    [XmlElement("dataPackItem")] 
    public DataPackItem DataPackItem
    {
      // Only one item is held, so a pack built from this class carries a single dataPackItem.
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
    /// Gets or sets the company identification number.
    /// </summary>
    [XmlAttribute("ico")]
    public string CompanyIdentificationNumber
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the application.
    /// </summary>
    [XmlAttribute("application")]
    public string Application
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
