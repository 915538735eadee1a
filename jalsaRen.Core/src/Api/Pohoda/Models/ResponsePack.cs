#region Using directives

using System.Xml.Serialization;

#endregion

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Represents a response pack object.
  /// </summary>
  [XmlType("responsePack", Namespace = "http://www.stormware.cz/schema/version_2/response.xsd")]
  [XmlRoot(Namespace = "http://www.stormware.cz/schema/version_2/response.xsd", IsNullable = false)]
  public class ResponsePack : VersionedPohodaDataObject
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ResponsePack"/> class.
    /// </summary>
    public ResponsePack() : base(false)
    {

    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the response pack item.
    /// </summary>
    [XmlElement("responsePackItem")]
    public ResponsePackItem ResponsePackItem
    {
      // The response holds a single item, matching the single item a DataPack sends.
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
      // State and Note come back from the accounting system as attributes; they are strings and
      // are not parsed here.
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

    /// <summary>
    /// Gets or sets the program's version.
    /// </summary>
    [XmlAttribute("programVersion")]
    public string ProgramVersion
    {
      get;
      set;
    }

    #endregion
  }
}
