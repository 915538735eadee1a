/*
 * Configures a lookup-grid repository item so that its dropdown shows only the rows, with no
 * typing area, column headers, auto filter row, row indicator or filter panel.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Common.RepositoryItems;

namespace jalsaRen.Core.Administration.AdministrationPage.Controls
{
    /// <summary>
    /// Repository item editor for lookup grid (Administration interface style)
    /// </summary>
    public class AdministrationInterfaceAutoSaveRepositoryItemGridLookUpEdit : AutoSaveRepositoryItemGridLookUpEdit
    {
        /// <summary>
        /// Creates instance of <see cref="AdministrationInterfaceAutoSaveRepositoryItemGridLookUpEdit"/>
        /// </summary>
        public AdministrationInterfaceAutoSaveRepositoryItemGridLookUpEdit()
        {
            // HideTextEditor leaves only the dropdown usable, so a value can be picked from the
            // grid but not typed in.
            TextEditStyle = TextEditStyles.HideTextEditor;

            View.OptionsView.ShowColumnHeaders = false;
            View.OptionsView.ShowAutoFilterRow = false;
            View.OptionsView.ShowIndicator = false;
            View.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
        }
    }
}
