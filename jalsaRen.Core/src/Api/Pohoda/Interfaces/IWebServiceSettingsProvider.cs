/*
 * Extends the Pohoda settings with an item store, a web service identifier, a connection string
 * and a command timeout.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    public interface IWebServiceSettingsProvider : IPohodaSettingsProvider
    {
        IItemStore ItemStore { get; }
        string WebServiceUniqueId { get; }
        string ConnectionString { get; }
        int CommandTimeout { get; }

    }
}
