// Stand-in for the DevExpress RichEditControl (not the real library): plain WinForms written from what this project calls.
// The document model is the truth; it is shown in an inner RichTextBox (list items get "• " / "n. " prefixes).
// Typing in the box is folded back into the model by comparing the shown text with the box's text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Services.Implementation;
using M = DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { PrintLayout, Draft, Simple, ReadingLayout }
    public enum DocumentLayoutUnit { Document, Twip, Pixel }
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, Doc }
    [Flags] public enum RichEditMenuType { None = 0, Text = 1, Hyperlink = 2, Picture = 4, Table = 8 }

    /// <summary>
    /// The control in this stub reads none of these capability settings, so every feature stays
    /// available. In DevExpress they enable, disable or hide the matching feature in the UI and in
    /// commands.
    /// </summary>
    public class DocumentCapabilitiesOptions
    {
        public DocumentCapability Comments { get; set; }
        public DocumentCapability Bookmarks { get; set; }
        public DocumentCapability CharacterStyle { get; set; }
        public DocumentCapability EndNotes { get; set; }
        public DocumentCapability Fields { get; set; }
        public DocumentCapability FloatingObjects { get; set; }
        public DocumentCapability FootNotes { get; set; }
        public DocumentCapability HeadersFooters { get; set; }
        public DocumentCapability InlinePictures { get; set; }
        public DocumentCapability InlineShapes { get; set; }
        public DocumentCapability ParagraphFrames { get; set; }
        public DocumentCapability ParagraphTabs { get; set; }
        public DocumentCapability Sections { get; set; }
        public DocumentCapability Tables { get; set; }
        public DocumentCapability TableStyle { get; set; }
        public DocumentCapability Hyperlinks { get; set; }
        public DocumentCapability Numbering { get; set; }
    }

    /// <summary>
    /// None of these options is read in this stub, and the inner box even has DetectUrls turned
    /// off. DevExpress applies them to text as it is typed.
    /// </summary>
    public class AutoCorrectOptions
    {
        public bool DetectUrls { get; set; } = true;
        public bool CorrectTwoInitialCapitals { get; set; }
        public bool ReplaceTextAsYouType { get; set; }
        public bool UseSpellCheckerSuggestions { get; set; }
    }

    /// <summary>
    /// Only the zoom limits are read, by RichEditView.ZoomFactor. Save, SaveAs, Drop and Printing
    /// are never consulted, whereas DevExpress blocks the corresponding actions when they are
    /// disabled.
    /// </summary>
    public class RichEditBehaviorOptions
    {
        public DocumentCapability Save { get; set; }
        public DocumentCapability SaveAs { get; set; }
        public DocumentCapability Drop { get; set; }
        public DocumentCapability Printing { get; set; }
        public float MinZoomFactor { get; set; } = 0.09f;
        public float MaxZoomFactor { get; set; } = 5f;
    }

    public class RichEditDocumentImportOptions
    {
        public HtmlDocumentImporterOptions Html { get; } = new HtmlDocumentImporterOptions();
    }

    public class RichEditControlOptions
    {
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
        public AutoCorrectOptions AutoCorrect { get; } = new AutoCorrectOptions();
        public RichEditBehaviorOptions Behavior { get; } = new RichEditBehaviorOptions();
        public RichEditDocumentImportOptions Import { get; } = new RichEditDocumentImportOptions();
    }

    public static class RichEditControlCompatibility
    {
        public static bool LoadHyperlinkAsField { get; set; } = true;
    }

    public class DataFormatOptions
    {
        public bool AllowHtml { get; set; } = true;
        public bool AllowRtf { get; set; } = true;
        public bool AllowPlainText { get; set; } = true;
    }

    /// <summary>The view of a rich edit control: its back colour and zoom.</summary>
    public class RichEditView
    {
        private readonly RichEditControl owner;
        private float zoom = 1f;
        internal RichEditView(RichEditControl owner) { this.owner = owner; }
        public Color BackColor { get => owner.Box.BackColor; set => owner.Box.BackColor = value; }
        public float ZoomFactor
        {
            get => zoom;
            set
            {
                float z = Math.Max(owner.Options.Behavior.MinZoomFactor, Math.Min(owner.Options.Behavior.MaxZoomFactor, value));
                if (Math.Abs(z - zoom) < 0.0001f) return;
                zoom = z;
                owner.Box.ZoomFactor = Math.Max(0.016f, Math.Min(63.9f, z));
                owner.RaiseZoomChanged();
            }
        }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public HyperlinkClickEventArgs(Hyperlink hyperlink, Keys modifierKeys) { Hyperlink = hyperlink; ModifierKeys = modifierKeys; }
        public Hyperlink Hyperlink { get; }
        public Keys ModifierKeys { get; }
        public bool Control => (ModifierKeys & Keys.Control) != 0;
        public bool Shift => (ModifierKeys & Keys.Shift) != 0;
        public bool Alt => (ModifierKeys & Keys.Alt) != 0;
        public bool Handled { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(RichEditPopupMenu menu, RichEditMenuType type) { Menu = menu; MenuType = type; }
        public RichEditPopupMenu Menu { get; set; }
        public RichEditMenuType MenuType { get; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>The context menu of a rich edit control.</summary>
    public class RichEditPopupMenu : DXPopupMenu
    {
        public void RemoveMenuItem(RichEditCommandId id)
        {
            foreach (var item in Items.OfType<Menu.RichEditMenuItem>().Where(i => i.Id == id).ToList()) Items.Remove(item);
        }
        public Menu.RichEditMenuItem GetMenuItemById(RichEditCommandId id) => Items.OfType<Menu.RichEditMenuItem>().FirstOrDefault(i => i.Id == id);
    }

    public class HyperlinkFormShowingEventArgs : EventArgs
    {
        public HyperlinkFormShowingEventArgs(Forms.HyperlinkFormControllerParameters parameters) { ControllerParameters = parameters; }
        public Forms.HyperlinkFormControllerParameters ControllerParameters { get; }
        public bool Handled { get; set; }
        public DialogResult DialogResult { get; set; }
    }

    public class SymbolFormShowingEventArgs : EventArgs
    {
        public SymbolFormShowingEventArgs(DevExpress.Office.Forms.InsertSymbolViewModel viewModel) { ViewModel = viewModel; }
        public DevExpress.Office.Forms.InsertSymbolViewModel ViewModel { get; }
        public bool Handled { get; set; }
        public DialogResult DialogResult { get; set; }
    }

    public interface IRichEditDocumentServer : IDisposable
    {
        API.Native.Document Document { get; }
        string Text { get; set; }
        string HtmlText { get; set; }
    }

    public interface IRichEditControl
    {
        API.Native.Document Document { get; }
        InnerRichEditDocumentServer InnerDocumentServer { get; }
        M.DocumentModel DocumentModel { get; }
        bool ReadOnly { get; }
        RichEditCommand CreateCommand(RichEditCommandId id);
    }

    /// <summary>A rich text editor over a document model.</summary>
    [ToolboxItem(true)]
    public class RichEditControl : Control, IRichEditControl, ISupportInitialize
    {
        internal readonly RichTextBox Box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None, DetectUrls = false, AcceptsTab = true, HideSelection = false };
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly HashSet<Keys> removedShortcuts = new HashSet<Keys>();
        private IRichEditDocumentServer server;
        private string shownText = string.Empty;
        private List<int> prefixLengths = new List<int>();
        private bool rendering;
        private bool readOnly;
        private int updateLevel;
        private bool renderPending;

        public RichEditControl()
        {
            Controls.Add(Box);
            ActiveView = new RichEditView(this);
            server = CreateDocumentServer();
            var inner = server as InnerRichEditDocumentServer ?? new InnerRichEditDocumentServer(null);
            InnerDocumentServer = inner;
            DocumentModel.ContentChanged += (s, e) => OnModelChanged();
            Document.SelectionMoved += (s, e) => ShowSelection();
            services[typeof(IRichEditCommandFactoryService)] = new RichEditCommandFactoryService(this);
            Box.TextChanged += (s, e) => OnBoxTextChanged();
            Box.SelectionChanged += (s, e) => OnBoxSelectionChanged();
            Box.KeyDown += (s, e) => OnBoxKeyDown(e);
            Box.KeyPress += (s, e) => OnKeyPress(e);
            Box.KeyUp += (s, e) => OnKeyUp(e);
            Box.GotFocus += (s, e) => OnGotFocus(e);
            Box.LostFocus += (s, e) => OnLostFocus(e);
            Box.MouseUp += (s, e) => OnBoxMouseUp(e);
            Box.MouseClick += (s, e) => OnBoxMouseClick(e);
            Render();
        }

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public RichEditView ActiveView { get; }
        /// <summary>
        /// ActiveViewType is only stored here: the box always shows the same continuous text. In
        /// DevExpress, changing it switches between print layout, draft, simple and reading views.
        /// </summary>
        public RichEditViewType ActiveViewType { get; set; } = RichEditViewType.PrintLayout;
        /// <summary>
        /// LayoutUnit and Unit are only stored. Positions stay character offsets and indents stay
        /// twips, whereas DevExpress uses these settings to change the units it measures and
        /// reports in.
        /// </summary>
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public DocumentLayoutUnit Unit { get; set; }
        /// <summary>
        /// ShowCaretInReadOnly, BorderStyle and LookAndFeel are kept but never applied: the box
        /// always has no border and default colours. DevExpress honours all three.
        /// </summary>
        public bool ShowCaretInReadOnly { get; set; } = true;
        public bool UseDeferredDataBindingNotifications { get; set; } = true;
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public IDXMenuManager MenuManager { get; set; }
        public InnerRichEditDocumentServer InnerDocumentServer { get; }
        public M.DocumentModel DocumentModel => InnerDocumentServer.DocumentModel;
        public API.Native.Document Document => InnerDocumentServer.Document;
        public bool CanUndo => DocumentModel.History.CanUndo;
        public bool CanRedo => DocumentModel.History.CanRedo;

        public bool ReadOnly
        {
            get => readOnly;
            set
            {
                if (readOnly == value) return;
                readOnly = value;
                Box.ReadOnly = value;
                OnReadOnlyChanged(this, EventArgs.Empty);
            }
        }

        public override string Text
        {
            get => Document.Text;
            set => Document.Text = value;
        }

        public string HtmlText
        {
            get => InnerDocumentServer.HtmlText;
            set { InnerDocumentServer.HtmlText = value; DocumentModel.History.Clear(); }
        }

        /// <summary>
        /// The setter writes only to the inner box, so the model is unchanged and the next Render
        /// overwrites it. The getter returns the box's RTF, in which list prefixes are plain text.
        /// DevExpress parses RTF into the document and exports the document as RTF.
        /// </summary>
        public string RtfText
        {
            get => Box.Rtf;
            set { Box.Rtf = value; }
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ReadOnlyChanged;
        public event EventHandler ZoomChanged;
        public event EventHandler ContentChanged;
        public event EventHandler DocumentLoaded;
        public event HyperlinkClickEventHandler HyperlinkClick;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        internal void RaiseZoomChanged() => ZoomChanged?.Invoke(this, EventArgs.Empty);

        public virtual IRichEditDocumentServer CreateDocumentServer() => new InternalRichEditDocumentServer(null);

        /// <summary>
        /// Only the command factory service is registered by the constructor, so any other service
        /// type gives null until it is added. DevExpress's control comes with many services
        /// registered by default.
        /// </summary>
        public T GetService<T>() where T : class => services.TryGetValue(typeof(T), out var s) ? (T)s : null;
        public object GetService(Type type) => services.TryGetValue(type, out var s) ? s : null;
        public void ReplaceService<T>(T service) where T : class => services[typeof(T)] = service;
        public void AddService(Type type, object service) => services[type] = service;
        public void RemoveService(Type type) => services.Remove(type);

        public RichEditCommand CreateCommand(RichEditCommandId id) => GetService<IRichEditCommandFactoryService>()?.CreateCommand(id);

        /// <summary>
        /// Removed shortcuts are stored as key|modifier and checked in OnBoxKeyDown. Only
        /// combinations with Ctrl or Alt, or F1–F24, are actually suppressed; other keys still
        /// reach the RichTextBox. DevExpress removes the shortcut from its own keyboard handler.
        /// </summary>
        public void RemoveShortcutKey(Keys key, Keys modifier) => removedShortcuts.Add(key | modifier);

        public void BeginUpdate() { updateLevel++; DocumentModel.BeginUpdate(); }
        public void EndUpdate()
        {
            if (updateLevel > 0) updateLevel--;
            DocumentModel.EndUpdate();
            if (updateLevel == 0 && renderPending) Render();
        }

        public void ClearUndo() => DocumentModel.History.Clear();
        public void ScrollToCaret() => Box.ScrollToCaret();
        public void Undo() => CreateCommand(RichEditCommandId.Undo)?.Execute();
        public void Redo() => CreateCommand(RichEditCommandId.Redo)?.Execute();
        public void SelectAll() { Document.Selection = Document.Range; }
        public void Copy() => CreateCommand(RichEditCommandId.CopySelection)?.Execute();
        public void Cut() => CreateCommand(RichEditCommandId.CutSelection)?.Execute();
        public void Paste() => CreateCommand(RichEditCommandId.PasteSelection)?.Execute();

        public void LoadDocument(Stream stream, DocumentFormat format) { InnerDocumentServer.LoadDocument(stream, format); DocumentLoaded?.Invoke(this, EventArgs.Empty); }
        /// <summary>Loads a file; the format follows the extension (.html/.htm, .docx, otherwise plain text).</summary>
        public bool LoadDocument(string fileName)
        {
            // Only .html, .htm and .docx are recognised here, so .rtf, .doc or .odt files are read
            // as plain text. DevExpress picks the format for those extensions as well.
            var ext = Path.GetExtension(fileName)?.ToLowerInvariant();
            return LoadDocument(fileName, ext == ".html" || ext == ".htm" ? DocumentFormat.Html : ext == ".docx" ? DocumentFormat.OpenXml : DocumentFormat.PlainText);
        }
        public bool LoadDocument(string fileName, DocumentFormat format) { var ok = InnerDocumentServer.LoadDocument(fileName, format); DocumentLoaded?.Invoke(this, EventArgs.Empty); return ok; }

        public override void ResetBackColor()
        {
            base.ResetBackColor();
            Box.BackColor = SystemColors.Window;
        }

        protected virtual void OnReadOnlyChanged(object sender, EventArgs e) => ReadOnlyChanged?.Invoke(sender, e);
        protected virtual void OnPlainTextChanged(object sender, EventArgs e) => ContentChanged?.Invoke(sender, e);

        /// <summary>Shows the hyperlink form; the default one asks for the address in a plain dialog.</summary>
        protected virtual void RaiseHyperlinkFormShowing(HyperlinkFormShowingEventArgs e)
        {
            // This stub has no HyperlinkFormShowing event: the built-in dialog is always shown,
            // and overriding this method is the only way to replace it. DevExpress raises a public
            // event whose handlers can show their own form and set Handled.
            var controller = new Forms.HyperlinkFormController(e.ControllerParameters);
            using (var dialog = new Forms.HyperlinkDialog(controller))
            {
                e.DialogResult = dialog.ShowDialog(this);
                if (e.DialogResult == DialogResult.OK) controller.ApplyChanges();
            }
            e.Handled = true;
        }

        protected virtual void RaiseSymbolFormShowing(SymbolFormShowingEventArgs e)
        {
            // As with the hyperlink form, no SymbolFormShowing event is raised here; only an
            // override can replace the dialog. DevExpress raises the event first and shows its own
            // form only when no handler has handled it.
            using (var form = new Forms.SymbolForm(e.ViewModel)) e.DialogResult = form.ShowDialog(this);
            e.Handled = true;
        }

        internal void ShowHyperlinkForm()
        {
            var p = new Forms.HyperlinkFormControllerParameters(this, Document.Selection);
            RaiseHyperlinkFormShowing(new HyperlinkFormShowingEventArgs(p));
        }

        internal void ShowSymbolForm()
        {
            var vm = new DevExpress.Office.Forms.InsertSymbolViewModel(this);
            var e = new SymbolFormShowingEventArgs(vm);
            RaiseSymbolFormShowing(e);
            if (e.DialogResult == DialogResult.OK && vm.Symbol != '\0') Document.Replace(Document.Selection, vm.Symbol.ToString());
        }

        // ---- showing the model ----

        private void OnModelChanged()
        {
            if (rendering) return;
            if (updateLevel > 0) { renderPending = true; return; }
            Render();
            OnPlainTextChanged(this, EventArgs.Empty);
        }

        /// <summary>The text shown for each paragraph: its list prefix and its text.</summary>
        private List<(string prefix, M.Paragraph paragraph)> Layout()
        {
            var result = new List<(string, M.Paragraph)>();
            var counters = new Dictionary<(int list, int level), int>();
            foreach (var p in DocumentModel.MainPieceTable.Paragraphs)
            {
                string prefix = string.Empty;
                if (p.IsInList())
                {
                    var list = DocumentModel.NumberingLists[p.NumberingListIndex.ToInt()];
                    if (list.NumberingType == M.NumberingType.Bullet) prefix = "\u2022 ";
                    else
                    {
                        var key = (p.NumberingListIndex.ToInt(), p.ListLevelIndex);
                        counters.TryGetValue(key, out int n);
                        counters[key] = ++n;
                        foreach (var deeper in counters.Keys.Where(k => k.list == key.Item1 && k.level > key.Item2).ToList()) counters.Remove(deeper);
                        prefix = n.ToString(CultureInfo.InvariantCulture) + ". ";
                    }
                }
                result.Add((prefix, p));
            }
            return result;
        }

        private static string RtfEscape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\t') sb.Append("\\tab ");
                else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Writes the model into the box as RTF, keeping the selection.</summary>
        internal void Render()
        {
            renderPending = false;
            var layout = Layout();
            var fonts = new List<string> { "Calibri" };
            var colors = new List<Color> { Color.Black, Color.Blue };
            int Font(string name) { if (string.IsNullOrEmpty(name)) return 0; int i = fonts.IndexOf(name); if (i < 0) { fonts.Add(name); i = fonts.Count - 1; } return i; }
            int ColorIndex(Color c) { int i = colors.FindIndex(x => x.ToArgb() == c.ToArgb()); if (i < 0) { colors.Add(c); i = colors.Count - 1; } return i + 1; }
            var body = new StringBuilder();
            for (int i = 0; i < layout.Count; i++)
            {
                var (prefix, p) = layout[i];
                var style = p.ParagraphStyle?.CharacterProperties;
                int first = p.FirstLineIndentType == M.ParagraphFirstLineIndent.Hanging ? -p.FirstLineIndent : p.FirstLineIndentType == M.ParagraphFirstLineIndent.Indented ? p.FirstLineIndent : 0;
                body.Append("\\pard\\li").Append(p.LeftIndent).Append("\\fi").Append(first).Append("\\ri").Append(p.RightIndent).Append(' ');
                if (prefix.Length > 0) body.Append("{\\f0 ").Append(RtfEscape(prefix)).Append('}');
                foreach (var run in p.Runs)
                {
                    var f = run.Formatting;
                    var size = f.FontSize ?? style?.FontSize ?? 11f;
                    body.Append("{\\f").Append(Font(f.FontName ?? style?.FontName)).Append("\\fs").Append((int)Math.Round(size * 2));
                    if (f.Bold || (style?.Bold ?? false)) body.Append("\\b");
                    if (f.Italic || (style?.Italic ?? false)) body.Append("\\i");
                    if (f.Strikeout) body.Append("\\strike");
                    if (f.Underline || run.Hyperlink != null) body.Append("\\ul");
                    var color = run.Hyperlink != null ? Color.Blue : f.ForeColor ?? style?.ForeColor;
                    if (color.HasValue) body.Append("\\cf").Append(ColorIndex(color.Value));
                    body.Append(' ').Append(RtfEscape(run.Text)).Append('}');
                }
                if (i < layout.Count - 1) body.Append("\\par\n");
            }
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl");
            for (int i = 0; i < fonts.Count; i++) rtf.Append("{\\f").Append(i).Append(' ').Append(fonts[i]).Append(";}");
            rtf.Append("}{\\colortbl;");
            foreach (var c in colors) rtf.Append("\\red").Append(c.R).Append("\\green").Append(c.G).Append("\\blue").Append(c.B).Append(';');
            rtf.Append('}').Append(body).Append('}');

            rendering = true;
            try
            {
                var sel = DocumentModel.Selection;
                Box.Rtf = rtf.ToString();
                prefixLengths = layout.Select(l => l.prefix.Length).ToList();
                shownText = Box.Text;
                SetBoxSelection(sel.NormalizedStart, sel.NormalizedEnd);
            }
            finally { rendering = false; }
        }

        /// <summary>Box offset of a model position.</summary>
        private int ModelToView(int pos)
        {
            int modelStart = 0, viewStart = 0;
            var paragraphs = DocumentModel.MainPieceTable.Paragraphs;
            for (int i = 0; i < paragraphs.Count; i++)
            {
                int len = paragraphs[i].Length;
                int prefix = i < prefixLengths.Count ? prefixLengths[i] : 0;
                if (pos < modelStart + len || i == paragraphs.Count - 1) return viewStart + prefix + Math.Min(pos - modelStart, len - 1);
                modelStart += len;
                viewStart += prefix + len;
            }
            return viewStart;
        }

        /// <summary>Model position of a box offset (offsets inside a list prefix map to the paragraph start).</summary>
        private int ViewToModel(int view)
        {
            int modelStart = 0, viewStart = 0;
            var paragraphs = DocumentModel.MainPieceTable.Paragraphs;
            for (int i = 0; i < paragraphs.Count; i++)
            {
                int len = paragraphs[i].Length;
                int prefix = i < prefixLengths.Count ? prefixLengths[i] : 0;
                if (view < viewStart + prefix + len || i == paragraphs.Count - 1)
                    return modelStart + Math.Max(0, Math.Min(view - viewStart - prefix, len - 1));
                modelStart += len;
                viewStart += prefix + len;
            }
            return modelStart;
        }

        private void SetBoxSelection(int start, int end)
        {
            bool was = rendering;
            rendering = true;
            try
            {
                int vs = ModelToView(start), ve = ModelToView(end);
                Box.Select(vs, Math.Max(0, ve - vs));
            }
            finally { rendering = was; }
        }

        private void ShowSelection()
        {
            SetBoxSelection(DocumentModel.Selection.NormalizedStart, DocumentModel.Selection.NormalizedEnd);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnBoxSelectionChanged()
        {
            if (rendering) return;
            DocumentModel.Selection.Start = ViewToModel(Box.SelectionStart);
            DocumentModel.Selection.End = ViewToModel(Box.SelectionStart + Box.SelectionLength);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Folds what the user typed into the model: the changed span of the shown text is replaced.</summary>
        private void OnBoxTextChanged()
        {
            if (rendering) return;
            string now = Box.Text;
            string before = shownText;
            int a = 0;
            while (a < before.Length && a < now.Length && before[a] == now[a]) a++;
            int b = 0;
            while (b < before.Length - a && b < now.Length - a && before[before.Length - 1 - b] == now[now.Length - 1 - b]) b++;
            int oldEnd = before.Length - b;
            string inserted = now.Substring(a, now.Length - b - a);
            int ms = ViewToModel(a), me = ViewToModel(oldEnd);
            // Only (part of) a list prefix was deleted: the paragraph leaves its list.
            bool prefixDeleted = oldEnd > a && me == ms && inserted.Length == 0;
            DocumentModel.History.Snapshot();
            rendering = true;
            try
            {
                DocumentModel.BeginUpdate();
                var table = DocumentModel.MainPieceTable;
                if (prefixDeleted)
                {
                    var p = table.FindParagraph(ms, out int offset);
                    if (offset == 0 && p.IsInList()) table.RemoveNumberingFromParagraph(p);
                }
                else
                {
                    if (me > ms) table.DeleteContent(ms, me - ms);
                    if (inserted.Length > 0) table.InsertText(ms, inserted.Replace("\n", "\r\n"));
                }
                DocumentModel.Selection.Start = DocumentModel.Selection.End = ms + inserted.Length;
                DocumentModel.EndUpdate();
            }
            finally { rendering = false; }
            // Re-show when list prefixes or numbering have to be redrawn.
            var expected = string.Join("\n", Layout().Select(l => l.prefix + l.paragraph.Text));
            if (expected != now) Render();
            else
            {
                prefixLengths = Layout().Select(l => l.prefix.Length).ToList();
                shownText = now;
            }
            OnPlainTextChanged(this, EventArgs.Empty);
        }

        private void OnBoxMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var menu = new RichEditPopupMenu();
            var type = RichEditMenuType.Text;
            var pos = Document.Selection;
            if (Document.Hyperlinks.Any(h => h.Range.Contains(pos.Start))) type |= RichEditMenuType.Hyperlink;
            void Add(RichEditCommandId id, string caption, bool beginGroup = false)
            {
                var cmd = CreateCommand(id);
                if (cmd == null) return;
                menu.Items.Add(new Menu.RichEditMenuItem(caption, id, (s, a) => cmd.Execute()) { BeginGroup = beginGroup, Enabled = cmd.CanExecute() });
            }
            Add(RichEditCommandId.CutSelection, "Cut");
            Add(RichEditCommandId.CopySelection, "Copy");
            Add(RichEditCommandId.PasteSelection, "Paste");
            Add(RichEditCommandId.DecreaseIndent, "Decrease Indent", true);
            Add(RichEditCommandId.IncreaseIndent, "Increase Indent");
            Add(RichEditCommandId.CreateHyperlink, "Hyperlink...", true);
            var args = new PopupMenuShowingEventArgs(menu, type);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Menu == null || args.Menu.Items.Count == 0) return;
            if (MenuManager != null) MenuManager.ShowPopupMenu(args.Menu, Box, e.Location);
            else args.Menu.ShowPopup(Box, e.Location);
        }

        private void OnBoxMouseClick(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            var caret = Document.CaretPosition;
            var link = Document.Hyperlinks.FirstOrDefault(h => caret.ToInt() >= h.Range.Start.ToInt() && caret.ToInt() < h.Range.End.ToInt());
            if (link == null) return;
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs(link, ModifierKeys));
        }

        /// <summary>After the KeyDown handlers, runs the command bound to the key (unless its shortcut was removed).</summary>
        private void OnBoxKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
            if (e.Handled) return;
            var keyData = e.KeyData;
            if (removedShortcuts.Contains(keyData))
            {
                if ((keyData & (Keys.Control | Keys.Alt)) != 0 || (keyData & Keys.KeyCode) >= Keys.F1 && (keyData & Keys.KeyCode) <= Keys.F24) e.Handled = e.SuppressKeyPress = true;
                return;
            }
            // Only these keys are mapped to commands here. DevExpress binds many more shortcuts,
            // for example Ctrl+E, Ctrl+L and Ctrl+R for paragraph alignment.
            RichEditCommandId? id = null;
            switch (keyData)
            {
                case Keys.Control | Keys.B: id = RichEditCommandId.ToggleFontBold; break;
                case Keys.Control | Keys.I: id = RichEditCommandId.ToggleFontItalic; break;
                case Keys.Control | Keys.U: id = RichEditCommandId.ToggleFontUnderline; break;
                case Keys.Control | Keys.Z: id = RichEditCommandId.Undo; break;
                case Keys.Control | Keys.Y: id = RichEditCommandId.Redo; break;
                case Keys.Control | Keys.C: id = RichEditCommandId.CopySelection; break;
                case Keys.Control | Keys.X: id = RichEditCommandId.CutSelection; break;
                case Keys.Control | Keys.V: id = RichEditCommandId.PasteSelection; break;
                case Keys.Control | Keys.A: id = RichEditCommandId.SelectAll; break;
                case Keys.Control | Keys.S: id = RichEditCommandId.FileSave; break;
                case Keys.Control | Keys.K: id = RichEditCommandId.CreateHyperlink; break;
                case Keys.Return: id = RichEditCommandId.EnterKey; break;
                case Keys.Tab: id = RichEditCommandId.TabKey; break;
                case Keys.Shift | Keys.Tab: id = RichEditCommandId.ShiftTabKey; break;
                case Keys.Back: id = RichEditCommandId.BackSpaceKey; break;
            }
            if (!id.HasValue) return;
            var command = CreateCommand(id.Value);
            if (command == null) return;
            command.Execute();
            e.Handled = e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Both methods have empty bodies in this stub, so initialisation does not defer any work,
        /// and the constructor has already rendered the empty document.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) server?.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A document without a control: loads, edits and exports documents.</summary>
    public class RichEditDocumentServer : IRichEditDocumentServer
    {
        private readonly InnerRichEditDocumentServer inner = new InnerRichEditDocumentServer(null);
        public API.Native.Document Document => inner.Document;
        public string Text { get => inner.Text; set => inner.Text = value; }
        public string HtmlText { get => inner.HtmlText; set => inner.HtmlText = value; }
        public bool LoadDocument(string fileName, DocumentFormat format) => inner.LoadDocument(fileName, format);
        public void LoadDocument(Stream stream, DocumentFormat format) => inner.LoadDocument(stream, format);

        /// <summary>Writes the document's text as a PDF.</summary>
        public void ExportToPdf(Stream stream, DevExpress.XtraPrinting.PdfExportOptions options)
        {
            // The PDF receives only each paragraph's plain text, in black, shifted by its left
            // indent. Fonts, bold, colours, list prefixes and hyperlinks are dropped, and the page
            // is not laid out. DevExpress exports the fully formatted, paginated document.
            var ps = new DevExpress.XtraPrinting.PrintingSystem();
            var graph = ps.Graph;
            float top = 0;
            float width = graph.ClientPageSize.Width;
            foreach (var p in inner.DocumentModel.MainPieceTable.Paragraphs)
            {
                var text = p.Text.Length == 0 ? " " : p.Text;
                var size = graph.MeasureString(text, (int)width);
                graph.DrawString(text, Color.Black, new RectangleF(p.LeftIndent / 15f, top, width - p.LeftIndent / 15f, size.Height), DevExpress.XtraPrinting.BorderSide.None);
                top += size.Height;
            }
            ps.ExportToPdf(stream, options);
        }
        public void ExportToPdf(string fileName) { using (var fs = File.Create(fileName)) ExportToPdf(fs, new DevExpress.XtraPrinting.PdfExportOptions()); }
        /// <summary>
        /// Dispose does nothing here. DevExpress's document server releases its document model and
        /// the resources it holds.
        /// </summary>
        public void Dispose() { }
    }
}
