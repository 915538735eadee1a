/*
 * Visual style choices, serialized by the exact names None, Classic and Modern.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
  [Serializable]
  public enum VisualStyleRestrictions {
    [XmlEnum(Name="None")]
    None,
    [XmlEnum(Name="Classic")]
    Classic,
    [XmlEnum(Name="Modern")]
    Modern,
  }
}
