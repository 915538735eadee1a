namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Force the files journal to display items in a default view type.
  /// </summary>
  public enum FolderViewType
  {
    /// <summary>
    /// Modified view type by the user.
    /// </summary>
    Classic = 0,
    /// <summary>
    /// Values are explicit, so reordering members keeps their numbers.
    /// </summary>
    WorkCommitment = 1,
    ResourcePlan = 2,
    AvailableResources = 3
  }
}
