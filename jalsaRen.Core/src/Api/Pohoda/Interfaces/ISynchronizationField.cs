/*
 * Exposes the read-only name of a synchronization field.
 */
namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    public interface ISynchronizationField
    {
        string FieldName { get; }
    }
}
