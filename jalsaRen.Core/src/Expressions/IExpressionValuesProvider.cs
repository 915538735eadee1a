namespace jalsaRen.Core.Expressions
{
  /// <summary>
  /// Interface for classes that want to provide values to the expression during the evaluation.
  /// </summary>
  public interface IExpressionValuesProvider
  {
    /// <summary>
    /// Name of the class instance for automatic name resolution in expression.
    /// Reflection will NOT return the '_dataProvider' part, so the actual instance can be named how you want.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Return the value for the key. Evaluation should not continue if it's an unhandled key.
    /// </summary>
    string GetValue(string key);
  }
}
