using System;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Export;
using DevExpress.XtraExport;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Extensions;
using System.IO;
using DevExpress.Utils;

namespace jalsaRen.Core.GUI.Base
{
    public class GridControlBase : GridControl
    {
        public event CustomizeCellEventHandler CustomizeCellOnExportToXls;

        /// <summary>
        /// Exports current content of grid to .xlsx file with excel ask to open exported file.
        /// </summary>
        /// <param name="exportColumnsOnly">Specifies whether to export only columns (if <b>true</b>) or with respecting grid filter and sorting (if <b>false</b>).</param>
        public void ExportToXlsx(bool exportColumnsOnly = false)
        {
            try
            {
                string fileName = ShowSaveFileDialog(ResourceManager.GetResourceString("ExportToExcelFileFilter"));
                if (fileName != String.Empty)
                {
                    var exportingItemsProgressText = StaticCachedResourceStringManager.GetSharedResourceString("ExportingItemsProgressText");
                    using (var progressDialog = new ProgressDialog { ProgressText = exportingItemsProgressText, CanAbort = false })
                    {
                        progressDialog.DoWork += delegate (object sender, jalsaRen.Core.GUI.EventArgs.ProgressDoWorkEventArgs args)
                        {
                            // Reports zero first so the dialog shows activity before the export
                            // starts sending progress.
                            progressDialog.ReportProgress(0, null);
                            ExportToXlsx(fileName, exportColumnsOnly, progressDialog);
                        };

                        progressDialog.ShowDialog(this);
                    }

                    // Asks only after the progress dialog has closed, so the prompt is not hidden
                    // behind it.
                    ExportFileHelper.AskAndOpenExportedFile(fileName);
                }
            }
            catch (IOException exception)
            {
                if (!exception.IsFileIsBeingUsedByAnotherProcessException())
                {
                    throw;
                }

                MessageBoxHelper.Warn(this.GetResourceString("WARN_CANNOTACCESSFILE"));
            }
        }

        /// <summary>
        /// Exports all the grid content to .xml file with ask to open exported file.
        /// </summary>
        public void ExportToXml()
        {
            string fileName = ShowSaveFileDialog(ResourceManager.GetResourceString("ExportToXmlFileFilter"));
            if (fileName != String.Empty)
            {
                var exportingItemsProgressText = StaticCachedResourceStringManager.GetSharedResourceString("ExportingItemsProgressText");
                using (var progressDialog = new ProgressDialog { ProgressText = exportingItemsProgressText, CanAbort = false })
                {
                    progressDialog.DoWork += delegate (object sender, jalsaRen.Core.GUI.EventArgs.ProgressDoWorkEventArgs args)
                    {
                        progressDialog.ReportProgress(0, null);
                        ExportToXml(fileName, progressDialog);
                    };

                    progressDialog.ShowDialog(this);
                }

                // Asks only after the progress dialog has closed, so the prompt is not hidden
                // behind it.
                ExportFileHelper.AskAndOpenExportedFile(fileName);
            }
        }

        /// <summary>
        /// Shows the save file dialog with specified filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns>Selected file name.</returns>
        private static string ShowSaveFileDialog(string filter)
        {
            using (var dialog = new SaveFileDialog { Filter = filter })
            {
                var result = dialog.ShowDialog() == DialogResult.OK;

                return result ? dialog.FileName : String.Empty;
            }
        }

        /// <summary>
        /// Exports current content of grid to .xlsx file.
        /// </summary>
        /// <param name="filePath">Specifies filename for exporting.</param>
        /// <param name="exportColumnsOnly">Specifies whether to export only columns (if <b>true</b>) or with respecting grid filter and sorting (if <b>false</b>).</param>
        /// <param name="progressReporter">Used for progress monitoring.</param>
        public void ExportToXlsx(string filePath, bool exportColumnsOnly = false, IProgressReporter progressReporter = null)
        {
            // Throws if MainView is not a GridView, because the cast yields null.
            using (var xlsxExporter = new XlsxExporter(MainView as GridView, exportColumnsOnly))
            {
                xlsxExporter.CustomizeCell += CustomizeCellOnExportToXls;
                xlsxExporter.Export(filePath, progressReporter);
            }
        }

        /// <summary>
        /// Exports the grid content to .xml file.
        /// </summary>
        /// <param name="filePath">Specifies filename for exporting.</param>
        /// <param name="progressReporter">Used for progress monitoring.</param>
        public void ExportToXml(string filePath, IProgressReporter progressReporter)
        {
            // In server mode rows load on demand, so all of them are fetched before export; the
            // callback always returns false, which never cancels the fetch. A failed fetch throws.
            if (DefaultView.IsServerMode)
            {
                if (!DefaultView.DataController.PrefetchAllData(delegate () { return false; }))
                {
                    throw new InvalidOperationException("PrefetchAllData operation aborted");
                }
            }

            using (var provider = new ExportXmlProvider(filePath))
            {
                ProviderProgressEventHandler providerProgress = delegate (object sender, ProviderProgressEventArgs args)
                {
                    // Throws if no progress reporter was given.
                    progressReporter.ReportProgress(args.Position, null);
                };

                provider.ProviderProgress += providerProgress;

                var viewLink = (GridViewExportLink)DefaultView.CreateExportLink(provider);
                // Exports rows without expanding collapsed groups.
                viewLink.ExpandAll = false;
                viewLink.ExportTo(true);

                // Unhooked before the provider is disposed, so the handler is not kept alive.
                provider.ProviderProgress -= providerProgress;
            }
        }
    }
}
