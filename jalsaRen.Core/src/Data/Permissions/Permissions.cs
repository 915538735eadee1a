using System;
using System.Data;
using System.Data.SqlClient;
using System.Security;

namespace jalsaRen.Core.Data.Permissions
{
    public static class Permissions
    {
        // We must iterate through all records in field,
        // matching the related to the type of permission

        /// <summary>
        /// Column-level permissions
        /// This function eliminates information about field to which
        /// user have not acces. If permission is associated with "none", privided userGuid and ownerGuid is not equal
        /// we will show it as displayValue
        /// </summary>
        /// <param name="dataSet">information about items</param>
        /// <param name="columns">permission columns</param>
        /// <param name="userGuid">current user</param>
        /// <param name="displayValue">value shown instead of the hidden data</param>
        public static void ApplyColumnPermissions(DataSet dataSet, 
            PermissionColumn[] columns,
            Guid userGuid, object displayValue)
        {
            // A table with no columns is left untouched.
            if (dataSet == null || dataSet.Tables.Count == 0 || dataSet.Tables[0].Columns.Count == 0)
                return;

            // if we have no information about column permissions
            if (columns == null || columns.Length == 0)
                return;

            foreach (PermissionColumn c  in columns)
            {
                // If table does not contain column - skip
                if (!dataSet.Tables[0].Columns.Contains(c.ColumnName))
                    continue;
                // Each row is processed and accepted separately for every column. A permission
                // type not listed below, such as All or Readonly, leaves the value as it is.
                foreach (DataRow dataRow in dataSet.Tables[0].Rows)
                {
                    switch (c.Type)
                    {
                        case ColumnPermissionType.None:
                            dataRow[c.ColumnName] = displayValue;
                            break;
                        case ColumnPermissionType.Own:
                            // Requires an OwnerGUID column holding a Guid. A DBNull or missing
                            // owner makes this cast or lookup throw.
                            Guid ownerId = (Guid)dataRow["OwnerGUID"];
                            if (!ownerId.Equals(userGuid))
                                dataRow[c.ColumnName] = displayValue;
                            break;
                        /* Readonly permission, no action is required */
                    }
                    // Accepting changes stops the masked values from showing up as pending edits
                    // that could be written back to the database.
                    dataRow.AcceptChanges();
                }
            }
        }
    }
}
