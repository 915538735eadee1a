using System;

namespace jalsaRen.Core.Json.ItemDetailHeader.DataObjects
{
  /// <summary>
  /// Values are serialized; renaming or reordering members changes stored data.
  /// </summary>
  [Serializable]
  public enum ElementType
  {
    Field,
    // FirstNotNull is kept for backward-compatibility (needed for upgrading process), but not used anywhere anymore 
    FirstNotNull,
    DateTimePeriod,
  }
}
