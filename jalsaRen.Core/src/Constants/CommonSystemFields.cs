/*
 * Names of the columns every item carries, plus a lookup from a folder name to the column that
 * holds that folder's item type. The values are column names as the database sees them. ItemGuid
 * and ServerItemGuid differ only by their ID/GUID suffix, so pick the one for the right side.
 */
namespace jalsaRen.Core.Constants
{
    public static class CommonSystemFields
    {
        private const string ITEM_TYPE_COLUMN_NAME = "TypeEn";

        /// <summary>
        /// The value is "ItemID", not the field's own name.
        /// </summary>
        public const string ItemGuid = "ItemID";
        /// <summary>Primary key of the server database tables (the client tables use ItemID).</summary>
        public const string ServerItemGuid = "ItemGUID";
        /// <summary>Row identity column of the client database.</summary>
        public const string ClientRowId = "_ID";
        public const string OwnerGuid = "OwnerGUID";
        public const string CreatedByGuid = "CreatedByGUID";
        public const string ModifiedByGuid = "ModifiedByGUID";
        public const string ItemCreated =  "ItemCreated";
        public const string ItemChanged = "ItemChanged";
        public const string ItemState = "ItemState";
        public const string ItemVersion = "ItemVersion";
        public const string Private = "Private";
        
        /// <summary>
        /// Nine of the eleven public column names. ServerItemGuid and ClientRowId are left out.
        /// </summary>
        public static readonly string[] Collection =
        {
            ItemGuid, 
            ItemVersion, 
            ItemState,
            OwnerGuid, 
            CreatedByGuid,
            ModifiedByGuid,
            ItemCreated, 
            ItemChanged, 
            Private,
        };

        /// <summary>
        /// Five folders have their own type column and all others fall back to "TypeEn". Matching
        /// is exact and case-sensitive, so "Training" gives "TitleEn" while "training" or null
        /// gives "TypeEn".
        /// </summary>
        public static string GetItemTypeFieldName(string folderName)
        {
            switch (folderName)
            {
                case "Documents":
                    return "DocTypeEn";
                case "Salaries":
                    return "SalaryTypeEn";
                case "Goals":
                    return "GoalTypeEn";
                case "WorkReports":
                    return "WorkReportEn";
                case "Training":
                    return "TitleEn";
                default:
                    return ITEM_TYPE_COLUMN_NAME;
            }
        }
    }
}
