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
    Own,

    // Sources of a table view's data that the grids tell apart: rows from a module, from a stored
    // procedure, or made up by the grid itself; a view read by a database query is Generated.
    Module,
    StoredProcedure,
    Synthetic,
    Database = Generated,
    Standard = Generated,
    FromModule = Module
  }
}
