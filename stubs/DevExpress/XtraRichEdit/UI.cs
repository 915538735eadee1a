// Stand-in for DevExpress XtraRichEdit UI, forms, menus and Office forms (not the real library): plain WinForms
// written from what this project calls. Bar items run their rich edit command on the controller's control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.UI
{
    /// <summary>Command state of a bar item.</summary>
    internal class BarItemCommandUIState : ICommandUIState
    {
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Checked { get; set; }
        public object EditValue { get; set; }
    }

    /// <summary>Connects bar items to the rich edit control whose commands they run.</summary>
    public class RichEditBarController : Component, ISupportInitialize
    {
        private RichEditControl control;
        private readonly Timer updater = new Timer { Interval = 300 };
        public RichEditBarController() { BarItems = new RichEditBarItems(this); updater.Tick += (s, e) => UpdateItems(); }
        public RichEditBarController(IContainer container) : this() { container?.Add(this); }
        public RichEditBarItems BarItems { get; }
        public RichEditControl Control { get => RichEditControl; set => RichEditControl = value; }
        public RichEditControl RichEditControl
        {
            get => control;
            set
            {
                if (control != null) control.SelectionChanged -= OnSelectionChanged;
                control = value;
                if (control != null) control.SelectionChanged += OnSelectionChanged;
                foreach (var item in BarItems) item.Control = value;
                UpdateItems();
            }
        }
        private void OnSelectionChanged(object sender, EventArgs e) => UpdateItems();
        /// <summary>Sets each item's enabled and checked state from its command.</summary>
        public void UpdateItems() { foreach (var item in BarItems) item.UpdateState(); }
        public void BeginInit() { }
        public void EndInit() { updater.Enabled = true; }
        protected override void Dispose(bool disposing) { if (disposing) updater.Dispose(); base.Dispose(disposing); }
    }

    public class RichEditBarItems : List<IRichEditCommandBarItem>
    {
        private readonly RichEditBarController controller;
        internal RichEditBarItems(RichEditBarController controller) { this.controller = controller; }
        public new void Add(IRichEditCommandBarItem item) { base.Add(item); item.Control = controller.RichEditControl; }
    }

    public interface IRichEditCommandBarItem
    {
        RichEditControl Control { get; set; }
        void UpdateState();
    }

    /// <summary>A button that runs one rich edit command.</summary>
    public class RichEditCommandBarButtonItem : BarButtonItem, IRichEditCommandBarItem
    {
        private readonly RichEditCommandId commandId;
        public RichEditCommandBarButtonItem() : this(RichEditCommandId.None, null) { }
        protected RichEditCommandBarButtonItem(RichEditCommandId commandId, string caption) { this.commandId = commandId; Caption = caption ?? commandId.ToString(); }
        public virtual RichEditCommandId CommandId => commandId;
        public RichEditControl Control { get; set; }
        public RichEditControl RichEditControl => Control;
        protected override void OnClick(BarItemLink link)
        {
            base.OnClick(link);
            Control?.CreateCommand(CommandId)?.Execute();
            UpdateState();
        }
        public virtual void UpdateState()
        {
            var command = Control?.CreateCommand(CommandId);
            if (command == null) return;
            var state = new BarItemCommandUIState();
            command.UpdateUIState(state);
            Enabled = state.Enabled;
            if (ButtonStyle == BarButtonStyle.Check) Down = state.Checked;
        }
    }

    public class RichEditCommandBarCheckItem : RichEditCommandBarButtonItem
    {
        protected RichEditCommandBarCheckItem(RichEditCommandId commandId, string caption) : base(commandId, caption) { ButtonStyle = BarButtonStyle.Check; }
        public override bool CanDown => false;
    }

    public class UndoItem : RichEditCommandBarButtonItem { public UndoItem() : base(RichEditCommandId.Undo, "Undo") { } }
    public class RedoItem : RichEditCommandBarButtonItem { public RedoItem() : base(RichEditCommandId.Redo, "Redo") { } }
    public class QuickPrintItem : RichEditCommandBarButtonItem { public QuickPrintItem() : base(RichEditCommandId.QuickPrint, "Quick Print") { } }
    public class PrintItem : RichEditCommandBarButtonItem { public PrintItem() : base(RichEditCommandId.Print, "Print") { } }
    public class PrintPreviewItem : RichEditCommandBarButtonItem { public PrintPreviewItem() : base(RichEditCommandId.PrintPreview, "Print Preview") { } }
    public class PasteItem : RichEditCommandBarButtonItem { public PasteItem() : base(RichEditCommandId.PasteSelection, "Paste") { } }
    public class CutItem : RichEditCommandBarButtonItem { public CutItem() : base(RichEditCommandId.CutSelection, "Cut") { } }
    public class CopyItem : RichEditCommandBarButtonItem { public CopyItem() : base(RichEditCommandId.CopySelection, "Copy") { } }
    public class ToggleFontBoldItem : RichEditCommandBarCheckItem { public ToggleFontBoldItem() : base(RichEditCommandId.ToggleFontBold, "Bold") { } }
    public class ToggleFontItalicItem : RichEditCommandBarCheckItem { public ToggleFontItalicItem() : base(RichEditCommandId.ToggleFontItalic, "Italic") { } }
    public class ToggleFontStrikeoutItem : RichEditCommandBarCheckItem { public ToggleFontStrikeoutItem() : base(RichEditCommandId.ToggleFontStrikeout, "Strikethrough") { } }
    public class MakeTextUpperCaseItem : RichEditCommandBarButtonItem { public MakeTextUpperCaseItem() : base(RichEditCommandId.MakeTextUpperCase, "UPPERCASE") { } }
    public class MakeTextLowerCaseItem : RichEditCommandBarButtonItem { public MakeTextLowerCaseItem() : base(RichEditCommandId.MakeTextLowerCase, "lowercase") { } }
    public class CapitalizeEachWordCaseItem : RichEditCommandBarButtonItem { public CapitalizeEachWordCaseItem() : base(RichEditCommandId.CapitalizeEachWordTextCase, "Capitalize Each Word") { } }
    public class ToggleTextCaseItem : RichEditCommandBarButtonItem { public ToggleTextCaseItem() : base(RichEditCommandId.ToggleTextCase, "tOGGLE cASE") { } }
    public class ClearFormattingItem : RichEditCommandBarButtonItem { public ClearFormattingItem() : base(RichEditCommandId.ClearFormatting, "Clear Formatting") { } }
    public class ToggleBulletedListItem : RichEditCommandBarCheckItem { public ToggleBulletedListItem() : base(RichEditCommandId.ToggleBulletedListItem, "Bullets") { } }
    public class ToggleNumberingListItem : RichEditCommandBarCheckItem { public ToggleNumberingListItem() : base(RichEditCommandId.ToggleNumberingListItem, "Numbering") { } }
    public class ToggleMultiLevelListItem : RichEditCommandBarCheckItem { public ToggleMultiLevelListItem() : base(RichEditCommandId.ToggleMultiLevelListItem, "Multilevel List") { } }
    public class DecreaseIndentItem : RichEditCommandBarButtonItem { public DecreaseIndentItem() : base(RichEditCommandId.DecreaseIndent, "Decrease Indent") { } }
    public class IncreaseIndentItem : RichEditCommandBarButtonItem { public IncreaseIndentItem() : base(RichEditCommandId.IncreaseIndent, "Increase Indent") { } }
    public class ToggleShowWhitespaceItem : RichEditCommandBarCheckItem { public ToggleShowWhitespaceItem() : base(RichEditCommandId.ToggleShowWhitespace, "Show/Hide") { } }
    public class FindItem : RichEditCommandBarButtonItem { public FindItem() : base(RichEditCommandId.Find, "Find") { } }
    public class ReplaceItem : RichEditCommandBarButtonItem { public ReplaceItem() : base(RichEditCommandId.Replace, "Replace") { } }
    public class InsertHyperlinkItem : RichEditCommandBarButtonItem { public InsertHyperlinkItem() : base(RichEditCommandId.CreateHyperlink, "Hyperlink") { } }
    public class InsertSymbolItem : RichEditCommandBarButtonItem { public InsertSymbolItem() : base(RichEditCommandId.ShowSymbolForm, "Symbol") { } }
    public class ZoomOutItem : RichEditCommandBarButtonItem { public ZoomOutItem() : base(RichEditCommandId.ZoomOut, "Zoom Out") { } }
    public class ZoomInItem : RichEditCommandBarButtonItem { public ZoomInItem() : base(RichEditCommandId.ZoomIn, "Zoom In") { } }

    /// <summary>The drop-down of the text case commands.</summary>
    public class ChangeTextCaseItem : BarSubItem, IRichEditCommandBarItem
    {
        public ChangeTextCaseItem() { Caption = "Change Case"; }
        public RichEditControl Control { get; set; }
        public void UpdateState() => Enabled = Control != null && !Control.ReadOnly;
    }

    /// <summary>An editor item that applies a paragraph style to the selection.</summary>
    public class ChangeStyleItem : BarEditItem, IRichEditCommandBarItem
    {
        public ChangeStyleItem() { Caption = "Style"; EditValueChanged += (s, e) => Apply(); }
        public RichEditControl Control { get; set; }
        public void UpdateState()
        {
            if (Control == null) return;
            var p = Control.DocumentModel.Selection.GetSelectedParagraphs().FirstOrDefault();
            if (p?.ParagraphStyle != null && !Equals(EditValue, p.ParagraphStyle.StyleName)) EditValue = p.ParagraphStyle.StyleName;
        }
        private void Apply()
        {
            var style = Control?.DocumentModel.ParagraphStyles[Convert.ToString(EditValue)];
            if (style == null) return;
            var api = Control.Document.ParagraphStyles[style.StyleName];
            foreach (var p in Control.Document.Paragraphs.Get(Control.Document.Selection)) p.Style = api;
        }
    }

    /// <summary>A gallery of the document's paragraph styles; clicking one applies it.</summary>
    public class GalleryChangeStyleItem : RibbonGalleryBarItem, IRichEditCommandBarItem
    {
        private DevExpress.XtraRichEdit.Design.RepositoryItemRichEditStyleEdit repository;
        private RichEditControl control;
        public GalleryChangeStyleItem() { Caption = "Styles"; Initialize(); GalleryItemClick += (s, e) => ApplyStyle(e.Item); }
        public RichEditControl RichEditControl => control;
        public RichEditControl Control { get => control; set { control = value; if (repository != null) repository.Control = value; } }
        protected virtual void Initialize() { repository = new DevExpress.XtraRichEdit.Design.RepositoryItemRichEditStyleEdit(); }
        public void UpdateState()
        {
            if (control == null) return;
            Gallery.Groups.Clear();
            var group = new GalleryItemGroup();
            foreach (var name in repository?.GetStyleNames(control) ?? Enumerable.Empty<string>()) group.Items.Add(new GalleryItem(null, name, name));
            Gallery.Groups.Add(group);
        }
        private void ApplyStyle(GalleryItem item)
        {
            var style = control?.Document.ParagraphStyles[item.Caption];
            if (style == null) return;
            foreach (var p in control.Document.Paragraphs.Get(control.Document.Selection)) p.Style = style;
        }
    }

    /// <summary>The rich edit ribbon page.</summary>
    public class HomeRibbonPage : RibbonPage
    {
        public HomeRibbonPage() { Text = "Home"; }
    }

    public class RichEditControlRibbonPageGroup : RibbonPageGroup
    {
        public RichEditControlRibbonPageGroup() { base.Text = DefaultText; }
        public virtual string DefaultText => string.Empty;
        public virtual RichEditCommandId CommandId => RichEditCommandId.None;
    }

    public class ClipboardRibbonPageGroup : RichEditControlRibbonPageGroup { public override string DefaultText => "Clipboard"; }
    public class FontRibbonPageGroup : RichEditControlRibbonPageGroup { public override string DefaultText => "Font"; public override RichEditCommandId CommandId => RichEditCommandId.ShowFontForm; }
    public class ParagraphRibbonPageGroup : RichEditControlRibbonPageGroup { public override string DefaultText => "Paragraph"; public override RichEditCommandId CommandId => RichEditCommandId.ShowParagraphForm; }
    public class StylesRibbonPageGroup : RichEditControlRibbonPageGroup { public override string DefaultText => "Styles"; }
    public class EditingRibbonPageGroup : RichEditControlRibbonPageGroup { public override string DefaultText => "Editing"; }
    public class ZoomRibbonPageGroup : RichEditControlRibbonPageGroup { public override string DefaultText => "Zoom"; }

    /// <summary>The toolbar of a rich edit control.</summary>
    public class CommonBar : Bar
    {
        public CommonBar() { BarName = "Common"; Text = "Common"; }
    }
}

namespace DevExpress.XtraRichEdit.Design
{
    /// <summary>A combo box of the paragraph (and character) styles of a rich edit control.</summary>
    public class RepositoryItemRichEditStyleEdit : DevExpress.XtraEditors.Repository.RepositoryItemComboBox
    {
        public RepositoryItemRichEditStyleEdit() { }
        public RichEditControl Control { get; set; }
        private readonly List<string> names = new List<string>();
        /// <summary>
        /// AddCharacterStyles below is empty, so the names come only from paragraph styles; the
        /// real style editor lists the document's character styles as well.
        /// </summary>
        protected virtual void AddParagraphStyles() { if (Control != null) names.AddRange(Control.DocumentModel.ParagraphStyles.Select(s => s.StyleName)); }
        protected virtual void AddCharacterStyles() { }
        internal IEnumerable<string> GetStyleNames(RichEditControl control)
        {
            Control = control;
            names.Clear();
            AddParagraphStyles();
            AddCharacterStyles();
            return names.ToList();
        }
    }

    public class RichEditStyleEdit : DevExpress.XtraEditors.ComboBoxEdit
    {
    }
}

namespace DevExpress.XtraRichEdit.RepositoryItems
{
    public class RepositoryItemRichEditFontSizeEdit : DevExpress.XtraEditors.Repository.RepositoryItemComboBox
    {
        /// <summary>
        /// Only the control is kept here, so the drop-down starts with no items; the real item
        /// offers a list of preset font sizes.
        /// </summary>
        public RichEditControl Control { get; set; }
    }
}

namespace DevExpress.XtraRichEdit.Utils
{
    public static class Units
    {
        public static float TwipsToDocumentsF(float value) => value * 300f / 1440f;
        public static int DocumentsToTwips(float value) => (int)Math.Round(value * 1440f / 300f);
    }
}

namespace DevExpress.XtraRichEdit.Menu
{
    /// <summary>A menu item bound to a rich edit command.</summary>
    public class RichEditMenuItem : DXMenuItem
    {
        public RichEditMenuItem() { }
        public RichEditMenuItem(string caption, RichEditCommandId id, EventHandler click) : base(caption, click) { Id = id; }
        public RichEditCommandId Id { get; set; }
    }

    /// <summary>Makes menu items from a rich edit command.</summary>
    public class RichEditMenuItemCommandWinAdapter : DXMenuItemCommandAdapter<RichEditCommandId>
    {
        private readonly RichEditCommand command;
        public RichEditMenuItemCommandWinAdapter(RichEditCommand command) { this.command = command; }
        public override DXMenuItem CreateMenuItem(DXMenuItemPriority priority)
        {
            // The caption is the command's type name with every "Command" removed, so a type named
            // UndoCommand gives "Undo"; the real adapter takes the command's own menu caption and
            // image instead, and this item gets no image.
            var item = new RichEditMenuItem(command?.GetType().Name.Replace("Command", string.Empty), RichEditCommandId.None, (s, e) => command?.Execute()) { MenuItemPriority = priority };
            if (command != null)
            {
                var state = command.CreateDefaultCommandUIState();
                command.UpdateUIState(state);
                item.Enabled = state.Enabled;
                item.Visible = state.Visible;
            }
            return item;
        }
    }
}

namespace DevExpress.XtraRichEdit.Forms
{
    using DevExpress.XtraRichEdit.API.Native;

    public class HyperlinkFormControllerParameters
    {
        public HyperlinkFormControllerParameters(RichEditControl control, DocumentRange range) { Control = control; Range = range; }
        public RichEditControl Control { get; }
        public DocumentRange Range { get; }
    }

    /// <summary>Holds the text and address of a link being edited and applies them.</summary>
    public class HyperlinkFormController
    {
        private readonly HyperlinkFormControllerParameters parameters;
        public HyperlinkFormController(HyperlinkFormControllerParameters parameters)
        {
            this.parameters = parameters;
            var doc = parameters.Control.Document;
            var existing = doc.Hyperlinks.FirstOrDefault(h => h.Range.Contains(parameters.Range.Start));
            TextToDisplay = existing != null ? doc.GetText(existing.Range) : doc.GetText(parameters.Range);
            NavigateUri = existing?.NavigateUri ?? string.Empty;
        }
        public string TextToDisplay { get; set; }
        public string NavigateUri { get; set; }
        public void ApplyChanges()
        {
            var doc = parameters.Control.Document;
            var existing = doc.Hyperlinks.FirstOrDefault(h => h.Range.Contains(parameters.Range.Start));
            var range = existing?.Range ?? parameters.Range;
            doc.Replace(range, TextToDisplay ?? string.Empty);
            var newRange = doc.CreateRange(range.Start, (TextToDisplay ?? string.Empty).Length);
            if (newRange.Length > 0) doc.Hyperlinks.Create(newRange).NavigateUri = NavigateUri;
        }
    }

    /// <summary>Window of the find and replace dialog.</summary>
    public class SearchTextForm : DevExpress.XtraEditors.XtraForm { }

    /// <summary>Asks for a link's text and address.</summary>
    public class HyperlinkDialog : DevExpress.XtraEditors.XtraForm
    {
        public HyperlinkDialog(HyperlinkFormController controller)
        {
            Text = "Hyperlink";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);
            var text = new TextBox { Left = 100, Top = 10, Width = 250, Text = controller.TextToDisplay };
            var uri = new TextBox { Left = 100, Top = 40, Width = 250, Text = controller.NavigateUri };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 190, Top = 75 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 275, Top = 75 };
            Controls.AddRange(new Control[] { new Label { Text = "Text:", Left = 10, Top = 13 }, text, new Label { Text = "Address:", Left = 10, Top = 43 }, uri, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) { controller.TextToDisplay = text.Text; controller.NavigateUri = uri.Text; } };
        }
    }

    /// <summary>Lets the user pick a character to insert.</summary>
    public class SymbolForm : DevExpress.XtraEditors.XtraForm
    {
        protected ComboBox edtFont;
        protected Label lblFont;
        private readonly ListBox symbols = new ListBox { MultiColumn = true, ColumnWidth = 28, Dock = DockStyle.Fill };

        public SymbolForm(DevExpress.Office.Forms.InsertSymbolViewModel viewModel)
        {
            ViewModel = viewModel;
            Text = "Symbol";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 300);
            lblFont = new Label { Text = "Font:", Dock = DockStyle.Top };
            edtFont = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (var family in FontFamily.Families.Take(200)) edtFont.Items.Add(family.Name);
            for (char c = (char)0x21; c < (char)0x250; c++) if (!char.IsControl(c)) symbols.Items.Add(c);
            var ok = new Button { Text = "Insert", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(symbols);
            Controls.Add(edtFont);
            Controls.Add(lblFont);
            Controls.Add(ok);
            AcceptButton = ok;
            symbols.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK && symbols.SelectedItem is char c) ViewModel.Symbol = c; };
        }
        public DevExpress.Office.Forms.InsertSymbolViewModel ViewModel { get; }
    }
}

namespace DevExpress.Office.Forms
{
    /// <summary>The symbol chosen in the symbol form.</summary>
    public class InsertSymbolViewModel
    {
        public InsertSymbolViewModel(object control) { Control = control; }
        public object Control { get; }
        public char Symbol { get; set; }
        public string FontName { get; set; }
    }
}

namespace DevExpress.Office.Utils
{
    public static class OfficeUnits
    {
        public static int TwipsToPixels(int twips, float dpi) => (int)Math.Round(twips * dpi / 1440f);
        public static int PixelsToTwips(int pixels, float dpi) => (int)Math.Round(pixels * 1440f / dpi);
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>Registers the Office skins with the skin manager.</summary>
    public static class OfficeSkins
    {
        public static bool Registered { get; private set; }
        /// <summary>
        /// Only sets the flag here, so no skin is added to the skin manager; the real method
        /// registers the Office skins for use.
        /// </summary>
        public static void Register() { Registered = true; }
    }
}
