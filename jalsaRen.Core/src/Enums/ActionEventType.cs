namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Type of event which triggered the action. Used in the MarkerDescription.
  /// </summary>
  [System.Flags]
  public enum ActionEventType
  {
    /// <summary>
    /// Each member is one bit, so values combine, e.g. OnSaving | OnSaved is 4 + 8 = 12.
    /// </summary>
    OnValueChanging = 1 << 0,
    OnValueChanged = 1 << 1,
    OnSaving = 1 << 2,
    OnSaved = 1 << 3,
    OnLoad = 1 << 4,
    OnLoading = 1 << 5
  }
}
