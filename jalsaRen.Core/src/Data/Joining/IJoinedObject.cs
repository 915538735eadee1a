namespace jalsaRen.Core.Data.Joining
{
  /// <summary>
  /// Used for joining columns of related objects to the queries.
  /// </summary>
  public interface IJoinedObject
  {
    /// <summary>
    /// Alias under which the joined object's columns are referenced in the query.
    /// </summary>
    string TableAlias { get; }
  }
}
