// Stand-in for the Word interop assembly and the Word host (not the real library): a plain in-memory Word
// written from what this project calls. Documents open from files (their bytes are kept and saved as they
// are), hold text and fields, and mail-merge a delimited text data source (header row, ';' or ',' or tab
// separated, values optionally in double quotes) into a new document or, when sent to the printer, into a
// text file in the application's PrintFolder. There is no printer, window or dialog here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatText = 2, wdFormatTextLineBreaks = 3, wdFormatDOSText = 4,
        wdFormatDOSTextLineBreaks = 5, wdFormatRTF = 6, wdFormatEncodedText = 7, wdFormatHTML = 8, wdFormatWebArchive = 9,
        wdFormatFilteredHTML = 10, wdFormatXML = 11, wdFormatXMLDocument = 12, wdFormatDocumentDefault = 16,
        wdFormatPDF = 17, wdFormatXPS = 18, wdFormatOpenDocumentText = 23
    }

    public enum WdDocumentType { wdTypeDocument = 0, wdTypeTemplate = 1, wdTypeFrameset = 2 }

    public enum WdOpenFormat { wdOpenFormatAuto = 0, wdOpenFormatDocument = 1, wdOpenFormatText = 4 }

    public enum WdMergeSubType { wdMergeSubTypeOther = 0, wdMergeSubTypeAccess = 1, wdMergeSubTypeOAL = 2 }

    public enum WdMailMergeMainDocType { wdNotAMergeDocument = -1, wdFormLetters = 0, wdMailingLabels = 1, wdEnvelopes = 2, wdCatalog = 3 }

    public enum WdMailMergeDestination { wdSendToNewDocument = 0, wdSendToPrinter = 1, wdSendToEmail = 2, wdSendToFax = 3 }

    public enum WdMailMergeDefaultRecord { wdDefaultFirstRecord = 1, wdDefaultLastRecord = -16 }

    public enum WdConstants { wdUndefined = 9999999, wdToggle = 9999998, wdForward = 1073741823, wdBackward = -1073741823 }

    public enum WdFieldType { wdFieldEmpty = -1, wdFieldMergeField = 59, wdFieldAddressBlock = 93 }

    public enum WdWordDialog { wdDialogFilePrint = 88 }

    public enum WdMappedDataFields
    {
        wdUniqueIdentifier = 1, wdCourtesyTitle = 2, wdFirstName = 3, wdMiddleName = 4, wdLastName = 5, wdSuffix = 6,
        wdNickname = 7, wdJobTitle = 8, wdCompany = 9, wdAddress1 = 10, wdAddress2 = 11, wdCity = 12, wdState = 13,
        wdPostalCode = 14, wdCountryRegion = 15, wdBusinessPhone = 16, wdBusinessFax = 17, wdHomePhone = 18,
        wdHomeFax = 19, wdEmailAddress = 20, wdWebPageURL = 21,
        wdMappedUniqueIdentifier = wdUniqueIdentifier, wdMappedCompany = wdCompany, wdMappedEmailAddress = wdEmailAddress,
        wdMappedBusinessPhone = wdBusinessPhone, wdMappedFirstName = wdFirstName, wdMappedLastName = wdLastName,
        wdMappedCity = wdCity
    }

    [ComImport, Guid("00020970-0000-0000-C000-000000000046")]
    public interface _Application
    {
        Application Application { get; }
        string Version { get; }
        string Caption { get; set; }
        bool Visible { get; set; }
        Documents Documents { get; }
        Document ActiveDocument { get; }
        Selection Selection { get; }
        MailingLabel MailingLabel { get; }
        Dialogs Dialogs { get; }
        object WordBasic { get; }
        void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    [ComImport, Guid("00020970-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application { }

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Documents = new Documents(this);
            MailingLabel = new MailingLabel(this);
            Dialogs = new Dialogs();
            WordBasic = new WordBasicCommands();
        }

        public Application Application => this;
        /// <summary>
        /// Version is fixed here, while Word reports the installed version.
        /// </summary>
        public string Version => "16.0";
        public string Caption { get; set; } = "Word";
        public bool Visible { get; set; }
        public Documents Documents { get; }
        /// <summary>
        /// With no document open this throws InvalidOperationException, where Word raises a COM
        /// error.
        /// </summary>
        public Document ActiveDocument => Documents.Active ?? throw new InvalidOperationException("No document is open.");
        public Selection Selection => Documents.Active?.ActiveWindow.Selection;
        public MailingLabel MailingLabel { get; }
        public Dialogs Dialogs { get; }
        public object WordBasic { get; }

        /// <summary>There is no protected view here.</summary>
        public object ActiveProtectedViewWindow => null;

        /// <summary>Where "printed" documents are written (there is no printer here).</summary>
        public string PrintFolder { get; set; } = Path.GetTempPath();

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            foreach (Document doc in Documents.Cast<Document>().ToList())
                ((_Document)doc).Close(ref SaveChanges, ref OriginalFormat, ref RouteDocument);
        }
    }

    /// <summary>The late-bound WordBasic object: only the commands this project calls.</summary>
    public class WordBasicCommands
    {
        /// <summary>Copies the first label's layout to all labels; labels are laid out plainly here.</summary>
        public object MailMergePropagateLabel() => null;
    }

    public class Documents : IEnumerable
    {
        private readonly List<DocumentClass> documents = new List<DocumentClass>();
        private readonly ApplicationClass application;

        internal Documents(ApplicationClass application) => this.application = application;

        public int Count => documents.Count;
        public Document this[object index] => index is string name ? documents.FirstOrDefault(d => d.Name == name) : documents[Convert.ToInt32(index) - 1];
        internal Document Active { get; set; }

        /// <summary>
        /// Template and the other arguments are ignored: the new document is always empty, where
        /// Word builds it from the given template.
        /// </summary>
        public Document Add([Optional] ref object Template, [Optional] ref object NewTemplate, [Optional] ref object DocumentType, [Optional] ref object Visible)
            => Opened(new DocumentClass(application, null, null));

        public Document Open(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object AddToRecentFiles,
            [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument,
            [Optional] ref object WritePasswordTemplate, [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog, [Optional] ref object XMLTransform)
        {
            var path = Path.GetFullPath((string)FileName);
            return Opened(new DocumentClass(application, path, File.ReadAllBytes(path)));
        }

        internal Document Opened(DocumentClass document)
        {
            documents.Add(document);
            Active = document;
            return document;
        }

        internal void Closed(DocumentClass document)
        {
            documents.Remove(document);
            if (Active == document)
                Active = documents.LastOrDefault();
        }

        public IEnumerator GetEnumerator() => documents.ToList().GetEnumerator();
    }

    [ComImport, Guid("0002096B-0000-0000-C000-000000000046")]
    public interface _Document
    {
        Application Application { get; }
        string Name { get; }
        string FullName { get; }
        string Path { get; }
        bool Saved { get; set; }
        int SaveFormat { get; }
        Range Content { get; }
        Window ActiveWindow { get; }
        Fields Fields { get; }
        Frames Frames { get; }
        MailMerge MailMerge { get; }
        Envelope Envelope { get; }
        void Select();
        void Save();
        void SaveAs([Optional] ref object FileName, [Optional] ref object FileFormat, [Optional] ref object LockComments, [Optional] ref object Password,
            [Optional] ref object AddToRecentFiles, [Optional] ref object WritePassword, [Optional] ref object ReadOnlyRecommended, [Optional] ref object EmbedTrueTypeFonts,
            [Optional] ref object SaveNativePictureFormat, [Optional] ref object SaveFormsData, [Optional] ref object SaveAsAOCELetter, [Optional] ref object Encoding,
            [Optional] ref object InsertLineBreaks, [Optional] ref object AllowSubstitutions, [Optional] ref object LineEnding, [Optional] ref object AddBiDiMarks);
        void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    [ComImport, Guid("0002096B-0000-0000-C000-000000000046"), CoClass(typeof(DocumentClass))]
    public interface Document : _Document { }

    public class DocumentClass : Document
    {
        private readonly ApplicationClass application;
        private byte[] original;
        private string fullName;
        private static int untitled;

        public DocumentClass() : this(new ApplicationClass(), null, null) { }

        internal DocumentClass(ApplicationClass application, string fullName, byte[] content)
        {
            this.application = application;
            this.fullName = fullName;
            original = content;
            // Content holds the file's bytes decoded as UTF-8 text, so for a binary format such as
            // .docx Content.Text is not the readable text Word would return.
            Content = new Range(content == null ? string.Empty : DecodeText(content));
            Content.Changed += () => { Saved = false; original = null; };
            SaveFormat = fullName == null ? (int)WdSaveFormat.wdFormatDocumentDefault : FormatOf(fullName);
            Saved = true;
            UntitledName = "Document" + (++untitled);
            ActiveWindow = new Window(this);
            Fields = new Fields(this);
            Frames = new Frames();
            MailMerge = new MailMergeClass(this);
            Envelope = new Envelope();
        }

        internal ApplicationClass Host => application;
        internal string UntitledName { get; }

        public Application Application => application;
        public string Name => fullName == null ? UntitledName : System.IO.Path.GetFileName(fullName);
        public string FullName => fullName ?? Name;
        public string Path => fullName == null ? string.Empty : System.IO.Path.GetDirectoryName(fullName);
        public bool Saved { get; set; }
        public int SaveFormat { get; private set; }
        public Range Content { get; }
        public Window ActiveWindow { get; }
        public Fields Fields { get; }
        public Frames Frames { get; }
        public MailMerge MailMerge { get; }
        public Envelope Envelope { get; }

        public void Select() => ActiveWindow.Selection.Range = Content;

        public void Save()
        {
            // A document without a file name throws here, where Word shows its Save As dialog.
            if (fullName == null)
                throw new InvalidOperationException("The document has no file name yet; use SaveAs.");
            Write(fullName, SaveFormat);
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password, ref object AddToRecentFiles,
            ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
            => SaveAs2(FileName, FileFormat);

        public void SaveAs2(object FileName = null, object FileFormat = null, object LockComments = null, object Password = null, object AddToRecentFiles = null,
            object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null, object SaveNativePictureFormat = null,
            object SaveFormsData = null, object SaveAsAOCELetter = null, object Encoding = null, object InsertLineBreaks = null, object AllowSubstitutions = null,
            object LineEnding = null, object AddBiDiMarks = null, object CompatibilityMode = null)
        {
            var path = FileName is string name ? System.IO.Path.GetFullPath(name) : fullName ?? System.IO.Path.Combine(Environment.CurrentDirectory, Name);
            int format = FileFormat == null || FileFormat is System.Reflection.Missing ? FormatOf(path) : Convert.ToInt32(FileFormat);
            Write(path, format);
            fullName = path;
            SaveFormat = format;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            // With SaveChanges omitted an unsaved document closes without saving or asking, where
            // Word prompts the user.
            if (SaveChanges is bool save && save && !Saved)
                Save();
            application.Documents.Closed(this);
        }

        /// <summary>Text formats get the document's text; others keep the opened file's bytes, or the text when new or edited.</summary>
        private void Write(string path, int format)
        {
            // Only the text formats 2 to 5 and 7 write Content.Text, and format 7 always as UTF-16
            // whatever Encoding was passed; every other format, PDF included, gets the opened
            // file's bytes unconverted, where Word converts the document to the chosen format.
            bool text = format >= 2 && format <= 5 || format == 7;
            if (!text && original != null)
                File.WriteAllBytes(path, original);
            else
                File.WriteAllText(path, Content.Text, format == 7 ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8);
            Saved = true;
        }

        private static int FormatOf(string path)
        {
            switch (System.IO.Path.GetExtension(path).ToLowerInvariant())
            {
                case ".doc": return (int)WdSaveFormat.wdFormatDocument;
                case ".dot": return (int)WdSaveFormat.wdFormatTemplate;
                case ".txt": return (int)WdSaveFormat.wdFormatText;
                case ".rtf": return (int)WdSaveFormat.wdFormatRTF;
                case ".htm":
                case ".html": return (int)WdSaveFormat.wdFormatHTML;
                case ".pdf": return (int)WdSaveFormat.wdFormatPDF;
                case ".odt": return (int)WdSaveFormat.wdFormatOpenDocumentText;
                default: return (int)WdSaveFormat.wdFormatDocumentDefault;
            }
        }

        private static string DecodeText(byte[] content)
        {
            using (var reader = new StreamReader(new MemoryStream(content), System.Text.Encoding.UTF8, true))
                return reader.ReadToEnd();
        }
    }

    public class Range
    {
        private string text;

        internal Range(string text) => this.text = text;

        internal event System.Action Changed;

        public string Text { get => text; set { text = value; Changed?.Invoke(); } }
        public Font Font { get; } = new Font();

        public void InsertAfter(string Text) => this.Text = text + Text;
    }

    public class Font
    {
        public string Name { get; set; } = "Calibri";
        public float Size { get; set; } = 11;
    }

    public class Window
    {
        private readonly DocumentClass document;

        internal Window(DocumentClass document)
        {
            this.document = document;
            Selection = new Selection(document.Content);
        }

        public Selection Selection { get; }
        public bool Visible { get; set; }
        public string Caption => document.Name;

        public void Activate()
        {
            document.Host.Documents.Active = document;
            document.Host.Caption = document.Name + " - Word";
        }

        public void SetFocus() => Activate();
    }

    public class Selection
    {
        internal Selection(Range range) => Range = range;

        public Range Range { get; internal set; }
        public Font Font => Range.Font;
        /// <summary>
        /// Range is always the whole Content here, so setting Text replaces the entire document,
        /// where Word replaces only the selected text.
        /// </summary>
        public string Text { get => Range.Text; set => Range.Text = value; }
    }

    public class Frame
    {
        public Range Range { get; } = new Range(string.Empty);
    }

    public class Frames : IEnumerable
    {
        private readonly List<Frame> frames = new List<Frame>();

        public int Count => frames.Count;
        public Frame this[int index] => frames[index - 1];

        /// <summary>
        /// The Range argument is ignored: each frame gets its own empty Range, where Word puts a
        /// frame around the given range.
        /// </summary>
        public Frame Add(Range Range)
        {
            var frame = new Frame();
            frames.Add(frame);
            return frame;
        }

        public IEnumerator GetEnumerator() => frames.GetEnumerator();
    }

    public class Field
    {
        internal Field(Range range, WdFieldType type, string code)
        {
            Range = range;
            Type = type;
            Code = code;
        }

        public Range Range { get; }
        public WdFieldType Type { get; }
        public string Code { get; }
    }

    public class Fields : IEnumerable
    {
        private readonly List<Field> fields = new List<Field>();
        private readonly DocumentClass document;

        internal Fields(DocumentClass document) => this.document = document;

        public int Count => fields.Count;
        public Field this[int index] => fields[index - 1];

        public Field Add(Range Range, [Optional] ref object Type, [Optional] ref object Text, [Optional] ref object PreserveFormatting)
        {
            // The field is only recorded and nothing enters the document text, unlike Word, which
            // inserts the field at the range; Merge appends address blocks after the whole text.
            var type = Type == null || Type is System.Reflection.Missing ? WdFieldType.wdFieldEmpty : (WdFieldType)Convert.ToInt32(Type);
            var field = new Field(Range, type, Text as string);
            fields.Add(field);
            document.Saved = false;
            return field;
        }

        public IEnumerator GetEnumerator() => fields.GetEnumerator();
    }

    public class Envelope
    {
        public Range Address { get; } = new Range(string.Empty);

        /// <summary>Opens the envelope options dialog (there is none here: the defaults stay).</summary>
        public void Options() { }
    }

    public class CustomLabel
    {
        public string Name { get; set; }
    }

    public class MailingLabel
    {
        private readonly ApplicationClass application;

        internal MailingLabel(ApplicationClass application) => this.application = application;

        /// <summary>A new label document (one page of labels).</summary>
        public Document CreateNewDocument([Optional] ref object Name, [Optional] ref object Address, [Optional] ref object AutoText, [Optional] ref object ExtractAddress,
            [Optional] ref object LaserTray, [Optional] ref object PrintEPostageLabel, [Optional] ref object Vertical)
            => application.Documents.Opened(new DocumentClass(application, null, null));

        /// <summary>Opens the label options dialog (there is none here: the defaults stay).</summary>
        public void LabelOptions() { }
    }

    public class Dialog
    {
        internal Dialog(WdWordDialog type) => Type = type;

        public WdWordDialog Type { get; }

        /// <summary>Shows the dialog; with no user here it is confirmed (-1, the OK button).</summary>
        public int Show([Optional] ref object TimeOut) => -1;

        /// <summary>Displays the dialog without carrying out its action; confirmed as Show is.</summary>
        public int Display([Optional] ref object TimeOut) => -1;
    }

    public class Dialogs
    {
        public Dialog this[WdWordDialog index] => new Dialog(index);
    }

    public class MappedDataField
    {
        public int DataFieldIndex { get; set; }
    }

    public class MappedDataFields
    {
        private readonly Dictionary<WdMappedDataFields, MappedDataField> fields = new Dictionary<WdMappedDataFields, MappedDataField>();

        /// <summary>
        /// A field never set maps to DataFieldIndex 0, which Value turns into an empty string; Word
        /// instead matches data-source columns to fields by their header names.
        /// </summary>
        public MappedDataField this[WdMappedDataFields index] => fields.TryGetValue(index, out var f) ? f : fields[index] = new MappedDataField();

        internal string Value(WdMappedDataFields field, IList<string> record)
        {
            int i = this[field].DataFieldIndex;
            return i >= 1 && i <= record.Count ? record[i - 1] : string.Empty;
        }
    }

    public class MailMergeDataSource
    {
        public string Name { get; internal set; }
        public MappedDataFields MappedDataFields { get; } = new MappedDataFields();
        public int FirstRecord { get; set; } = 1;
        public int LastRecord { get; set; } = (int)WdMailMergeDefaultRecord.wdDefaultLastRecord;

        /// <summary>The records of the data source (without the header row).</summary>
        internal List<List<string>> ReadRecords()
        {
            var lines = File.ReadAllLines(Name).Where(l => l.Length > 0).ToList();
            if (lines.Count == 0 || lines[0].IndexOf('\0') >= 0)
                throw new NotSupportedException("The data source '" + Name + "' is not a delimited text file.");
            // The header row only picks the separator, the first of ';', tab and ',' it contains
            // (header Name,City gives ','), or ';' when it has none; quotes are only trimmed from
            // each piece's ends, so a quoted value holding the separator is split, unlike in Word.
            char separator = new[] { ';', '\t', ',' }.FirstOrDefault(c => lines[0].IndexOf(c) >= 0);
            return lines.Skip(1).Select(l => l.Split(separator == '\0' ? ';' : separator).Select(v => v.Trim().Trim('"')).ToList()).ToList();
        }
    }

    [ComImport, Guid("00020920-0000-0000-C000-000000000046")]
    public interface MailMerge
    {
        WdMailMergeMainDocType MainDocumentType { get; set; }
        WdMailMergeDestination Destination { get; set; }
        MailMergeDataSource DataSource { get; }
        bool SuppressBlankLines { get; set; }
        int ViewMailMergeFieldCodes { get; set; }
        void OpenDataSource(string Name, [Optional] ref object Format, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly,
            [Optional] ref object LinkToSource, [Optional] ref object AddToRecentFiles, [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate,
            [Optional] ref object Revert, [Optional] ref object WritePasswordDocument, [Optional] ref object WritePasswordTemplate, [Optional] ref object Connection,
            [Optional] ref object SQLStatement, [Optional] ref object SQLStatement1, [Optional] ref object OpenExclusive, [Optional] ref object SubType);
        void Execute([Optional] ref object Pause);
    }

    public class MailMergeClass : MailMerge
    {
        private readonly DocumentClass document;

        internal MailMergeClass(DocumentClass document) => this.document = document;

        public WdMailMergeMainDocType MainDocumentType { get; set; } = WdMailMergeMainDocType.wdNotAMergeDocument;
        public WdMailMergeDestination Destination { get; set; }
        public MailMergeDataSource DataSource { get; } = new MailMergeDataSource();
        public bool SuppressBlankLines { get; set; }
        public int ViewMailMergeFieldCodes { get; set; }

        public void OpenDataSource(string Name, [Optional] ref object Format, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly,
            [Optional] ref object LinkToSource, [Optional] ref object AddToRecentFiles, [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate,
            [Optional] ref object Revert, [Optional] ref object WritePasswordDocument, [Optional] ref object WritePasswordTemplate, [Optional] ref object Connection,
            [Optional] ref object SQLStatement, [Optional] ref object SQLStatement1, [Optional] ref object OpenExclusive, [Optional] ref object SubType)
        {
            if (!File.Exists(Name))
                throw new FileNotFoundException("The data source was not found.", Name);
            // Format, Connection, SQLStatement and the other arguments are ignored: only a
            // delimited text file is read, by ReadRecords when Execute runs.
            DataSource.Name = Name;
        }

        /// <summary>Merges every record: into a new document, or "printed" into a text file in the PrintFolder.</summary>
        public void Execute([Optional] ref object Pause)
        {
            if (DataSource.Name == null)
                throw new InvalidOperationException("No data source is attached.");
            var records = DataSource.ReadRecords();
            int first = Math.Max(1, DataSource.FirstRecord);
            int last = DataSource.LastRecord < 0 ? records.Count : Math.Min(records.Count, DataSource.LastRecord);
            var result = new StringBuilder();
            for (int i = first; i <= last; i++)
            {
                result.Append(Merge(records[i - 1]));
                // Records are separated by a form feed, where Word starts each merged record in a
                // new section.
                result.Append('\f');
            }
            // Any destination other than a new document, email and fax included, writes the text
            // file, where Word would send the messages.
            if (Destination == WdMailMergeDestination.wdSendToNewDocument)
            {
                var merged = new DocumentClass(document.Host, null, null);
                merged.Content.Text = result.ToString();
                document.Host.Documents.Opened(merged);
            }
            else
            {
                var file = System.IO.Path.Combine(document.Host.PrintFolder, System.IO.Path.GetFileNameWithoutExtension(document.Name) + "-merged.txt");
                File.WriteAllText(file, result.ToString());
            }
        }

        private string Merge(IList<string> record)
        {
            var text = new StringBuilder(document.Content.Text);
            var f = DataSource.MappedDataFields;
            foreach (Field field in document.Fields)
            {
                // Only address blocks are filled and merge fields are skipped, unlike Word, which
                // puts each record's value into every merge field; with only FirstName Ann and
                // LastName Lee mapped, a block gives Ann Lee then five blank lines, or just Ann
                // Lee when SuppressBlankLines is true.
                if (field.Type != WdFieldType.wdFieldAddressBlock)
                    continue;
                string Line(params WdMappedDataFields[] parts) => string.Join(" ", parts.Select(p => f.Value(p, record)).Where(v => v.Length > 0));
                var lines = new[]
                {
                    Line(WdMappedDataFields.wdCourtesyTitle, WdMappedDataFields.wdFirstName, WdMappedDataFields.wdMiddleName, WdMappedDataFields.wdLastName, WdMappedDataFields.wdSuffix),
                    Line(WdMappedDataFields.wdCompany), Line(WdMappedDataFields.wdAddress1), Line(WdMappedDataFields.wdAddress2),
                    Line(WdMappedDataFields.wdPostalCode, WdMappedDataFields.wdCity), Line(WdMappedDataFields.wdCountryRegion)
                };
                text.AppendLine(string.Join(Environment.NewLine, SuppressBlankLines ? lines.Where(l => l.Length > 0) : lines));
            }
            return text.ToString();
        }
    }
}
