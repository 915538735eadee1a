/*
 * String constants for three system field names, each value identical to the text of its own
 * identifier.
 */
namespace jalsaRen.Core.Api.Pohoda.Constants
{
    public static class PohodaSynchronizationSystemFields
    {
        public const string Server_PohodaId = "Server_PohodaId";
        public const string Server_PohodaAccountingUnit = "Server_PohodaAccountingUnit";
        public const string Server_PohodaDataSourceType = "Server_PohodaDataSourceType";
    }
}
