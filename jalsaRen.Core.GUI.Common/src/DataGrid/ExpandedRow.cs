/*
 * Records one DevExpress GridView group row as three parts: the chain of its ancestor row handles,
 * its group level, and its group value as text. ToString joins the parts as path_level_value.
 * Equals(string) splits such a text and compares it with this row, and for month or year date
 * grouping it compares parsed dates instead of raw text. Equals(object) and GetHashCode read the
 * same three fields, so rows that are equal under Equals(object) always hash alike.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Linq;

namespace jalsaRen.Core.GUI.Common.DataGrid
{
    public class ExpandedRow
    {
        public const char EXPANDED_ROWS_SEPARATOR = ';';

        private readonly string path;
        private readonly int level;
        private readonly string value;
        private readonly ColumnGroupInterval columnGroupInterval;

        /// <exception cref="ArgumentNullException"></exception>
        public ExpandedRow(GridView gridViewBase, int groupRowHandle)
        {
            if (gridViewBase == null)
            {
                throw new ArgumentNullException(nameof(gridViewBase));
            }

            path = CalculatePath(gridViewBase, groupRowHandle);
            level = gridViewBase.GetRowLevel(groupRowHandle);
            // The grouping interval comes from the sort entry at the row's level; a null entry
            // falls back to Default, which Equals(string) compares as exact text.
            columnGroupInterval = gridViewBase.SortInfo[level]?.Column.GroupInterval ?? ColumnGroupInterval.Default;
            // DisplayText grouping stores the text shown in the group row; other intervals store
            // the raw group value through Convert.ToString, so a null value becomes an empty
            // string.
            if (columnGroupInterval == ColumnGroupInterval.DisplayText)
            {
                value = gridViewBase.GetGroupRowDisplayText(groupRowHandle);
            }
            else
            {
                value = Convert.ToString(gridViewBase.GetGroupRowValue(groupRowHandle));
            }
        }

        /// <summary>
        /// Compares this row with an expanded row identificator
        /// </summary>
        public bool Equals(string expandedRowIdentificator)
        {
            // The parts come in ToString's order: [0] path, [1] level, [2] value; for example
            // "-1_1_Red" gives path "-1", level 1 and value "Red".
            var parameters = expandedRowIdentificator.Split('_');

            if (!Equals(parameters[0], path))
            {
                return false;
            }

            bool tryResult = int.TryParse(parameters[1], out int resultLevel);
            if (!tryResult)
            {
                Logger.LogWarning("Could not parse level from ExpandedRow identificator = '" + expandedRowIdentificator + "'");
                return false;
            }

            if (resultLevel != level)
            {
                return false;
            }

            string resultValue = parameters[2];

            // For DateMonth, the values "1/15/2024" and "1/3/2024" both parse (in a culture that
            // reads the month first) to January 2024 and match; DateYear needs only the years to
            // agree.
            switch (columnGroupInterval)
            {
                case ColumnGroupInterval.DateMonth:
                case ColumnGroupInterval.DateYear:
                    if (Equals(resultValue, value))
                    {
                        // equal strings
                        return true;
                    }

                    // An empty text cannot be parsed as a date, so once the exact match above has
                    // failed, an empty text on either side is a mismatch.
                    if (string.IsNullOrEmpty(resultValue) || string.IsNullOrEmpty(value))
                    {
                        return false;
                    }
                    var result = ParseStringToDateTime(resultValue, out DateTime resultTime);
                    if (result == false)
                    {
                        return false;
                    }

                    result = ParseStringToDateTime(value, out DateTime currentTime);
                    if (result == false)
                    {
                        return false;
                    }
                    switch (columnGroupInterval)
                    {
                        case ColumnGroupInterval.DateMonth:
                            return resultTime.Year == currentTime.Year && resultTime.Month == currentTime.Month;
                        default:
                            return resultTime.Year == currentTime.Year;
                    }
                default:
                    return Equals(resultValue, value);
            }
        }

        public override int GetHashCode()
        {
            // Int addition wraps in the default unchecked context rather than throwing.
            return path.GetHashCode() + level.GetHashCode() + value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var expandedRow = (ExpandedRow)obj;
            return path == expandedRow.path && level == expandedRow.level && value == expandedRow.value;
        }

        public override string ToString()
        {
            return path + '_' + level + '_' + value;
        }

        #region Private methods

        /// <summary>
        /// Walks up from the row's parent and puts each valid handle in front, so the top-most
        /// ancestor comes first. For handle -5 under -2 under -1, the loop builds "-1/-2/" and the
        /// trim gives "-1/-2". A top-level row gets an empty path, and the row's own handle is
        /// never part of it.
        /// </summary>
        private static string CalculatePath(GridView gridView, int groupRowHandle)
        {
            string path = string.Empty;
            for (int currentRowHandle = gridView.GetParentRowHandle(groupRowHandle);
                gridView.IsValidRowHandle(currentRowHandle);
                currentRowHandle = gridView.GetParentRowHandle(currentRowHandle))
            {
                path = currentRowHandle + "/" + path;
            }

            return path.Trim('/');
        }

        private bool ParseStringToDateTime(string value, out DateTime dateTimeA)
        {
            // Parsing uses the current culture, so stored date texts only match again under a
            // culture that reads them the same way.
            var resultA = DateTime.TryParse(value, out dateTimeA);
            if (resultA == false)
            {
                Logger.LogWarning("'" + value + "' could not be parsed to DateTime with current culture settings");
                return false;
            }
            return true;
        }

        #endregion
    }
}
