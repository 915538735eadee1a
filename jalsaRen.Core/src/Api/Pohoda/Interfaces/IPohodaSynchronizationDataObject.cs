/*
 * Minimal shape for synchronized data records: a settable string Id.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    public interface IPohodaSynchronizationDataObject
    {
        string Id { get; set; }
    }
}
