using System;
using System.Collections.Generic;

using DevExpress.XtraGrid.Views.Base;

using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Grid.Helpers.Formating.Formatters;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Grid.Helpers.Formating
{
    /// <summary>
    /// Helper which displays cell values formatted according to grid column settings (cell format, related unit column). 
    /// Uses a list of formatters to actually perform the formatting.
    /// </summary>
    /// <remarks>Passed GridView cell values for formatting must not be null or DBNull.</remarks>
    internal class GridViewCellFormatter
    {
        /// <summary>
        /// The order matters: the first formatter whose format matches handles the cell.
        /// </summary>
        private readonly IEnumerable<ICellFormatter> cellFormatters;

        public GridViewCellFormatter(ILocalItemStore itemStore)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            cellFormatters = new List<ICellFormatter>
            {
                new CurrencyCellFormatter(itemStore),
                new NumberBaseCellFormatter(),
                new QuantityCellFormatter(itemStore)
            };
        }

        /// <summary>
        /// Set CustomColumnDisplayText text to formatted string dervied from cell value.
        /// </summary>
        /// <param name="gridView">GridView owning given cell</param>
        /// <param name="e">Event args containing information about formatted cell</param>
        /// <param name="format">The format the cell should be displayed in</param>
        /// <param name="unitColumnName">Name of column containing unit information (to be used in values formatted as Currency and Quantities)</param>
        public void Format(GridViewBase gridView, CustomColumnDisplayTextEventArgs e, string format, string unitColumnName)
        {
            if (string.IsNullOrEmpty(format)) throw new ArgumentNullException(nameof(format));

            // Rows not yet loaded and null or DBNull values keep the grid's default text.
            if (e.Value is DevExpress.Data.NotLoadedObject || DBNullHelper.Get<object>(e.Value) == null)
            {
                return;
            }

            Guid? unitItemGuid = null;

            if (unitColumnName != null)
            {
                var value = gridView.GetListSourceRowCellValue(e.ListSourceRowIndex, unitColumnName);
                // A missing unit value is only logged; formatting continues without a unit sign.
                if (value != null)
                    unitItemGuid = DBNullHelper.Get<Guid?>(value);
                else
                {
                    var itemGuid = gridView.GetRowItemGuid(gridView.GetRowHandle(e.ListSourceRowIndex));
                    Logger.LogWarning($"Cell formatter could not obtain unit for value '{e.Value}' from '{unitColumnName}' field for item with " +
                                      $"ItemGUID = '{itemGuid}', FolderName = '{gridView.ViewDefinition.TableName}'");
                }
            }
                
            ICellFormatter handler = null;
            foreach (var formatter in cellFormatters)
            {
                if (formatter.HandlesFormat(format))
                {
                    handler = formatter;
                    break;
                }
            }

            // A format that no formatter handles leaves the display text unchanged.
            handler?.FormatCell(e, unitItemGuid, format);
        }
    }
}
