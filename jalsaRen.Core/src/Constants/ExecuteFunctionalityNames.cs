/*
 * Names of functionalities that can be executed, each string equal to its identifier. They span
 * local item checks, attachment download and opening, opening and printing items, item removal
 * notices, statistics refresh, menu and in-cell context menu state, and e-mail reply, reply-all
 * and forward. They also cover campaign statistics, the open-document and task follow-up dialogs,
 * and toggling the offline state of items.
 */
namespace jalsaRen.Core.Constants
{
    public static class ExecuteFunctionalityNames
    {
        public const string CheckLocalItem = "CheckLocalItem";
        public const string DownloadAttachment = "DownloadAttachment";
        public const string ItemRemoved = "ItemRemoved";
        public const string IsImportSupported = "IsImportSupported";
        public const string OpenAttachment = "OpenAttachment";
        public const string OpenItems = "OpenItems";
        public const string PrintItems = "PrintItems";
        public const string RefreshStatistics = "RefreshStatistics";
        public const string SetInCellContextMenuState = "SetInCellContextMenuState";
        public const string SetMenuItemState = "SetMenuItemState";
        public const string ShowEmailForward = "ShowEmailForward";
        public const string ShowEmailReply = "ShowEmailReply";
        public const string ShowEmailReplyToAll = "ShowEmailReplyToAll";
        public const string ShowEmailCampaignStatistics = "ShowEmailCampaignStatistics";
        public const string ShowOpenDocumentDialog = "ShowOpenDocumentDialog";
        public const string ShowTaskFollowUpDialog = "ShowTaskFollowUpDialog";
        public const string ToggleItemsOfflineState = "ToggleItemsOfflineState";
    }
}
