using System;
using System.Collections.Generic;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data.Permissions
{
    /// <summary>
    /// Combines column rights so that the most restrictive one wins. From weakest to strongest the
    /// order is None, Invisible, Own, Readonly, All.
    /// </summary>
    public static partial class ColumnPermissions
    {
        /// <summary>
        /// Returns the weaker of two rights. For example, Own and Readonly give Own, and All and
        /// Readonly give Readonly.
        /// </summary>
        public static ColumnPermissionType GetLowerPermission(ColumnPermissionType type1, ColumnPermissionType type2)
        {
            if ((type1 == ColumnPermissionType.None) || (type2 == ColumnPermissionType.None))
            {
                return ColumnPermissionType.None;
            }

            if ((type1 == ColumnPermissionType.Invisible) || (type2 == ColumnPermissionType.Invisible))
            {
                return ColumnPermissionType.Invisible;
            }

            if ((type1 == ColumnPermissionType.Own) || (type2 == ColumnPermissionType.Own))
            {
                return ColumnPermissionType.Own;
            }

            if ((type1 == ColumnPermissionType.Readonly) || (type2 == ColumnPermissionType.Readonly))
            {
                return ColumnPermissionType.Readonly;
            }

            // This point is reached only when neither value is a known weaker type, so any value
            // other than All is rejected here.
            if (type1 != ColumnPermissionType.All)
            {
                throw new InvalidOperationException(string.Format("Unknown ColumnPermissionType with name '{0}'", type1));
            }

            if (type2 != ColumnPermissionType.All)
            {
                throw new InvalidOperationException(string.Format("Unknown ColumnPermissionType with name '{0}'", type2));
            }

            return ColumnPermissionType.All;
        }

        /// <summary>
        /// Starts from All, the neutral value, so an empty sequence returns All. Any None in the
        /// sequence makes the result None.
        /// </summary>
        public static ColumnPermissionType GetMinimumPermission(IEnumerable<ColumnPermissionType> columnPermissionTypes)
        {
            if (columnPermissionTypes == null)
            {
                throw new ArgumentNullException("columnPermissionTypes");
            }

            var minimumPermission = ColumnPermissionType.All;

            foreach (var permissionType in columnPermissionTypes)
            {
                minimumPermission = GetLowerPermission(minimumPermission, permissionType);
            }

            return minimumPermission;
        }

        /// <summary>
        /// The types are checked from strictest to loosest, Unique, then Mandatory, then Optional,
        /// so the first match wins. For example, Optional and Unique give Unique. If neither value
        /// is in the list, the result is None.
        /// </summary>
        public static ColumnMandatoryType GetStricterMandatoryType(ColumnMandatoryType columnMandatoryTypeA, ColumnMandatoryType columnMandatoryTypeB)
        {
            ColumnMandatoryType[] types = {
                ColumnMandatoryType.Unique,
                ColumnMandatoryType.Mandatory,
                ColumnMandatoryType.Optional
            };

            foreach (var mandatoryType in types)
            {
                if ((columnMandatoryTypeA == mandatoryType) || (columnMandatoryTypeB == mandatoryType))
                {
                    return mandatoryType;
                }
            }

            return ColumnMandatoryType.None;
        }

        /// <summary>
        /// Gets bool value, that indicates whether this <see cref="ColumnPermissionType"/> is allowed to be used for column corresponding to given <see cref="DatabaseColumn"/>.
        /// As some column permission types cannot be applied for columns that are not nullable.
        /// In case when <see cref="DatabaseColumn.Nullable"/> is false, then <see cref="ColumnPermissionType.Own"/> is not allowed.
        /// In case when <see cref="DatabaseColumn.Nullable"/> is false and <see cref="DatabaseColumn.DefaultValue"/> is null then these permissions are not allowed:
        ///     <see cref="ColumnPermissionType.None"/>
        ///     <see cref="ColumnPermissionType.Readonly"/>
        ///     <see cref="ColumnPermissionType.Invisible"/>.
        /// </summary>
        /// <param name="columnPermissionType"></param>
        /// <param name="databaseColumn"></param>
        /// <param name="allowedColumnPermissionTypes">Collection of names of column permission types, that are allowed to be used.
        /// If not empty, it has to contain the name of <paramref name="columnPermissionType"/>.</param>
        /// <returns>True if <paramref name="columnPermissionType"/> can be used with given <see cref="DatabaseColumn"/>, false if not.</returns>
        public static bool IsPermissionTypeAllowed(
            ColumnPermissionType columnPermissionType,
            DatabaseColumn databaseColumn,
            ICollection<string> allowedColumnPermissionTypes)
        {
            // An empty list of allowed types means there is no restriction. Names are compared by
            // the enum member name.
            if (!allowedColumnPermissionTypes.IsEmpty() && !allowedColumnPermissionTypes.Contains(Enum.GetName(typeof(ColumnPermissionType), columnPermissionType)))
            {
                return false;
            }

            // With no column given, every type is allowed. Types not listed in the switch also
            // fall through to true.
            if (databaseColumn != null)
            {
                switch (columnPermissionType)
                {
                    case ColumnPermissionType.All:
                        return true;

                    case ColumnPermissionType.Own:
                        return databaseColumn.Nullable;

                    case ColumnPermissionType.None:
                    case ColumnPermissionType.Readonly:
                    case ColumnPermissionType.Invisible:
                        return databaseColumn.Nullable || (databaseColumn.DefaultValue != null);
                }
            }

            return true;
        }
    }
}
