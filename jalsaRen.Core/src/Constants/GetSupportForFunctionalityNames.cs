/*
 * Names of functionalities whose support can be queried, each string equal to its identifier. They
 * cover copying and merging items, getting e-mail and contact information, and yes-or-no checks
 * whose names start with Can, for copying records and removing items, relation items or the remove
 * menu item. Others cover new and open menu items, showing a window in Outlook, and parameters for
 * task follow-up and new items. The rest cover relation grids (count, data source, table
 * definition, tab icon, mail relation type), supported additional field types, linking with new,
 * extended item creation, relation removal, the marketing list dialog, and team roles and the team
 * wizard.
 */
namespace jalsaRen.Core.Constants
{
    public static class GetSupportForFunctionalityNames
    {
        public const string ItemCopy = "ItemCopy";
        public const string ItemsMerge = "ItemsMerge";
        public const string GetEmail = "GetEmail";
        public const string CanCopyRecord = "CanCopyRecord";
        public const string CanRemoveItem = "CanRemoveItem";
        public const string CanEnableRemoveMenuItem = "CanEnableRemoveMenuItem";
        public const string CanRemoveRelationItem = "CanRemoveRelationItem";
        public const string CreateNewMenuItem = "CreateNewMenuItem";
        public const string CreateOpenMenuItem = "CreateOpenMenuItem";
        public const string DisplayWindowInOutlook = "DisplayWindowInOutlook";
        public const string GetContactInformation = "GetContactInformation";
        public const string GetTaskFollowUpParameters = "GetTaskFollowUpParameters";
        public const string GetNewItemParameters = "GetNewItemParameters";
        public const string GetRelatedRecordsCount = "GetRelatedRecordsCount";
        public const string GetRelationDataSource = "GetRelationDataSource";
        public const string GetRelationGridTableDefinition = "GetRelationGridTableDefinition";
        public const string GetRelationGridTabIcon = "GetRelationGridTabIcon";
        public const string GetRelationTypeForNewMail = "GetRelationTypeForNewMail";
        public const string GetSupportedAdditionalFieldTypes = "GetSupportedAdditionalFieldTypes";
        public const string LinkWithNew = "LinkWithNew";
        public const string OnExtendedNewItemCreated = "OnExtendedNewItemCreated";
        public const string RemoveRelationItem = "RemoveRelationItem";
        public const string RemoveRelatedItems = "RemoveRelatedItems";
        public const string ShowMarketingListDialog = "ShowMarketingListDialog";
        public const string CopyTeamMemberRoles = "CopyTeamMemberRoles";
        public const string ShowEditTeamWizard = "ShowEditTeamWizard";
    }
}
