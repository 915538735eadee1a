// Stand-in for DevExpress XtraRichEdit import/export, services and document server parts (not the real library):
// written from what this project calls. The HTML importer walks the tags of a document with a stack of
// tag handlers that set paragraph and character formatting and add paragraphs and text to the model.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraRichEdit.Import.Html;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit.Import
{
    public class HtmlDocumentImporterOptions
    {
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public bool IgnoreMetaCharset { get; set; }
        public bool AutoDetectEncoding { get; set; } = true;
        public string SourceUri { get; set; }
        public void CopyFrom(HtmlDocumentImporterOptions other)
        {
            if (other == null) return;
            Encoding = other.Encoding;
            IgnoreMetaCharset = other.IgnoreMetaCharset;
            AutoDetectEncoding = other.AutoDetectEncoding;
            SourceUri = other.SourceUri;
        }
    }

    public interface IHtmlImporter
    {
        void Import(Stream stream, bool sourceUriPresent);
    }

    /// <summary>Creates the importers a document server uses.</summary>
    public class DocumentImportersFactory : IDocumentImportersFactory
    {
        public virtual IHtmlImporter CreateHtmlImporter(DocumentModel documentModel, HtmlDocumentImporterOptions options) => new HtmlImporter(documentModel, options);
    }
}

namespace DevExpress.XtraRichEdit.Export
{
    /// <summary>Writes a document model as HTML (paragraphs, headings, lists, bold/italic/strike/underline, links).</summary>
    public class DocumentExportersFactory : IDocumentExportersFactory
    {
        /// <summary>
        /// The HTML written here holds only paragraphs, h1 to h6 headings, ul/ol lists with li
        /// items, b/i/s/u tags and links; the DevExpress exporter also writes fonts, colors, sizes,
        /// indents, tables and images, mostly as CSS styles.
        /// </summary>
        public virtual string ExportHtml(DocumentModel model)
        {
            var sb = new StringBuilder("<html><body>");
            string openList = null;
            foreach (var p in model.MainPieceTable.Paragraphs)
            {
                string listTag = null;
                if (p.IsInList()) listTag = model.NumberingLists[p.NumberingListIndex.ToInt()].NumberingType == NumberingType.Bullet ? "ul" : "ol";
                if (openList != listTag)
                {
                    if (openList != null) sb.Append("</").Append(openList).Append('>');
                    if (listTag != null) sb.Append('<').Append(listTag).Append('>');
                    openList = listTag;
                }
                string tag = listTag != null ? "li" : p.OutlineLevel > 0 && p.OutlineLevel <= 6 ? "h" + p.OutlineLevel : "p";
                sb.Append('<').Append(tag).Append('>');
                foreach (var run in p.Runs)
                {
                    var text = WebUtility.HtmlEncode(run.Text);
                    if (run.Formatting.Bold) text = "<b>" + text + "</b>";
                    if (run.Formatting.Italic) text = "<i>" + text + "</i>";
                    if (run.Formatting.Strikeout) text = "<s>" + text + "</s>";
                    if (run.Formatting.Underline) text = "<u>" + text + "</u>";
                    if (run.Hyperlink != null) text = "<a href=\"" + WebUtility.HtmlEncode(run.Hyperlink) + "\">" + text + "</a>";
                    sb.Append(text);
                }
                sb.Append("</").Append(tag).Append('>');
            }
            if (openList != null) sb.Append("</").Append(openList).Append('>');
            return sb.Append("</body></html>").ToString();
        }
    }
}

namespace DevExpress.XtraRichEdit.Services
{
    public interface IRichEditCommandFactoryService
    {
        RichEditCommand CreateCommand(RichEditCommandId id);
    }

    public interface IDocumentImportManagerService { }
    public interface IDocumentExportManagerService { }
}

namespace DevExpress.XtraRichEdit.Services.Implementation
{
    using DevExpress.XtraRichEdit.Services;

    public class DocumentImportManagerService : IDocumentImportManagerService { }
    public class DocumentExportManagerService : IDocumentExportManagerService { }

    /// <summary>Creates the stock command for an id.</summary>
    public class RichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        private readonly IRichEditControl control;
        public RichEditCommandFactoryService(IRichEditControl control) { this.control = control; }
        public virtual RichEditCommand CreateCommand(RichEditCommandId id) => RichEditCommand.CreateStock(control, id);
    }
}

namespace DevExpress.XtraRichEdit.Internal
{
    using DevExpress.XtraRichEdit.API.Native;
    using DevExpress.XtraRichEdit.Services;

    public interface IInnerRichEditDocumentServerOwner
    {
        DocumentFormatsDependencies DocumentFormatsDependencies { get; }
    }

    /// <summary>The services and factories used to load and save documents.</summary>
    public class DocumentFormatsDependencies
    {
        public DocumentFormatsDependencies(IDocumentExportManagerService exportManager, IDocumentImportManagerService importManager, IDocumentExportersFactory exportersFactory, IDocumentImportersFactory importersFactory)
        {
            ExportManagerService = exportManager;
            ImportManagerService = importManager;
            ExportersFactory = exportersFactory;
            ImportersFactory = importersFactory;
        }
        public IDocumentExportManagerService ExportManagerService { get; }
        public IDocumentImportManagerService ImportManagerService { get; }
        public IDocumentExportersFactory ExportersFactory { get; }
        public IDocumentImportersFactory ImportersFactory { get; }
        internal static DocumentFormatsDependencies CreateDefault() => new DocumentFormatsDependencies(null, null, new DevExpress.XtraRichEdit.Export.DocumentExportersFactory(), new DocumentImportersFactory());
    }

    /// <summary>A document model with its API and its import/export.</summary>
    public class InnerRichEditDocumentServer : IRichEditDocumentServer
    {
        public InnerRichEditDocumentServer(DocumentFormatsDependencies dependencies)
        {
            Dependencies = dependencies ?? DocumentFormatsDependencies.CreateDefault();
            DocumentModel = new DocumentModel();
            Document = new Document(DocumentModel);
        }
        public DocumentFormatsDependencies Dependencies { get; }
        public DocumentModel DocumentModel { get; }
        public Document Document { get; }
        public string Text { get => Document.Text; set => Document.Text = value; }

        public string HtmlText
        {
            get => (Dependencies.ExportersFactory ?? new DevExpress.XtraRichEdit.Export.DocumentExportersFactory()).ExportHtml(DocumentModel);
            set
            {
                var options = new HtmlDocumentImporterOptions();
                using (var ms = new MemoryStream(options.Encoding.GetBytes(value ?? string.Empty)))
                {
                    // Any failure in reading or importing goes to RaiseInvalidFormatException
                    // rather than out of the setter.
                    try { (Dependencies.ImportersFactory ?? new DocumentImportersFactory()).CreateHtmlImporter(DocumentModel, options).Import(ms, false); }
                    catch (Exception e) { DocumentModel.RaiseInvalidFormatException(e); }
                }
            }
        }

        public bool LoadDocument(string fileName, DocumentFormat format)
        {
            try
            {
                // Shared for writing: a file another process is writing (a log) still loads.
                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) LoadDocument(fs, format);
                return true;
            }
            catch (Exception e)
            {
                DocumentModel.RaiseInvalidFormatException(e);
                return false;
            }
        }

        /// <summary>Loads plain text, HTML or the text of an OpenXml (docx) package.</summary>
        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            // Only Html and OpenXml get their own handling here. Every other DocumentFormat, such
            // as Rtf or Doc, falls to the default branch and is loaded as raw text, whereas
            // DevExpress parses each of those formats.
            switch (format)
            {
                case DocumentFormat.Html:
                    using (var r = new StreamReader(stream)) HtmlText = r.ReadToEnd();
                    break;
                case DocumentFormat.OpenXml:
                    using (var zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
                    {
                        var entry = zip.GetEntry("word/document.xml") ?? throw new InvalidDataException("Not an OpenXml document.");
                        XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                        XDocument doc;
                        using (var s = entry.Open()) doc = XDocument.Load(s);
                        // Only the text of each w:t element is kept, joined per w:p paragraph with
                        // CRLF. Styles, tables, images, headers and run formatting in the docx are
                        // dropped, unlike DevExpress, which imports them into the model.
                        var lines = doc.Descendants(w + "p").Select(p => string.Concat(p.Descendants(w + "t").Select(t => t.Value)));
                        Text = string.Join("\r\n", lines);
                    }
                    break;
                default:
                    using (var r = new StreamReader(stream)) Text = r.ReadToEnd();
                    break;
            }
        }

        /// <summary>
        /// This does nothing in this stub, unlike the DevExpress server, which releases its
        /// document resources on Dispose.
        /// </summary>
        public void Dispose() { }
    }

    public class InternalRichEditDocumentServer : InnerRichEditDocumentServer
    {
        public InternalRichEditDocumentServer(DocumentFormatsDependencies dependencies) : base(dependencies) { }
    }

    /// <summary>Finds web addresses and e-mail addresses in typed text.</summary>
    public class UrlAutoCorrectProvider
    {
        private static readonly Regex urlRegex = new Regex(@"\b(?:(?:https?|ftp)://|www\.)[^\s<>""]+", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex emailRegex = new Regex(@"\b(?:mailto:)?[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,}\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static bool IsUrl(string text) => urlRegex.IsMatch(text ?? string.Empty) || emailRegex.IsMatch(text ?? string.Empty);
    }

    /// <summary>Clipboard data of a copied selection: plain text, HTML and the extra formats callers add.</summary>
    public class LazyDataObject : System.Windows.Forms.DataObject
    {
        public LazyDataObject(DocumentModel documentModel, DataFormatOptions options)
        {
            DocumentModel = documentModel;
            Options = options;
        }
        public DocumentModel DocumentModel { get; }
        public DataFormatOptions Options { get; }
        /// <summary>Extra clipboard formats and how their data is made.</summary>
        public Dictionary<string, Func<LazyDataObject, object>> ExportFormats { get; } = new Dictionary<string, Func<LazyDataObject, object>>();
        protected virtual HashSet<string> CreateAvailableFormats(DataFormatOptions dataFormatOptions)
        {
            // The clipboard formats offered here are only Unicode text, text and optionally HTML.
            // DevExpress also places Rich Text Format on the clipboard for a copied selection.
            var formats = new HashSet<string> { System.Windows.Forms.DataFormats.UnicodeText, System.Windows.Forms.DataFormats.Text };
            if (dataFormatOptions?.AllowHtml ?? true) formats.Add(System.Windows.Forms.DataFormats.Html);
            return formats;
        }

        /// <summary>Fills the data from the selected part of the model.</summary>
        internal void Fill()
        {
            var sel = DocumentModel.Selection;
            string text = DocumentModel.MainPieceTable.GetText(sel.NormalizedStart, sel.NormalizedEnd);
            foreach (var format in CreateAvailableFormats(Options))
            {
                // The Html format gets the selected text HTML-encoded, with no formatting and no
                // CF_HTML header giving fragment offsets. The Windows HTML clipboard format
                // requires that header, and DevExpress writes it.
                if (format == System.Windows.Forms.DataFormats.UnicodeText || format == System.Windows.Forms.DataFormats.Text) SetData(format, text);
                else if (format == System.Windows.Forms.DataFormats.Html) SetData(format, WebUtility.HtmlEncode(text));
                else if (ExportFormats.TryGetValue(format, out var make)) SetData(format, make(this));
            }
        }
    }
}

namespace DevExpress.XtraRichEdit.Import.Html
{
    using DevExpress.XtraRichEdit.Internal;

    public enum HtmlTagNameID
    {
        Unknown, Html, Head, Title, Body, Style, Script, Meta, Link,
        P, Div, Span, Br, BR = Br, A, B, Strong, I, Em, U, S, Strike, Del, Font,
        H1, H2, H3, H4, H5, H6, UL, OL, LI, BLOCKQUOTE, Pre, Code, Hr, Img, Table, Tr, Td, Th, Sup, Sub
    }

    public class HtmlElement
    {
        public string Name { get; set; }
        public HtmlTagNameID TagNameID { get; set; }
        public bool IsClosing { get; set; }
        public bool IsEmpty { get; set; }
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public class Content : HtmlElement
    {
        public string ContentText { get; set; }
        public string RawText { get; set; }
    }

    /// <summary>Splits HTML into tags and text contents.</summary>
    public class HtmlParser
    {
        private static readonly Regex Token = new Regex(@"<!--.*?-->|<!\[CDATA\[.*?\]\]>|<![^>]*>|<\?[^>]*>|<(/?)([A-Za-z][A-Za-z0-9:-]*)((?:\s+[^\s=/>]+(?:\s*=\s*(?:""[^""]*""|'[^']*'|[^\s>]+))?)*)\s*(/?)>", RegexOptions.Singleline | RegexOptions.Compiled);
        private static readonly Regex Attribute = new Regex(@"([^\s=/>]+)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?", RegexOptions.Compiled);

        protected StringBuilder RawText { get; } = new StringBuilder();

        public List<HtmlElement> Parse(string html)
        {
            var result = new List<HtmlElement>();
            int pos = 0;
            foreach (Match m in Token.Matches(html))
            {
                if (m.Index > pos) AddContent(result, html.Substring(pos, m.Index - pos));
                pos = m.Index + m.Length;
                if (!m.Groups[2].Success) continue;
                var name = m.Groups[2].Value;
                var tag = new HtmlElement { Name = name, TagNameID = ToId(name), IsClosing = m.Groups[1].Value == "/", IsEmpty = m.Groups[4].Value == "/" };
                foreach (Match a in Attribute.Matches(m.Groups[3].Value))
                    tag.Attributes[a.Groups[1].Value] = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value;
                result.Add(tag);
            }
            if (pos < html.Length) AddContent(result, html.Substring(pos));
            return result;
        }

        private void AddContent(List<HtmlElement> result, string raw)
        {
            RawText.Length = 0;
            RawText.Append(raw);
            result.Add(CreateContentElement());
        }

        /// <summary>The content element for the text in RawText (runs of white space become one space).</summary>
        protected virtual HtmlElement CreateContentElement()
        {
            string raw = RawText.ToString();
            return new Content { RawText = raw, ContentText = Regex.Replace(raw, @"\s+", " ") };
        }

        internal static HtmlTagNameID ToId(string name)
        {
            if (Enum.TryParse(name, true, out HtmlTagNameID id)) return id;
            return HtmlTagNameID.Unknown;
        }
    }

    public class ParagraphFormattingOptions
    {
        public bool UseLeftIndent { get; set; }
        public bool UseRightIndent { get; set; }
        public bool UseFirstLineIndent { get; set; }
        public bool UseSpacingBefore { get; set; }
        public bool UseSpacingAfter { get; set; }
        public bool UseOutlineLevel { get; set; }
        public bool UseAlignment { get; set; }
        public ParagraphFormattingOptions Clone() => (ParagraphFormattingOptions)MemberwiseClone();
    }

    /// <summary>Paragraph properties that the open tags ask for.</summary>
    public class ParagraphFormattingBase
    {
        public ParagraphFormattingOptions Options { get; private set; } = new ParagraphFormattingOptions();
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public int FirstLineIndent { get; set; }
        public ParagraphFirstLineIndent FirstLineIndentType { get; set; }
        public int SpacingBefore { get; set; }
        public int SpacingAfter { get; set; }
        public int OutlineLevel { get; set; }
        public ParagraphFormattingBase Clone()
        {
            var c = (ParagraphFormattingBase)MemberwiseClone();
            c.Options = Options.Clone();
            return c;
        }
    }

    /// <summary>The formatting state while importing: changed by open tags, restored when they close.</summary>
    public class ImportInputPosition
    {
        public ParagraphFormattingBase ParagraphFormatting { get; set; } = new ParagraphFormattingBase();
        public CharacterFormatting CharacterFormatting { get; set; } = new CharacterFormatting();
        public int LevelIndex { get; set; } = -1;
        public int AdditionalLeftIndent { get; set; }
        public int AdditionalRightIndent { get; set; }
        public NumberingListIndex ListIndex { get; set; } = NumberingListIndex.NoNumberingList;
        public string Hyperlink { get; set; }
        public ImportInputPosition Clone() => new ImportInputPosition
        {
            ParagraphFormatting = ParagraphFormatting.Clone(),
            CharacterFormatting = CharacterFormatting.Clone(),
            LevelIndex = LevelIndex,
            AdditionalLeftIndent = AdditionalLeftIndent,
            AdditionalRightIndent = AdditionalRightIndent,
            ListIndex = ListIndex,
            Hyperlink = Hyperlink
        };
    }

    public delegate TagBase TagCreator(HtmlImporter importer);

    /// <summary>Handler of one open tag.</summary>
    public abstract class TagBase
    {
        protected TagBase(HtmlImporter importer) { Importer = importer; }
        public HtmlImporter Importer { get; }
        internal HtmlElement Tag { get; set; }
        internal ImportInputPosition SavedPosition { get; set; }

        /// <summary>Runs when the tag opens: sets formatting, then does the tag's work.</summary>
        internal void OpenTagProcess()
        {
            ApplyTagProperties();
            ApplyCssProperties();
            FunctionalTagProcess();
        }
        protected virtual void ApplyTagProperties() { }
        /// <summary>
        /// No tag handler overrides this, so inline style attributes and CSS are ignored in this
        /// stub. The DevExpress importer applies them, for example style="font-weight:bold".
        /// </summary>
        protected virtual ParagraphFormattingOptions ApplyCssProperties() => new ParagraphFormattingOptions();
        protected virtual void FunctionalTagProcess() { }
        protected internal virtual void OnClose() { }
        internal virtual bool EndsParagraph => false;
        protected void ProcessIsEmptyParagraph() => Importer.CloseParagraph(true);
    }

    internal class CharacterTag : TagBase
    {
        private readonly Action<HtmlImporter, HtmlElement> apply;
        public CharacterTag(HtmlImporter importer, Action<HtmlImporter, HtmlElement> apply) : base(importer) { this.apply = apply; }
        protected override void ApplyTagProperties() => apply(Importer, Tag);
    }

    internal class IgnoredTag : TagBase
    {
        public IgnoredTag(HtmlImporter importer) : base(importer) { }
        protected override void FunctionalTagProcess() => Importer.IgnoredLevel++;
        protected internal override void OnClose() => Importer.IgnoredLevel--;
    }

    /// <summary>A tag that starts and ends a paragraph.</summary>
    public class ParagraphTagBase : TagBase
    {
        public ParagraphTagBase(HtmlImporter importer) : base(importer) { }
        internal override bool EndsParagraph => true;
        protected override void FunctionalTagProcess()
        {
            if (ShouldAddParagraph()) Importer.CloseParagraph(false);
        }
        protected internal override void OnClose()
        {
            if (ShouldAddParagraph()) Importer.CloseParagraph(false);
        }
        protected virtual bool ShouldAddParagraph() => !Importer.IsEmptyParagraph;
        protected virtual void ApplyAutoSpacing(ParagraphIndex paragraphIndex) { }
    }

    public class ParagraphTag : ParagraphTagBase
    {
        public ParagraphTag(HtmlImporter importer) : base(importer) { }
    }

    public class LineBreakTag : TagBase
    {
        public LineBreakTag(HtmlImporter importer) : base(importer) { }
        protected override void FunctionalTagProcess()
        {
            if (ShouldAddParagraph()) Importer.CloseParagraph(true);
        }
        protected virtual bool ShouldAddParagraph() => true;
    }

    /// <summary>A list tag: its LI children become list paragraphs one level deeper.</summary>
    public abstract class NumberingListTagBase : ParagraphTagBase
    {
        private readonly NumberingType type;
        protected NumberingListTagBase(HtmlImporter importer, NumberingType type) : base(importer) { this.type = type; }
        protected override void ApplyTagProperties()
        {
            var position = Importer.Position;
            position.LevelIndex++;
            if (position.LevelIndex == 0 || position.ListIndex.ToInt() < 0)
                position.ListIndex = Importer.DocumentModel.AddNumberingList(type);
        }
    }

    public class BulletListTag : NumberingListTagBase
    {
        public BulletListTag(HtmlImporter importer) : base(importer, NumberingType.Bullet) { }
    }

    public class NumberingListTag : NumberingListTagBase
    {
        public NumberingListTag(HtmlImporter importer) : base(importer, NumberingType.Simple) { }
    }

    internal class HeadingTag : ParagraphTagBase
    {
        private readonly int outlineLevel;
        public HeadingTag(HtmlImporter importer, int outlineLevel) : base(importer) { this.outlineLevel = outlineLevel; }
        protected override void ApplyTagProperties()
        {
            var para = Importer.Position.ParagraphFormatting;
            para.Options.UseOutlineLevel = true;
            para.OutlineLevel = outlineLevel;
            Importer.Position.CharacterFormatting.Bold = true;
        }
    }

    internal class ListItemTag : ParagraphTagBase
    {
        public ListItemTag(HtmlImporter importer) : base(importer) { }
        protected override void FunctionalTagProcess()
        {
            Importer.CloseParagraph(false);
            Importer.InListItem = true;
        }
    }

    public abstract class DecodedContentWriterBase
    {
        public abstract void Write(string text);
    }

    /// <summary>Appends decoded text to the importer's current paragraph.</summary>
    public class DecodedContentPieceTableWriter : DecodedContentWriterBase
    {
        private readonly HtmlImporter importer;
        public DecodedContentPieceTableWriter(HtmlImporter importer) { this.importer = importer; }
        public override void Write(string text) => importer.AppendContentText(text, false);
    }

    /// <summary>The base of model importers.</summary>
    public abstract class RichEditDocumentModelImporter
    {
        protected RichEditDocumentModelImporter(DocumentModel documentModel) { DocumentModel = documentModel; }
        public DocumentModel DocumentModel { get; }
    }

    /// <summary>Imports HTML into a document model.</summary>
    public class HtmlImporter : RichEditDocumentModelImporter, IHtmlImporter
    {
        private readonly Stack<TagBase> openTags = new Stack<TagBase>();
        private Paragraph current;

        public HtmlImporter(DocumentModel documentModel, HtmlDocumentImporterOptions options) : base(documentModel)
        {
            Options = options ?? new HtmlDocumentImporterOptions();
            foreach (HtmlTagNameID id in new[] { HtmlTagNameID.P, HtmlTagNameID.Div, HtmlTagNameID.BLOCKQUOTE, HtmlTagNameID.Pre })
                HtmlKeywordTable[id] = i => new ParagraphTag(i);
            for (int level = 1; level <= 6; level++)
            {
                int outline = level;
                HtmlKeywordTable[HtmlTagNameID.H1 + (level - 1)] = i => new HeadingTag(i, outline);
            }
            HtmlKeywordTable[HtmlTagNameID.Br] = i => new LineBreakTag(i);
            HtmlKeywordTable[HtmlTagNameID.UL] = i => new BulletListTag(i);
            HtmlKeywordTable[HtmlTagNameID.OL] = i => new NumberingListTag(i);
            HtmlKeywordTable[HtmlTagNameID.LI] = i => new ListItemTag(i);
            foreach (var id in new[] { HtmlTagNameID.B, HtmlTagNameID.Strong }) HtmlKeywordTable[id] = i => new CharacterTag(i, (imp, t) => imp.Position.CharacterFormatting.Bold = true);
            foreach (var id in new[] { HtmlTagNameID.I, HtmlTagNameID.Em }) HtmlKeywordTable[id] = i => new CharacterTag(i, (imp, t) => imp.Position.CharacterFormatting.Italic = true);
            foreach (var id in new[] { HtmlTagNameID.S, HtmlTagNameID.Strike, HtmlTagNameID.Del }) HtmlKeywordTable[id] = i => new CharacterTag(i, (imp, t) => imp.Position.CharacterFormatting.Strikeout = true);
            HtmlKeywordTable[HtmlTagNameID.U] = i => new CharacterTag(i, (imp, t) => imp.Position.CharacterFormatting.Underline = true);
            HtmlKeywordTable[HtmlTagNameID.A] = i => new CharacterTag(i, (imp, t) => { if (t.Attributes.TryGetValue("href", out var href)) imp.Position.Hyperlink = WebUtility.HtmlDecode(href); });
            foreach (var id in new[] { HtmlTagNameID.Head, HtmlTagNameID.Title, HtmlTagNameID.Style, HtmlTagNameID.Script }) HtmlKeywordTable[id] = i => new IgnoredTag(i);
        }

        public HtmlDocumentImporterOptions Options { get; }
        public Dictionary<HtmlTagNameID, TagCreator> HtmlKeywordTable { get; } = new Dictionary<HtmlTagNameID, TagCreator>();
        public ImportInputPosition Position { get; private set; } = new ImportInputPosition();
        public HtmlElement Element { get; private set; }
        public bool IsEmptyParagraph { get; set; } = true;
        public bool IsEmptyLine { get; set; } = true;
        internal int IgnoredLevel { get; set; }
        internal bool InListItem { get; set; }
        public bool IgnoredTagIsOpen => IgnoredLevel > 0;

        protected virtual HtmlParser CreateHtmlParser() => new HtmlParser();
        protected virtual bool UseRawContent() => openTags.Any(t => t.Tag?.TagNameID == HtmlTagNameID.Pre);

        public void Import(Stream stream, bool sourceUriPresent)
        {
            string html;
            using (var reader = new StreamReader(stream, Options.Encoding, Options.AutoDetectEncoding)) html = reader.ReadToEnd();
            DocumentModel.BeginUpdate();
            try
            {
                DocumentModel.ClearDocument();
                current = DocumentModel.MainPieceTable.Paragraphs[0];
                current.Runs.Clear();
                IsEmptyParagraph = IsEmptyLine = true;
                foreach (var element in CreateHtmlParser().Parse(html)) ProcessElement(element);
                while (openTags.Count > 0) CloseTag(openTags.Peek());
                FinishParagraph(current);
                var paragraphs = DocumentModel.MainPieceTable.Paragraphs;
                if (IsEmptyParagraph && paragraphs.Count > 1 && current.Runs.All(r => r.Text.Length == 0)) paragraphs.Remove(current);
                else if (current.Runs.Count == 0) current.Runs.Add(new TextRun(string.Empty, new CharacterFormatting()));
                DocumentModel.History.Clear();
            }
            finally { DocumentModel.EndUpdate(); }
        }

        private void ProcessElement(HtmlElement element)
        {
            Element = element;
            if (element is Content) { ProcessContentText(); return; }
            if (element.IsClosing)
            {
                var tag = openTags.FirstOrDefault(t => string.Equals(t.Tag.Name, element.Name, StringComparison.OrdinalIgnoreCase));
                if (tag == null) return;
                while (openTags.Count > 0) { var top = openTags.Peek(); CloseTag(top); if (top == tag) break; }
                return;
            }
            // Tags with no entry in HtmlKeywordTable are skipped, though their text still comes
            // through. This includes img, table, tr, td, font, span, sup, sub and hr. DevExpress
            // imports images, tables, fonts and super/subscript from HTML.
            var handler = HtmlKeywordTable.TryGetValue(element.TagNameID, out var create) ? create(this) : null;
            if (handler == null) return;
            handler.Tag = element;
            handler.SavedPosition = Position.Clone();
            bool selfClosing = element.IsEmpty || element.TagNameID == HtmlTagNameID.Br || element.TagNameID == HtmlTagNameID.Hr || element.TagNameID == HtmlTagNameID.Img || element.TagNameID == HtmlTagNameID.Meta;
            openTags.Push(handler);
            handler.OpenTagProcess();
            if (selfClosing) CloseTag(handler);
        }

        private void CloseTag(TagBase tag)
        {
            Element = tag.Tag;
            tag.OnClose();
            openTags.Pop();
            if (tag is ListItemTag) InListItem = openTags.OfType<ListItemTag>().Any();
            Position = tag.SavedPosition;
        }

        protected virtual void ProcessContentText()
        {
            if (IgnoredTagIsOpen) return;
            var content = (Content)Element;
            DecodeStringContent(UseRawContent() ? content.RawText : content.ContentText, new DecodedContentPieceTableWriter(this));
        }

        protected void DecodeStringContent(string text, DecodedContentWriterBase writer)
        {
            if (string.IsNullOrEmpty(text)) return;
            if (IsEmptyParagraph && text == " ") return;
            writer.Write(WebUtility.HtmlDecode(text));
        }

        /// <summary>Adds text to the current paragraph with the current character formatting.</summary>
        public virtual void AppendContentText(string text, bool useRawText)
        {
            if (string.IsNullOrEmpty(text)) return;
            if (IsEmptyParagraph) ApplyParagraphFormatting(current);
            current.Runs.Add(new TextRun(text, Position.CharacterFormatting.Clone(), Position.Hyperlink));
            IsEmptyParagraph = IsEmptyLine = false;
        }

        private void ApplyParagraphFormatting(Paragraph p)
        {
            var f = Position.ParagraphFormatting;
            p.LeftIndent = f.LeftIndent + Position.AdditionalLeftIndent;
            p.RightIndent = f.RightIndent + Position.AdditionalRightIndent;
            p.FirstLineIndent = f.FirstLineIndent;
            p.FirstLineIndentType = f.FirstLineIndentType;
            p.SpacingBefore = f.Options.UseSpacingBefore ? f.SpacingBefore : 0;
            p.SpacingAfter = f.Options.UseSpacingAfter ? f.SpacingAfter : 0;
            p.OutlineLevel = f.Options.UseOutlineLevel ? f.OutlineLevel : 0;
            if (InListItem && Position.ListIndex.ToInt() >= 0)
            {
                p.NumberingListIndex = Position.ListIndex;
                p.ListLevelIndex = Math.Max(0, Position.LevelIndex);
                if (p.FirstLineIndentType == ParagraphFirstLineIndent.None)
                {
                    // No tag set list indents: the list level's indents are used.
                    var level = DocumentModel.NumberingLists[p.NumberingListIndex.ToInt()].AbstractNumberingList.Levels[Math.Min(8, p.ListLevelIndex)];
                    p.FirstLineIndentType = ParagraphFirstLineIndent.Hanging;
                    p.FirstLineIndent = level.FirstLineIndent;
                    if (p.LeftIndent == 0) p.LeftIndent = level.LeftIndent;
                }
            }
        }

        private void FinishParagraph(Paragraph p) => p.Normalize();

        /// <summary>Ends the current paragraph and starts a new one (an empty one only when forced).</summary>
        internal void CloseParagraph(bool force)
        {
            if (IsEmptyParagraph && !force) return;
            if (IsEmptyParagraph) ApplyParagraphFormatting(current);
            if (current.Runs.Count == 0) current.Runs.Add(new TextRun(string.Empty, Position.CharacterFormatting.Clone()));
            FinishParagraph(current);
            var table = DocumentModel.MainPieceTable;
            var next = new Paragraph(table) { ParagraphStyle = DocumentModel.ParagraphStyles.FirstOrDefault() };
            table.Paragraphs.Add(next);
            current = next;
            IsEmptyParagraph = true;
            IsEmptyLine = true;
        }
    }
}
