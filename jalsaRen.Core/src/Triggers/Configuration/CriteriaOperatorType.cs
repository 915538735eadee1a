using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
  /// <summary>
  /// Joins trigger criteria; the XML values are upper case.
  /// </summary>
  [Serializable]
  public enum CriteriaOperatorType
  {
    /// <summary>
    /// Reprezentuje hodnotu logickeho operatora AND
    /// </summary>
    [XmlEnum(Name = "AND")]
    And,
    /// <summary>
    /// Reprezentuje hodnotu logickeho operatora Or
    /// </summary>
    [XmlEnum(Name = "OR")]
    Or
  }
}
