using System;

namespace jalsaRen.Core.Xml.TableDefinition
{
  /// <summary>
  /// Where a column's data comes from.
  /// </summary>
  [Serializable()]
  public enum DataSourceType
  {
    Generated,
    Static,
    Own
  }
}
