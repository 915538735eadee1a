/*
 * Task wrapper contract adding subject, recurrence, assignment and ownership. It also provides a
 * lookup of the parent item identificator in the local store, which is null without a parent, and
 * operations to add recipients and send.
 */
#nullable enable

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Interfaces
{
    public interface ITaskItem : IItemBaseWithSuperiorItemInformation
    {
        string Subject { get; }
        bool IsRecurring { get; }
        string? AssignToAddress { get; set; }
        bool IsAssigned { get; }
        OlTaskOwnership Ownership { get; }

        ItemIdentificator? GetTaskParentItemIdentificator(ILocalItemStore itemStore);

        void AddRecipient(string address);
        void Send();
    }
}
