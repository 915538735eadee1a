/*
 * Filter popup for enumeration columns that orders the values by the Rank of matching items from
 * EnumerationsManager.LoadEnumeration before the base popup removes empty strings. The constructor
 * throws when enumType is null or empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Grid filter popup list for enumerations with sorted values.
    /// </summary>
    internal class SortedEnumerationValuesFilterPopup : CustomFilterPopup
    {
        private readonly string enumType;
        private readonly EnumerationsManager enumerationsManager;

        public SortedEnumerationValuesFilterPopup(GridViewBase view, GridColumn column, Control owner, object creator, EnumerationsManager enumerationsManager, string enumType)
            : base(view, column, owner, creator)
        {
            if (string.IsNullOrEmpty(enumType))
            {
                throw new ArgumentNullException(nameof(enumType));
            }

            this.enumType = enumType;
            this.enumerationsManager = enumerationsManager;
        }

        public override void InitData(object[] values)
        {
            if (!values.IsEmpty())
            {
                EnumValueItem[] enumValues = enumerationsManager.LoadEnumeration(enumType);
                // Sorts the array in place. A value that is not a Guid, or a Guid not found in the
                // enumeration, goes before a known one; known Guids go by ascending Rank, so ranks
                // 3 and 1 give the rank-1 value first.
                Array.Sort(values, delegate (object x, object y)
                {
                    if (x == y)
                    {
                        return 0;
                    }

                    if (!(x is Guid))
                    {
                        return -1;
                    }

                    if (!(y is Guid))
                    {
                        return 1;
                    }

                    // SingleOrDefault throws if the enumeration holds two items with the same
                    // guid.
                    EnumValueItem xEnum = enumValues.SingleOrDefault(delegate (EnumValueItem enumValue)
                    {
                        return enumValue.ItemGuid == (Guid)x;
                    });

                    if (xEnum == null)
                    {
                        return -1;
                    }

                    EnumValueItem yEnum = enumValues.SingleOrDefault(delegate (EnumValueItem enumValue)
                    {
                        return enumValue.ItemGuid == (Guid)y;
                    });

                    if (yEnum == null)
                    {
                        return 1;
                    }

                    // Equal ranks return 1, never 0.
                    if (xEnum.Rank >= yEnum.Rank)
                    {
                        return 1;
                    }

                    return -1;
                });
            }

            base.InitData(values);
        }
    }
}
