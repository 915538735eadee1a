/*
 * Holds folder names as string constants, listed mostly in alphabetical order, where each member's
 * value is spelled the same as the member itself.
 */
namespace jalsaRen.Core.Constants
{
    /// <summary>
    /// Names of the folders, each kept in the database table of the same name.
    /// </summary>
    public static class Tables
    {
        /// <summary>
        /// Members are kept roughly alphabetical, but Groups sits before GoodsInCart, so a new name
        /// should be placed by reading the list, not by assuming strict order.
        /// </summary>
        public const string Actions = "Actions";
        public const string Bonuses = "Bonuses";
        public const string Calendar = "Calendar";
        public const string Carts = "Carts";
        public const string ColumnPermissions = "ColumnPermissions";
        /// <summary>
        /// Companies, Contacts, Leads, Projects and Goods also appear in FolderNameConstants as
        /// separate constants with the same strings.
        /// </summary>
        public const string Companies = "Companies";
        public const string Contacts = "Contacts";
        public const string Documents = "Documents";
        public const string Emails = "Emails";
        public const string EnumValues = "EnumValues";
        public const string EnumValuesRelations = "EnumValuesRelations";
        public const string Flows = "Flows";
        public const string Goods = "Goods";
        public const string Groups = "Groups";
        public const string GoodsInCart = "GoodsInCart";
        public const string ItemCopyRelations = "ItemCopyRelations";
        public const string Journal = "Journal";
        public const string Leads = "Leads";
        public const string Marketing = "Marketing";
        public const string MarketingList = "MarketingList";
        public const string ModulePermissions = "ModulePermissions";
        public const string Projects = "Projects";
        public const string Relations = "Relations";
        public const string Tasks = "Tasks";
        public const string TeamRoles = "TeamRoles";
        public const string UnifiedRelations = "UnifiedRelations";
        public const string Users = "Users";
        public const string Vacation = "Vacation";
        public const string WorkflowHistory = "WorkflowHistory";
        public const string WorkReports = "WorkReports";
    }
}
