/*
 * Internal choice among three ways to handle a missing referenced value.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
  internal enum ReferencedValueMissingHandlingType
    {
        AssignNullValue,
        CreateNewValue,
        ThrowException
    }
}
