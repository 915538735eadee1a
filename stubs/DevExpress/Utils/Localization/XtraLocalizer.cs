// Stand-in for DevExpress Utils.Localization and editor strings (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections.Generic;
using System.Resources;

namespace DevExpress.Utils.Localization
{
    /// <summary>Gives the UI strings for the ids of an enum; the active localizer can be replaced.</summary>
    public abstract class XtraLocalizer<T> where T : struct
    {
        static XtraLocalizer<T> active;
        public static XtraLocalizer<T> Active { get => active; set { active = value; ActiveChanged?.Invoke(null, EventArgs.Empty); } }
        public static event EventHandler ActiveChanged;
        public virtual string Language => "English";
        public ResourceManager Manager { get; protected set; }
        public string GetLocalizedString(T id) => GetLocalizedStringCore(id);
        protected virtual string GetLocalizedStringCore(T id) => Names.TryGetValue(id, out var s) ? s : SplitWords(id.ToString());
        protected Dictionary<T, string> Names { get; } = new Dictionary<T, string>();
        protected void AddString(T id, string text) => Names[id] = text;
        protected string GetEnumTypeName() => typeof(T).Name;

        /// <summary>"TextEditMenuCopy" becomes "Text Edit Menu Copy" when no text is set.</summary>
        static string SplitWords(string s) => System.Text.RegularExpressions.Regex.Replace(s, "(?<=[a-z])(?=[A-Z])", " ");
    }

    /// <summary>The resources of the Res localizers: the stand-in has none, so every key falls to the built-in texts.</summary>
    internal sealed class NoResourcesManager : ResourceManager
    {
        public override string GetString(string name, System.Globalization.CultureInfo culture) => null;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum StringId
    {
        None, TextEditMenuUndo, TextEditMenuCut, TextEditMenuCopy, TextEditMenuPaste, TextEditMenuDelete, TextEditMenuSelectAll,
        CalendarClear, CalendarTodayButton, FilterEditorCaption, FindControlFindButton, FindControlClearButton, FindNullPrompt,
        // The picture menu ids keep the numbers the callers use ((StringId)28 is the load item).
        PictureEditMenuCut = 24, PictureEditMenuCopy, PictureEditMenuPaste, PictureEditMenuDelete, PictureEditMenuLoad, PictureEditMenuSave,
        CheckChecked, CheckUnchecked, CheckIndeterminate, OK, Cancel, XtraMessageBoxOkButtonText, XtraMessageBoxCancelButtonText, XtraMessageBoxYesButtonText, XtraMessageBoxNoButtonText,
        LookUpEditValueIsNull, InvalidValueText, FilterClauseEquals, FilterClauseBeginsWith, FilterClauseContains, PopupFilterAll, PopupFilterBlanks, PopupFilterNonBlanks, PopupFilterCustom,
        MenuFilterByShowAllPredValue, MenuColumnFilter, MenuColumnFilterEditor, MenuColumnFindFilterShow, MenuColumnSetTotalSummary, Error_ViewError
    }

    public class Localizer : Utils.Localization.XtraLocalizer<StringId>
    {
        static Localizer() { if (Active == null) Active = new Localizer(); }
        public Localizer()
        {
            AddString(StringId.TextEditMenuUndo, "&Undo"); AddString(StringId.TextEditMenuCut, "Cu&t"); AddString(StringId.TextEditMenuCopy, "&Copy");
            AddString(StringId.TextEditMenuPaste, "&Paste"); AddString(StringId.TextEditMenuDelete, "&Delete"); AddString(StringId.TextEditMenuSelectAll, "Select &All");
            AddString(StringId.CalendarClear, "Clear"); AddString(StringId.OK, "OK"); AddString(StringId.Cancel, "Cancel");
        }
        public static new Utils.Localization.XtraLocalizer<StringId> Active { get => Utils.Localization.XtraLocalizer<StringId>.Active ?? (Utils.Localization.XtraLocalizer<StringId>.Active = new Localizer()); set => Utils.Localization.XtraLocalizer<StringId>.Active = value; }
        public static string GetString(StringId id) => Active.GetLocalizedString(id);
    }

    public class EditResLocalizer : Localizer { public EditResLocalizer() { Manager = new Utils.Localization.NoResourcesManager(); } }

    /// <summary>A text editor menu item with its string id in Tag.</summary>
    public class DXMenuItemTextEdit : Utils.Menu.DXMenuItem
    {
        public DXMenuItemTextEdit(StringId id, EventHandler click, System.Drawing.Image image) : base(Localizer.GetString(id), click, image) { Tag = id; }
        public DXMenuItemTextEdit(StringId id, EventHandler click, System.Drawing.Image image, DevExpress.Utils.Svg.SvgImage svgImage) : this(id, click, image) { ImageOptions.SvgImage = svgImage; }
    }
}
