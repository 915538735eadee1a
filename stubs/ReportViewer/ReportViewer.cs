// Stand-in for the WinForms report viewer (Microsoft.Reporting.WinForms; not the real library): plain WinForms
// written from what this project calls. It holds the report definition, parameters and data sources, and
// "renders" a report plainly: the first data source is shown as a table. Export writes that table as text.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Imitates the report viewer's controls and events; the loaded report definition is stored but
    /// never read, so rendering shows only the first data source.
    /// </summary>
    public abstract class Report
    {
        public abstract void LoadReportDefinition(Stream report);
    }

    public class LocalReport : Report
    {
        internal string Definition { get; private set; }
        internal List<ReportParameter> Parameters { get; } = new List<ReportParameter>();

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
        public bool EnableHyperlinks { get; set; }
        public bool EnableExternalImages { get; set; }

        public override void LoadReportDefinition(Stream report)
        {
            using (var reader = new StreamReader(report))
                Definition = reader.ReadToEnd();
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var p in parameters)
            {
                Parameters.RemoveAll(x => x.Name == p.Name);
                Parameters.Add(p);
            }
        }

        internal void Reset()
        {
            Definition = null;
            Parameters.Clear();
            DataSources.Clear();
        }
    }

    public class ServerReport
    {
        public string BearerToken { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name) { Name = name; }
        public ReportParameter(string name, string value) : this(name) { if (value != null) Values.Add(value); }
        public ReportParameter(string name, string[] values) : this(name) { if (values != null) Values.AddRange(values); }

        public string Name { get; set; }
        public List<string> Values { get; } = new List<string>();
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        /// <summary>The data source of that name, or null.</summary>
        public ReportDataSource this[string name] => this.FirstOrDefault(x => x.Name == name);
    }

    public class RenderingExtension
    {
        internal RenderingExtension(string name, string localizedName)
        {
            Name = name;
            LocalizedName = localizedName;
        }

        public string Name { get; }
        public string LocalizedName { get; }
    }

    public class ReportExportEventArgs : CancelEventArgs
    {
        public ReportExportEventArgs(RenderingExtension extension, string deviceInfo)
        {
            Extension = extension;
            DeviceInfo = deviceInfo;
        }

        public RenderingExtension Extension { get; }
        public string DeviceInfo { get; set; }
    }

    public class HyperlinkEventArgs : CancelEventArgs
    {
        public HyperlinkEventArgs(string hyperlink) => Hyperlink = hyperlink;
        public string Hyperlink { get; }
    }

    public class RenderingCompleteEventArgs : EventArgs
    {
        public Exception Exception { get; internal set; }
    }

    public delegate void ExportEventHandler(object sender, ReportExportEventArgs e);
    public delegate void HyperlinkEventHandler(object sender, HyperlinkEventArgs e);
    public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

    public class ReportViewer : UserControl
    {
        private static readonly RenderingExtension[] Extensions =
        {
            new RenderingExtension("EXCELOPENXML", "Excel"),
            new RenderingExtension("PDF", "PDF"),
            new RenderingExtension("WORDOPENXML", "Word"),
        };

        private readonly ToolStrip toolStrip;
        private readonly ToolStripButton printButton;
        private readonly ToolStripDropDownButton exportButton;
        private readonly DataGridView view;

        public ReportViewer()
        {
            view = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, Name = "reportView" };
            toolStrip = new ToolStrip { Name = "toolStrip1", Dock = DockStyle.Top };
            var refreshButton = new ToolStripButton("Refresh");
            refreshButton.Click += (s, e) => RefreshReport();
            // The Print button has no click handler, so it does nothing, unlike the real viewer,
            // which opens a print dialog.
            printButton = new ToolStripButton("Print");
            exportButton = new ToolStripDropDownButton("Export");
            foreach (var extension in Extensions)
            {
                var ext = extension;
                exportButton.DropDownItems.Add(ext.LocalizedName, null, (s, e) => OnExport(ext));
            }
            toolStrip.Items.AddRange(new ToolStripItem[] { refreshButton, printButton, exportButton });
            view.CellContentClick += (s, e) => OnCellClick(e);
            Controls.Add(view);
            Controls.Add(toolStrip);
        }

        public event ExportEventHandler ReportExport;
        public event CancelEventHandler ReportRefresh;
        public event HyperlinkEventHandler Hyperlink;
        public event RenderingCompleteEventHandler RenderingComplete;

        public LocalReport LocalReport { get; } = new LocalReport();
        public ServerReport ServerReport { get; } = new ServerReport();
        /// <summary>
        /// Has no effect here; the real viewer shows a progress indicator while it renders.
        /// </summary>
        public bool ShowProgress { get; set; }
        public bool ShowExportButton { get => exportButton.Visible; set => exportButton.Visible = value; }
        public bool ShowPrintButton { get => printButton.Visible; set => printButton.Visible = value; }

        /// <summary>Asks the owner to refresh its data, then renders the first data source.</summary>
        public void RefreshReport()
        {
            // Renders synchronously and raises RenderingComplete before returning, while the real
            // viewer renders in the background and raises the event later.
            var args = new CancelEventArgs();
            ReportRefresh?.Invoke(this, args);
            if (args.Cancel)
                return;
            var result = new RenderingCompleteEventArgs();
            try
            {
                view.DataSource = RenderedTable();
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            RenderingComplete?.Invoke(this, result);
        }

        public void Clear() => view.DataSource = null;

        public void Reset()
        {
            Clear();
            LocalReport.Reset();
        }

        /// <summary>Finds text in the rendered report from the given page on; returns the page, or 0.</summary>
        public int Find(string searchText, int startPage)
        {
            var table = view.DataSource as DataTable;
            if (table == null || string.IsNullOrEmpty(searchText) || startPage > 1)
                return 0;
            bool found = table.Rows.Cast<DataRow>().Any(r => r.ItemArray.Any(v => v != null && v.ToString().IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) >= 0));
            return found ? 1 : 0;
        }

        /// <summary>Writes the rendered report to a file, as tab separated text.</summary>
        public DialogResult ExportDialog(RenderingExtension extension, string deviceInfo, string fileName)
        {
            // The extension and deviceInfo are ignored and no dialog is shown, whereas the real
            // viewer shows a save dialog and renders the report in the chosen format.
            var table = RenderedTable();
            if (table == null)
                return DialogResult.Abort;
            var text = new StringBuilder();
            text.AppendLine(string.Join("\t", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            foreach (DataRow row in table.Rows)
                text.AppendLine(string.Join("\t", row.ItemArray.Select(v => Convert.ToString(v))));
            File.WriteAllText(fileName, text.ToString(), Encoding.UTF8);
            return DialogResult.OK;
        }

        private DataTable RenderedTable()
        {
            var first = LocalReport.DataSources.FirstOrDefault();
            return first?.Value as DataTable ?? (first?.Value as DataView)?.ToTable();
        }

        private void OnExport(RenderingExtension extension)
        {
            var args = new ReportExportEventArgs(extension, null);
            ReportExport?.Invoke(this, args);
            if (!args.Cancel)
            {
                using (var dialog = new SaveFileDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        ExportDialog(extension, null, dialog.FileName);
            }
        }

        private void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (!LocalReport.EnableHyperlinks || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            var value = Convert.ToString(view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            if (Uri.IsWellFormedUriString(value, UriKind.Absolute))
                Hyperlink?.Invoke(this, new HyperlinkEventArgs(value));
        }
    }
}

namespace Microsoft.ReportingServices.DataProcessing
{
    public enum CommandType { Text = 1, StoredProcedure = 4, TableDirect = 512 }
}
