// Stand-in for DevExpress XtraBars (not the real library): plain WinForms written from what this project calls.
// A BarManager shows its bars as ToolStrips in its dock controls and its popup menus as context menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.Styles;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        private int maxItemId;
        private Control form;
        private BarAndDockingController controller;
        private bool initializing;
        private bool firstInitDone;
        private BarManagerHelpers helpers;

        public BarManager() { Items = new BarItems(this); Bars = new Bars(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public BarItems Items { get; }
        public Bars Bars { get; }
        public BarDockControls DockControls { get; } = new BarDockControls();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool ShowScreenTipsInMenus { get; set; }
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        /// <summary>
        /// This stub always returns null, unlike DevExpress, which returns the in-place editor that
        /// is open in a bar edit link (null only when no editor is active).
        /// </summary>
        public Control ActiveEditor => null;
        public new bool DesignMode => base.DesignMode;
        public int MaxItemId { get => maxItemId; set => maxItemId = value; }
        internal int GetNewItemId() => ++maxItemId;

        public event ItemClickEventHandler ItemClick;
        internal void RaiseItemClick(ItemClickEventArgs e) => ItemClick?.Invoke(this, e);

        public BarAndDockingController Controller
        {
            get => controller ?? (controller = BarAndDockingController.Default);
            set => controller = value;
        }
        public BarAndDockingController GetController() => Controller;

        public Control Form
        {
            get => form;
            set { form = value; if (!initializing) BuildBars(); }
        }

        public BarManagerHelpers Helpers => helpers ?? (helpers = CreateHelpers());
        protected virtual BarManagerHelpers CreateHelpers() => new BarManagerHelpers(this);

        public virtual object InternalGetService(Type serviceType)
        {
            if (serviceType == typeof(BarSelectionInfo)) return new BarSelectionInfo(this);
            return null;
        }

        public void BeginInit() { initializing = true; }
        public void EndInit()
        {
            initializing = false;
            if (!firstInitDone) { firstInitDone = true; OnFirstInit(); }
            BuildBars();
        }
        public void BeginUpdate() { initializing = true; }
        public void EndUpdate() { initializing = false; BuildBars(); }
        protected virtual void OnFirstInit() { }
        public void ForceInitialize() { if (!firstInitDone) EndInit(); }
        /// <summary>Creates the shown links of all bars now.</summary>
        public void ForceLinkCreate() => BuildBars();

        /// <summary>Shows each visible bar as a ToolStrip in the dock control for its side.</summary>
        internal void BuildBars()
        {
            foreach (Bar bar in Bars)
            {
                // Only a Bottom dock style goes to the bottom dock control. Left, Right, Float and
                // Standalone bars all land in the top dock control, or on the form itself, unlike
                // DevExpress, which docks such bars at their own side, floats them, or places them
                // in their standalone dock control.
                var host = DockControls.Find(bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top) ?? form;
                if (host == null) continue;
                bar.Show(host);
            }
        }

        /// <summary>Adds ToolStrip items for the given links (skipping hidden ones).</summary>
        internal static void FillToolStrip(ToolStripItemCollection target, IEnumerable<BarItemLink> links, bool inMenu)
        {
            foreach (var link in links)
            {
                if (!link.Visible || link.Item == null || !link.Item.IsShown) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                if (link.Item is BarButtonGroup group && !inMenu) { FillToolStrip(target, group.ItemLinks, false); continue; }
                target.Add(link.Item.CreateToolStripItem(link, inMenu));
            }
        }

        // IDXMenuManager: DXPopupMenus shown through this manager become bar popup menus.
        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos)
        {
            var xtraMenu = CreateDXPopupXtraMenu(menu);
            xtraMenu.AllowAutoDestroy = true;
            xtraMenu.ShowPopup(control, pos);
        }
        public IDXMenuManager Clone(Form newForm) => this;
        public void DisposeManager() => Dispose();

        protected virtual DXPopupXtraMenu CreateDXPopupXtraMenu(DXPopupMenu menu) => new DXPopupXtraMenu(this, menu);

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var item in Items.ToArray()) item.Dispose();
            base.Dispose(disposing);
        }
    }

    public class Bars : CollectionBase, IEnumerable<Bar>
    {
        private readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public Bar this[int index] => (Bar)List[index];
        public Bar this[string name] => this.FirstOrDefault(b => b.BarName == name);
        public int Add(Bar bar) { bar.Manager = manager; return List.Contains(bar) ? List.IndexOf(bar) : List.Add(bar); }
        public void AddRange(Bar[] bars) { foreach (var bar in bars) Add(bar); }
        public void Remove(Bar bar) => List.Remove(bar);
        public new IEnumerator<Bar> GetEnumerator() => InnerList.Cast<Bar>().GetEnumerator();
    }

    public class BarDockControls : CollectionBase
    {
        public BarDockControl this[int index] => (BarDockControl)List[index];
        public int Add(BarDockControl control) => List.Add(control);
        public void AddRange(BarDockControl[] controls) { foreach (var c in controls) Add(c); }
        internal bool Contains(BarDockControl control) => List.Contains(control);
        internal BarDockControl Find(DockStyle dock) => InnerList.Cast<BarDockControl>().FirstOrDefault(c => c.Dock == dock);
    }

    /// <summary>
    /// None of these options is read anywhere in this stub, so a bar's row, border, drag edge and
    /// customization look the same whatever they are set to, unlike DevExpress, which applies them
    /// to the bar's layout and behaviour.
    /// </summary>
    public class BarOptions
    {
        public bool UseWholeRow { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool MultiLine { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawBorder { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool AllowRename { get; set; }
        public BarAutoPopupMode AutoPopupMode { get; set; }
    }

    public enum BarAutoPopupMode { Default, All, OnlyMenu, None }

    /// <summary>A toolbar: its links are shown as one ToolStrip.</summary>
    public class Bar : Component
    {
        private bool visible = true;
        private ToolStrip strip;

        public Bar() { LinksPersistInfo = new LinksInfo(ItemLinks); ItemLinks.CollectionChanged += (s, e) => Rebuild(); }
        public Bar(BarManager manager) : this() { manager?.Bars.Add(this); }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
        public LinksInfo LinksPersistInfo { get; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public int DockRow { get; set; }
        public int DockCol { get; set; }
        public Point FloatLocation { get; set; }
        public Control StandaloneBarDockControl { get; set; }
        public Control Control { get; set; }
        public bool Visible
        {
            get => visible;
            set { if (visible == value) return; visible = value; if (strip != null) strip.Visible = value; VisibleChanged?.Invoke(this, EventArgs.Empty); }
        }
        public event EventHandler VisibleChanged;

        public void AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);


        internal void Show(Control host)
        {
            if (strip == null)
            {
                strip = DockStyle == BarDockStyle.Bottom ? new StatusStrip() : new ToolStrip();
                strip.Dock = DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top;
                strip.GripStyle = ToolStripGripStyle.Hidden;
            }
            if (strip.Parent != host) host.Controls.Add(strip);
            strip.Visible = Visible;
            Rebuild();
            if (host is BarDockControl dock) dock.Height = Math.Max(dock.Height, strip.PreferredSize.Height);
        }

        private void Rebuild()
        {
            if (strip == null) return;
            foreach (ToolStripItem old in strip.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            strip.Items.Clear();
            BarManager.FillToolStrip(strip.Items, ItemLinks, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) strip?.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The area at one side of the form where bars are placed.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        private BarManager manager;
        public BarDockControl() { Height = 0; }
        public BarManager Manager
        {
            get => manager;
            set { manager = value; if (value != null && !value.DockControls.Contains(this)) value.DockControls.Add(this); }
        }
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = Controls.Cast<Control>().Sum(c => c.PreferredSize.Height);
        }
    }

    public class BarAndDockingControllerPropertiesBar
    {
        public bool AllowLinkLighting { get; set; } = true;
        public bool ScaleIcons { get; set; }
        public Size DefaultGlyphSize { get; set; } = new Size(16, 16);
        public Size DefaultLargeGlyphSize { get; set; } = new Size(32, 32);
        public bool MenuAnimationType { get; set; }
    }

    public class BarAndDockingControllerPropertiesDocking
    {
        public DevExpress.XtraBars.Docking2010.Views.DockingViewStyle ViewStyle { get; set; }
    }

    public class BarAndDockingControllerAppearances
    {
        public AppearanceObject Bar { get; } = new AppearanceObject();
        public AppearanceObject MainMenu { get; } = new AppearanceObject();
        public AppearanceObject StatusBar { get; } = new AppearanceObject();
        public AppearanceObject SubMenu { get; } = new AppearanceObject();
        public Font ItemsFont { get; set; }
    }

    /// <summary>Shared look settings of bar managers.</summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        private static BarAndDockingController defaultController;
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) : this() { container?.Add(this); }
        internal static BarAndDockingController Default => defaultController ?? (defaultController = new BarAndDockingController());
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public BarAndDockingControllerPropertiesBar PropertiesBar { get; } = new BarAndDockingControllerPropertiesBar();
        public BarAndDockingControllerPropertiesDocking PropertiesDocking { get; } = new BarAndDockingControllerPropertiesDocking();
        public BarAndDockingControllerAppearances AppearancesBar { get; } = new BarAndDockingControllerAppearances();
        public BarManagerPaintStyleCollection PaintStyles => new BarManagerPaintStyleCollection(this);
        /// <summary>
        /// This method has an empty body here, unlike DevExpress, which switches the controller's
        /// bars to a classic paint style.
        /// </summary>
        public void SetClassicStyle() { }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Base of drop-down controls of bar buttons.</summary>
    [ToolboxItem(false)]
    public class PopupControl : Component
    {
        public PopupControl() { }
        public PopupControl(IContainer container) : this() { container?.Add(this); }
    }

    public class PopupMenuBase : PopupControl, IDXDropDownControl, ISupportInitialize
    {
        private BarManager manager;
        private PopupStrip shown;

        public PopupMenuBase() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenuBase(IContainer container) : this() { container?.Add(this); }
        public PopupMenuBase(BarManager manager) : this() { Manager = manager; }

        public BarManager Manager { get => manager; set => manager = value; }
        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
        public LinksInfo LinksPersistInfo { get; }
        public string MenuCaption { get; set; }
        /// <summary>
        /// Neither MenuCaption nor ShowCaption reaches the shown strip, because the popup strip is
        /// filled only from the links. DevExpress instead draws the caption as a header above the
        /// menu items when ShowCaption is true.
        /// </summary>
        public bool ShowCaption { get; set; }
        /// <summary>
        /// MultiColumn, like the OptionsMultiColumn of PopupMenu, is stored but never read, so the
        /// stub always shows one column of items. DevExpress lays the items out in columns when
        /// these settings ask for it.
        /// </summary>
        public DefaultBoolean MultiColumn { get; set; }
        public bool AllowRibbonQATMenu { get; set; } = true;
        public BarMenuAppearance MenuAppearance { get; } = new BarMenuAppearance();
        public bool Visible => shown != null && shown.Visible;
        public object Tag { get; set; }

        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public void ClearLinks() => ItemLinks.Clear();
        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
        /// <summary>The menu is built from its links each time it is shown, so there is nothing to defer between these calls.</summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        internal bool RaisePopup()
        {
            var e = new CancelEventArgs();
            OnBeforePopup(e);
            if (e.Cancel) return false;
            OnPopup();
            return true;
        }
        protected virtual void OnBeforePopup(CancelEventArgs e) => BeforePopup?.Invoke(this, e);
        protected virtual void OnPopup() => Popup?.Invoke(this, EventArgs.Empty);

        protected virtual PopupMenuBarControl CreatePopupControl(BarManager manager) => new PopupMenuBarControl(manager, this as PopupMenu);

        public void ShowPopup(Point screenPoint) => ShowPopup(manager, screenPoint);
        public void ShowPopup(BarManager barManager, Point screenPoint)
        {
            HidePopup();
            if (!RaisePopup()) return;
            var control = CreatePopupControl(barManager ?? manager);
            shown = control?.Strip ?? new PopupStrip();
            if (control == null) BarManager.FillToolStrip(shown.Items, ItemLinks, true);
            shown.Closed += (s, e) => { CloseUp?.Invoke(this, EventArgs.Empty); };
            shown.Show(screenPoint);
        }
        public void HidePopup() { if (shown != null && shown.Visible) shown.Dismiss(); }
        void IDXDropDownControl.Show(IDXMenuManager manager, Control control, Point pos) => ShowPopup(control.PointToScreen(pos));
        void IDXDropDownControl.Hide() => HidePopup();

        protected override void Dispose(bool disposing)
        {
            if (disposing) shown?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class PopupMenu : PopupMenuBase
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) : base(container) { }
        public PopupMenu(BarManager manager) : base(manager) { }
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get => ribbon; set { ribbon = value; if (value != null) Manager = value.Manager; } }
        public MultiColumnOptions OptionsMultiColumn { get; } = new MultiColumnOptions();
    }

    public class MultiColumnOptions
    {
        public int ColumnCount { get; set; } = 1;
        public DefaultBoolean ShowItemText { get; set; }
        public DefaultBoolean LargeImages { get; set; }
        public void Assign(MultiColumnOptions other)
        {
            if (other == null) return;
            ColumnCount = other.ColumnCount;
            ShowItemText = other.ShowItemText;
            LargeImages = other.LargeImages;
        }
        public void Assign(DevExpress.Utils.Menu.OptionsMultiColumn other)
        {
            if (other == null) return;
            ColumnCount = other.ColumnCount;
            ShowItemText = other.ShowItemText;
            LargeImages = other.LargeImages;
        }
    }

    /// <summary>Clicks a link on behalf of the user.</summary>
    public class BarSelectionInfo
    {
        private readonly BarManager manager;
        public BarSelectionInfo(BarManager manager) { this.manager = manager; }
        public void ClickLink(BarItemLink link) => link?.Item?.ClickFromLink(link);
    }

    /// <summary>Turns a DXPopupMenu into a bar popup menu and forwards bar clicks to the menu items.</summary>
    public class DXPopupXtraMenu : IDisposable
    {
        private PopupMenuBase popupMenu;
        private readonly List<BarItem> createdItems = new List<BarItem>();
        private readonly Dictionary<BarItem, DXMenuItem> sources = new Dictionary<BarItem, DXMenuItem>();

        public DXPopupXtraMenu(BarManager manager, DXPopupMenu menu)
        {
            Manager = manager;
            Menu = menu;
        }

        public BarManager Manager { get; }
        public DXPopupMenu Menu { get; }
        public bool AllowAutoDestroy { get; set; }
        public PopupMenuBase PopupMenu => popupMenu;

        public void ShowPopup(Control control, Point pos)
        {
            DestroyBarsMenu();
            popupMenu = CreatePopupMenuCore(Manager);
            var items = CreateMenuItems(Menu.Items);
            if (items != null)
            {
                foreach (var item in items) popupMenu.ItemLinks.Add(item);
                UpdateBeginGroup(Menu.Items, popupMenu.ItemLinks);
            }
            popupMenu.ShowPopup(control != null ? control.PointToScreen(pos) : pos);
        }

        protected virtual PopupMenuBase CreatePopupMenuCore(BarManager manager)
        {
            var menu = new PopupMenu(manager) { MenuCaption = Menu.Caption };
            menu.CloseUp += (s, e) =>
            {
                DestroyBarsMenu();
                if (AllowAutoDestroy) Dispose();
            };
            return menu;
        }

        protected BarItem[] CreateMenuItems(DXMenuItemCollection items)
        {
            if (items == null) return null;
            var result = new List<BarItem>();
            foreach (DXMenuItem item in items)
            {
                if (!item.Visible) continue;
                var barItem = CreateMenuItem(item);
                if (barItem == null) continue;
                createdItems.Add(barItem);
                result.Add(barItem);
            }
            return result.ToArray();
        }

        protected void UpdateBeginGroup(DXMenuItemCollection items, BarItemLinkCollection links)
        {
            var visible = items.Cast<DXMenuItem>().Where(i => i.Visible).ToList();
            for (int i = 0; i < visible.Count && i < links.Count; i++) links[i].BeginGroup = visible[i].BeginGroup;
        }

        protected virtual BarItem CreateMenuItem(DXMenuItem item)
        {
            if (item is DXSubMenuItem) return CreateSubItem(item);
            if (item is DXMenuCheckItem) return CreateCheckItem(item);
            return CreateButtonItem(item);
        }

        protected virtual BarItem CreateSubItem(DXMenuItem item)
        {
            var sub = (DXSubMenuItem)item;
            var subItem = new BarSubItem(Manager, null);
            AssignProperties(item, subItem);
            sub.GenerateBeforePopupEvent();
            var subItems = CreateMenuItems(sub.Items);
            if (subItems != null && subItems.Length != 0)
            {
                subItem.AddItems(subItems);
                UpdateBeginGroup(sub.Items, subItem.ItemLinks);
            }
            return subItem;
        }

        protected virtual BarButtonItem CreateButtonItem(DXMenuItem item)
        {
            var button = new BarButtonItem(Manager, null);
            AssignProperties(item, button);
            return button;
        }

        protected virtual BarItem CreateCheckItem(DXMenuItem item)
        {
            var check = new BarCheckItem(Manager, ((DXMenuCheckItem)item).Checked);
            AssignProperties(item, check);
            return check;
        }

        private void AssignProperties(DXMenuItem item, BarItem barItem)
        {
            barItem.Caption = item.Caption;
            barItem.Enabled = item.Enabled;
            barItem.Tag = item.Tag;
            barItem.ImageOptions.Image = item.Image;
            barItem.SuperTip = item.SuperTip;
            barItem.CloseSubMenuOnClick = item.CloseMenuOnClick;
            barItem.CloseOwnerMenuOnlyOnClick = item.CloseOwnerMenuOnlyOnClick;
            sources[barItem] = item;
            barItem.ItemClick += OnBarMenuClick;
        }

        protected virtual void OnBarMenuClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item != null && sources.TryGetValue(e.Item, out var source))
            {
                if (source is DXMenuCheckItem check && e.Item is BarCheckItem barCheck) check.Checked = barCheck.Checked;
                source.GenerateClickEvent();
            }
        }

        protected void DestroyBarsMenu()
        {
            foreach (var item in createdItems) item.Dispose();
            createdItems.Clear();
            sources.Clear();
        }

        public void Dispose()
        {
            DestroyBarsMenu();
            popupMenu?.Dispose();
            popupMenu = null;
        }
    }
}

namespace DevExpress.XtraBars.Controls
{
    /// <summary>Base of the controls that show bar links.</summary>
    [ToolboxItem(false)]
    public class CustomControl : Control
    {
        public CustomControl() { }
        public BarManager Manager { get; set; }
    }

    /// <summary>A popup menu's context menu. Hidden by the program, it lets the keyboard go as the user's Escape does: Mono's
    /// Close keeps the menu's hold on the keyboard, so keys typed later went to the hidden menu, and once it was disposed
    /// the message loop threw.</summary>
    internal class PopupStrip : ContextMenuStrip
    {
        internal void Dismiss() => ProcessDialogKey(Keys.Escape);
    }

    /// <summary>A drop-down showing bar links as a context menu.</summary>
    [ToolboxItem(false)]
    public class CustomPopupBarControl : CustomControl
    {
        private readonly BarItemLinkReadOnlyCollection links;
        internal readonly PopupStrip Strip = new PopupStrip();

        public CustomPopupBarControl(BarManager manager, BarItemLinkReadOnlyCollection links)
        {
            Manager = manager;
            this.links = links ?? new BarItemLinkReadOnlyCollection();
            Strip.Opening += (s, e) => Fill();
            Strip.Paint += (s, e) => OnPaint(e);
            Strip.MouseUp += (s, e) => OnMouseUp(e);
            Strip.Opened += (s, e) => Size = Strip.Size;
            Fill();
        }

        public virtual BarItemLinkReadOnlyCollection VisibleLinks => new BarItemLinkReadOnlyCollection(links.Where(l => l.Visible && l.Item.IsShown));
        public PopupMenuBarViewInfo ViewInfo => new PopupMenuBarViewInfo(this);

        private void Fill()
        {
            foreach (ToolStripItem old in Strip.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            Strip.Items.Clear();
            BarManager.FillToolStrip(Strip.Items, links, true);
        }

        public virtual Size CalcSize(int width, int maxHeight)
        {
            var size = Strip.GetPreferredSize(new Size(width, maxHeight));
            return new Size(Math.Max(width, size.Width), Math.Min(maxHeight, size.Height));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Strip.Dispose();
            base.Dispose(disposing);
        }
    }

    [ToolboxItem(false)]
    public class PopupMenuBarControl : CustomPopupBarControl
    {
        public PopupMenuBarControl(BarManager barManager, PopupMenu menu) : base(barManager, menu?.ItemLinks)
        {
            Menu = menu;
        }
        public PopupMenu Menu { get; }
    }

    /// <summary>Where each link of a popup lies.</summary>
    public class PopupMenuBarViewInfo
    {
        private readonly CustomPopupBarControl owner;
        internal PopupMenuBarViewInfo(CustomPopupBarControl owner) { this.owner = owner; }
        public BarLinkViewInfo GetLinkViewInfo(BarItemLink link, LinkViewInfoRange range)
        {
            var info = new BarLinkViewInfo(null, link);
            var ts = owner.Strip.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == link.Caption);
            if (ts != null)
            {
                info.Bounds = ts.Bounds;
                var textSize = TextRenderer.MeasureText(ts.Text ?? string.Empty, ts.Font);
                // The stub finds the strip item by comparing its text with the link's caption, so
                // of two links with the same caption only the first is found. It places the text
                // rectangle a fixed 24 pixels past the item's left padding. DevExpress takes these
                // bounds from the link's own computed layout.
                info.Rects[BarLinkParts.Text] = new Rectangle(ts.Bounds.X + ts.Padding.Left + 24, ts.Bounds.Y, textSize.Width, ts.Bounds.Height);
            }
            return info;
        }
    }
}

namespace DevExpress.XtraBars.ViewInfo
{
    public enum LinkViewInfoRange { Default, Bar, Menu }
    public enum BarLinkParts { Text, Glyph, Bounds, OpenArrow, Checkbox }

    public class BarDrawParameters
    {
        public BarDrawParameters(BarManagerPaintStyle paintStyle) { PaintStyle = paintStyle; }
        public BarManagerPaintStyle PaintStyle { get; }
    }

    /// <summary>Layout of one link.</summary>
    public class BarLinkViewInfo
    {
        public BarLinkViewInfo(BarDrawParameters drawParameters, BarItemLink link)
        {
            DrawParameters = drawParameters;
            Link = link;
        }
        public BarDrawParameters DrawParameters { get; }
        public BarItemLink Link { get; }
        public Rectangle Bounds { get; set; }
        public Dictionary<BarLinkParts, Rectangle> Rects { get; } = new Dictionary<BarLinkParts, Rectangle>();
        public DevExpress.Utils.DPI.Internal.IScaleDpiProvider ScaleDpiProvider { get; set; }
        protected virtual bool ShouldScaleGlyphSize => ScaleDpiProvider != null;
        internal bool ScaleGlyph => ShouldScaleGlyphSize;
    }

    public class BarButtonLinkViewInfo : BarLinkViewInfo
    {
        public BarButtonLinkViewInfo(BarDrawParameters drawParameters, BarItemLink link) : base(drawParameters, link) { }
    }

    public class BarCheckButtonLinkViewInfo : BarButtonLinkViewInfo
    {
        public BarCheckButtonLinkViewInfo(BarDrawParameters drawParameters, BarItemLink link) : base(drawParameters, link) { }
    }

    public class BarSubItemLinkViewInfo : BarLinkViewInfo
    {
        public BarSubItemLinkViewInfo(BarDrawParameters drawParameters, BarItemLink link) : base(drawParameters, link) { }
        public new BarSubItemLink Link => (BarSubItemLink)base.Link;
    }

    /// <summary>View info of a bar control: the link infos it shows.</summary>
    public class CustomViewInfo
    {
        public CustomViewInfo(BarManager manager, BarDrawParameters parameters)
        {
            Manager = manager;
            DrawParameters = parameters;
        }
        public BarManager Manager { get; }
        public BarDrawParameters DrawParameters { get; }
        public Rectangle Bounds { get; set; }
        public virtual DevExpress.XtraBars.Painters.CustomPainter Painter => null;
    }

    public class CustomControlViewInfo : CustomViewInfo
    {
        public CustomControlViewInfo(BarManager manager, BarDrawParameters parameters, Controls.CustomControl owner) : base(manager, parameters) { Owner = owner; }
        public Controls.CustomControl Owner { get; }
    }

    public class LinkInfoProvider
    {
        private readonly List<BarLinkViewInfo> infos;
        public LinkInfoProvider(IEnumerable<BarLinkViewInfo> infos) { this.infos = infos.ToList(); }
        public void ForEachLinkInfo(Action<BarLinkViewInfo> action) { foreach (var info in infos) action(info); }
    }
}

namespace DevExpress.XtraBars.Styles
{
    public class BarItemInfo
    {
        public BarItemInfo(BarItemInfoCollection collection, Type linkType) { Collection = collection; LinkType = linkType; }
        public BarItemInfoCollection Collection { get; }
        public Type LinkType { get; }
    }

    public class BarItemInfoCollection
    {
        public BarItemInfoCollection(BarManagerPaintStyle paintStyle) { PaintStyle = paintStyle; }
        public BarManagerPaintStyle PaintStyle { get; }
        public BarItemInfo this[Type linkType] => typeof(BarItemLink).IsAssignableFrom(linkType) ? new BarItemInfo(this, linkType) : null;
    }

    public class BarControlInfo
    {
        public BarControlInfo(BarControlInfoCollection collection, Type controlType) { Collection = collection; ControlType = controlType; }
        public BarControlInfoCollection Collection { get; }
        public Type ControlType { get; }
    }

    public class BarControlInfoCollection
    {
        public BarControlInfoCollection(BarManagerPaintStyle paintStyle) { PaintStyle = paintStyle; }
        public BarManagerPaintStyle PaintStyle { get; }
        public BarControlInfo GetInfoByItem(Type controlType) => new BarControlInfo(this, controlType);
    }

    /// <summary>The drawing style of bars (plain WinForms drawing here).</summary>
    public class BarManagerPaintStyle
    {
        public BarManagerPaintStyle(BarManagerPaintStyleCollection collection)
        {
            Collection = collection;
            ItemInfoCollection = new BarItemInfoCollection(this);
            BarInfoCollection = new BarControlInfoCollection(this);
            DrawParameters = new BarDrawParameters(this);
        }
        public BarManagerPaintStyleCollection Collection { get; }
        public BarItemInfoCollection ItemInfoCollection { get; }
        public BarControlInfoCollection BarInfoCollection { get; }
        public BarDrawParameters DrawParameters { get; }
    }
}

namespace DevExpress.XtraBars.Painters
{
    public class BarManagerPaintStyleCollection
    {
        public BarManagerPaintStyleCollection(BarAndDockingController controller) { Controller = controller; }
        public BarAndDockingController Controller { get; }
    }

    public class SkinBarManagerPaintStyle : BarManagerPaintStyle
    {
        public SkinBarManagerPaintStyle(BarManagerPaintStyleCollection collection) : base(collection) { }
    }

    /// <summary>Draws a bar control from its view info.</summary>
    public class CustomPainter
    {
        public CustomPainter(BarManagerPaintStyle paintStyle) { PaintStyle = paintStyle; }
        public BarManagerPaintStyle PaintStyle { get; }
        /// <summary>
        /// The body is empty, so nothing is drawn, unlike DevExpress, which paints the bar control
        /// and its links from the view info.
        /// </summary>
        public virtual void Draw(DevExpress.Utils.Drawing.GraphicsInfoArgs e, CustomViewInfo info, object sourceInfo) { }
        protected virtual void DrawLink(DevExpress.Utils.Drawing.GraphicsCache cache, CustomViewInfo info, BarLinkViewInfo linkInfo)
        {
            if (linkInfo?.Link == null) return;
            TextRenderer.DrawText(cache.Graphics, linkInfo.Link.Caption, SystemFonts.MenuFont, linkInfo.Bounds, SystemColors.ControlText);
        }
    }
}

namespace DevExpress.XtraBars.Utils
{
    /// <summary>Creates the view infos of links for a bar manager.</summary>
    public class BarManagerHelpers
    {
        public BarManagerHelpers(BarManager manager)
        {
            Manager = manager;
            PaintStyle = new SkinBarManagerPaintStyle(new BarManagerPaintStyleCollection(manager?.Controller));
        }
        public BarManager Manager { get; }
        public BarManagerPaintStyle PaintStyle { get; }

        public virtual BarLinkViewInfo CreateLinkViewInfo(BarItemLink link, DevExpress.Utils.DPI.Internal.IScaleDpiProvider dpiProvider = null)
        {
            if (link is BarCheckItemLink) return new BarCheckButtonLinkViewInfo(PaintStyle.DrawParameters, link) { ScaleDpiProvider = dpiProvider };
            if (link is BarSubItemLink) return new BarSubItemLinkViewInfo(PaintStyle.DrawParameters, link) { ScaleDpiProvider = dpiProvider };
            if (link is BarButtonItemLink) return new BarButtonLinkViewInfo(PaintStyle.DrawParameters, link) { ScaleDpiProvider = dpiProvider };
            return new BarLinkViewInfo(PaintStyle.DrawParameters, link) { ScaleDpiProvider = dpiProvider };
        }
    }
}
