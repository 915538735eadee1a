/*
 * Declares a fixed set of public string constants and has no behavior of its own. Related names
 * share a prefix such as LinkWithChange, GeneralLinkWithNew or LinkWithNew, and the last group
 * stands alone. Because every member is const, the compiler copies the values into calling
 * assemblies, so changing one requires recompiling those callers.
 */
using System;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// ComVisible(false) keeps this class hidden from COM clients even if the assembly is exposed
    /// to COM.
    /// </summary>
    [ComVisible(false)]
    public class OutlookItemUserProperties
    {
        /// <summary>
        /// The LinkWithChange group pairs ItemId, TypeId and Folder entries with suffixes 1 and 2,
        /// plus a single RelationType and UserId entry.
        /// </summary>
        public const String LinkWithChange_Type = "LinkWithChange-Type";
        public const String LinkWithChange_RelationItem_ItemId1 = "LinkWithChange-RelationItem-ItemId1";
        public const String LinkWithChange_RelationItem_ItemId2 = "LinkWithChange-RelationItem-ItemId2";
        public const String LinkWithChange_RelationItem_RelationType = "LinkWithChange-RelationItem-RelationType";
        public const String LinkWithChange_RelationItem_TypeId1 = "LinkWithChange-RelationItem-TypeId1";
        public const String LinkWithChange_RelationItem_TypeId2 = "LinkWithChange-RelationItem-TypeId2";
        public const String LinkWithChange_RelationItem_Folder1 = "LinkWithChange-RelationItem-Folder1";
        public const String LinkWithChange_RelationItem_Folder2 = "LinkWithChange-RelationItem-Folder2";
        public const String LinkWithChange_RelationItem_UserId = "LinkWithChange-RelationItem-UserId";

        public const String GeneralLinkWithNew_ItemId = "GeneralLinkWithNew-ItemId";
        public const String GeneralLinkWithNew_Folder = "GeneralLinkWithNew-Folder";

        public const String LinkWithNew_ItemId = "LinkWithNew-ItemId";
        public const String LinkWithNew_Folder = "LinkWithNew-Folder";
        public const String LinkWithNew_RelationType = "LinkWithNew-RelationType";
        public const String LinkWithNew_Categories = "LinkWithNew-Categories";

        public const String CreatedFromeWay = "CreatedFromeWay";
        /// <summary>
        /// The field name and its value differ, so any code using this constant receives the value
        /// ImportTo-jalsaRen.
        /// </summary>
        public const String ImportToeWay = "ImportTo-jalsaRen";
        public const String SyncImport2eWayByItemOriginator_CurrentUserAddress =
            "SyncImport2eWayByItemOriginator-CurrentUserAddress";
        public const String FollowUpDate = "FollowUpDate";
        public const String IsGdprRelevant = "IsGdprRelevant";
        public const String IsTemporary = "IsTemporary";
        public const String TaskTeam = "TaskTeam";
        public const String SaveItem = "SaveItem";
        public const String UserProfileGuid = "UserProfileGuid";
        public const String SentMailGuid = "SentMailGuid";
    }
}
