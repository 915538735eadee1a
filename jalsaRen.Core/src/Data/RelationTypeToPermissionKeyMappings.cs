/*
 * Maps a folder name and relation type to the column that holds that relation's permission key,
 * and answers reverse, presence and removability questions. Three static dictionaries keyed by
 * folder name drive the methods: a list of relation types without a permission key, a list of
 * irremovable relation types, and the main mapping from relation type to column name.
 * GetPermissionKey checks them in order: "AF_" types first, then the no-key list, then the
 * mapping, which throws if it lacks the folder or the type. GetRelationType and
 * CheckPermissionKeyPresence read only the mapping, and CanRemoveRelation reads only the
 * irremovable list. Every key and value lookup uses the default case-sensitive string comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// All members are static and the tables are filled once when the type initializes. No code in
    /// this class changes them afterwards, so calls share no mutable state.
    /// </summary>
    public static class RelationTypeToPermissionKeyMappings
    {
        /// <summary>
        /// These are the relation types per folder for which GetPermissionKey returns null instead
        /// of reading the mapping. A relation type is judged per folder, not globally. For example,
        /// ("Calendar", "TASKPARENT") returns null, while ("Tasks", "TASKPARENT") returns
        /// "SuperiorItem" from the mapping.
        /// </summary>
        static Dictionary<string, string[]> _relationsWithoutPermissionKey =
            new Dictionary<string, string[]>
            {
                { "Calendar", new[] { "TASKPARENT" } },
                { "Goods", new[] { "SUPPLIER" } },
                { "Emails", new[] { "TASKORIGIN" } },
                { "GoodsInCart", new[] { "GOODSINCART", "GOODSINFO" } },
                { "Payments", new[] { "PAID_CART" } },
                { "Projects", new[] { "PROJECT_ORIGIN" } },
                { "ProjectAssignments", new[] { "PROJECT_ASSIGNMENT_PROJECT", "PROJECT_ASSIGNMENT_USER" } },
                { "Tasks", new[] { "PHONELIST", "TASKORIGIN" } },
                { "Users", new[] { "SELF_RELATION" } },
                { "WorkCommitments", new[] { "WORK_COMMITMENT" } }
            };

        /// <summary>
        /// These are the relation types per folder that CanRemoveRelation reports as not removable.
        /// A folder that is absent here allows every relation type to be removed. This list is
        /// independent of the permission key tables: "SUPERVISOR" in "Projects" has a key column
        /// and is still irremovable.
        /// </summary>
        static readonly Dictionary<string, string[]> _irremovableRelationTypes =
            new Dictionary<string, string[]>
            {
                { "Emails", new[] { "TASKORIGIN" } },
                { "Projects", new[] { "SUPERVISOR", "PROJECT_ORIGIN" } },
                { "Tasks", new[] { "TASKORIGIN" } }
            };

        /// <summary>   
        /// 
        /// Check's if the relation can be removed from given folder. 
        /// 
        /// </summary>
        /// <param name="folderName">
        /// 
        /// Name of folder
        /// 
        /// </param>
        /// <param name="relationType">
        /// 
        /// Relation type
        /// 
        /// </param>
        /// <returns>
        /// Returns true if the given relation can be removed from the given table.
        /// </returns>
        public static bool CanRemoveRelation(string folderName, string relationType)
        {
            // A folder that is not listed allows removal, so ("Contacts", "COMPANY") returns true.
            // ("Projects", "SUPERVISOR") falls through and returns false. Dictionary.ContainsKey
            // throws ArgumentNullException for a null folderName.
            if (!_irremovableRelationTypes.ContainsKey(folderName))
                return true;

            // If the array contains the relation then we can't remove it so return !
            return !_irremovableRelationTypes[folderName].Contains(relationType); 
        }

        /// <summary>
        /// Returns permission key column name for specified folder and relation type. If relation type is not permission key, returns null.
        /// </summary>
        /// <param name="folderName">Name of folder containing item which has relation.</param>
        /// <param name="relationType">Type of relation.</param>
        /// <returns>
        /// <para>Name of column where the permission key against the folder should be updated.</para>
        /// <para>Null if the relation doesn't hold a permission key.</para>
        /// </returns>
        /// <exception cref="System.InvalidOperationException">If mapping of folder name is not found or mapping of folder name was found, but relation type was not found.</exception>
        public static string GetPermissionKey(string folderName, string relationType)
        {
            // Any relation type beginning with "AF_" skips every table, and its lowercased text is
            // used as the column name, so "AF_12" gives "af_12" for any folder. A null
            // relationType throws NullReferenceException here.
            if (relationType.StartsWith("AF_"))
                return relationType.ToLower();
            
            // The no-key list is checked before the mapping, so a type listed here returns null
            // even if the mapping also had it. For example, ("Emails", "TASKORIGIN") returns null,
            // while ("Emails", "OUTLOOKPROJECT") goes on to return "SuperiorItem".
            if (_relationsWithoutPermissionKey.ContainsKey(folderName) && _relationsWithoutPermissionKey[folderName].Contains(relationType))
                return null;

            // A null result means "no permission key", and an unmapped folder throws instead of
            // returning null. This keeps the two cases apart for callers.
            if (!_mappingCollection.ContainsKey(folderName))
                throw new InvalidOperationException("FolderName '" + folderName + "' is missing in relations collection. RelationType = '" + relationType + "'.");
            
            // The folder is known but the type is not. For example, ("Contacts", "CONTACT") throws
            // here because "Contacts" maps only "COMPANY".
            if (!_mappingCollection[folderName].ContainsKey(relationType))
                throw new InvalidOperationException("RelationType '" + relationType + "' for FolderName '" + folderName + "' is missing in relations collection.");

            // For example, ("Tasks", "TASKSOLVER") returns "Solver".
            return _mappingCollection[folderName][relationType];
        }

        /// <summary>
        /// Returns relation type by folder and permission key. Useful to match PK to RelationType.
        /// </summary>
        /// <param name="folderName">Name of folder in question</param>
        /// <param name="permissionKey">Permission key in question</param>
        /// <returns>Relation type</returns>
        public static string GetRelationType(string folderName, string permissionKey)
        {
            // This is the reverse of the mapping only; it ignores the "AF_" rule and the no-key
            // list, so ("Tasks", "af_12") returns null. If no column matches, SingleOrDefault
            // yields a default pair whose Key is null. An unknown folder throws
            // KeyNotFoundException from the indexer. If two relation types in one folder shared a
            // column, SingleOrDefault would throw InvalidOperationException. Example: ("Tasks",
            // "Solver") returns "TASKSOLVER".
            return _mappingCollection[folderName].SingleOrDefault(x => x.Value == permissionKey).Key;
        }

        /// <summary>
        /// Check if provided permission key exist in relation mapping
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <param name="columnName">Column name</param>
        /// <returns>True if permission key exists</returns>
        public static bool CheckPermissionKeyPresence(string tableName, string columnName)
        {
            // An unknown table returns false instead of throwing, unlike GetPermissionKey.
            if (!_mappingCollection.ContainsKey(tableName))
                return false;
            // Only column names in the mapping count, so "af_" columns from additional fields
            // return false. ContainsValue scans the folder's entries one by one and compares
            // case-sensitively.
            return _mappingCollection[tableName].ContainsValue(columnName);
        }

        /// <summary>
        /// For each folder, keys are relation types and values are permission key column names.
        /// Within a folder every column name appears at most once, which GetRelationType's
        /// SingleOrDefault needs. The same relation type may map to different columns in different
        /// folders, as "CONTACTPERSON" gives "Contact" in "Carts" and "ContactPerson" in "Leads"
        /// and "Projects". This field is declared after the methods, but type initialization
        /// finishes before any method runs, so the order has no effect.
        /// </summary>
        static readonly Dictionary<string, Dictionary<string, string>> _mappingCollection =
            new Dictionary<string, Dictionary<string, string>>
            {
                { "Bonuses", new Dictionary<string, string>
                                         {
                                             { "BONUSPROJECT", "ProjectName" },
                                             { "BONUSPERSON", "UserName" },
                                         } },
                { "Carts", new Dictionary<string, string>
                                         {
                                             { "CART", "SuperiorItem" },
                                             { "CUSTOMER", "Customer" },
                                             { "CONTACTPERSON", "Contact" },
                                         } },
                { "Contacts", new Dictionary<string, string>
                                         {
                                             { "COMPANY", "Company" },
                                         } },
                { "Documents", new Dictionary<string, string>
                                         {
                                             { "SUPERIORITEM", "SuperiorItem" },
                                             { "COMPANY", "Company" },
                                             { "CONTACT", "Contact" },
                                         } },
                { "Emails", new Dictionary<string, string>
                                         {
		                                     { "OUTLOOKPROJECT", "SuperiorItem" },
		                                 } },
                { "Goals", new Dictionary<string, string>
                                         {
		                                     { "GOAL", "User" },
		                                 } },
                { "GoodsInCart", new Dictionary<string, string>
                                                 {
                                                     { "PROJECT", "Project" },
                                                 } },
                { "Goods", new Dictionary<string, string>
                                         {
                                             { "SUPERIORGOOD", "SuperiorGood" },
                                         } },
                { "Journal", new Dictionary<string, string>
                                         {
                                             { "SUPERIORITEM", "SuperiorItem" },
                                             { "COMPANY", "Company" },
                                             { "CONTACT", "Contact" },
                                             { "MARKETING", "Marketing" },
                                         } },
                { "Knowledge", new Dictionary<string, string>
                                         {
		                                     { "KNOWLEDGE", "User" },
		                                 } },
                { "Leads", new Dictionary<string, string>
                                         {
		                                     { "CUSTOMER", "Customer"},
		                                     { "CONTACTPERSON", "ContactPerson" },
		                                     { "MARKETING", "Marketing" },
		                                 } },
                { "Projects", new Dictionary<string, string>
                                          {
                                              { "SUPERIORPROJECT", "SuperiorProject" },
                                              { "CUSTOMER", "Customer" },
                                              { "CONTACTPERSON", "ContactPerson" },
                                              { "SUPERVISOR", "Supervisor" },
                                          } },
                { "Salaries", new Dictionary<string, string>
                                          {
		                                      { "RATE", "User" },
		                                  } },
                { "Tasks", new Dictionary<string, string>
                                       {
                                           { "TASKPARENT", "SuperiorItem" },
                                           { "COMPANY", "Company" },
                                           { "CONTACT", "Contact" },
                                           { "TASKSOLVER", "Solver" },
                                           { "TASKDELEGATOR", "Delegator" },
                                           { "TOPLEVELPROJECT", "RootItem" },
                                       } },
                { "Training", new Dictionary<string, string>
                                          {
		                                      { "TRAINING", "User" },
		                                  } },
                { "Users", new Dictionary<string, string>
                                       {
		                                   { "SUPERVISOR", "Supervisor" },
		                               } },
                { "Vacation", new Dictionary<string, string>
                                          {
		                                      { "VACATION", "User" },
		                                  } },
                { "WorkReports", new Dictionary<string, string>
                                             {
		                                         { "PERSON", "UserName" },
                                                 { "PROJECT", "ProjectName" },
                                                 { "TASK", "Task" }
		                                     } }
            };
    }
}
