// Stand-in for DevExpress XtraRichEdit commands (not the real library): written from what this project calls.
// Each command works on the document model of its control (selection, paragraphs, runs) and records undo.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Commands;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit.Commands
{
    public enum RichEditCommandId
    {
        None, Undo, Redo, CopySelection, CutSelection, PasteSelection, PastePlainText, FileSave, FileSaveAs, Print, QuickPrint, PrintPreview,
        ToggleFontBold, ToggleFontItalic, ToggleFontUnderline, ToggleFontStrikeout, ChangeFontStyle, ChangeFontName, ChangeFontSize, ClearFormatting,
        ToggleBulletedListItem, ToggleNumberingListItem, ToggleMultiLevelListItem, IncreaseIndent, DecreaseIndent,
        IncreaseParagraphLeftIndent, DecreaseParagraphLeftIndent, IncreaseNumerationParagraphIndent, DecreaseNumerationParagraphIndent,
        IncrementNumerationFromParagraph, TabKey, ShiftTabKey, EnterKey, BackSpaceKey, SetParagraphHeading1Level,
        MakeTextUpperCase, MakeTextLowerCase, CapitalizeEachWordTextCase, ToggleTextCase, ChangeTextCase, ToggleShowWhitespace,
        Find, Replace, CreateHyperlink, EditHyperlink, OpenHyperlink, InsertSymbol, ShowSymbolForm, ZoomIn, ZoomOut,
        CreateBookmark, NewCommentContentMenu, ShowFontForm, ShowParagraphForm, ShowNumberingListForm, ChangeParagraphStyle, SelectAll
    }

    /// <summary>The base of rich edit commands.</summary>
    public abstract class RichEditCommand : Command
    {
        protected RichEditCommand(IRichEditControl control) { Control = control; }
        public IRichEditControl Control { get; }
        public DocumentModel DocumentModel => Control.DocumentModel;
        public PieceTable ActivePieceTable => DocumentModel.ActivePieceTable;
        protected DocumentModelSelection Selection => DocumentModel.Selection;
        internal RichEditControl RichEditControl => Control as RichEditControl;

        public override void Execute()
        {
            var state = CreateDefaultCommandUIState();
            UpdateUIState(state);
            if (state.Enabled) ForceExecute(state);
        }
        public override void ForceExecute(ICommandUIState state) => ExecuteCore();
        public override void UpdateUIState(ICommandUIState state) => UpdateUIStateCore(state);
        protected virtual void UpdateUIStateCore(ICommandUIState state) { state.Enabled = !Control.ReadOnly; state.Visible = true; }
        protected virtual void ExecuteCore() { }

        internal List<Paragraph> SelectedParagraphs() => Selection.GetSelectedParagraphs();

        /// <summary>Runs an edit on the model as one undo step.</summary>
        protected void Change(Action action)
        {
            DocumentModel.History.BeginTransaction();
            DocumentModel.BeginUpdate();
            try { action(); }
            finally
            {
                DocumentModel.OnContentChanged();
                DocumentModel.EndUpdate();
                DocumentModel.History.EndTransaction();
            }
        }

        /// <summary>The runs of the selection (split at its ends).</summary>
        internal IEnumerable<TextRun> SelectedRuns()
        {
            int s = Selection.NormalizedStart, e = Selection.NormalizedEnd;
            var result = new List<TextRun>();
            foreach (var p in ActivePieceTable.Paragraphs)
            {
                int ps = p.LogPosition, pe = ps + p.Text.Length;
                int a = Math.Max(s, ps), b = Math.Min(e, pe);
                if (a < b) result.AddRange(p.RunsIn(a - ps, b - ps));
            }
            return result;
        }

        /// <summary>The run at the caret (for toggle states when nothing is selected).</summary>
        internal TextRun CaretRun()
        {
            var p = ActivePieceTable.FindParagraph(Selection.End, out int offset);
            int pos = 0;
            foreach (var run in p.Runs)
            {
                if (offset <= pos + run.Text.Length && (offset > pos || pos == 0)) return run;
                pos += run.Text.Length;
            }
            return p.Runs.LastOrDefault();
        }

        /// <summary>
        /// Many identifiers fall to the default and give null, among them ChangeFontName,
        /// ChangeFontSize, FileSaveAs, Find, Replace, CreateBookmark, ShowFontForm,
        /// ShowParagraphForm and ChangeParagraphStyle, so callers that use ?.Execute() silently do
        /// nothing; the DevExpress control supplies a working command for each of these.
        /// </summary>
        internal static RichEditCommand CreateStock(IRichEditControl control, RichEditCommandId id)
        {
            switch (id)
            {
                case RichEditCommandId.Undo: return new UndoCommand(control);
                case RichEditCommandId.Redo: return new RedoCommand(control);
                case RichEditCommandId.CopySelection: return new CopySelectionCommand(control);
                case RichEditCommandId.CutSelection: return new CutSelectionCommand(control);
                case RichEditCommandId.PasteSelection: return new PasteSelectionCommand(control);
                case RichEditCommandId.PastePlainText: return new DevExpress.XtraRichEdit.SyntaxEdit.Commands.RichEditPastePlainTextCommand(control);
                case RichEditCommandId.FileSave: return new SaveDocumentCommand(control);
                case RichEditCommandId.ToggleFontBold: return new ToggleFontBoldCommand(control);
                case RichEditCommandId.ToggleFontItalic: return new ToggleFontItalicCommand(control);
                case RichEditCommandId.ToggleFontUnderline: return new ToggleFontUnderlineCommand(control);
                case RichEditCommandId.ToggleFontStrikeout: return new ToggleFontStrikeoutCommand(control);
                case RichEditCommandId.ChangeFontStyle: return new ChangeFormattingCommand(control);
                case RichEditCommandId.ClearFormatting: return new ClearFormattingCommand(control);
                case RichEditCommandId.ToggleBulletedListItem: return new ToggleBulletedListCommand(control);
                case RichEditCommandId.ToggleNumberingListItem: return new ToggleSimpleNumberingListCommand(control);
                // The multilevel list toggle builds the same simple numbered list as
                // ToggleNumberingListItem, unlike DevExpress, which creates a multilevel list.
                case RichEditCommandId.ToggleMultiLevelListItem: return new ToggleSimpleNumberingListCommand(control);
                case RichEditCommandId.IncreaseIndent: return new IncrementIndentCommand(control);
                case RichEditCommandId.DecreaseIndent: return new DecrementIndentCommand(control);
                case RichEditCommandId.IncreaseParagraphLeftIndent: return new IncrementParagraphLeftIndentCommand(control);
                case RichEditCommandId.DecreaseParagraphLeftIndent: return new DecrementParagraphLeftIndentCommand(control);
                case RichEditCommandId.IncreaseNumerationParagraphIndent: return new IncrementNumerationParagraphIndentCommand(control);
                case RichEditCommandId.DecreaseNumerationParagraphIndent: return new DecrementNumerationParagraphIndentCommand(control);
                case RichEditCommandId.IncrementNumerationFromParagraph: return new IncrementNumerationFromParagraphCommand(control);
                case RichEditCommandId.TabKey: return new TabKeyCommand(control);
                case RichEditCommandId.ShiftTabKey: return new ShiftTabKeyCommand(control);
                case RichEditCommandId.EnterKey: return new EnterKeyCommand(control);
                case RichEditCommandId.BackSpaceKey: return new BackSpaceKeyCommand(control);
                case RichEditCommandId.SetParagraphHeading1Level: return new SetParagraphHeading1LevelCommand(control);
                case RichEditCommandId.MakeTextUpperCase: return new ChangeTextCaseCommand(control, t => t.ToUpper());
                case RichEditCommandId.MakeTextLowerCase: return new ChangeTextCaseCommand(control, t => t.ToLower());
                case RichEditCommandId.CapitalizeEachWordTextCase: return new ChangeTextCaseCommand(control, t => System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(t.ToLower()));
                case RichEditCommandId.ToggleTextCase: return new ChangeTextCaseCommand(control, t => new string(t.Select(c => char.IsUpper(c) ? char.ToLower(c) : char.ToUpper(c)).ToArray()));
                case RichEditCommandId.CreateHyperlink:
                case RichEditCommandId.EditHyperlink: return new ShowHyperlinkFormCommand(control);
                case RichEditCommandId.OpenHyperlink: return new OpenHyperlinkAtCaretPositionCommand(control);
                case RichEditCommandId.InsertSymbol:
                case RichEditCommandId.ShowSymbolForm: return new ShowSymbolFormCommand(control);
                case RichEditCommandId.ZoomIn: return new ZoomCommand(control, 1.1f);
                case RichEditCommandId.ZoomOut: return new ZoomCommand(control, 1 / 1.1f);
                case RichEditCommandId.Print:
                case RichEditCommandId.QuickPrint:
                case RichEditCommandId.PrintPreview: return new PrintCommand(control, id);
                case RichEditCommandId.SelectAll: return new SelectAllCommand(control);
                default: return null;
            }
        }
    }

    public class UndoCommand : RichEditCommand
    {
        public UndoCommand(IRichEditControl control) : base(control) { }
        protected override void UpdateUIStateCore(ICommandUIState state) { base.UpdateUIStateCore(state); state.Enabled &= DocumentModel.History.CanUndo; }
        protected override void ExecuteCore() => DocumentModel.History.Undo();
    }

    public class RedoCommand : RichEditCommand
    {
        public RedoCommand(IRichEditControl control) : base(control) { }
        protected override void UpdateUIStateCore(ICommandUIState state) { base.UpdateUIStateCore(state); state.Enabled &= DocumentModel.History.CanRedo; }
        protected override void ExecuteCore() => DocumentModel.History.Redo();
    }

    public class SelectAllCommand : RichEditCommand
    {
        public SelectAllCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => Control.Document.Selection = Control.Document.Range;
    }

    /// <summary>
    /// There is no ExecuteCore override, so executing this command does nothing at all, while the
    /// DevExpress save command writes the document to its file or asks for a file name.
    /// </summary>
    public class SaveDocumentCommand : RichEditCommand
    {
        public SaveDocumentCommand(IRichEditControl control) : base(control) { }
    }

    /// <summary>Toggles one character property over the selection.</summary>
    public abstract class ToggleCharacterPropertyCommand : RichEditCommand
    {
        private readonly Func<CharacterFormatting, bool> get;
        private readonly Action<CharacterFormatting, bool> set;
        protected ToggleCharacterPropertyCommand(IRichEditControl control, Func<CharacterFormatting, bool> get, Action<CharacterFormatting, bool> set) : base(control) { this.get = get; this.set = set; }
        protected override void UpdateUIStateCore(ICommandUIState state)
        {
            base.UpdateUIStateCore(state);
            var runs = Selection.Length > 0 ? SelectedRuns().ToList() : new List<TextRun> { CaretRun() };
            state.Checked = runs.Count > 0 && runs.All(r => r != null && get(r.Formatting));
        }
        public override void ForceExecute(ICommandUIState state)
        {
            bool value = !state.Checked;
            Change(() =>
            {
                foreach (var run in Selection.Length > 0 ? SelectedRuns() : new[] { CaretRun() })
                    if (run != null) set(run.Formatting, value);
                foreach (var p in ActivePieceTable.Paragraphs) p.Normalize();
            });
        }
    }

    public class ToggleFontBoldCommand : ToggleCharacterPropertyCommand
    {
        public ToggleFontBoldCommand(IRichEditControl control) : base(control, f => f.Bold, (f, v) => f.Bold = v) { }
    }

    public class ToggleFontItalicCommand : ToggleCharacterPropertyCommand
    {
        public ToggleFontItalicCommand(IRichEditControl control) : base(control, f => f.Italic, (f, v) => f.Italic = v) { }
    }

    public class ToggleFontUnderlineCommand : ToggleCharacterPropertyCommand
    {
        public ToggleFontUnderlineCommand(IRichEditControl control) : base(control, f => f.Underline, (f, v) => f.Underline = v) { }
    }

    public class ToggleFontStrikeoutCommand : ToggleCharacterPropertyCommand
    {
        public ToggleFontStrikeoutCommand(IRichEditControl control) : base(control, f => f.Strikeout, (f, v) => f.Strikeout = v) { }
    }

    /// <summary>Sets the font name and size of the selection (from the state's edit value).</summary>
    public class ChangeFormattingCommand : RichEditCommand
    {
        public ChangeFormattingCommand(IRichEditControl control) : base(control) { }
        public override void ForceExecute(ICommandUIState state)
        {
            var value = state.EditValue;
            Change(() =>
            {
                foreach (var run in SelectedRuns())
                {
                    if (value is string name) run.Formatting.FontName = name;
                    else if (value is float size) run.Formatting.FontSize = size;
                }
            });
        }
    }

    /// <summary>Removes character formatting from the selection.</summary>
    public class ClearFormattingCommand : RichEditCommand
    {
        public ClearFormattingCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => Change(ResetCharacterFormatting);
        protected virtual void ResetCharacterFormatting()
        {
            foreach (var run in SelectedRuns()) run.Formatting = new CharacterFormatting();
            foreach (var p in ActivePieceTable.Paragraphs) p.Normalize();
        }
    }

    public class ChangeTextCaseCommand : RichEditCommand
    {
        private readonly Func<string, string> change;
        public ChangeTextCaseCommand(IRichEditControl control, Func<string, string> change) : base(control) { this.change = change; }
        protected override void ExecuteCore() => Change(() => { foreach (var run in SelectedRuns()) run.Text = change(run.Text); });
    }

    /// <summary>Puts the selected paragraphs into a list of one type, or takes them out of it.</summary>
    public abstract class ToggleListCommandBase : RichEditCommand
    {
        private readonly NumberingType type;
        protected ToggleListCommandBase(IRichEditControl control, NumberingType type) : base(control) { this.type = type; }
        protected override void UpdateUIStateCore(ICommandUIState state)
        {
            base.UpdateUIStateCore(state);
            var paragraphs = SelectedParagraphs();
            state.Checked = paragraphs.Count > 0 && paragraphs.All(p => p.IsInList() && DocumentModel.NumberingLists[p.NumberingListIndex.ToInt()].NumberingType == type);
        }
        public override void ForceExecute(ICommandUIState state)
        {
            var paragraphs = SelectedParagraphs();
            Change(() =>
            {
                if (state.Checked) { foreach (var p in paragraphs) ActivePieceTable.RemoveNumberingFromParagraph(p); return; }
                var list = DocumentModel.AddNumberingList(type);
                foreach (var p in paragraphs) ActivePieceTable.AddNumberingListToParagraph(p, list, 0);
            });
        }
    }

    public class ToggleBulletedListCommand : ToggleListCommandBase
    {
        public ToggleBulletedListCommand(IRichEditControl control) : base(control, NumberingType.Bullet) { }
    }

    public class ToggleSimpleNumberingListCommand : ToggleListCommandBase
    {
        public ToggleSimpleNumberingListCommand(IRichEditControl control) : base(control, NumberingType.Simple) { }
    }

    /// <summary>Moves list paragraphs one level deeper; their numbering continues from the paragraph above.</summary>
    public class IncrementNumerationFromParagraphCommand : RichEditCommand
    {
        public IncrementNumerationFromParagraphCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore()
        {
            var paragraphs = SelectedParagraphs();
            if (paragraphs.Count == 0) return;
            Change(() => ModifyParagraphsCore(paragraphs[0].Index, paragraphs[paragraphs.Count - 1].Index));
        }
        protected virtual void ModifyParagraphsCore(ParagraphIndex startParagraphIndex, ParagraphIndex endParagraphIndex)
        {
            for (var i = startParagraphIndex; i <= endParagraphIndex; ++i)
            {
                var p = ActivePieceTable.Paragraphs[i];
                if (p.IsInList()) IncrementNumerationFromParagraph(p, p.ListLevelIndex, p.NumberingListIndex);
            }
        }
        protected void IncrementNumerationFromParagraph(Paragraph paragraph, int listLevelIndex, NumberingListIndex numberingListIndex)
            => ActivePieceTable.AddNumberingListToParagraph(paragraph, numberingListIndex, Math.Min(8, listLevelIndex + 1));
    }

    /// <summary>Changes the indent of list paragraphs by one default tab.</summary>
    public abstract class NumerationParagraphIndentCommandBase : RichEditCommand
    {
        private readonly int direction;
        protected NumerationParagraphIndentCommandBase(IRichEditControl control, int direction) : base(control) { this.direction = direction; }
        protected override void ExecuteCore()
        {
            var p = SelectedParagraphs().FirstOrDefault(x => x.IsInList());
            if (p == null) return;
            var list = DocumentModel.NumberingLists[p.NumberingListIndex.ToInt()].AbstractNumberingList;
            Change(() => AssignNewIndentCore(list, p.LeftIndent - p.FirstLineIndent));
        }
        protected virtual void AssignNewIndentCore(AbstractNumberingList abstractNumberingList, int currentNumberingOrBulletPosition)
        {
            int tab = DocumentModel.DocumentSettings.DefaultTabWidth;
            int newPosition = direction > 0 ? GetNearRightDefaultTab(currentNumberingOrBulletPosition) : GetNearLeftDefaultTab(currentNumberingOrBulletPosition);
            int delta = newPosition - currentNumberingOrBulletPosition;
            foreach (var level in abstractNumberingList.Levels) level.LeftIndent = Math.Max(0, level.LeftIndent + delta);
            foreach (var p in ActivePieceTable.Paragraphs.Where(x => x.IsInList() && DocumentModel.NumberingLists[x.NumberingListIndex.ToInt()].AbstractNumberingList == abstractNumberingList))
                p.LeftIndent = Math.Max(0, p.LeftIndent + delta);
        }
        protected int GetNearLeftDefaultTab(int position)
        {
            int tab = DocumentModel.DocumentSettings.DefaultTabWidth;
            return position <= 0 ? 0 : ((position - 1) / tab) * tab;
        }
        protected int GetNearRightDefaultTab(int position)
        {
            int tab = DocumentModel.DocumentSettings.DefaultTabWidth;
            return (position / tab + 1) * tab;
        }
    }

    public class IncrementNumerationParagraphIndentCommand : NumerationParagraphIndentCommandBase
    {
        public IncrementNumerationParagraphIndentCommand(IRichEditControl control) : base(control, 1) { }
    }

    public class DecrementNumerationParagraphIndentCommand : NumerationParagraphIndentCommandBase
    {
        public DecrementNumerationParagraphIndentCommand(IRichEditControl control) : base(control, -1) { }
    }

    /// <summary>Changes the left indent of the selected paragraphs with a modifier.</summary>
    public abstract class ChangeParagraphLeftIndentCommandBase : RichEditCommand
    {
        private readonly int delta;
        protected ChangeParagraphLeftIndentCommandBase(IRichEditControl control, int delta) : base(control) { this.delta = delta; }
        public override void ForceExecute(ICommandUIState state)
        {
            var start = new DocumentModelPosition(ActivePieceTable, Selection.NormalizedStart);
            var end = new DocumentModelPosition(ActivePieceTable, Selection.NormalizedEnd);
            var modifier = CreateModifier(start, end, state);
            Change(() => { foreach (var p in SelectedParagraphs()) modifier.ModifyParagraph(p, p.Index); });
        }
        protected virtual ParagraphPropertyModifier<int> CreateModifier(DocumentModelPosition start, DocumentModelPosition end, ICommandUIState state)
            => new AssignParagraphLeftIndentModifier(delta, int.MaxValue);
    }

    public class IncrementParagraphLeftIndentCommand : ChangeParagraphLeftIndentCommandBase
    {
        public IncrementParagraphLeftIndentCommand(IRichEditControl control) : base(control, 720) { }
    }

    public class DecrementParagraphLeftIndentCommand : ChangeParagraphLeftIndentCommandBase
    {
        public DecrementParagraphLeftIndentCommand(IRichEditControl control) : base(control, -720) { }
    }

    /// <summary>List paragraphs move one level; other paragraphs change their left indent.</summary>
    public class IncrementIndentCommand : RichEditCommand
    {
        public IncrementIndentCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => Control.CreateCommand(SelectedParagraphs().Any(p => p.IsInList()) ? RichEditCommandId.IncrementNumerationFromParagraph : RichEditCommandId.IncreaseParagraphLeftIndent)?.Execute();
    }

    public class DecrementIndentCommand : RichEditCommand
    {
        public DecrementIndentCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore()
        {
            var paragraphs = SelectedParagraphs();
            if (paragraphs.Any(p => p.IsInList()))
                Change(() =>
                {
                    foreach (var p in paragraphs.Where(x => x.IsInList()))
                    {
                        if (p.ListLevelIndex > 0) ActivePieceTable.AddNumberingListToParagraph(p, p.NumberingListIndex, p.ListLevelIndex - 1);
                        else ActivePieceTable.RemoveNumberingFromParagraph(p);
                    }
                });
            else Control.CreateCommand(RichEditCommandId.DecreaseParagraphLeftIndent)?.Execute();
        }
    }

    /// <summary>Tab: indents list paragraphs (at their start) or inserts a tab.</summary>
    public class TabKeyCommand : RichEditCommand
    {
        public TabKeyCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore()
        {
            var p = ActivePieceTable.FindParagraph(Selection.NormalizedStart, out int offset);
            if (p.IsInList() && offset == 0) ChangeIndent();
            else new InsertTextCommand(Control, "\t").Execute();
        }
        protected virtual void ChangeIndent() => Control.CreateCommand(RichEditCommandId.IncreaseIndent)?.Execute();
    }

    public class ShiftTabKeyCommand : RichEditCommand
    {
        public ShiftTabKeyCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => ChangeIndent();
        protected virtual void ChangeIndent() => Control.CreateCommand(RichEditCommandId.DecreaseIndent)?.Execute();
    }

    /// <summary>Backspace: deletes the selection or the character before the caret; at the start of a list item it leaves the list.</summary>
    public class BackSpaceKeyCommand : RichEditCommand
    {
        public BackSpaceKeyCommand(IRichEditControl control) : base(control) { }
        protected virtual bool IsForbidDeleting() => Selection.Length == 0 && Selection.NormalizedStart == 0 && !ActivePieceTable.Paragraphs[0].IsInList();
        protected override void ExecuteCore()
        {
            if (IsForbidDeleting()) return;
            int start = Selection.NormalizedStart, length = Selection.Length;
            Change(() =>
            {
                if (length > 0) { ActivePieceTable.DeleteContent(start, length); Selection.Start = Selection.End = start; return; }
                var p = ActivePieceTable.FindParagraph(start, out int offset);
                if (offset == 0 && p.IsInList()) { ActivePieceTable.RemoveNumberingFromParagraph(p); return; }
                if (start == 0) return;
                ActivePieceTable.DeleteContent(start - 1, 1);
                Selection.Start = Selection.End = start - 1;
            });
        }
    }

    /// <summary>Inserts text at the selection (replacing it).</summary>
    public class InsertTextCommand : RichEditCommand
    {
        private readonly string text;
        public InsertTextCommand(IRichEditControl control, string text) : base(control) { this.text = text; }
        protected override void ExecuteCore()
        {
            int start = Selection.NormalizedStart, length = Selection.Length;
            Change(() =>
            {
                if (length > 0) ActivePieceTable.DeleteContent(start, length);
                ActivePieceTable.InsertText(start, text);
                Selection.Start = Selection.End = start + text.Replace("\r\n", "\n").Length;
            });
        }
    }

    /// <summary>Runs its commands in order; the first one that can run is executed.</summary>
    public abstract class MultiCommand : RichEditCommand
    {
        protected MultiCommand(IRichEditControl control) : base(control) { }
        private List<Command> commands;
        protected List<Command> Commands
        {
            get
            {
                if (commands == null) { commands = new List<Command>(); CreateCommands(); }
                return commands;
            }
        }
        protected abstract void CreateCommands();
        protected override void ExecuteCore()
        {
            foreach (var command in Commands)
            {
                var state = command.CreateDefaultCommandUIState();
                command.UpdateUIState(state);
                if (!state.Enabled) continue;
                command.ForceExecute(state);
                return;
            }
        }
    }

    public class EnterKeyCommand : MultiCommand
    {
        public EnterKeyCommand(IRichEditControl control) : base(control) { }
        protected override void CreateCommands()
        {
            Commands.Add(new OpenHyperlinkAtCaretPositionCommand(Control));
            Commands.Add(new InsertParagraphCommand(Control));
        }
    }

    /// <summary>Runs an inner command that changes the model.</summary>
    public abstract class InsertObjectCommandBase : RichEditCommand
    {
        protected InsertObjectCommandBase(IRichEditControl control) : base(control) { }
        protected abstract RichEditCommand CreateInsertObjectCommand();
        protected override void ExecuteCore() => CreateInsertObjectCommand()?.Execute();
    }

    public class InsertParagraphCommand : InsertObjectCommandBase
    {
        public InsertParagraphCommand(IRichEditControl control) : base(control) { }
        protected override RichEditCommand CreateInsertObjectCommand() => new InsertParagraphCoreCommand(Control);
    }

    /// <summary>Splits the paragraph at the caret; an empty list item leaves the list instead.</summary>
    public class InsertParagraphCoreCommand : RichEditCommand
    {
        public InsertParagraphCoreCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => Change(ModifyModel);
        protected virtual void ModifyModel()
        {
            int start = Selection.NormalizedStart;
            if (Selection.Length > 0) ActivePieceTable.DeleteContent(start, Selection.Length);
            var p = ActivePieceTable.FindParagraph(start, out int offset);
            if (p.IsInList() && p.Text.Length == 0) { ActivePieceTable.RemoveNumberingFromParagraph(p); return; }
            var next = ActivePieceTable.SplitParagraph(p, offset);
            if (p.OutlineLevel > 0 && offset >= p.Text.Length)
            {
                next.OutlineLevel = 0;
                next.ParagraphStyle = p.ParagraphStyle?.NextParagraphStyle ?? DocumentModel.ParagraphStyles.FirstOrDefault();
            }
            Selection.Start = Selection.End = start + 1;
        }
    }

    /// <summary>Sets the selected paragraphs to outline level 1 with the "Heading 1" style.</summary>
    public class SetParagraphHeading1LevelCommand : RichEditCommand
    {
        public SetParagraphHeading1LevelCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => Change(() => { foreach (var p in SelectedParagraphs()) ChangeParagraphProperty(p); });
        protected virtual void ChangeParagraphProperty(Paragraph paragraph)
        {
            paragraph.OutlineLevel = 1;
            paragraph.ParagraphStyle = DocumentModel.ParagraphStyles["Heading 1"] ?? paragraph.ParagraphStyle;
        }
    }

    /// <summary>Opens the hyperlink at the caret (only when there is one).</summary>
    public class OpenHyperlinkAtCaretPositionCommand : RichEditCommand
    {
        public OpenHyperlinkAtCaretPositionCommand(IRichEditControl control) : base(control) { }
        private API.Native.Hyperlink Link => Control.Document.Hyperlinks.FirstOrDefault(h => Selection.End > h.Range.Start.ToInt() && Selection.End < h.Range.End.ToInt());
        protected override void UpdateUIStateCore(ICommandUIState state) { state.Visible = true; state.Enabled = Link != null && Control.ReadOnly; }
        protected override void ExecuteCore()
        {
            var link = Link;
            if (!string.IsNullOrEmpty(link?.NavigateUri)) System.Diagnostics.Process.Start(link.NavigateUri);
        }
    }

    public class ShowHyperlinkFormCommand : RichEditCommand
    {
        public ShowHyperlinkFormCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => RichEditControl?.ShowHyperlinkForm();
    }

    public class ShowSymbolFormCommand : RichEditCommand
    {
        public ShowSymbolFormCommand(IRichEditControl control) : base(control) { }
        protected override void ExecuteCore() => RichEditControl?.ShowSymbolForm();
    }

    public class ZoomCommand : RichEditCommand
    {
        private readonly float factor;
        public ZoomCommand(IRichEditControl control, float factor) : base(control) { this.factor = factor; }
        protected override void UpdateUIStateCore(ICommandUIState state) { state.Enabled = true; state.Visible = true; }
        protected override void ExecuteCore() { if (RichEditControl != null) RichEditControl.ActiveView.ZoomFactor *= factor; }
    }

    /// <summary>Prints the document's text (with preview for PrintPreview).</summary>
    public class PrintCommand : RichEditCommand
    {
        private readonly RichEditCommandId id;
        public PrintCommand(IRichEditControl control, RichEditCommandId id) : base(control) { this.id = id; }
        protected override void UpdateUIStateCore(ICommandUIState state) { state.Enabled = true; state.Visible = true; }
        /// <summary>
        /// Only the plain text of each paragraph is printed, in black, shifted right by its left
        /// indent, with no character formatting, list marks or hyperlinks, whereas DevExpress
        /// prints the laid-out, formatted document.
        /// </summary>
        protected override void ExecuteCore()
        {
            var ps = new DevExpress.XtraPrinting.PrintingSystem();
            float top = 0, width = ps.Graph.ClientPageSize.Width;
            foreach (var p in ActivePieceTable.Paragraphs)
            {
                var text = p.Text.Length == 0 ? " " : p.Text;
                var size = ps.Graph.MeasureString(text, (int)width);
                ps.Graph.DrawString(text, System.Drawing.Color.Black, new System.Drawing.RectangleF(p.LeftIndent / 15f, top, width - p.LeftIndent / 15f, size.Height), DevExpress.XtraPrinting.BorderSide.None);
                top += size.Height;
            }
            if (id == RichEditCommandId.PrintPreview) ps.ShowPreviewDialog();
            else if (id == RichEditCommandId.Print) ps.PrintDlg();
            else ps.Print();
        }
    }
}

namespace DevExpress.XtraRichEdit.Commands.Internal
{
    using DevExpress.XtraRichEdit.Commands;

    /// <summary>Puts the selection on the clipboard.</summary>
    public class CopySelectionManager
    {
        public CopySelectionManager(InnerRichEditDocumentServer documentServer) { DocumentServer = documentServer; }
        public InnerRichEditDocumentServer DocumentServer { get; }
        protected virtual LazyDataObject CreateDataObject(DocumentModel documentModel, DataFormatOptions dataFormatOptions) => new LazyDataObject(documentModel, dataFormatOptions);
        public void CopyDocumentRange()
        {
            if (DocumentServer.DocumentModel.Selection.Length == 0) return;
            var data = CreateDataObject(DocumentServer.DocumentModel, new DataFormatOptions());
            data.Fill();
            Clipboard.SetDataObject(data, true);
        }
    }

    public class CopySelectionCommand : RichEditCommand
    {
        public CopySelectionCommand(IRichEditControl control) : base(control) { }
        protected override void UpdateUIStateCore(ICommandUIState state) { state.Enabled = Selection.Length > 0; state.Visible = true; }
        protected virtual CopySelectionManager CreateCopySelectionManager() => new CopySelectionManager(Control.InnerDocumentServer);
        protected override void ExecuteCore() => CreateCopySelectionManager().CopyDocumentRange();
    }

    public class CutSelectionCommand : CopySelectionCommand
    {
        public CutSelectionCommand(IRichEditControl control) : base(control) { }
        protected override void UpdateUIStateCore(ICommandUIState state) { state.Enabled = Selection.Length > 0 && !Control.ReadOnly; state.Visible = true; }
        protected override void ExecuteCore()
        {
            base.ExecuteCore();
            int start = Selection.NormalizedStart, length = Selection.Length;
            Change(() => { ActivePieceTable.DeleteContent(start, length); Selection.Start = Selection.End = start; });
        }
    }

    /// <summary>Base of the commands that insert clipboard content.</summary>
    public abstract class PasteContentCommandBase : RichEditCommand
    {
        protected PasteContentCommandBase(IRichEditControl control) : base(control) { }
        protected override void UpdateUIStateCore(ICommandUIState state) { base.UpdateUIStateCore(state); state.Enabled &= Clipboard.ContainsText(); }
    }

    /// <summary>Pastes the clipboard text without formatting.</summary>
    public class PastePlainTextCommand : PasteContentCommandBase
    {
        public PastePlainTextCommand(IRichEditControl control) : base(control) { }
        protected virtual string GetTextData() => Clipboard.ContainsText() ? Clipboard.GetText() : string.Empty;
        protected override void ExecuteCore()
        {
            var text = GetTextData();
            if (!string.IsNullOrEmpty(text)) new InsertTextCommand(Control, text).Execute();
        }
    }

    /// <summary>
    /// Paste here inserts only the clipboard's plain text through the inherited plain-text path,
    /// unlike DevExpress, whose paste command keeps formatting from rich formats such as RTF or
    /// HTML when the clipboard holds them.
    /// </summary>
    public class PasteSelectionCommand : PastePlainTextCommand
    {
        public PasteSelectionCommand(IRichEditControl control) : base(control) { }
    }
}

namespace DevExpress.XtraRichEdit.SyntaxEdit.Commands.Internal
{
    using DevExpress.XtraRichEdit.Commands;
    using DevExpress.XtraRichEdit.Commands.Internal;

    /// <summary>Runs the first of its paste commands that can run.</summary>
    public class RichEditPastePlainTextCommandCore : RichEditCommand
    {
        private List<PasteContentCommandBase> commands;
        public RichEditPastePlainTextCommandCore(IRichEditControl control) : base(control) { }
        protected virtual void CreateCommands() => AddCommand(new PastePlainTextCommand(Control));
        protected void AddCommand(PasteContentCommandBase command) => commands.Add(command);
        protected override void ExecuteCore()
        {
            if (commands == null) { commands = new List<PasteContentCommandBase>(); CreateCommands(); }
            foreach (var command in commands)
            {
                var state = command.CreateDefaultCommandUIState();
                command.UpdateUIState(state);
                if (state.Enabled) { command.ForceExecute(state); return; }
            }
        }
    }
}

namespace DevExpress.XtraRichEdit.SyntaxEdit.Commands
{
    using DevExpress.XtraRichEdit.Commands;
    using DevExpress.XtraRichEdit.SyntaxEdit.Commands.Internal;

    public class RichEditPastePlainTextCommand : InsertObjectCommandBase
    {
        public RichEditPastePlainTextCommand(IRichEditControl control) : base(control) { }
        protected override RichEditCommand CreateInsertObjectCommand() => new RichEditPastePlainTextCommandCore(Control);
    }
}
