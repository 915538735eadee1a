using System.Collections.Generic;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Collection with direct access to index.
  /// </summary>
  public interface IIndexable<T> : IEnumerable<T>
  {
    /// <summary>
    /// Returns count of elements in the collection.
    /// </summary>
    int Count { get; }

    /// <summary>
    /// Returns object order within collection.
    /// </summary>
    int IndexOf(T item);

    /// <summary>
    /// Returns item at given index.
    /// </summary>
    T this[int index] { get; }
  }
}
