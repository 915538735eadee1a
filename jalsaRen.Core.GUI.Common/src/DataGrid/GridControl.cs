/*
 * A DevExpress grid control that registers the jalsaRenGridView view type and creates it as the
 * default main view. It can optionally pass certain shortcut keys to the control as input keys. A
 * helper runs an action inside a data update of the main view.
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.GUI.Common.DataGrid.Views;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace jalsaRen.Core.GUI.Common.DataGrid
{
    /// <summary>
    /// Grid control whose default view is the custom jalsaRenGridView.
    /// </summary>
    public class GridControl : DevExpress.XtraGrid.GridControl
    {
        [DefaultValue(false)]
        public bool ShortCutFixEnabled { get; set; }

        public void ProcessEditorPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            // Disabled by default, so key handling is unchanged unless ShortCutFixEnabled is set.
            if (!ShortCutFixEnabled)
            {
                return;
            }

            if (e.Control
                && (e.KeyCode == Keys.C || e.KeyCode == Keys.Z))
            {
                // Ctrl+C, Ctrl+Z and Escape are marked as input keys, so the control receives them
                // in KeyDown instead of Windows Forms preprocessing them.
                e.IsInputKey = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.IsInputKey = true;
            }
        }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            // Registering after the base call keeps the built-in views available.
            collection.Add(new GridViewInfoRegistrator());
        }

        /// <summary>
        /// The name must match the ViewName the registrator returns.
        /// </summary>
        protected override BaseView CreateDefaultView() => CreateView("jalsaRenGridView");

        protected void WithGridViewBeginDataUpdate(Action action)
        {
            MainView.BeginDataUpdate();
            try
            {
                // The finally block ends the data update even if the action throws, so the view is
                // never left inside BeginDataUpdate.
                action.Invoke();
            }
            finally
            {
                MainView.EndDataUpdate();
            }
        }
    }
}
