/*
 * Kinds of trigger action; each XmlEnum fixes the XML value to the member name, so renaming a
 * member keeps its serialized value.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
  /// <summary>
  /// Predstavuje dostupne typy akcii
  /// </summary>
  [Serializable]
  public enum ActionType
  {
    [XmlEnum("StoredProcedure")]
    StoredProcedure,
    [XmlEnum("Class")]
    Class,
    [XmlEnum("Executable")]
    Executable,
    [XmlEnum("TestAction")]
    TestAction
  }
}
