/*
 * Kinds of column summary: standard aggregates plus None, Custom and Database.
 */
using System;

namespace jalsaRen.Core.Xml.TableDefinition
{
  [Serializable()]
  public enum SummaryType
  {
    Sum,
    Min,
    Max,
    Count,
    Average,
    None,
    Custom,
    Database
  }
}
