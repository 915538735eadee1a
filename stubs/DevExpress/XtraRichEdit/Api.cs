// Stand-in for the DevExpress XtraRichEdit document API (not the real library): written from what this project calls.
// The API objects are views over the document model; indents are in document units (1/300 inch).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using M = DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum NumberingType { MultiLevel, Simple, Bullet }

    public class DocumentPosition : IComparable<DocumentPosition>
    {
        private readonly int value;
        public DocumentPosition(int value) { this.value = value; }
        public int ToInt() => value;
        public int CompareTo(DocumentPosition other) => value.CompareTo(other?.value ?? 0);
        public static bool operator ==(DocumentPosition a, DocumentPosition b) => ReferenceEquals(a, b) || (!(a is null) && !(b is null) && a.value == b.value);
        public static bool operator !=(DocumentPosition a, DocumentPosition b) => !(a == b);
        public static bool operator <(DocumentPosition a, DocumentPosition b) => a.value < b.value;
        public static bool operator >(DocumentPosition a, DocumentPosition b) => a.value > b.value;
        public static bool operator <=(DocumentPosition a, DocumentPosition b) => a.value <= b.value;
        public static bool operator >=(DocumentPosition a, DocumentPosition b) => a.value >= b.value;
        public override bool Equals(object obj) => obj is DocumentPosition p && p.value == value;
        public override int GetHashCode() => value;
        public override string ToString() => value.ToString();
    }

    public class DocumentRange
    {
        public DocumentRange(DocumentPosition start, DocumentPosition end) { Start = start; End = end; }
        internal DocumentRange(int start, int end, Document owner = null) : this(new DocumentPosition(Math.Min(start, end)), new DocumentPosition(Math.Max(start, end))) { Owner = owner; }
        internal Document Owner { get; }
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length => End.ToInt() - Start.ToInt();
        public bool Contains(DocumentPosition pos) => pos.ToInt() >= Start.ToInt() && pos.ToInt() <= End.ToInt();
    }

    public class PlainTextDocumentExporterOptions
    {
        public bool ExportBulletsAndNumbering { get; set; } = true;
        public bool ExportHiddenText { get; set; }
    }

    /// <summary>A named paragraph style.</summary>
    public class ParagraphStyle
    {
        internal ParagraphStyle(M.ParagraphStyle model) { Model = model; }
        internal M.ParagraphStyle Model { get; }
        public string Name { get => Model.StyleName; set => Model.StyleName = value; }
        public string FontName { get => Model.CharacterProperties.FontName; set => Model.CharacterProperties.FontName = value; }
        public float? FontSize { get => Model.CharacterProperties.FontSize; set => Model.CharacterProperties.FontSize = value; }
        public bool? Bold { get => Model.CharacterProperties.Bold; set => Model.CharacterProperties.Bold = value ?? false; }
        public bool? Italic { get => Model.CharacterProperties.Italic; set => Model.CharacterProperties.Italic = value ?? false; }
        public Color? ForeColor { get => Model.CharacterProperties.ForeColor; set => Model.CharacterProperties.ForeColor = value; }
        public float? SpacingBefore { get => Model.SpacingBefore; set => Model.SpacingBefore = value; }
        public ParagraphStyle NextStyle
        {
            get => Model.NextParagraphStyle == null ? null : new ParagraphStyle(Model.NextParagraphStyle);
            set => Model.NextParagraphStyle = value?.Model;
        }
        public override bool Equals(object obj) => obj is ParagraphStyle s && s.Model == Model;
        public override int GetHashCode() => Model.GetHashCode();
    }

    public class ParagraphStyleCollection : IEnumerable<ParagraphStyle>
    {
        private readonly M.DocumentModel model;
        internal ParagraphStyleCollection(M.DocumentModel model) { this.model = model; }
        public ParagraphStyle this[string name] { get { var s = model.ParagraphStyles[name]; return s == null ? null : new ParagraphStyle(s); } }
        public ParagraphStyle this[int index] => new ParagraphStyle(model.ParagraphStyles[index]);
        public int Count => model.ParagraphStyles.Count;
        public ParagraphStyle CreateNew() => new ParagraphStyle(new M.ParagraphStyle(model, string.Empty));
        public void Add(ParagraphStyle style) { if (!model.ParagraphStyles.Contains(style.Model)) model.ParagraphStyles.Add(style.Model); }
        public IEnumerator<ParagraphStyle> GetEnumerator() => model.ParagraphStyles.Select(s => new ParagraphStyle(s)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CharacterPropertiesBase
    {
        private readonly M.CharacterFormatting formatting;
        internal CharacterPropertiesBase(M.CharacterFormatting formatting) { this.formatting = formatting; }
        public string FontName { get => formatting.FontName; set => formatting.FontName = value; }
        public float? FontSize { get => formatting.FontSize; set => formatting.FontSize = value; }
        public bool? Bold { get => formatting.Bold; set => formatting.Bold = value ?? false; }
        public bool? Italic { get => formatting.Italic; set => formatting.Italic = value ?? false; }
        public Color? ForeColor { get => formatting.ForeColor; set => formatting.ForeColor = value; }
    }

    public class ListLevel
    {
        private readonly M.ListLevelProperties level;
        internal ListLevel(M.ListLevelProperties level) { this.level = level; CharacterProperties = new CharacterPropertiesBase(level.CharacterProperties); }
        public string DisplayFormatString { get => level.DisplayFormatString; set => level.DisplayFormatString = value; }
        public CharacterPropertiesBase CharacterProperties { get; }
    }

    public class ListLevelCollection
    {
        private readonly M.AbstractNumberingList list;
        internal ListLevelCollection(M.AbstractNumberingList list) { this.list = list; }
        public ListLevel this[int index] => new ListLevel(list.Levels[index]);
        public int Count => list.Levels.Count;
    }

    public class AbstractNumberingList
    {
        internal AbstractNumberingList(M.AbstractNumberingList model) { Model = model; Levels = new ListLevelCollection(model); }
        internal M.AbstractNumberingList Model { get; }
        public NumberingType NumberingType => (NumberingType)(int)Model.NumberingType;
        public ListLevelCollection Levels { get; }
    }

    public class TemplateAbstractNumberingList : AbstractNumberingList
    {
        internal TemplateAbstractNumberingList(M.AbstractNumberingList model) : base(model) { }
    }

    public class AbstractNumberingListCollection
    {
        private readonly M.DocumentModel model;
        internal AbstractNumberingListCollection(M.DocumentModel model) { this.model = model; }
        public int Count => model.AbstractNumberingLists.Count;
        public AbstractNumberingList this[int index] => new AbstractNumberingList(model.AbstractNumberingLists[index]);
        public TemplateAbstractNumberingList BulletedListTemplate => new TemplateAbstractNumberingList(model.AbstractNumberingLists.First(a => a.NumberingType == M.NumberingType.Bullet));
        public TemplateAbstractNumberingList NumberedListTemplate => new TemplateAbstractNumberingList(model.AbstractNumberingLists.First(a => a.NumberingType == M.NumberingType.Simple));
    }

    public class NumberingList
    {
        internal NumberingList(M.NumberingList model) { Model = model; }
        internal M.NumberingList Model { get; }
        public NumberingType NumberingType => (NumberingType)(int)Model.NumberingType;
        public int AbstractNumberingListIndex => Model.AbstractNumberingListIndex;
    }

    public class NumberingListCollection : IEnumerable<NumberingList>
    {
        private readonly M.DocumentModel model;
        internal NumberingListCollection(M.DocumentModel model) { this.model = model; }
        public int Count => model.NumberingLists.Count;
        public NumberingList this[int index] => new NumberingList(model.NumberingLists[index]);
        public IEnumerator<NumberingList> GetEnumerator() => model.NumberingLists.Select(n => new NumberingList(n)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A paragraph of the document.</summary>
    public class Paragraph
    {
        private const float TwipsPerDocumentUnit = 1440f / 300f;
        internal Paragraph(Document document, M.Paragraph model) { Document = document; Model = model; }
        internal Document Document { get; }
        internal M.Paragraph Model { get; }
        public int Index => Model.Index.ToInt();
        public DocumentRange Range
        {
            get { int start = Model.LogPosition; return new DocumentRange(start, start + Model.Length); }
        }
        public bool IsInList => Model.IsInList();
        public int ListIndex => Model.NumberingListIndex.ToInt() >= 0 ? Model.NumberingListIndex.ToInt() : -1;
        public int ListLevel { get => Model.IsInList() ? Model.ListLevelIndex : -1; set => Model.ListLevelIndex = value; }
        public int OutlineLevel { get => Model.OutlineLevel; set { Model.OutlineLevel = value; Document.Changed(); } }
        public float LeftIndent { get => Model.LeftIndent / TwipsPerDocumentUnit; set { Model.LeftIndent = (int)Math.Round(value * TwipsPerDocumentUnit); Document.Changed(); } }
        public float FirstLineIndent { get => Model.FirstLineIndent / TwipsPerDocumentUnit; set { Model.FirstLineIndent = (int)Math.Round(value * TwipsPerDocumentUnit); Document.Changed(); } }
        public float RightIndent { get => Model.RightIndent / TwipsPerDocumentUnit; set { Model.RightIndent = (int)Math.Round(value * TwipsPerDocumentUnit); Document.Changed(); } }
        public ParagraphStyle Style
        {
            get => Model.ParagraphStyle == null ? null : new ParagraphStyle(Model.ParagraphStyle);
            set { Model.ParagraphStyle = value?.Model; Document.Changed(); }
        }
        public override bool Equals(object obj) => obj is Paragraph p && p.Model == Model;
        public override int GetHashCode() => Model.GetHashCode();
    }

    public class ReadOnlyParagraphCollection : IEnumerable<Paragraph>
    {
        protected readonly Document document;
        private readonly List<M.Paragraph> items;
        internal ReadOnlyParagraphCollection(Document document, IEnumerable<M.Paragraph> items) { this.document = document; this.items = items?.ToList(); }
        protected virtual IList<M.Paragraph> Items => items;
        public int Count => Items.Count;
        public Paragraph this[int index] => new Paragraph(document, Items[index]);
        public IEnumerator<Paragraph> GetEnumerator() => Items.ToList().Select(p => new Paragraph(document, p)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ParagraphCollection : ReadOnlyParagraphCollection
    {
        internal ParagraphCollection(Document document) : base(document, null) { }
        protected override IList<M.Paragraph> Items => document.Model.MainPieceTable.Paragraphs;
        public Paragraph Get(DocumentPosition pos) => new Paragraph(document, document.Model.MainPieceTable.FindParagraph(pos.ToInt(), out _));
        public ReadOnlyParagraphCollection Get(DocumentRange range)
        {
            var table = document.Model.MainPieceTable;
            var first = table.FindParagraph(range.Start.ToInt(), out _);
            var last = table.FindParagraph(Math.Max(range.Start.ToInt(), range.End.ToInt() - (range.Length > 0 ? 1 : 0)), out _);
            int a = table.Paragraphs.IndexOf(first), b = table.Paragraphs.IndexOf(last);
            return new ReadOnlyParagraphCollection(document, table.Paragraphs.Skip(a).Take(b - a + 1));
        }
        /// <summary>Inserts a paragraph mark at the position.</summary>
        public Paragraph Insert(DocumentPosition pos)
        {
            document.Model.History.Snapshot();
            var table = document.Model.MainPieceTable;
            var p = table.FindParagraph(pos.ToInt(), out int offset);
            table.SplitParagraph(p, offset);
            document.Changed();
            return new Paragraph(document, p);
        }
    }

    public class Hyperlink
    {
        private readonly Document document;
        internal Hyperlink(Document document, int start, int end, string uri) { this.document = document; Range = new DocumentRange(start, end); uriValue = uri; }
        private string uriValue;
        public DocumentRange Range { get; }
        public string NavigateUri
        {
            get => uriValue;
            set { uriValue = value; document.SetHyperlink(Range.Start.ToInt(), Range.End.ToInt(), value ?? string.Empty); }
        }
        /// <summary>
        /// The tooltip is kept only on this wrapper object and is never written to the document, so
        /// a Hyperlink later read from Document.Hyperlinks has a null ToolTip; in DevExpress the
        /// tooltip is stored with the hyperlink in the document.
        /// </summary>
        public string ToolTip { get; set; }
    }

    public class ReadOnlyHyperlinkCollection : IEnumerable<Hyperlink>
    {
        protected readonly List<Hyperlink> list;
        internal ReadOnlyHyperlinkCollection(IEnumerable<Hyperlink> items) { list = items.ToList(); }
        public int Count => list.Count;
        public Hyperlink this[int index] => list[index];
        public IEnumerator<Hyperlink> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class HyperlinkCollection : IEnumerable<Hyperlink>
    {
        private readonly Document document;
        internal HyperlinkCollection(Document document) { this.document = document; }
        private List<Hyperlink> All => document.FindHyperlinks();
        public int Count => All.Count;
        public Hyperlink this[int index] => All[index];
        public ReadOnlyHyperlinkCollection Get(DocumentRange range) => new ReadOnlyHyperlinkCollection(All.Where(h => h.Range.Start.ToInt() >= range.Start.ToInt() && h.Range.End.ToInt() <= range.End.ToInt() && range.Length > 0));
        public Hyperlink Create(DocumentRange range)
        {
            document.SetHyperlink(range.Start.ToInt(), range.End.ToInt(), string.Empty);
            return new Hyperlink(document, range.Start.ToInt(), range.End.ToInt(), string.Empty);
        }
        public void Remove(Hyperlink hyperlink) => document.SetHyperlink(hyperlink.Range.Start.ToInt(), hyperlink.Range.End.ToInt(), null);
        public IEnumerator<Hyperlink> GetEnumerator() => All.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IRegexSearchResult
    {
        bool FindNext();
        DocumentRange CurrentResult { get; }
        Match Match { get; }
    }

    internal class RegexSearchResult : IRegexSearchResult
    {
        private readonly List<(int start, int end, Match match)> matches = new List<(int, int, Match)>();
        private int index = -1;
        public RegexSearchResult(Document document, Regex regex)
        {
            // Searches each paragraph's text; positions are document positions.
            foreach (var p in document.Model.MainPieceTable.Paragraphs)
            {
                int start = p.LogPosition;
                foreach (Match m in regex.Matches(p.Text)) matches.Add((start + m.Index, start + m.Index + m.Length, m));
            }
        }
        public bool FindNext() => ++index < matches.Count;
        public DocumentRange CurrentResult => index >= 0 && index < matches.Count ? new DocumentRange(matches[index].start, matches[index].end) : null;
        public Match Match => index >= 0 && index < matches.Count ? matches[index].match : null;
    }

    /// <summary>The document shown by a rich edit control.</summary>
    public class Document
    {
        private int updateLevel;
        internal Document(M.DocumentModel model) { Model = model; Paragraphs = new ParagraphCollection(this); }
        internal M.DocumentModel Model { get; }
        internal event EventHandler SelectionMoved;

        public ParagraphCollection Paragraphs { get; }
        public ParagraphStyleCollection ParagraphStyles => new ParagraphStyleCollection(Model);
        public NumberingListCollection NumberingLists => new NumberingListCollection(Model);
        public AbstractNumberingListCollection AbstractNumberingLists => new AbstractNumberingListCollection(Model);
        public HyperlinkCollection Hyperlinks => new HyperlinkCollection(this);
        public bool IsEmpty => Model.IsEmpty;
        public DocumentRange Range => new DocumentRange(0, Model.MainPieceTable.DocumentEndLogPosition + 1, this);

        public string Text
        {
            get => Model.MainPieceTable.GetText(0, Model.MainPieceTable.DocumentEndLogPosition);
            set
            {
                Model.History.Snapshot();
                Model.ClearDocument();
                Model.MainPieceTable.InsertText(0, value ?? string.Empty);
                Changed();
            }
        }

        public DocumentRange Selection
        {
            get => new DocumentRange(Model.Selection.NormalizedStart, Model.Selection.NormalizedEnd, this);
            set
            {
                Model.Selection.Start = value?.Start.ToInt() ?? 0;
                Model.Selection.End = value?.End.ToInt() ?? 0;
                SelectionMoved?.Invoke(this, EventArgs.Empty);
            }
        }

        public DocumentPosition CaretPosition
        {
            get => new DocumentPosition(Model.Selection.End);
            set
            {
                Model.Selection.Start = Model.Selection.End = value?.ToInt() ?? 0;
                SelectionMoved?.Invoke(this, EventArgs.Empty);
            }
        }

        public DocumentPosition CreatePosition(int position) => new DocumentPosition(Math.Max(0, Math.Min(position, Model.MainPieceTable.DocumentEndLogPosition)));
        public DocumentRange CreateRange(DocumentPosition start, int length) => new DocumentRange(start.ToInt(), start.ToInt() + length, this);
        public DocumentRange CreateRange(int start, int length) => new DocumentRange(start, start + length, this);

        public string GetText(DocumentRange range) => GetText(range, new PlainTextDocumentExporterOptions());
        /// <summary>
        /// Both overloads ignore the options argument, so ExportBulletsAndNumbering and
        /// ExportHiddenText have no effect here and only the text of the runs comes back, with a
        /// trailing paragraph mark dropped when the range runs past the document end; DevExpress
        /// applies these options when exporting plain text, adding list marks and hidden text as
        /// they request.
        /// </summary>
        public string GetText(DocumentRange range, PlainTextDocumentExporterOptions options)
        {
            var text = Model.MainPieceTable.GetText(range.Start.ToInt(), range.End.ToInt());
            return text.EndsWith("\r\n") && range.End.ToInt() > Model.MainPieceTable.DocumentEndLogPosition ? text.Substring(0, text.Length - 2) : text;
        }

        public void Replace(DocumentRange range, string text)
        {
            Model.History.Snapshot();
            Model.MainPieceTable.DeleteContent(range.Start.ToInt(), range.Length);
            Model.MainPieceTable.InsertText(range.Start.ToInt(), text);
            Changed();
        }

        public void InsertText(DocumentPosition pos, string text)
        {
            Model.History.Snapshot();
            Model.MainPieceTable.InsertText(pos.ToInt(), text);
            Changed();
        }

        public void Delete(DocumentRange range)
        {
            Model.History.Snapshot();
            Model.MainPieceTable.DeleteContent(range.Start.ToInt(), range.Length);
            Changed();
        }

        public IRegexSearchResult StartSearch(Regex regex) => new RegexSearchResult(this, regex);

        public void BeginUpdate() { updateLevel++; Model.BeginUpdate(); }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; Model.EndUpdate(); }

        internal void Changed() => Model.OnContentChanged();

        /// <summary>Marks [start, end) as a hyperlink to uri (null removes the link).</summary>
        internal void SetHyperlink(int start, int end, string uri)
        {
            var table = Model.MainPieceTable;
            foreach (var p in table.Paragraphs)
            {
                int ps = p.LogPosition, pe = ps + p.Text.Length;
                int s = Math.Max(start, ps), e = Math.Min(end, pe);
                if (s >= e) continue;
                foreach (var run in p.RunsIn(s - ps, e - ps)) run.Hyperlink = uri;
                p.Normalize();
            }
            Changed();
        }

        internal List<Hyperlink> FindHyperlinks()
        {
            var result = new List<Hyperlink>();
            foreach (var p in Model.MainPieceTable.Paragraphs)
            {
                int pos = p.LogPosition;
                int start = -1;
                string uri = null;
                foreach (var run in p.Runs)
                {
                    if (run.Hyperlink != uri)
                    {
                        if (uri != null) result.Add(new Hyperlink(this, start, pos, uri));
                        uri = run.Hyperlink;
                        start = pos;
                    }
                    pos += run.Text.Length;
                }
                if (uri != null) result.Add(new Hyperlink(this, start, pos, uri));
            }
            return result;
        }
    }

    // ---- document walking ----

    public interface IDocumentVisitor
    {
        void Visit(DocumentText text);
        void Visit(DocumentParagraphStart paragraphStart);
        void Visit(DocumentParagraphEnd paragraphEnd);
        void Visit(DocumentHyperlinkStart hyperlinkStart);
        void Visit(DocumentHyperlinkEnd hyperlinkEnd);
    }

    /// <summary>A visitor that does nothing for each element until overridden.</summary>
    public abstract class DocumentVisitorBase : IDocumentVisitor
    {
        public virtual void Visit(DocumentText text) { }
        public virtual void Visit(DocumentParagraphStart paragraphStart) { }
        public virtual void Visit(DocumentParagraphEnd paragraphEnd) { }
        public virtual void Visit(DocumentHyperlinkStart hyperlinkStart) { }
        public virtual void Visit(DocumentHyperlinkEnd hyperlinkEnd) { }
    }

    public abstract class DocumentElementBase
    {
        protected DocumentElementBase(int position, int length) { Position = position; Length = length; }
        public int Position { get; }
        public int Length { get; }
        public abstract void Accept(IDocumentVisitor visitor);
    }

    /// <summary>Character formatting of a piece of text.</summary>
    public class DocumentRunProperties
    {
        internal DocumentRunProperties(M.CharacterFormatting f)
        {
            FontName = f.FontName; FontSize = f.FontSize; Bold = f.Bold; Italic = f.Italic; Strikeout = f.Strikeout; Underline = f.Underline; ForeColor = f.ForeColor;
        }
        public string FontName { get; }
        public float? FontSize { get; }
        public bool Bold { get; }
        public bool Italic { get; }
        public bool Strikeout { get; }
        public bool Underline { get; }
        public Color? ForeColor { get; }
    }

    public class DocumentText : DocumentElementBase
    {
        internal DocumentText(int position, string text, M.CharacterFormatting formatting) : base(position, text.Length) { Text = text; TextProperties = new DocumentRunProperties(formatting); }
        public string Text { get; }
        public DocumentRunProperties TextProperties { get; }
        public override void Accept(IDocumentVisitor visitor) => visitor.Visit(this);
    }

    public class DocumentParagraphStart : DocumentElementBase
    {
        internal DocumentParagraphStart(int position, Paragraph paragraph) : base(position, 0) { Paragraph = paragraph; }
        public Paragraph Paragraph { get; }
        public int ParagraphIndex => Paragraph.Index;
        public override void Accept(IDocumentVisitor visitor) => visitor.Visit(this);
    }

    public class DocumentParagraphEnd : DocumentElementBase
    {
        internal DocumentParagraphEnd(int position, Paragraph paragraph) : base(position, 1) { Paragraph = paragraph; }
        public Paragraph Paragraph { get; }
        public override void Accept(IDocumentVisitor visitor) => visitor.Visit(this);
    }

    public class DocumentHyperlinkStart : DocumentElementBase
    {
        internal DocumentHyperlinkStart(int position, string uri) : base(position, 0) { NavigateUri = uri; }
        public string NavigateUri { get; }
        public override void Accept(IDocumentVisitor visitor) => visitor.Visit(this);
    }

    public class DocumentHyperlinkEnd : DocumentElementBase
    {
        internal DocumentHyperlinkEnd(int position, string uri) : base(position, 0) { NavigateUri = uri; }
        public string NavigateUri { get; }
        public override void Accept(IDocumentVisitor visitor) => visitor.Visit(this);
    }

    /// <summary>Walks the elements of a document (or a range of it) in order.</summary>
    public class DocumentIterator
    {
        /// <summary>
        /// This stub only ever yields paragraph starts and ends, text and hyperlink starts and
        /// ends, whereas the DevExpress iterator also walks other element kinds such as pictures,
        /// fields and bookmarks.
        /// </summary>
        private readonly List<DocumentElementBase> elements = new List<DocumentElementBase>();
        private int index = -1;

        /// <summary>
        /// The visibleTextOnly flag is ignored in both constructors, so text is never filtered by
        /// visibility; in DevExpress passing true skips hidden text.
        /// </summary>
        public DocumentIterator(Document document, bool visibleTextOnly) : this(document, document.Range) { }
        public DocumentIterator(DocumentRange range, bool visibleTextOnly) : this(range.Owner, range) { }

        private DocumentIterator(Document document, DocumentRange range)
        {
            if (document == null) return;
            int from = range.Start.ToInt(), to = range.End.ToInt();
            foreach (var p in document.Model.MainPieceTable.Paragraphs)
            {
                int ps = p.LogPosition, pe = ps + p.Length;
                if (pe <= from || ps >= to) continue;
                var paragraph = new Paragraph(document, p);
                elements.Add(new DocumentParagraphStart(ps, paragraph));
                int pos = ps;
                string uri = null;
                foreach (var run in p.Runs)
                {
                    int rs = Math.Max(pos, from), re = Math.Min(pos + run.Text.Length, to);
                    if (run.Hyperlink != uri)
                    {
                        if (uri != null) elements.Add(new DocumentHyperlinkEnd(rs, uri));
                        uri = run.Hyperlink;
                        if (uri != null && rs < re) elements.Add(new DocumentHyperlinkStart(rs, uri));
                        else if (uri != null) uri = null;
                    }
                    if (rs < re) elements.Add(new DocumentText(rs, run.Text.Substring(rs - pos, re - rs), run.Formatting));
                    pos += run.Text.Length;
                }
                if (uri != null) elements.Add(new DocumentHyperlinkEnd(pos, uri));
                if (pe - 1 < to) elements.Add(new DocumentParagraphEnd(pe - 1, paragraph));
            }
        }

        public DocumentElementBase Current => index >= 0 && index < elements.Count ? elements[index] : null;
        public bool MoveNext() => ++index < elements.Count;
        public void Reset() => index = -1;
    }
}
