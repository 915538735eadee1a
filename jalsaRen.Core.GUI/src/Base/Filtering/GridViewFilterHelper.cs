/*
 * Auto-filter helper for grid views that treats columns edited with a checked combo box
 * differently. Its resolver offers such columns only the Equals and NotEquals auto-filter
 * conditions. Its static methods, called with either a filter column collection or grid columns
 * when a filter clause menu opens, strip every clause type except AnyOf, Is and IsNot from that
 * menu for such columns. ParseCriteriaOperatorCore picks the parser for a criteria from the column
 * it names: columns whose field name starts with "_af_" go to the base parser, and all other
 * criteria go to this helper's parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Internal;
using DevExpress.XtraGrid.Views.Grid;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    public class GridViewFilterHelper : AutoFilterHelper
    {
        /// <summary>
        /// A shared static array returned by the resolver for every checked combo box column, so
        /// callers must not change its contents.
        /// </summary>
        internal static readonly ColumnAutoFilterCondition[] CheckedComboBoxColumnAutoFilterConditions = new[]
                                                                                                          {
                                                                                                              ColumnAutoFilterCondition.Equals, ColumnAutoFilterCondition.NotEquals
                                                                                                          };

        /// <summary>
        /// The only clause types left in the filter clause menu of a checked combo box column.
        /// </summary>
        internal static readonly DevExpress.Data.Filtering.Helpers.ClauseType[] CheckedComboBoxColumnSupportedClauseTypes = new[]
                                                                                                                                {
                                                                                                                                    DevExpress.Data.Filtering.Helpers.ClauseType.AnyOf, 
                                                                                                                                    DevExpress.Data.Filtering.Helpers.ClauseType.Is,
                                                                                                                                    DevExpress.Data.Filtering.Helpers.ClauseType.IsNot
                                                                                                                                };

        public GridViewFilterHelper(GridView view)
            : base(view)
        {
        }

        protected override IAutoFilterConditionResolver CreateResolver()
        {
            // Creating this resolver is how the Equals and NotEquals limit reaches the auto-filter
            // row.
            return new CheckedComboBoxEditAwareAutoFilterConditionResolver();
        }

        /// <summary>
        /// Parses the passed <see cref="T:DevExpress.Data.Filtering.CriteriaOperator" />. Used when filtering is reset or autofilter dialog is called.
        /// </summary>
        /// <param name="sourceFilter">The source filter to parse.</param>
        /// <returns>The IAutoFilterParseResult that represents the result of special criteria operator parsing.</returns>
        protected override IAutoFilterParseResult<GridColumn> ParseCriteriaOperatorCore(CriteriaOperator sourceFilter)
        {
            // A name is found only when the filter is a FunctionOperator that has an
            // OperandProperty among its operands. Any other criteria leaves the name null and goes
            // straight to this helper's parser at the end.
            string columnName = (((sourceFilter as FunctionOperator)?.Operands.FirstOrDefault(x => x is OperandProperty)) as OperandProperty)?.PropertyName;

            // when grouping is enabled original column is grouped to other column (known as original column "alias") in which each group value is aggregated like tag. after this, 
            // the grouping is parsed by default algorithm and casting to checkedcombo box ends with failure.
            if (columnName != null)
            {
                // The grouped suffix is removed first so that the name can match a column's Name
                // in the lookup below.
                columnName = columnName.RemoveGroupedSuffix();
                // FirstOrDefault yields null when no column has this name, and such a filter
                // then goes to this helper's parser below.
                if (View.Columns.FirstOrDefault(x => x.Name == columnName)?.FieldName.StartsWith("_af_") == true) 
                {
                   // The parser is taken through base so that AutoFilterHelper's CreateParser is
                   // used, even if a derived class overrides CreateParser.
                   return base.CreateParser().Parse(sourceFilter);
                }
            }

            return this.CreateParser().Parse(sourceFilter);
        }

        internal static void RemoveUnsupportedFilterOperatorsFromClauseMenu(DevExpress.XtraEditors.Filtering.PopupMenuShowingEventArgs popupMenuShowingEventArgs, FilterColumnCollection filterColumns)
        {
            // The cast throws InvalidCastException if the menu was opened for a node that is not a
            // ClauseNode.
            string fieldName = GetColumnNameFromOperand(((ClauseNode)popupMenuShowingEventArgs.CurrentNode).FirstOperand);
            var filterColumn = filterColumns[fieldName];
            // A missing column is treated as an error rather than being skipped.
            if (filterColumn == null)
            {
                throw new InvalidOperationException($"Could not find column by '{fieldName}' column name");
            }

            // Only columns whose filter editor is a RepositoryItemCheckedComboBoxEdit have their
            // menu trimmed; every other column keeps the full menu.
            if (!(filterColumn.ColumnEditor is RepositoryItemCheckedComboBoxEdit))
            {
                return;
            }

            RemoveUnsupportedFilterOperatorsFromClauseMenu(popupMenuShowingEventArgs.Menu.Items);
        }

        internal static void RemoveUnsupportedFilterOperatorsFromClauseMenu(DevExpress.XtraEditors.Filtering.PopupMenuShowingEventArgs popupMenuShowingEventArgs, GridColumnCollection columns)
        {           
            // Same lookup as the overload above, but the editor is read from the grid column's
            // ColumnEdit.
            string fieldName = GetColumnNameFromOperand(((ClauseNode)popupMenuShowingEventArgs.CurrentNode).FirstOperand);
            var column = columns[fieldName];
            if (column == null)
            {
                throw new InvalidOperationException($"Could not find column by '{fieldName}' column name");
            }

            if (!(column.ColumnEdit is RepositoryItemCheckedComboBoxEdit))
            {
                return;
            }

            RemoveUnsupportedFilterOperatorsFromClauseMenu(popupMenuShowingEventArgs.Menu.Items);
        }

        private static string GetColumnNameFromOperand(OperandProperty operand)
        {
            // The property operand's text is written in brackets, for example "[Status]", and
            // trimming both bracket characters gives "Status".
            return operand.ToString().Trim('[', ']');
        }

        private static void RemoveUnsupportedFilterOperatorsFromClauseMenu(DevExpress.Utils.Menu.DXMenuItemCollection menuItems)
        {           
            // Iterates from the end so that RemoveAt never shifts an item that has not been
            // checked yet.
            for (int i = menuItems.Count - 1; i >= 0; i--)
            {
                // Every item's Tag must hold a boxed ClauseType, or the unboxing throws. For
                // example, a menu holding Equals, AnyOf and Is keeps only AnyOf and Is.
                var clauseType = (DevExpress.Data.Filtering.Helpers.ClauseType)menuItems[i].Tag;
                if (!CheckedComboBoxColumnSupportedClauseTypes.Contains(clauseType))
                {
                    menuItems.RemoveAt(i);
                }
            }
        }
    }

    internal class CheckedComboBoxEditAwareAutoFilterConditionResolver : AutoFilterConditionResolver
    {
        /// <summary>
        /// Only the checked combo box editor is overridden; every other editor keeps the base
        /// conditions.
        /// </summary>
        protected override IEnumerable<ColumnAutoFilterCondition> ResolveByEditor(RepositoryItem item)
        {
            if (item is RepositoryItemCheckedComboBoxEdit)
            {
                return GridViewFilterHelper.CheckedComboBoxColumnAutoFilterConditions;
            }

            return base.ResolveByEditor(item);
        }
    }
}
