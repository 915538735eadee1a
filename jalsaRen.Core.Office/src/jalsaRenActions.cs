/*
 * Action and capability codes passed to the add-ins' action handling. Connect sends
 * ConvertToWorkReport and ConvertToJournal through ExecuteAction. The values are implicit,
 * starting at 0 in declaration order, so inserting or reordering a member shifts every member
 * after it.
 */
namespace jalsaRen.Core.Office
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum jalsaRenActions
    {
        AddExistingRelation,
        AddNewRelation,
        CanAddNewRelation,
        CanAddExistingRelation,
        CanSave2eWay,
        CanConvertToLead,
        CanConvertToProject,
        CanConvertToJournal,
        CanConvertToTask,
        CanSaveEmailAttachment,
        RemoveRelation,
        CheckRelation,
        IsGdprRelevant,
        ConvertToLead,
        ConvertToProject,
        ConvertToWorkReport,
        ConvertToJournal,
        ImportItemToOutlook,
        SynchronizeItemWithOutlook,
        SaveEmailAttachments,
        IsItemSynchronizedWithOutlook,
        OpenIneWay,
        CanConvertToContact,
        ConvertToContact,
        ConvertToTask,
        CategorizeItem
    }
}
