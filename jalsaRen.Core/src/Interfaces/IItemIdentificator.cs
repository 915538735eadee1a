using System;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Used to identify unique object identified in the system by the jalsaRen Item GUID.
  /// </summary>
  public interface IItemIdentificator
  {
    /// <summary>
    /// Item GUID. First part of the item identifier.
    /// </summary>
    Guid ItemGuid { get; }

    /// <summary>
    /// Contain only the folder name specified by agent identifying the item
    /// </summary>
    string FolderName { get; }
  }
}
