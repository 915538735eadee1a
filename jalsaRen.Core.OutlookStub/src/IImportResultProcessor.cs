/*
 * Lists the kinds of Outlook import, by source item and window, and declares a contract for
 * processing import results.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.OutlookStub
{
    public enum OutlookImportType
    {
        MailFromExplorer,
        MailFromInspector,
        ContactFromExplorer,
        ContactFromInspector,
        TaskFromInspector,
        FromFolderHandler
    }

    public interface IImportResultProcessor
    {
        void ProcessResults();
    }
}
