/*
 * Builds Windows Forms grid and report controls bound to the shared item store from
 * FormManager.Instance. Each control is hosted in a WPF WindowsFormsHost, and that host is turned
 * into an add-in INativeHandleContract so another add-in pipeline side can display it. The three
 * grid factories also store the new control on the passed contract's Grid property, so the caller
 * keeps a direct reference besides the handle contract. The static constructor sets up the ActiveX
 * DPI context before the first factory method runs.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Windows;
using System.Windows.Forms.Integration;
using jalsaRen.Core.GUI.ActiveX;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Reports;

namespace jalsaRen.Core.Office
{
    public static class ActiveXControlsFactory
    {
        static ActiveXControlsFactory()
        {
            WebView2Helper.InitActiveXDpiContext();
        }

        public static INativeHandleContract CreateOutlookGrid(OutlookGridContract outlookGridContract, string folder, string parameters)
        {
            // The builder picks and configures the grid from the folder and parameters strings, so
            // one factory method serves every folder grid.
            FolderGridBase folderGridBase = new OutlookGridBuilder(FormManager.Instance.ItemStore).CreateGrid(folder, parameters);
            outlookGridContract.Grid = folderGridBase;
            return WrapControlToContractAdapter(folderGridBase);
        }

        public static INativeHandleContract CreateFullTextSearchGrid(OutlookGridContract fullTextSearchGridContract, string query)
        {
            jalsaRenFullTextSearchOutlookGrid control = new jalsaRenFullTextSearchOutlookGrid();
            control.InitializeGrid(FormManager.Instance.ItemStore, query);
            // The contract is filled before wrapping, so the grid is already set when the handle
            // contract is handed back.
            fullTextSearchGridContract.Grid = control;
            return WrapControlToContractAdapter(control);
        }

        public static INativeHandleContract CreateHubViewGrid(OutlookGridContract hubViewGrid)
        {
            HubViewGrid control = new HubViewGrid();
            control.InitGrid(FormManager.Instance.ItemStore, null);
            hubViewGrid.Grid = control;
            return WrapControlToContractAdapter(control);
        }

        public static INativeHandleContract CreateReportsControl()
        {
            ReportsControl control = new ReportsControl();
            // The reports control has no contract object, so the only reference the caller gets is
            // the handle contract.
            control.Initialize(FormManager.Instance.ItemStore);

            return WrapControlToContractAdapter(control);
        }

        /// <summary>
        /// The WindowsFormsHost is the WPF element that ViewToContractAdapter converts; the Forms
        /// control takes part only as the host's child.
        /// </summary>
        private static INativeHandleContract WrapControlToContractAdapter(System.Windows.Forms.Control control)
        {
            var host = new WindowsFormsHost();
            host.Child = control;
            return FrameworkElementAdapters.ViewToContractAdapter(host);
        }
    }
}
