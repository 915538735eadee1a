/*
 * Contract for ribbon handlers that read or open a URL and switch the active ribbon tab.
 */
namespace jalsaRen.Core.Office.Interfaces
{
    internal interface IRibbonActionHandler
    {
        string GetCurrentUrl();
        void GoToUrl(string url, bool addWebServerAdress = true);
        void ActivateTab(string tabId);
    }
}
