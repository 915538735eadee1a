using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Models
{
  /// <summary>
  /// Parameter definition.
  /// </summary>
  [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/parameter.xsd")]
  public class ParameterDefinition : IPohodaSynchronizationDataObject
  {
    #region Properties

    /// <summary>
    /// Gets or sets the agenda code (AdressBook, Invoice or Order).
    /// </summary>
    [XmlIgnore]
    public string AgendaCode
    {
      // AgendaCode is marked XmlIgnore, so it is never written to or read from the XML; it only
      // travels in memory.
      get;
      set;
    }

    /// <summary>
    /// The parameter group id to which this parameter belongs.
    /// </summary>
    [XmlIgnore]
    public byte ParentCollectionTypeId
    {
      // ParentCollectionTypeId is XmlIgnore as well and is a byte, limiting it to 0 to 255.
      get;
      set;
    }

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
    /// Gets or sets the label.
    /// </summary>
    [XmlElement("label")]
    public string Label
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    [XmlElement("name")]
    public string Name
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [XmlElement("type")]
    public string Type
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets length.
    /// </summary>
    [XmlElement("length")]
    public int Length
    {
      // Length is a non-nullable int with no ShouldSerialize method, so it is always written, as 0
      // when unset.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the list.
    /// </summary>
    [XmlElement("list")]
    public Reference list
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the flag 0 (Edit everywhere).
    /// </summary>
    [XmlElement("use0")]
    public bool Flag0
    {
      // The use0 to use5 flags are plain bools and are always written, as false when unset.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the flag 1 (Show in agenda).
    /// </summary>
    [XmlElement("use1")]
    public bool Flag1
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the flag 2 (Write into the database).
    /// </summary>
    [XmlElement("use2")]
    public bool Flag2
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the flag 3 (Filter).
    /// </summary>
    [XmlElement("use3")]
    public bool Flag3
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the flag 4 (Mask for exports).
    /// </summary>
    [XmlElement("use4")]
    public bool Flag4
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the flag 5 (Password char - for example "*" instead of password).
    /// </summary>
    [XmlElement("use5")]
    public bool Flag5
    {
      get;
      set;
    }

    #endregion
  }
}
