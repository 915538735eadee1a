/*
 * Reports true only for the AdministrationApp and AdministrationWebApp client types.
 */
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Extensions
{
    public static class ClientTypesExtensions
    {
        public static bool IsAnyAdminApp(this ClientTypes clientType)
        {
            return clientType == ClientTypes.AdministrationApp || clientType == ClientTypes.AdministrationWebApp;
        }
    }
}
