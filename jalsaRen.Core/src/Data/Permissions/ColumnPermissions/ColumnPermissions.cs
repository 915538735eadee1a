/*
 * Maps stored permission bytes to ColumnPermissionType values, and defines PermissionColumn to
 * pair a column name with its permission type.
 */
using System;
using System.Data.SqlClient;

namespace jalsaRen.Core.Data.Permissions
{
    public static partial class ColumnPermissions
    {
        public static ColumnPermissionType GetColumnPermissionType(byte type)
        {
            // 1 maps to All, 2 to Own and 3 to Readonly; any other byte, such as 0 or 4, falls
            // through to None.
            switch (type)
            {
                case 0x1:
                    return ColumnPermissionType.All;
                case 0x2:
                    return ColumnPermissionType.Own;
                case 0x3:
                    return ColumnPermissionType.Readonly;
                default:
                    return ColumnPermissionType.None;
            }
        }
    }

        /// <summary>
        /// The parameterless constructor leaves the name null and the type at the enum's default
        /// value, and both properties stay settable after construction.
        /// </summary>
        [Serializable]
        public class PermissionColumn
        {
            string columnName;
            ColumnPermissionType type;

            public string ColumnName
            {
                get { return columnName; }
                set { columnName = value; }
            }
            public ColumnPermissionType Type
            {
                get { return type; }
                set { type = value; }
            }

            public PermissionColumn() { }
            public PermissionColumn(string columnName, ColumnPermissionType type)
            {
                this.columnName = columnName;
                this.type = type;
            }
        }
}
