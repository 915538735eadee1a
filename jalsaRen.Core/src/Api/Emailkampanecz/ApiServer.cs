/*
 * Enumerates two server choices, Production as 0 and Sandbox as 1.
 */
namespace jalsaRen.Core.Api.Emailkampanecz
{
    public enum ApiServer
    {
        Production = 0,
        Sandbox = 1,
    }
}
