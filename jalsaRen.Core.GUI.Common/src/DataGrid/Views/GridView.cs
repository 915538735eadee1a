/*
 * A grid view registered as jalsaRenGridView. On first use of the type it installs the
 * application's grid localizer. It turns look-and-feel skin changes into its own
 * VisualStyleChanged event. It offers a helper for setting one column's filter. Data controller
 * errors that carry text are logged instead of shown in the view's error panel.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Common.Localizers;
using System;

namespace jalsaRen.Core.GUI.Common.DataGrid.Views
{
    /// <summary>
    /// Grid view registered as jalsaRenGridView. It uses the application's grid texts and reports
    /// skin changes.
    /// </summary>
    public class GridView : DevExpress.XtraGrid.Views.Grid.GridView, IGridLookUp
    {
        static GridView()
        {
            // GridLocalizer.Active is static, so this localizer applies to every DevExpress grid
            // in the process once this type is first touched.
            GridLocalizer.Active = new EWGridResLocalizer();
        }

        public event EventHandler VisualStyleChanged;

        public GridView()
        {
            LookAndFeel.StyleChanged += OnLookAndFeelStyleChanged;
        }

        public GridView(GridControl grid)
            : base(grid)
        {
            LookAndFeel.StyleChanged += OnLookAndFeelStyleChanged;
        }

        /// <summary>
        /// Must equal the name the registrator and GridControl.CreateDefaultView use.
        /// </summary>
        protected override string ViewName => "jalsaRenGridView";

        public void SetColumnFilter(string columnName, ColumnFilterInfo columnFilterInfo, bool clearCurrentFilterString)
        {
            // Filtering is enabled first. The existing filter string is cleared only on request,
            // and then the column's filter is set.
            ActiveFilterEnabled = true;
            if (clearCurrentFilterString)
            {
                ActiveFilterString = string.Empty;
            }
            Columns[columnName].FilterInfo = columnFilterInfo;
        }

        protected override void ShowDataControllerErrorPanel(string error)
        {
            // A non-empty error is only logged and never reaches the base panel; an empty one goes
            // to the base method.
            if (!string.IsNullOrEmpty(error))
            {
                var errorMessage = string.Format(GridLocalizer.Active.GetLocalizedString(GridStringId.Error_ViewError), error);
                Logger.LogError($"Grid view control could not process operation. {errorMessage}");
                return;
            }

            base.ShowDataControllerErrorPanel(error);
        }

        private void OnLookAndFeelStyleChanged(object sender, EventArgs e)
        {
            var args = e as DevExpress.LookAndFeel.LookAndFeelChangedEventArgs;
            // Events without LookAndFeelChangedEventArgs give a null args, so their Reason never
            // equals SkinChanged and they are ignored.
            if (args?.Reason != LookAndFeelChangeReason.SkinChanged)
            {
                return;
            }

            VisualStyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
