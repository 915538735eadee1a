namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Item that gives values for a new linked item: its indexer returns field values, and the
  /// related item's identifier for a relation field or permission key.
  /// </summary>
  public interface ILinkWithNewDataProvider : IIndexableDataItem
  {
  }
}
