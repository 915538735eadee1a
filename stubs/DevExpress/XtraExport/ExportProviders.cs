// Stand-in for DevExpress XtraExport (not the real library): written from what this project calls.
// Export providers collect cells and, on Commit, write them to their file: XLS as SpreadsheetML 2003
// (which Excel opens as .xls), XML as a plain rows/cells document.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace DevExpress.XtraExport
{
    public delegate void ProviderProgressEventHandler(object sender, ProviderProgressEventArgs e);

    public class ProviderProgressEventArgs : EventArgs
    {
        public ProviderProgressEventArgs(int position) { Position = position; }
        /// <summary>Progress in percent.</summary>
        public int Position { get; }
    }

    /// <summary>Style of an exported cell.</summary>
    public struct ExportCacheCellStyle
    {
        public Font TextFont;
        public Color TextColor;
        public Color BkColor;
        public StringAlignment TextAlignment;
        public StringAlignment LineAlignment;
        public string FormatString;
        public bool WrapText;
    }

    public interface IExportProvider : IDisposable
    {
        IExportProvider Clone(string fileName, Stream stream);
        void Commit();
        ExportCacheCellStyle GetCellStyle(int col, int row);
        int GetColumnWidth(int col);
        ExportCacheCellStyle GetDefaultStyle();
        int GetRowHeight(int row);
        ExportCacheCellStyle GetStyle(int styleIndex);
        int RegisterStyle(ExportCacheCellStyle style);
        void SetCellData(int col, int row, object data);
        void SetCellString(int col, int row, string str);
        void SetCellStyle(int col, int row, int exampleCol, int exampleRow);
        void SetCellStyle(int col, int row, ExportCacheCellStyle style);
        void SetCellStyle(int col, int row, int styleIndex);
        void SetCellStyleAndUnion(int col, int row, int width, int height, ExportCacheCellStyle style);
        void SetCellStyleAndUnion(int col, int row, int width, int height, int styleIndex);
        void SetCellUnion(int col, int row, int width, int height);
        void SetColumnWidth(int col, int width);
        void SetDefaultStyle(ExportCacheCellStyle style);
        void SetRange(int width, int height, bool isVisible);
        void SetRowHeight(int row, int height);
        void SetStyle(int styleIndex);
        void SetStyle(ExportCacheCellStyle style);
        bool IsStreamMode { get; }
        Stream Stream { get; }
        event ProviderProgressEventHandler ProviderProgress;
    }

    /// <summary>Cell store shared by the providers.</summary>
    public abstract class ExportProviderBase : IExportProvider
    {
        private readonly string fileName;
        private readonly Stream stream;
        protected readonly Dictionary<(int col, int row), object> Cells = new Dictionary<(int, int), object>();
        protected readonly Dictionary<(int col, int row), int> CellStyles = new Dictionary<(int, int), int>();
        protected readonly Dictionary<(int col, int row), Size> Unions = new Dictionary<(int, int), Size>();
        protected readonly Dictionary<int, int> ColumnWidths = new Dictionary<int, int>();
        protected readonly Dictionary<int, int> RowHeights = new Dictionary<int, int>();
        protected readonly List<ExportCacheCellStyle> Styles = new List<ExportCacheCellStyle>();
        protected int RangeWidth, RangeHeight;
        private int currentStyle;

        protected ExportProviderBase(string fileName) { this.fileName = fileName; Styles.Add(new ExportCacheCellStyle { TextColor = Color.Black, BkColor = Color.Empty }); }
        protected ExportProviderBase(Stream stream) : this((string)null) { this.stream = stream; }

        public event ProviderProgressEventHandler ProviderProgress;
        protected void OnProgress(int position) => ProviderProgress?.Invoke(this, new ProviderProgressEventArgs(position));

        public bool IsStreamMode => stream != null;
        public Stream Stream => stream;
        public abstract IExportProvider Clone(string fileName, Stream stream);

        public void Commit()
        {
            if (stream != null) { WriteTo(stream); return; }
            using (var fs = File.Create(fileName)) WriteTo(fs);
        }
        protected abstract void WriteTo(Stream output);

        public ExportCacheCellStyle GetCellStyle(int col, int row) => Styles[CellStyles.TryGetValue((col, row), out var i) ? i : 0];
        public int GetColumnWidth(int col) => ColumnWidths.TryGetValue(col, out var w) ? w : 64;
        public ExportCacheCellStyle GetDefaultStyle() => Styles[0];
        public int GetRowHeight(int row) => RowHeights.TryGetValue(row, out var h) ? h : 17;
        public ExportCacheCellStyle GetStyle(int styleIndex) => Styles[styleIndex];
        public int RegisterStyle(ExportCacheCellStyle style)
        {
            int i = Styles.IndexOf(style);
            if (i >= 0) return i;
            Styles.Add(style);
            return Styles.Count - 1;
        }
        public void SetCellData(int col, int row, object data) { Cells[(col, row)] = data; CellStyles[(col, row)] = currentStyle; TrackProgress(row); }
        public void SetCellString(int col, int row, string str) => SetCellData(col, row, str);
        public void SetCellStyle(int col, int row, int exampleCol, int exampleRow) => CellStyles[(col, row)] = CellStyles.TryGetValue((exampleCol, exampleRow), out var i) ? i : 0;
        public void SetCellStyle(int col, int row, ExportCacheCellStyle style) => CellStyles[(col, row)] = RegisterStyle(style);
        public void SetCellStyle(int col, int row, int styleIndex) => CellStyles[(col, row)] = styleIndex;
        public void SetCellStyleAndUnion(int col, int row, int width, int height, ExportCacheCellStyle style) { SetCellStyle(col, row, style); SetCellUnion(col, row, width, height); }
        public void SetCellStyleAndUnion(int col, int row, int width, int height, int styleIndex) { SetCellStyle(col, row, styleIndex); SetCellUnion(col, row, width, height); }
        public void SetCellUnion(int col, int row, int width, int height) => Unions[(col, row)] = new Size(width, height);
        public void SetColumnWidth(int col, int width) => ColumnWidths[col] = width;
        public void SetDefaultStyle(ExportCacheCellStyle style) => Styles[0] = style;
        public void SetRange(int width, int height, bool isVisible) { RangeWidth = width; RangeHeight = height; }
        public void SetRowHeight(int row, int height) => RowHeights[row] = height;
        public void SetStyle(int styleIndex) => currentStyle = styleIndex;
        public void SetStyle(ExportCacheCellStyle style) => currentStyle = RegisterStyle(style);

        private int lastPercent = -1;
        private void TrackProgress(int row)
        {
            if (RangeHeight <= 0) return;
            int percent = Math.Min(100, (row + 1) * 100 / RangeHeight);
            if (percent != lastPercent) { lastPercent = percent; OnProgress(percent); }
        }

        protected int MaxColumn => Math.Max(RangeWidth, Cells.Count == 0 ? 0 : Cells.Keys.Max(k => k.col) + 1);
        protected int MaxRow => Math.Max(RangeHeight, Cells.Count == 0 ? 0 : Cells.Keys.Max(k => k.row) + 1);

        public virtual void Dispose() { }
    }

    /// <summary>Writes the cells as an Excel SpreadsheetML 2003 workbook.</summary>
    public class ExportXlsProvider : ExportProviderBase
    {
        public ExportXlsProvider(string fileName) : base(fileName) { }
        public ExportXlsProvider(Stream stream) : base(stream) { }
        public override IExportProvider Clone(string fileName, Stream stream) => stream != null ? new ExportXlsProvider(stream) : new ExportXlsProvider(fileName);

        protected override void WriteTo(Stream output)
        {
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            using (var w = XmlWriter.Create(output, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("Workbook", ss);
                w.WriteAttributeString("xmlns", "ss", null, ss);
                w.WriteStartElement("Styles", ss);
                for (int i = 0; i < Styles.Count; i++)
                {
                    var st = Styles[i];
                    w.WriteStartElement("Style", ss);
                    w.WriteAttributeString("ID", ss, "s" + i);
                    w.WriteStartElement("Alignment", ss);
                    w.WriteAttributeString("Horizontal", ss, st.TextAlignment == StringAlignment.Center ? "Center" : st.TextAlignment == StringAlignment.Far ? "Right" : "Left");
                    if (st.WrapText) w.WriteAttributeString("WrapText", ss, "1");
                    w.WriteEndElement();
                    if (st.TextFont != null || !st.TextColor.IsEmpty)
                    {
                        w.WriteStartElement("Font", ss);
                        if (st.TextFont != null)
                        {
                            w.WriteAttributeString("FontName", ss, st.TextFont.Name);
                            w.WriteAttributeString("Size", ss, st.TextFont.SizeInPoints.ToString(CultureInfo.InvariantCulture));
                            if (st.TextFont.Bold) w.WriteAttributeString("Bold", ss, "1");
                            if (st.TextFont.Italic) w.WriteAttributeString("Italic", ss, "1");
                        }
                        if (!st.TextColor.IsEmpty) w.WriteAttributeString("Color", ss, ColorTranslator.ToHtml(Color.FromArgb(st.TextColor.ToArgb())));
                        w.WriteEndElement();
                    }
                    if (!st.BkColor.IsEmpty && st.BkColor.A > 0)
                    {
                        w.WriteStartElement("Interior", ss);
                        w.WriteAttributeString("Color", ss, ColorTranslator.ToHtml(Color.FromArgb(st.BkColor.ToArgb())));
                        w.WriteAttributeString("Pattern", ss, "Solid");
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteStartElement("Worksheet", ss);
                w.WriteAttributeString("Name", ss, "Sheet1");
                w.WriteStartElement("Table", ss);
                for (int c = 0; c < MaxColumn; c++)
                {
                    w.WriteStartElement("Column", ss);
                    w.WriteAttributeString("Index", ss, (c + 1).ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Width", ss, (GetColumnWidth(c) * 0.75).ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                for (int r = 0; r < MaxRow; r++)
                {
                    w.WriteStartElement("Row", ss);
                    w.WriteAttributeString("Index", ss, (r + 1).ToString(CultureInfo.InvariantCulture));
                    if (RowHeights.TryGetValue(r, out var h)) w.WriteAttributeString("Height", ss, (h * 0.75).ToString(CultureInfo.InvariantCulture));
                    for (int c = 0; c < MaxColumn; c++)
                    {
                        bool hasValue = Cells.TryGetValue((c, r), out var value);
                        bool hasStyle = CellStyles.TryGetValue((c, r), out var style);
                        if (!hasValue && !hasStyle) continue;
                        w.WriteStartElement("Cell", ss);
                        w.WriteAttributeString("Index", ss, (c + 1).ToString(CultureInfo.InvariantCulture));
                        w.WriteAttributeString("StyleID", ss, "s" + style);
                        if (Unions.TryGetValue((c, r), out var union))
                        {
                            if (union.Width > 1) w.WriteAttributeString("MergeAcross", ss, (union.Width - 1).ToString(CultureInfo.InvariantCulture));
                            if (union.Height > 1) w.WriteAttributeString("MergeDown", ss, (union.Height - 1).ToString(CultureInfo.InvariantCulture));
                        }
                        if (hasValue && value != null && !(value is DBNull))
                        {
                            w.WriteStartElement("Data", ss);
                            bool number = value is IConvertible && !(value is string) && !(value is bool) && !(value is DateTime) && !(value is char);
                            w.WriteAttributeString("Type", ss, number ? "Number" : value is bool ? "Boolean" : "String");
                            w.WriteString(number ? Convert.ToString(value, CultureInfo.InvariantCulture) : value is bool b ? (b ? "1" : "0") : Convert.ToString(value, CultureInfo.CurrentCulture));
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }
    }

    /// <summary>Writes the cells as a plain XML document of rows and cells.</summary>
    public class ExportXmlProvider : ExportProviderBase
    {
        public ExportXmlProvider(string fileName) : base(fileName) { }
        public ExportXmlProvider(Stream stream) : base(stream) { }
        public override IExportProvider Clone(string fileName, Stream stream) => stream != null ? new ExportXmlProvider(stream) : new ExportXmlProvider(fileName);

        protected override void WriteTo(Stream output)
        {
            using (var w = XmlWriter.Create(output, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("Data");
                for (int r = 0; r < MaxRow; r++)
                {
                    w.WriteStartElement("Row");
                    for (int c = 0; c < MaxColumn; c++)
                    {
                        w.WriteStartElement("Cell");
                        if (Cells.TryGetValue((c, r), out var value) && value != null && !(value is DBNull))
                            w.WriteString(Convert.ToString(value, CultureInfo.CurrentCulture));
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }
    }
}
