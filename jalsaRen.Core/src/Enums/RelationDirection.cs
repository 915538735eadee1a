namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Value of a relation's Direction column, seen from ItemGUID1 to ItemGUID2.
  /// </summary>
  public enum RelationDirection
  {
    Bidirectional = 0,
    ParentToChild = 1,
    ChildToParent = 2
  }
}
