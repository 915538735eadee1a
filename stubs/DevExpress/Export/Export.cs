// Stand-in for DevExpress Export / Export.Xl (not the real library): written from what this project calls.
// XlExport writes a plain XLSX package (worksheets with inline strings, a small style table and hyperlinks).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace DevExpress.Export
{
    public enum ExportType { Default, DataAware, WYSIWYG }
    public enum PasteMode { Default, Append, Update }

    public delegate void CustomizeCellEventHandler(CustomizeCellEventArgs e);
    public delegate void ExportProgressCallback(ProgressChangedEventArgs e);

    /// <summary>One cell of a data-aware export, offered to the caller before it is written.</summary>
    public class CustomizeCellEventArgs : EventArgs
    {
        public CustomizeCellEventArgs() { }
        public CustomizeCellEventArgs(string columnFieldName, int rowHandle, object value) { ColumnFieldName = columnFieldName; RowHandle = rowHandle; Value = value; }
        public string ColumnFieldName { get; set; }
        public int RowHandle { get; set; }
        public object Value { get; set; }
        public string Hyperlink { get; set; }
        public bool Handled { get; set; }
        public Xl.XlFormattingObject Formatting { get; set; }
    }

    public class CustomizeCellEventArgsExtended : CustomizeCellEventArgs
    {
        public CustomizeCellEventArgsExtended() { }
        public CustomizeCellEventArgsExtended(string columnFieldName, int rowHandle, object value, object row) : base(columnFieldName, rowHandle, value) { Row = row; }
        public object Row { get; set; }
    }
}

namespace DevExpress.Export.Xl
{
    public enum XlDocumentFormat { Xlsx, Xls, Csv }
    public enum XlHorizontalAlignment { General, Left, Center, Right, Fill, Justify, CenterContinuous, Distributed }
    public enum XlVerticalAlignment { Top, Center, Bottom, Justify, Distributed }

    public class XlCellAlignment
    {
        public XlHorizontalAlignment HorizontalAlignment { get; set; }
        public XlVerticalAlignment VerticalAlignment { get; set; } = XlVerticalAlignment.Bottom;
        public bool WrapText { get; set; }
        public static XlCellAlignment FromHV(XlHorizontalAlignment h, XlVerticalAlignment v) => new XlCellAlignment { HorizontalAlignment = h, VerticalAlignment = v };
        internal string Key => $"{HorizontalAlignment}|{VerticalAlignment}|{WrapText}";
        internal XlCellAlignment Clone() => (XlCellAlignment)MemberwiseClone();
    }

    public class XlFont
    {
        public Color Color { get; set; } = Color.Empty;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public double Size { get; set; } = 11;
        public string Name { get; set; } = "Calibri";
        internal string Key => $"{Color.ToArgb()}|{Bold}|{Italic}|{Underline}|{Size}|{Name}";
        internal XlFont Clone() => (XlFont)MemberwiseClone();
    }

    public class XlFormattingObject
    {
        public XlFont Font { get; set; }
        public XlCellAlignment Alignment { get; set; }
    }

    /// <summary>
    /// Only font and alignment are carried here. The DevExpress cell formatting also has fill,
    /// border and number format, so those never reach the written styles.
    /// </summary>
    public class XlCellFormatting : XlFormattingObject
    {
        public static XlCellFormatting Hyperlink => new XlCellFormatting { Font = new XlFont { Color = Color.FromArgb(0x05, 0x63, 0xC1), Underline = true } };
    }

    public struct XlCellPosition
    {
        public XlCellPosition(int column, int row) { Column = column; Row = row; }
        public int Column { get; }
        public int Row { get; }
        public override string ToString() => ColumnName(Column) + (Row + 1).ToString(CultureInfo.InvariantCulture);
        internal static string ColumnName(int index)
        {
            var sb = new StringBuilder();
            for (int n = index + 1; n > 0; n = (n - 1) / 26) sb.Insert(0, (char)('A' + (n - 1) % 26));
            return sb.ToString();
        }
    }

    public class XlCellRange
    {
        public XlCellRange(XlCellPosition topLeft) : this(topLeft, topLeft) { }
        public XlCellRange(XlCellPosition topLeft, XlCellPosition bottomRight) { TopLeft = topLeft; BottomRight = bottomRight; }
        public XlCellPosition TopLeft { get; }
        public XlCellPosition BottomRight { get; }
        public override string ToString() => TopLeft.Equals(BottomRight) ? TopLeft.ToString() : TopLeft + ":" + BottomRight;
    }

    public class XlHyperlink
    {
        public string TargetUri { get; set; }
        public XlCellRange Reference { get; set; }
        public string DisplayText { get; set; }
        public string Tooltip { get; set; }
    }

    /// <summary>A cell value: text, number, boolean or date.</summary>
    public struct XlVariantValue
    {
        private XlVariantValue(object value) { Value = value; }
        public object Value { get; }
        public bool IsEmpty => Value == null;
        public static implicit operator XlVariantValue(string v) => new XlVariantValue(v);
        public static implicit operator XlVariantValue(int v) => new XlVariantValue((double)v);
        public static implicit operator XlVariantValue(long v) => new XlVariantValue((double)v);
        public static implicit operator XlVariantValue(double v) => new XlVariantValue(v);
        public static implicit operator XlVariantValue(decimal v) => new XlVariantValue((double)v);
        public static implicit operator XlVariantValue(bool v) => new XlVariantValue(v);
        public static implicit operator XlVariantValue(DateTime v) => new XlVariantValue(v);
        public static XlVariantValue FromObject(object value)
        {
            switch (value)
            {
                case null: return new XlVariantValue(null);
                case DBNull _: return new XlVariantValue(null);
                case string s: return s;
                case bool b: return b;
                case DateTime d: return d;
                case IConvertible c when !(value is char): return new XlVariantValue(c.ToDouble(CultureInfo.InvariantCulture));
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
        public override string ToString() => Convert.ToString(Value, CultureInfo.CurrentCulture);
    }

    public class XlDocumentOptions
    {
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public XlDocumentFormat DocumentFormat { get; internal set; }
    }

    public interface IXlCell : IDisposable
    {
        XlVariantValue Value { get; set; }
        int ColumnIndex { get; }
        int RowIndex { get; }
        XlCellPosition Position { get; }
        XlCellFormatting Formatting { get; set; }
        void ApplyFormatting(XlCellFormatting formatting);
    }

    public interface IXlRow : IDisposable
    {
        int RowIndex { get; }
        IXlCell CreateCell();
        IXlCell CreateCell(int columnIndex);
    }

    public interface IXlColumn : IDisposable
    {
        int ColumnIndex { get; }
        float WidthInCharacters { get; set; }
        bool IsHidden { get; set; }
    }

    public interface IXlSheet : IDisposable
    {
        string Name { get; set; }
        IList<XlHyperlink> Hyperlinks { get; }
        IXlRow CreateRow();
        IXlRow CreateRow(int rowIndex);
        IXlColumn CreateColumn();
        IXlColumn CreateColumn(int columnIndex);
    }

    public interface IXlDocument : IDisposable
    {
        XlDocumentOptions Options { get; }
        IXlSheet CreateSheet();
    }

    public interface IXlExporter
    {
        IXlDocument CreateDocument(Stream stream);
    }

    public static class XlExport
    {
        public static IXlExporter CreateExporter(XlDocumentFormat format)
        {
            // Only XLSX is written here, and Xls or Csv throws NotSupportedException. The
            // DevExpress exporter also writes XLS and CSV documents.
            if (format != XlDocumentFormat.Xlsx) throw new NotSupportedException("Only XLSX documents are written.");
            return new XlsxExporter();
        }
    }

    internal class XlsxExporter : IXlExporter
    {
        public IXlDocument CreateDocument(Stream stream) => new XlsxDocument(stream);
    }

    internal class XlsxCell : IXlCell
    {
        public XlsxCell(int row, int column) { RowIndex = row; ColumnIndex = column; }
        public XlVariantValue Value { get; set; }
        public int ColumnIndex { get; }
        public int RowIndex { get; }
        public XlCellPosition Position => new XlCellPosition(ColumnIndex, RowIndex);
        public XlCellFormatting Formatting { get; set; }
        /// <summary>Copies the given font and alignment (later changes to them do not reach this cell).</summary>
        public void ApplyFormatting(XlCellFormatting formatting)
        {
            if (formatting == null) return;
            Formatting = new XlCellFormatting
            {
                Font = formatting.Font?.Clone() ?? Formatting?.Font,
                Alignment = formatting.Alignment?.Clone() ?? Formatting?.Alignment
            };
        }
        public void Dispose() { }
    }

    internal class XlsxRow : IXlRow
    {
        private int next;
        public XlsxRow(int index) { RowIndex = index; }
        public int RowIndex { get; }
        public List<XlsxCell> Cells { get; } = new List<XlsxCell>();
        public IXlCell CreateCell() => CreateCell(next);
        public IXlCell CreateCell(int columnIndex)
        {
            var cell = new XlsxCell(RowIndex, columnIndex);
            Cells.Add(cell);
            next = columnIndex + 1;
            return cell;
        }
        public void Dispose() { }
    }

    internal class XlsxColumn : IXlColumn
    {
        public XlsxColumn(int index) { ColumnIndex = index; }
        public int ColumnIndex { get; }
        public float WidthInCharacters { get; set; } = -1;
        public bool IsHidden { get; set; }
        public void Dispose() { }
    }

    internal class XlsxSheet : IXlSheet
    {
        private int nextRow, nextColumn;
        public XlsxSheet(string name) { Name = name; }
        public string Name { get; set; }
        public IList<XlHyperlink> Hyperlinks { get; } = new List<XlHyperlink>();
        public List<XlsxRow> Rows { get; } = new List<XlsxRow>();
        public List<XlsxColumn> Columns { get; } = new List<XlsxColumn>();
        public IXlRow CreateRow() => CreateRow(nextRow);
        public IXlRow CreateRow(int rowIndex)
        {
            var row = new XlsxRow(rowIndex);
            Rows.Add(row);
            nextRow = rowIndex + 1;
            return row;
        }
        public IXlColumn CreateColumn() => CreateColumn(nextColumn);
        public IXlColumn CreateColumn(int columnIndex)
        {
            var column = new XlsxColumn(columnIndex);
            Columns.Add(column);
            nextColumn = columnIndex + 1;
            return column;
        }
        public void Dispose() { }
    }

    /// <summary>Collects sheets and writes the XLSX package to the stream when disposed.</summary>
    internal class XlsxDocument : IXlDocument
    {
        private readonly Stream stream;
        private readonly List<XlsxSheet> sheets = new List<XlsxSheet>();
        private readonly List<string> fonts = new List<string>();
        private readonly List<XlFont> fontObjects = new List<XlFont>();
        private readonly List<(int font, XlCellAlignment alignment)> xfs = new List<(int, XlCellAlignment)>();
        private bool written;

        public XlsxDocument(Stream stream) { this.stream = stream; Options.DocumentFormat = XlDocumentFormat.Xlsx; }
        public XlDocumentOptions Options { get; } = new XlDocumentOptions();

        public IXlSheet CreateSheet()
        {
            var sheet = new XlsxSheet("Sheet" + (sheets.Count + 1));
            sheets.Add(sheet);
            return sheet;
        }

        public void Dispose()
        {
            if (written) return;
            written = true;
            Write();
        }

        private static string X(string s) => SecurityElement.Escape(s ?? string.Empty);

        private int StyleIndex(XlCellFormatting f)
        {
            if (f == null || (f.Font == null && f.Alignment == null)) return 0;
            int font = 0;
            if (f.Font != null)
            {
                font = fonts.IndexOf(f.Font.Key);
                if (font < 0) { fonts.Add(f.Font.Key); fontObjects.Add(f.Font); font = fonts.Count; }
                else font++;
            }
            for (int i = 0; i < xfs.Count; i++)
                if (xfs[i].font == font && (xfs[i].alignment?.Key ?? "") == (f.Alignment?.Key ?? "")) return i + 1;
            xfs.Add((font, f.Alignment));
            return xfs.Count;
        }

        private void Write()
        {
            var sheetXml = sheets.Select(SheetXml).ToList();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                void Entry(string name, string content)
                {
                    using (var w = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false))) w.Write(content);
                }
                var ct = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>");
                for (int i = 0; i < sheets.Count; i++) ct.Append($"<Override PartName=\"/xl/worksheets/sheet{i + 1}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
                ct.Append("</Types>");
                Entry("[Content_Types].xml", ct.ToString());
                Entry("_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                var wb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>");
                var wbRels = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
                for (int i = 0; i < sheets.Count; i++)
                {
                    var name = sheets[i].Name ?? "Sheet" + (i + 1);
                    if (name.Length > 31) name = name.Substring(0, 31);
                    wb.Append($"<sheet name=\"{X(name)}\" sheetId=\"{i + 1}\" r:id=\"rId{i + 1}\"/>");
                    wbRels.Append($"<Relationship Id=\"rId{i + 1}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet{i + 1}.xml\"/>");
                }
                wb.Append("</sheets></workbook>");
                wbRels.Append($"<Relationship Id=\"rId{sheets.Count + 1}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/></Relationships>");
                Entry("xl/workbook.xml", wb.ToString());
                Entry("xl/_rels/workbook.xml.rels", wbRels.ToString());
                Entry("xl/styles.xml", StylesXml());
                for (int i = 0; i < sheets.Count; i++)
                {
                    Entry($"xl/worksheets/sheet{i + 1}.xml", sheetXml[i]);
                    if (sheets[i].Hyperlinks.Count > 0)
                    {
                        var rels = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
                        for (int h = 0; h < sheets[i].Hyperlinks.Count; h++)
                            rels.Append($"<Relationship Id=\"rIdH{h + 1}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"{X(sheets[i].Hyperlinks[h].TargetUri)}\" TargetMode=\"External\"/>");
                        rels.Append("</Relationships>");
                        Entry($"xl/worksheets/_rels/sheet{i + 1}.xml.rels", rels.ToString());
                    }
                }
            }
        }

        private string SheetXml(XlsxSheet sheet)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">");
            var cols = sheet.Columns.Where(c => c.WidthInCharacters >= 0 || c.IsHidden).OrderBy(c => c.ColumnIndex).ToList();
            if (cols.Count > 0)
            {
                sb.Append("<cols>");
                foreach (var c in cols)
                {
                    float width = c.WidthInCharacters >= 0 ? Math.Min(c.WidthInCharacters, 255) : 8.43f;
                    sb.AppendFormat(CultureInfo.InvariantCulture, "<col min=\"{0}\" max=\"{0}\" width=\"{1:0.##}\" customWidth=\"1\"{2}/>", c.ColumnIndex + 1, width, c.IsHidden ? " hidden=\"1\"" : string.Empty);
                }
                sb.Append("</cols>");
            }
            sb.Append("<sheetData>");
            foreach (var row in sheet.Rows.OrderBy(r => r.RowIndex))
            {
                sb.Append($"<row r=\"{row.RowIndex + 1}\">");
                foreach (var cell in row.Cells.OrderBy(c => c.ColumnIndex))
                {
                    int style = StyleIndex(cell.Formatting);
                    string s = style > 0 ? $" s=\"{style}\"" : string.Empty;
                    var value = cell.Value.Value;
                    string r = cell.Position.ToString();
                    switch (value)
                    {
                        case null: sb.Append($"<c r=\"{r}\"{s}/>"); break;
                        case double d: sb.Append($"<c r=\"{r}\"{s}><v>{d.ToString("R", CultureInfo.InvariantCulture)}</v></c>"); break;
                        case bool b: sb.Append($"<c r=\"{r}\"{s} t=\"b\"><v>{(b ? 1 : 0)}</v></c>"); break;
                        // A DateTime becomes a text cell here, formatted with Options.Culture, so
                        // Excel will not treat it as a date. DevExpress writes dates as numeric
                        // date values that Excel can sort and calculate with.
                        case DateTime dt: sb.Append($"<c r=\"{r}\"{s} t=\"str\"><v>{X(dt.ToString(Options.Culture))}</v></c>"); break;
                        default: sb.Append($"<c r=\"{r}\"{s} t=\"inlineStr\"><is><t xml:space=\"preserve\">{X(Convert.ToString(value, Options.Culture))}</t></is></c>"); break;
                    }
                }
                sb.Append("</row>");
            }
            sb.Append("</sheetData>");
            if (sheet.Hyperlinks.Count > 0)
            {
                sb.Append("<hyperlinks>");
                for (int h = 0; h < sheet.Hyperlinks.Count; h++)
                    sb.Append($"<hyperlink ref=\"{sheet.Hyperlinks[h].Reference}\" r:id=\"rIdH{h + 1}\"/>");
                sb.Append("</hyperlinks>");
            }
            sb.Append("</worksheet>");
            return sb.ToString();
        }

        private string StylesXml()
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">");
            sb.Append($"<fonts count=\"{fontObjects.Count + 1}\"><font><sz val=\"11\"/><name val=\"Calibri\"/></font>");
            foreach (var f in fontObjects)
            {
                sb.Append("<font>");
                if (f.Bold) sb.Append("<b/>");
                if (f.Italic) sb.Append("<i/>");
                if (f.Underline) sb.Append("<u/>");
                sb.AppendFormat(CultureInfo.InvariantCulture, "<sz val=\"{0}\"/>", f.Size);
                if (!f.Color.IsEmpty) sb.Append($"<color rgb=\"FF{f.Color.R:X2}{f.Color.G:X2}{f.Color.B:X2}\"/>");
                sb.Append($"<name val=\"{X(f.Name)}\"/></font>");
            }
            sb.Append("</fonts><fills count=\"2\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill></fills>");
            sb.Append("<borders count=\"1\"><border><left/><right/><top/><bottom/><diagonal/></border></borders>");
            sb.Append("<cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>");
            sb.Append($"<cellXfs count=\"{xfs.Count + 1}\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\"/>");
            foreach (var (font, alignment) in xfs)
            {
                sb.Append($"<xf numFmtId=\"0\" fontId=\"{font}\" fillId=\"0\" borderId=\"0\" xfId=\"0\"{(font > 0 ? " applyFont=\"1\"" : string.Empty)}");
                if (alignment == null) { sb.Append("/>"); continue; }
                string h = alignment.HorizontalAlignment.ToString();
                h = char.ToLowerInvariant(h[0]) + h.Substring(1);
                string v = alignment.VerticalAlignment.ToString().ToLowerInvariant();
                sb.Append($" applyAlignment=\"1\"><alignment horizontal=\"{h}\" vertical=\"{v}\"{(alignment.WrapText ? " wrapText=\"1\"" : string.Empty)}/></xf>");
            }
            sb.Append("</cellXfs></styleSheet>");
            return sb.ToString();
        }
    }
}
