// Stand-in for DevExpress XtraLayout helper parts (not the real library): plain .NET written from what this project calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>Works out caption widths of items from their alignment options.</summary>
    public class TextHelperDispatcher
    {
        public TextHelperDispatcher(TextAlignManager manager) { Manager = manager; }
        protected TextAlignManager Manager { get; }
        protected BaseLayoutItem GetNonDefaultOptions(BaseLayoutItem item)
        {
            for (var i = item; i != null; i = i.Parent) if (i is LayoutGroup g && g.OptionsItemText.TextAlignMode != TextAlignModeGroup.UseParentOptions) return g;
            return item;
        }
        internal TextAlignMode GetAllowedAlignTypePublic(BaseLayoutItem item) => GetAvailableAlignType(item);
        protected TextAlignMode GetAvailableAlignType(BaseLayoutItem item)
        {
            var o = GetNonDefaultOptions(item) as LayoutGroup;
            switch (o?.OptionsItemText.TextAlignMode ?? TextAlignModeGroup.UseParentOptions)
            {
                case TextAlignModeGroup.AlignLocal: return TextAlignMode.AlignInsideLayoutGroup;
                case TextAlignModeGroup.AlignWithChildren: return TextAlignMode.AlignInsideTopLayoutGroup;
                case TextAlignModeGroup.AutoSize: return TextAlignMode.UseItemCaptionWidth;
                case TextAlignModeGroup.CustomSize: return TextAlignMode.UseMinSize;
                default: return (item?.Owner?.OptionsItemText.TextAlignMode ?? TextAlignMode.AlignInLayoutControl) == TextAlignMode.AutoSize ? TextAlignMode.UseItemCaptionWidth : TextAlignMode.AlignInsideTopLayoutGroup;
            }
        }
        protected LayoutGroup GetTopLayoutGroupForTextAlign(BaseLayoutItem item)
        {
            var g = item.Parent;
            while (g?.Parent != null) g = g.Parent;
            return g;
        }
        protected int GetTextAutoWidth(BaseLayoutItem item) => item == null || !item.TextVisible || string.IsNullOrEmpty(item.Text) ? 0 : TextRenderer.MeasureText(item.Text, item.AppearanceItemCaption.GetFont()).Width;
        public int GetTextWidth(BaseLayoutItem item) => GetTextAutoWidth(item);
    }

    /// <summary>Holds off relayout of a group while its items are changed.</summary>
    public class SafeBaseLayoutItemChanger : IDisposable
    {
        readonly BaseLayoutItem item;
        public SafeBaseLayoutItemChanger(BaseLayoutItem item) { this.item = item; item?.BeginUpdate(); }
        public void Dispose() => item?.EndUpdate();
    }

    public interface ICustomizationContainer { void Register(ILayoutControl owner); }
}

namespace DevExpress.XtraLayout.Customization
{
    public class DragDropItemCursor
    {
        public static DragDropItemCursor Default { get; } = new DragDropItemCursor();
        public Cursor Cursor { get; set; } = Cursors.Default;
        public bool Visible { get; set; }
    }
}

namespace DevExpress.XtraLayout.Helpers
{
    /// <summary>Appearances of tab pages of a layout.</summary>
    public class LayoutPageAppearance
    {
        AppearanceObject header, headerActive, pageClient;
        public AppearanceObject Header => header ?? (header = CreateAppearance(false, null));
        public AppearanceObject HeaderActive => headerActive ?? (headerActive = CreateAppearance(false, null));
        public AppearanceObject PageClient => pageClient ?? (pageClient = CreateAppearance(false, null));
        protected virtual AppearanceObject CreateAppearance(bool suppressNotifications, AppearanceObject parent) => new AppearanceObject(parent);
    }
}

namespace DevExpress.XtraLayout.Localization
{
    public enum LayoutStringId
    {
        HideItem, CalendarClear, ItemCollapseMenuItem, ItemExpandMenuItem, MaximizeElementMenuItem, SizeConstraintsSetupMenuItem, TabbedGroupContextMenuItem,
        TabbedGroupSelectActiveTabPage, TabbedGroupSelectNextTabPage, TabbedGroupSelectPreviousTabPage, TileGroupAppearenceContextMenuItem, CustomizationFormTitle,
        HiddenItemsPageTitle, LayoutTreeViewPageTitle, DefaultEmptyText, RenameMenuItem, TextPositionMenuItem, GroupItemsMenuItem, UnGroupItemsMenuItem
    }
    public class LayoutLocalizer
    {
        static LayoutLocalizer active;
        public static LayoutLocalizer Active { get => active ?? (active = new LayoutLocalizer()); set => active = value; }
        public string GetLocalizedString(LayoutStringId id) => GetLocalizedStringCore(id);
        protected virtual string GetLocalizedStringCore(LayoutStringId id)
        {
            switch (id)
            {
                case LayoutStringId.HideItem: return "Hide Item";
                case LayoutStringId.SizeConstraintsSetupMenuItem: return "Size Constraints";
                case LayoutStringId.TabbedGroupContextMenuItem: return "Tabbed Group";
                case LayoutStringId.ItemCollapseMenuItem: return "Collapse";
                case LayoutStringId.ItemExpandMenuItem: return "Expand";
                // Ids other than the five listed come back as the bare enum name in this stub, for
                // example GroupItemsMenuItem gives "GroupItemsMenuItem", unlike the real
                // localizer, which has English text for each id.
                default: return id.ToString();
            }
        }
    }
}

namespace DevExpress.XtraLayout.Converter
{
    /// <summary>Design-time helper that turns plain forms into layouts; nothing to do at run time.</summary>
    public class LayoutConverter : Component
    {
        public LayoutConverter() { }
        public LayoutConverter(IContainer container) { container?.Add(this); }
    }
}

namespace DevExpress.XtraLayout.Resizing
{
    /// <summary>Which size limit a resize works against.</summary>
    public enum Constraints { Min, Max }
}
