using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
  /// <summary>
  /// Comparison operators for trigger criteria, stored by the XML names given here.
  /// </summary>
  [Serializable]
  public enum Operator
  {
    /// <summary>
    /// Reprezentuje hodnotu porovnania Equals
    /// </summary>
    [XmlEnum("Equals")]
    Equals,
    /// <summary>
    /// Reprezentuje hodnotu porovnania NotEquals
    /// </summary>
    [XmlEnum("NotEquals")]
    NotEquals,
    /// <summary>
    /// Reprezentuje hodnotu porovnania EqualsFolderName
    /// </summary>
    [XmlEnum("EqualsFolderName")]
    EqualsFolderName,
    /// <summary>
    /// Reprezentuje hodnotu porovnania StartsWith
    /// </summary>
    [XmlEnum("StartsWith")]
    StartsWith,
    /// <summary>
    /// Reprezentuje hodnotu porovnania EndsWith
    /// </summary>
    [XmlEnum("EndsWith")]
    EndsWith,
    /// <summary>
    /// Reprezentuje hodnotu porovnania IsChanged
    /// </summary>
    [XmlEnum("IsChanged")]
    IsChanged,
  }
}
