namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Database access mode.
  /// </summary>
  public enum ClientAccessMode
  {
    /// <summary>
    /// Only read access. See Variables.mModeReadOnly.
    /// </summary>
    Read = 1,
    /// <summary>
    /// Read and write access. See Variables.mModeReadWrite.
    /// </summary>
    ReadWrite = 3,
    /// <summary>
    /// Read and delete access. See Variables.mModeReadDelete.
    /// </summary>
    ReadDelete = 5,
    /// <summary>
    /// Read, write and delete access. See Variables.mModeReadWriteDelete.
    /// </summary>
    ReadWriteDelete = 7
  }
}
