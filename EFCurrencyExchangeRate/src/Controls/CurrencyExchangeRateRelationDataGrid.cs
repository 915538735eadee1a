/*
 * Provides a relation grid for currency exchange rates whose cells open their editor on a single
 * click.
 */
using jalsaRen.Core.GUI.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace EFCurrencyExchangeRate.Controls
{
    internal class CurrencyExchangeRateRelationDataGrid : jalsaRenRelationDataGrid
    {
        public CurrencyExchangeRateRelationDataGrid()
        {
            gridView.OptionsBehavior.EditorShowMode = EditorShowMode.Click;
        }
    }
}
