namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Strongly typed variant of the cloneable object.
  /// </summary>
  public interface ICloneable<T> : System.ICloneable
  {
    /// <summary>
    /// Creates a copy of the instance.
    /// </summary>
    new T Clone();
  }
}
