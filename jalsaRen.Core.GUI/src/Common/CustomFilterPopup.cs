/*
 * Column filter popup that removes empty strings from the value list before the base popup shows
 * it. Null and non-string values are kept, and an empty array is passed on unchanged.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Grid filter popup list without empty string values.
    /// </summary>
    internal class CustomFilterPopup : ColumnFilterPopup
    {
        protected GridViewBase gridView;

        public CustomFilterPopup(GridViewBase view, GridColumn column, Control owner, object creator)
            : base(view, column, owner, creator)
        {
            gridView = view;
        }

        public override void InitData(object[] values)
        {
            if (!values.IsEmpty())
            {
                var filteredValues = new List<object>(values.Length);
                foreach (object value in values)
                {
                    // Only a string that is empty is dropped: {"a", "", 5, null} becomes {"a", 5,
                    // null}.
                    if (!(value is string) || !string.IsNullOrEmpty((string)value))
                    {
                        filteredValues.Add(value);
                    }
                }

                values = filteredValues.ToArray();
            }

            base.InitData(values);
        }
    }
}
