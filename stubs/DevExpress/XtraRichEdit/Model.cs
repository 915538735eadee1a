// Stand-in for the DevExpress XtraRichEdit document model (not the real library): written from what this project calls.
// A document is a list of paragraphs; each paragraph holds text runs with character formatting and
// paragraph properties (indents in twips, outline level, style, list membership). Positions count one
// character per paragraph mark.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace DevExpress.XtraRichEdit.Model
{
    public enum ParagraphFirstLineIndent { None, Indented, Hanging }
    public enum NumberingType { MultiLevel, Simple, Bullet }

    public class CharacterFormatting
    {
        public string FontName { get; set; }
        public float? FontSize { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Strikeout { get; set; }
        public bool Underline { get; set; }
        public Color? ForeColor { get; set; }
        public CharacterFormatting Clone() => (CharacterFormatting)MemberwiseClone();
        public bool SameAs(CharacterFormatting o) => o != null && FontName == o.FontName && FontSize == o.FontSize && Bold == o.Bold && Italic == o.Italic && Strikeout == o.Strikeout && Underline == o.Underline && ForeColor == o.ForeColor;
    }

    public class TextRun
    {
        public TextRun(string text, CharacterFormatting formatting, string hyperlink = null) { Text = text ?? string.Empty; Formatting = formatting ?? new CharacterFormatting(); Hyperlink = hyperlink; }
        public string Text { get; set; }
        public CharacterFormatting Formatting { get; set; }
        /// <summary>Target of the hyperlink this run belongs to (null if none).</summary>
        public string Hyperlink { get; set; }
        public TextRun Clone() => new TextRun(Text, Formatting.Clone(), Hyperlink);
    }

    public struct ParagraphIndex : IComparable<ParagraphIndex>, DevExpress.Utils.IConvertToInt<ParagraphIndex>
    {
        private readonly int value;
        public ParagraphIndex(int value) { this.value = value; }
        public static readonly ParagraphIndex Zero = new ParagraphIndex(0);
        public int ToInt() => value;
        public ParagraphIndex FromInt(int v) => new ParagraphIndex(v);
        public int CompareTo(ParagraphIndex other) => value.CompareTo(other.value);
        public static ParagraphIndex operator ++(ParagraphIndex i) => new ParagraphIndex(i.value + 1);
        public static ParagraphIndex operator --(ParagraphIndex i) => new ParagraphIndex(i.value - 1);
        public static ParagraphIndex operator +(ParagraphIndex i, int d) => new ParagraphIndex(i.value + d);
        public static ParagraphIndex operator -(ParagraphIndex i, int d) => new ParagraphIndex(i.value - d);
        public static bool operator <(ParagraphIndex a, ParagraphIndex b) => a.value < b.value;
        public static bool operator >(ParagraphIndex a, ParagraphIndex b) => a.value > b.value;
        public static bool operator <=(ParagraphIndex a, ParagraphIndex b) => a.value <= b.value;
        public static bool operator >=(ParagraphIndex a, ParagraphIndex b) => a.value >= b.value;
        public static bool operator ==(ParagraphIndex a, ParagraphIndex b) => a.value == b.value;
        public static bool operator !=(ParagraphIndex a, ParagraphIndex b) => a.value != b.value;
        public override bool Equals(object obj) => obj is ParagraphIndex p && p.value == value;
        public override int GetHashCode() => value;
        public override string ToString() => value.ToString();
    }

    public struct NumberingListIndex : DevExpress.Utils.IConvertToInt<NumberingListIndex>
    {
        private readonly int value;
        public NumberingListIndex(int value) { this.value = value; }
        public static readonly NumberingListIndex ListIndexNotSetted = new NumberingListIndex(-1);
        public static readonly NumberingListIndex NoNumberingList = new NumberingListIndex(-2);
        public int ToInt() => value;
        public NumberingListIndex FromInt(int v) => new NumberingListIndex(v);
        public static bool operator ==(NumberingListIndex a, NumberingListIndex b) => a.value == b.value;
        public static bool operator !=(NumberingListIndex a, NumberingListIndex b) => a.value != b.value;
        public override bool Equals(object obj) => obj is NumberingListIndex n && n.value == value;
        public override int GetHashCode() => value;
    }

    /// <summary>A position in the document: a character offset.</summary>
    public class DocumentModelPosition
    {
        public DocumentModelPosition(PieceTable pieceTable, int logPosition) { PieceTable = pieceTable; LogPosition = logPosition; }
        public PieceTable PieceTable { get; }
        public int LogPosition { get; }
    }

    public class ParagraphStyle
    {
        public ParagraphStyle(DocumentModel model, string name) { DocumentModel = model; StyleName = name; }
        public DocumentModel DocumentModel { get; }
        public string StyleName { get; set; }
        /// <summary>
        /// Here LocalizedStyleName simply returns StyleName. In DevExpress, built-in styles get
        /// display names translated to the UI culture.
        /// </summary>
        public string LocalizedStyleName => StyleName;
        public CharacterFormatting CharacterProperties { get; } = new CharacterFormatting();
        public float? SpacingBefore { get; set; }
        public ParagraphStyle NextParagraphStyle { get; set; }
        public int OutlineLevel { get; set; }
        public bool Deleted { get; set; }
        public override string ToString() => StyleName;
    }

    public class ParagraphStyleCollection : List<ParagraphStyle>
    {
        public ParagraphStyle this[string name] => this.FirstOrDefault(s => s.StyleName == name);
        public int GetStyleIndexByName(string name) => FindIndex(s => s.StyleName == name);
    }

    public class ListLevelProperties
    {
        public string DisplayFormatString { get; set; }
        public CharacterFormatting CharacterProperties { get; } = new CharacterFormatting();
        public int LeftIndent { get; set; }
        public int FirstLineIndent { get; set; }
    }

    /// <summary>The level formats of a list.</summary>
    public class AbstractNumberingList
    {
        public AbstractNumberingList(DocumentModel model, NumberingType type)
        {
            DocumentModel = model;
            NumberingType = type;
            for (int i = 0; i < 9; i++)
                Levels.Add(new ListLevelProperties
                {
                    DisplayFormatString = type == NumberingType.Bullet ? "\u00B7" : "%" + (i + 1) + ".",
                    LeftIndent = (i + 1) * 720,
                    FirstLineIndent = 360
                });
        }
        public DocumentModel DocumentModel { get; }
        public NumberingType NumberingType { get; set; }
        public List<ListLevelProperties> Levels { get; } = new List<ListLevelProperties>();
    }

    public class NumberingList
    {
        public NumberingList(DocumentModel model, int abstractIndex) { DocumentModel = model; AbstractNumberingListIndex = abstractIndex; }
        public DocumentModel DocumentModel { get; }
        public int AbstractNumberingListIndex { get; }
        public AbstractNumberingList AbstractNumberingList => DocumentModel.AbstractNumberingLists[AbstractNumberingListIndex];
        public NumberingType NumberingType => AbstractNumberingList.NumberingType;
    }

    public class Paragraph
    {
        public Paragraph(PieceTable pieceTable) { PieceTable = pieceTable; }
        public PieceTable PieceTable { get; internal set; }
        public DocumentModel DocumentModel => PieceTable.DocumentModel;
        public List<TextRun> Runs { get; } = new List<TextRun>();
        public int LeftIndent { get; set; }
        public int FirstLineIndent { get; set; }
        public ParagraphFirstLineIndent FirstLineIndentType { get; set; }
        public int RightIndent { get; set; }
        public int SpacingBefore { get; set; }
        public int SpacingAfter { get; set; }
        public int OutlineLevel { get; set; }
        public ParagraphStyle ParagraphStyle { get; set; }
        public NumberingListIndex NumberingListIndex { get; set; } = NumberingListIndex.NoNumberingList;
        public int ListLevelIndex { get; set; }
        public string Text => string.Concat(Runs.Select(r => r.Text));
        public int Length => Text.Length + 1;
        public ParagraphIndex Index => new ParagraphIndex(PieceTable.Paragraphs.IndexOf(this));
        public int LogPosition => PieceTable.GetStart(this);
        public bool IsInList() => NumberingListIndex.ToInt() >= 0;

        public Paragraph Clone(PieceTable owner)
        {
            var copy = new Paragraph(owner)
            {
                LeftIndent = LeftIndent, FirstLineIndent = FirstLineIndent, FirstLineIndentType = FirstLineIndentType, RightIndent = RightIndent,
                SpacingBefore = SpacingBefore, SpacingAfter = SpacingAfter, OutlineLevel = OutlineLevel, ParagraphStyle = ParagraphStyle,
                NumberingListIndex = NumberingListIndex, ListLevelIndex = ListLevelIndex
            };
            copy.Runs.AddRange(Runs.Select(r => r.Clone()));
            return copy;
        }

        /// <summary>Merges neighbouring runs with equal formatting and drops empty runs.</summary>
        internal void Normalize()
        {
            for (int i = Runs.Count - 1; i >= 0; i--)
            {
                if (Runs[i].Text.Length == 0 && Runs.Count > 1) { Runs.RemoveAt(i); continue; }
                if (i > 0 && Runs[i - 1].Formatting.SameAs(Runs[i].Formatting) && Runs[i - 1].Hyperlink == Runs[i].Hyperlink)
                {
                    Runs[i - 1].Text += Runs[i].Text;
                    Runs.RemoveAt(i);
                }
            }
        }

        /// <summary>Splits runs so that a run boundary falls at the given offset inside the paragraph.</summary>
        internal int SplitAt(int offset)
        {
            int pos = 0;
            for (int i = 0; i < Runs.Count; i++)
            {
                var run = Runs[i];
                if (offset == pos) return i;
                if (offset < pos + run.Text.Length)
                {
                    var tail = new TextRun(run.Text.Substring(offset - pos), run.Formatting.Clone(), run.Hyperlink);
                    run.Text = run.Text.Substring(0, offset - pos);
                    Runs.Insert(i + 1, tail);
                    return i + 1;
                }
                pos += run.Text.Length;
            }
            return Runs.Count;
        }

        /// <summary>The runs covering [from, to) inside the paragraph (split as needed).</summary>
        internal List<TextRun> RunsIn(int from, int to)
        {
            int last = SplitAt(Math.Min(to, Text.Length));
            int first = SplitAt(Math.Max(0, from));
            last = SplitAt(Math.Min(to, Text.Length));
            return Runs.Skip(first).Take(last - first).ToList();
        }
    }

    public class ParagraphCollection : List<Paragraph>
    {
        public Paragraph this[ParagraphIndex index] => this[index.ToInt()];
        public ParagraphIndex Last => new ParagraphIndex(Count - 1);
    }

    /// <summary>The main text of a document.</summary>
    public class PieceTable
    {
        public PieceTable(DocumentModel model) { DocumentModel = model; Paragraphs.Add(NewParagraph()); }
        public DocumentModel DocumentModel { get; }
        public ParagraphCollection Paragraphs { get; } = new ParagraphCollection();

        internal Paragraph NewParagraph()
        {
            var p = new Paragraph(this) { ParagraphStyle = DocumentModel.ParagraphStyles.FirstOrDefault() };
            p.Runs.Add(new TextRun(string.Empty, new CharacterFormatting()));
            return p;
        }

        public int GetStart(Paragraph paragraph)
        {
            int pos = 0;
            foreach (var p in Paragraphs)
            {
                if (p == paragraph) return pos;
                pos += p.Length;
            }
            return pos;
        }

        public int DocumentEndLogPosition => Paragraphs.Sum(p => p.Length) - 1;

        /// <summary>The paragraph holding a position and the offset inside it.</summary>
        public Paragraph FindParagraph(int position, out int offset)
        {
            int pos = 0;
            foreach (var p in Paragraphs)
            {
                if (position < pos + p.Length) { offset = position - pos; return p; }
                pos += p.Length;
            }
            var last = Paragraphs[Paragraphs.Count - 1];
            offset = last.Text.Length;
            return last;
        }

        public string GetText(int start, int end)
        {
            var sb = new StringBuilder();
            int pos = 0;
            foreach (var p in Paragraphs)
            {
                string text = p.Text + "\r";
                int ps = pos, pe = pos + p.Length;
                int s = Math.Max(start, ps), e = Math.Min(end, pe);
                if (s < e)
                {
                    string part = text.Substring(s - ps, e - s);
                    sb.Append(part.EndsWith("\r") ? part.Substring(0, part.Length - 1) + "\r\n" : part);
                }
                pos = pe;
            }
            return sb.ToString();
        }

        public void InsertText(int position, string text, CharacterFormatting formatting = null)
        {
            if (string.IsNullOrEmpty(text)) return;
            var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            var p = FindParagraph(position, out int offset);
            int runIndex = p.SplitAt(offset);
            var format = formatting ?? (runIndex > 0 ? p.Runs[runIndex - 1].Formatting.Clone() : p.Runs.FirstOrDefault()?.Formatting.Clone() ?? new CharacterFormatting());
            if (lines.Length == 1)
                p.Runs.Insert(runIndex, new TextRun(lines[0], format));
            else
            {
                var tail = SplitParagraph(p, offset);
                p.Runs.Add(new TextRun(lines[0], format.Clone()));
                var prev = p;
                for (int i = 1; i < lines.Length - 1; i++)
                {
                    var middle = prev.Clone(this);
                    middle.Runs.Clear();
                    middle.Runs.Add(new TextRun(lines[i], format.Clone()));
                    Paragraphs.Insert(Paragraphs.IndexOf(prev) + 1, middle);
                    prev = middle;
                }
                tail.Runs.Insert(0, new TextRun(lines[lines.Length - 1], format.Clone()));
            }
            foreach (var para in Paragraphs) para.Normalize();
            DocumentModel.OnContentChanged();
        }

        /// <summary>Splits a paragraph at an offset; the new paragraph keeps the paragraph properties.</summary>
        public Paragraph SplitParagraph(Paragraph p, int offset)
        {
            int index = p.SplitAt(offset);
            var next = p.Clone(this);
            next.Runs.Clear();
            next.Runs.AddRange(p.Runs.Skip(index));
            p.Runs.RemoveRange(index, p.Runs.Count - index);
            if (p.Runs.Count == 0) p.Runs.Add(new TextRun(string.Empty, next.Runs.FirstOrDefault()?.Formatting.Clone()));
            if (next.Runs.Count == 0) next.Runs.Add(new TextRun(string.Empty, p.Runs.Last().Formatting.Clone()));
            Paragraphs.Insert(Paragraphs.IndexOf(p) + 1, next);
            return next;
        }

        public void DeleteContent(int start, int length)
        {
            if (length <= 0) return;
            int end = Math.Min(start + length, DocumentEndLogPosition + 1);
            var first = FindParagraph(start, out int firstOffset);
            var last = FindParagraph(Math.Max(start, end - 1), out int lastOffset);
            int lastEnd = end - GetStart(last);
            if (first == last)
            {
                if (lastEnd > first.Text.Length && first != Paragraphs[Paragraphs.Count - 1])
                {
                    // The paragraph mark is deleted: the next paragraph joins this one.
                    var next = Paragraphs[Paragraphs.IndexOf(first) + 1];
                    RemoveRange(first, firstOffset, first.Text.Length);
                    first.Runs.AddRange(next.Runs);
                    Paragraphs.Remove(next);
                }
                else RemoveRange(first, firstOffset, Math.Min(lastEnd, first.Text.Length));
            }
            else
            {
                RemoveRange(first, firstOffset, first.Text.Length);
                bool lastMarkDeleted = lastEnd > last.Text.Length;
                RemoveRange(last, 0, Math.Min(lastEnd, last.Text.Length));
                int fi = Paragraphs.IndexOf(first), li = Paragraphs.IndexOf(last);
                Paragraphs.RemoveRange(fi + 1, li - fi - 1);
                if (!lastMarkDeleted || li == Paragraphs.Count)
                {
                    first.Runs.AddRange(last.Runs);
                    Paragraphs.Remove(last);
                }
            }
            foreach (var p in Paragraphs) { if (p.Runs.Count == 0) p.Runs.Add(new TextRun(string.Empty, new CharacterFormatting())); p.Normalize(); }
            DocumentModel.OnContentChanged();
        }

        private static void RemoveRange(Paragraph p, int from, int to)
        {
            if (to <= from) return;
            foreach (var run in p.RunsIn(from, to)) p.Runs.Remove(run);
            if (p.Runs.Count == 0) p.Runs.Add(new TextRun(string.Empty, new CharacterFormatting()));
        }

        public void RemoveNumberingFromParagraph(Paragraph paragraph)
        {
            paragraph.NumberingListIndex = NumberingListIndex.NoNumberingList;
            paragraph.ListLevelIndex = 0;
            paragraph.LeftIndent = 0;
            paragraph.FirstLineIndent = 0;
            paragraph.FirstLineIndentType = ParagraphFirstLineIndent.None;
            DocumentModel.OnContentChanged();
        }

        public void AddNumberingListToParagraph(Paragraph paragraph, NumberingListIndex listIndex, int levelIndex)
        {
            paragraph.NumberingListIndex = listIndex;
            paragraph.ListLevelIndex = levelIndex;
            var level = DocumentModel.NumberingLists[listIndex.ToInt()].AbstractNumberingList.Levels[Math.Max(0, Math.Min(8, levelIndex))];
            paragraph.LeftIndent = level.LeftIndent;
            paragraph.FirstLineIndent = level.FirstLineIndent;
            paragraph.FirstLineIndentType = ParagraphFirstLineIndent.Hanging;
            DocumentModel.OnContentChanged();
        }
    }

    public class DocumentSettings
    {
        public int DefaultTabWidth { get; set; } = 720;
    }

    /// <summary>Undo history: snapshots of the paragraphs taken before each change.</summary>
    public class DocumentHistory
    {
        private readonly DocumentModel model;
        private readonly Stack<List<Paragraph>> undo = new Stack<List<Paragraph>>();
        private readonly Stack<List<Paragraph>> redo = new Stack<List<Paragraph>>();
        private int transactionLevel;
        internal DocumentHistory(DocumentModel model) { this.model = model; }
        public bool CanUndo => undo.Count > 0;
        public bool CanRedo => redo.Count > 0;
        public void BeginTransaction()
        {
            if (transactionLevel++ == 0) Snapshot();
        }
        public void EndTransaction() { if (transactionLevel > 0) transactionLevel--; }
        internal void Snapshot()
        {
            if (transactionLevel > 1) return;
            undo.Push(model.CloneParagraphs());
            redo.Clear();
        }
        /// <summary>
        /// Undo and Redo only swap in cloned paragraph lists. Numbering lists, abstract lists and
        /// styles added since the snapshot stay in the model. DevExpress's history reverts every
        /// recorded model change.
        /// </summary>
        public void Undo()
        {
            if (undo.Count == 0) return;
            redo.Push(model.CloneParagraphs());
            model.RestoreParagraphs(undo.Pop());
        }
        public void Redo()
        {
            if (redo.Count == 0) return;
            undo.Push(model.CloneParagraphs());
            model.RestoreParagraphs(redo.Pop());
        }
        public void Clear() { undo.Clear(); redo.Clear(); }
    }

    public class DocumentModelSelection
    {
        private readonly DocumentModel model;
        internal DocumentModelSelection(DocumentModel model) { this.model = model; }
        public int Start { get; set; }
        public int End { get; set; }
        public int NormalizedStart => Math.Min(Start, End);
        public int NormalizedEnd => Math.Max(Start, End);
        public int Length => NormalizedEnd - NormalizedStart;
        public List<Paragraph> GetSelectedParagraphs()
        {
            var table = model.MainPieceTable;
            var first = table.FindParagraph(NormalizedStart, out _);
            var last = table.FindParagraph(Math.Max(NormalizedStart, NormalizedEnd - (Length > 0 ? 1 : 0)), out _);
            int a = table.Paragraphs.IndexOf(first), b = table.Paragraphs.IndexOf(last);
            return table.Paragraphs.Skip(a).Take(b - a + 1).ToList();
        }
    }

    public class InvalidFormatExceptionEventArgs : EventArgs
    {
        public InvalidFormatExceptionEventArgs(Exception e) { Exception = e; }
        public Exception Exception { get; }
    }

    /// <summary>The document: paragraphs, styles, lists, selection and history.</summary>
    public class DocumentModel
    {
        private int updateLevel;
        private bool changedDuringUpdate;

        public DocumentModel()
        {
            var normal = new ParagraphStyle(this, "Normal");
            ParagraphStyles.Add(normal);
            MainPieceTable = new PieceTable(this);
            AbstractNumberingLists.Add(new AbstractNumberingList(this, NumberingType.Bullet));
            AbstractNumberingLists.Add(new AbstractNumberingList(this, NumberingType.Simple));
            History = new DocumentHistory(this);
            Selection = new DocumentModelSelection(this);
        }

        public PieceTable MainPieceTable { get; private set; }
        /// <summary>
        /// ActivePieceTable always returns the main text in this stub. In DevExpress it follows the
        /// part being edited, such as a header or footer, and differs from MainPieceTable while
        /// that part is active.
        /// </summary>
        public PieceTable ActivePieceTable => MainPieceTable;
        public ParagraphStyleCollection ParagraphStyles { get; } = new ParagraphStyleCollection();
        public List<AbstractNumberingList> AbstractNumberingLists { get; } = new List<AbstractNumberingList>();
        public List<NumberingList> NumberingLists { get; } = new List<NumberingList>();
        public DocumentSettings DocumentSettings { get; } = new DocumentSettings();
        public DocumentHistory History { get; }
        public DocumentModelSelection Selection { get; }
        public bool IsEmpty => MainPieceTable.Paragraphs.Count == 1 && MainPieceTable.Paragraphs[0].Text.Length == 0;

        public event EventHandler ContentChanged;
        public event EventHandler<InvalidFormatExceptionEventArgs> InvalidFormatException;

        public void RaiseInvalidFormatException(Exception e) => InvalidFormatException?.Invoke(this, new InvalidFormatExceptionEventArgs(e));

        public void BeginUpdate() => updateLevel++;
        public void EndUpdate()
        {
            if (updateLevel > 0) updateLevel--;
            if (updateLevel == 0 && changedDuringUpdate) { changedDuringUpdate = false; ContentChanged?.Invoke(this, EventArgs.Empty); }
        }
        internal void OnContentChanged()
        {
            if (updateLevel > 0) { changedDuringUpdate = true; return; }
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Adds a list of the given type and returns its index.</summary>
        public NumberingListIndex AddNumberingList(NumberingType type)
        {
            int abstractIndex = AbstractNumberingLists.FindIndex(a => a.NumberingType == type);
            if (abstractIndex < 0) { AbstractNumberingLists.Add(new AbstractNumberingList(this, type)); abstractIndex = AbstractNumberingLists.Count - 1; }
            NumberingLists.Add(new NumberingList(this, abstractIndex));
            return new NumberingListIndex(NumberingLists.Count - 1);
        }

        /// <summary>
        /// ClearDocument leaves the undo stacks in place. Undo after it puts the old paragraphs
        /// into the new piece table while they still point at the discarded one, and their list
        /// indices refer to numbering lists that were just cleared.
        /// </summary>
        public void ClearDocument()
        {
            MainPieceTable = new PieceTable(this);
            NumberingLists.Clear();
            OnContentChanged();
        }

        internal List<Paragraph> CloneParagraphs() => MainPieceTable.Paragraphs.Select(p => p.Clone(MainPieceTable)).ToList();
        internal void RestoreParagraphs(List<Paragraph> paragraphs)
        {
            MainPieceTable.Paragraphs.Clear();
            MainPieceTable.Paragraphs.AddRange(paragraphs);
            OnContentChanged();
        }
    }

    public interface IParagraphPropertiesOwner { }

    public static class IParagraphPropertiesOwnerExtensions
    {
        public static int GetListLevelIndex(this Paragraph paragraph) => paragraph.ListLevelIndex;
        public static NumberingListIndex GetNumberingListIndex(this Paragraph paragraph) => paragraph.NumberingListIndex;
    }

    /// <summary>Changes one paragraph property over a range of paragraphs.</summary>
    public abstract class ParagraphPropertyModifier<T>
    {
        protected ParagraphPropertyModifier(T newValue) { NewValue = newValue; }
        public T NewValue { get; }
        public abstract void ModifyParagraph(Paragraph paragraph, ParagraphIndex index);
    }

    /// <summary>Adds a delta to the left indent, bounded by a maximum.</summary>
    public class AssignParagraphLeftIndentModifier : ParagraphPropertyModifier<int>
    {
        private readonly int maxValue;
        public AssignParagraphLeftIndentModifier(int delta, int maxValue) : base(delta) { this.maxValue = maxValue; }
        public override void ModifyParagraph(Paragraph paragraph, ParagraphIndex index)
        {
            paragraph.LeftIndent = Math.Max(0, Math.Min(maxValue, paragraph.LeftIndent + NewValue));
        }
    }

    public interface IDocumentImportersFactory
    {
        DevExpress.XtraRichEdit.Import.IHtmlImporter CreateHtmlImporter(DocumentModel documentModel, DevExpress.XtraRichEdit.Import.HtmlDocumentImporterOptions options);
    }

    public interface IDocumentExportersFactory
    {
        string ExportHtml(DocumentModel documentModel);
    }
}
