// Stand-in for DevExpress XtraBars Ribbon (not the real library): plain WinForms written from what this project calls.
// The ribbon shows its pages as a row of tab buttons over a ToolStrip with the selected page's groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonPageGroupState { Auto, Expanded, Collapsed }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, TabletOffice, OfficeUniversal, Office2019 }
    public enum CommandLayout { Classic, Simplified }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum ReduceOperationType { LargeButtons, SmallButtonsWithText, ButtonGroups, CollapseGroup, Gallery }
    public enum ReduceOperationBehavior { Single, UntilAvailable }
    public enum ShowPageHeadersMode { Default, Show, ShowOnMultiplePages, Hide }

    /// <summary>Manager of a ribbon's items.</summary>
    public class RibbonBarManager : BarManager
    {
        public RibbonBarManager(RibbonControl ribbon) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
    }

    public class RibbonPageCollection : CollectionBase, IEnumerable<RibbonPage>
    {
        private readonly Action changed;
        internal RibbonPageCollection(Action changed) { this.changed = changed; }
        public RibbonPage this[int index] => (RibbonPage)List[index];
        public RibbonPage this[string text] => this.FirstOrDefault(p => p.Text == text);
        public int Add(RibbonPage page) { int i = List.Add(page); changed?.Invoke(); return i; }
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) List.Add(p); changed?.Invoke(); }
        public void Insert(int index, RibbonPage page) { List.Insert(index, page); changed?.Invoke(); }
        public void Remove(RibbonPage page) { List.Remove(page); changed?.Invoke(); }
        public bool Contains(RibbonPage page) => List.Contains(page);
        public int IndexOf(RibbonPage page) => List.IndexOf(page);
        public List<RibbonPage> ToList() => InnerList.Cast<RibbonPage>().ToList();
        public new IEnumerator<RibbonPage> GetEnumerator() => InnerList.Cast<RibbonPage>().GetEnumerator();
    }

    public class RibbonPageGroupCollection : CollectionBase, IEnumerable<RibbonPageGroup>
    {
        private readonly RibbonPage page;
        internal RibbonPageGroupCollection(RibbonPage page) { this.page = page; }
        public RibbonPageGroup this[int index] => (RibbonPageGroup)List[index];
        public RibbonPageGroup this[string text] => this.FirstOrDefault(g => g.Text == text);
        public int Add(RibbonPageGroup group) { group.Page = page; int i = List.Add(group); page.Changed(); return i; }
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) { g.Page = page; List.Add(g); } page.Changed(); }
        public void Insert(int index, RibbonPageGroup group) { group.Page = page; List.Insert(index, group); page.Changed(); }
        public void Remove(RibbonPageGroup group) { List.Remove(group); page.Changed(); }
        public bool Contains(RibbonPageGroup group) => List.Contains(group);
        public int IndexOf(RibbonPageGroup group) => List.IndexOf(group);
        public new IEnumerator<RibbonPageGroup> GetEnumerator() => InnerList.Cast<RibbonPageGroup>().GetEnumerator();
    }

    public class RibbonPageCategoryCollection : CollectionBase, IEnumerable<RibbonPageCategory>
    {
        private readonly RibbonControl ribbon;
        internal RibbonPageCategoryCollection(RibbonControl ribbon) { this.ribbon = ribbon; }
        public RibbonPageCategory this[int index] => (RibbonPageCategory)List[index];
        public int Add(RibbonPageCategory category) { category.Ribbon = ribbon; int i = List.Add(category); ribbon.RefreshPages(); return i; }
        public void AddRange(RibbonPageCategory[] categories) { foreach (var c in categories) Add(c); }
        public void Remove(RibbonPageCategory category) { List.Remove(category); ribbon.RefreshPages(); }
        public new IEnumerator<RibbonPageCategory> GetEnumerator() => InnerList.Cast<RibbonPageCategory>().GetEnumerator();
    }

    public class RibbonPage : Component
    {
        private string text = string.Empty;
        private bool visible = true;
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { this.text = text; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Text { get => text; set { text = value; Changed(); } }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public RibbonPageGroupCollection Groups { get; }
        public RibbonPageCategory Category { get; internal set; }
        public RibbonControl Ribbon { get; internal set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public string KeyTip { get; set; }
        public List<ReduceOperation> ReduceOperations { get; } = new List<ReduceOperation>();
        internal void Changed() => (Ribbon ?? Category?.Ribbon)?.RefreshPages();
    }

    public class RibbonPageGroup : Component
    {
        private string text = string.Empty;
        private bool visible = true;
        public RibbonPageGroup() { ItemLinks.CollectionChanged += (s, e) => Page?.Changed(); }
        public RibbonPageGroup(string text) : this() { this.text = text; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public virtual string Text { get => text; set { text = value; Page?.Changed(); } }
        public virtual bool Visible { get => visible; set { visible = value; Page?.Changed(); } }
        public RibbonPage Page { get; internal set; }
        public RibbonControl Ribbon => Page?.Ribbon ?? Page?.Category?.Ribbon;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
        public RibbonPageGroupState State { get; set; }
        public bool AllowTextClipping { get; set; } = true;
        public bool AllowMinimize { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
        public DefaultBoolean CaptionButtonVisible { get => ShowCaptionButton ? DefaultBoolean.True : DefaultBoolean.False; set => ShowCaptionButton = value != DefaultBoolean.False; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public string KeyTip { get; set; }
        public event EventHandler CaptionButtonClick;

        public RibbonPageGroup Clone()
        {
            var copy = (RibbonPageGroup)Activator.CreateInstance(GetType());
            copy.Name = Name;
            copy.text = text;
            copy.visible = visible;
            copy.Tag = Tag;
            copy.State = State;
            copy.AllowTextClipping = AllowTextClipping;
            copy.ShowCaptionButton = ShowCaptionButton;
            foreach (var link in ItemLinks) copy.ItemLinks.Add(link.Item, link.BeginGroup);
            return copy;
        }
    }

    public class RibbonPageCategory : Component
    {
        private bool visible = true;
        public RibbonPageCategory() { Pages = new RibbonPageCollection(() => { foreach (var p in Pages) p.Category = this; Ribbon?.RefreshPages(); }); }
        public RibbonPageCategory(string text, Color color) : this() { Text = text; Color = color; }
        public string Name { get; set; }
        public string Text { get; set; }
        public Color Color { get; set; }
        public bool Visible { get => visible; set { visible = value; Ribbon?.RefreshPages(); } }
        public RibbonPageCollection Pages { get; }
        public RibbonControl Ribbon { get; internal set; }
    }

    public class ReduceOperation
    {
        public ReduceOperation() { }
        public ReduceOperationType Operation { get; set; }
        public ReduceOperationBehavior Behavior { get; set; }
        public string GroupName { get; set; }
        public int ItemLinkIndex { get; set; }
        public int ItemLinksCount { get; set; }
        public RibbonPageGroup Group { get; set; }
    }

    public class RibbonItems : IEnumerable<BarItem>
    {
        private readonly RibbonControl ribbon;
        internal RibbonItems(RibbonControl ribbon) { this.ribbon = ribbon; }
        private BarItems Inner => ribbon.Manager.Items;
        public int Count => Inner.Count;
        public BarItem this[int index] => Inner[index];
        public int Add(BarItem item) => Inner.Add(item);
        public void AddRange(BarItem[] items) => Inner.AddRange(items.Where(i => i != null).ToArray()); // SearchEditItem is null here
        public void Remove(BarItem item) => Inner.Remove(item);
        public bool Contains(BarItem item) => Inner.Contains(item);
        public int IndexOf(BarItem item) => Inner.IndexOf(item);
        public void Clear() { foreach (var item in Inner.ToList()) Inner.Remove(item); }
        public IEnumerator<BarItem> GetEnumerator() => Inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CommandLayoutChangedEventArgs : EventArgs
    {
        public CommandLayoutChangedEventArgs(CommandLayout commandLayout) { CommandLayout = commandLayout; }
        public CommandLayout CommandLayout { get; }
    }
    public delegate void CommandLayoutChangedEventHandler(object sender, CommandLayoutChangedEventArgs e);

    /// <summary>A ribbon: page headers as a tab row, the selected page's groups as a ToolStrip.</summary>
    [ToolboxItem(false)]
    public class RibbonControl : Control, ISupportInitialize, IDXMenuManager
    {
        private RibbonControl merged;
        private readonly ToolStrip pageStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        private readonly ToolStrip groupStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, ImageScalingSize = new Size(32, 32), AutoSize = false };
        private RibbonBarManager manager;
        private RibbonPage selectedPage;
        private bool minimized;
        private bool initializing;
        private CommandLayout commandLayout;
        private RibbonStatusBar statusBar;

        public RibbonControl()
        {
            Pages = new RibbonPageCollection(() => { foreach (var p in Pages) p.Ribbon = this; RefreshPages(); });
            Toolbar.ItemLinks.CollectionChanged += (s, e) => RefreshPages();
            CaptionBarItemLinks.CollectionChanged += (s, e) => RefreshPages();
            PageCategories = new RibbonPageCategoryCollection(this);
            Items = new RibbonItems(this);
            ExpandCollapseItem = new BarButtonItem { Caption = "^" };
            Manager.Items.Add(ExpandCollapseItem);
            ExpandCollapseItem.ItemClick += (s, e) => Minimized = !Minimized;
            Dock = DockStyle.Top;
            Controls.Add(groupStrip);
            Controls.Add(pageStrip);
            groupStrip.LayoutCompleted += (s, e) => UpdateHeight();
            UpdateHeight();
        }

        public RibbonBarManager Manager => manager ?? (manager = CreateBarManager());
        protected virtual RibbonBarManager CreateBarManager() => new RibbonBarManager(this);

        public RibbonPageCollection Pages { get; }
        public RibbonPageCategoryCollection PageCategories { get; }
        public RibbonItems Items { get; }
        public BarButtonItem ExpandCollapseItem { get; }
        public BarItem SearchEditItem => null;
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public bool ShowExpandCollapseButton { get; set; } = true;
        public bool AutoHideEmptyItems { get; set; }
        public bool AllowMdiChildButtons { get; set; } = true;
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool ShowApplicationButton { get; set; } = true;
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public DefaultBoolean ShowSearchItem { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public VertAlignment ItemsVertAlign { get; set; }
        public object Images { get => Manager.Images; set => Manager.Images = value; }
        public object LargeImages { get => Manager.LargeImages; set => Manager.LargeImages = value; }
        public int MaxItemId { get => Manager.MaxItemId; set => Manager.MaxItemId = value; }
        public BarAndDockingController Controller { get => Manager.Controller; set => Manager.Controller = value; }
        public Image ApplicationIcon { get; set; }
        public string ApplicationButtonText { get; set; }
        public string ApplicationCaption { get; set; }
        public string ApplicationDocumentCaption { get; set; }
        public PopupControl ApplicationButtonDropDownControl { get; set; }
        public BarItemImageOptions ApplicationButtonImageOptions { get; } = new BarItemImageOptions();
        public RibbonControlStyle RibbonStyle { get; set; }
        public RibbonStatusBar StatusBar { get => statusBar; set { statusBar = value; if (value != null) value.Ribbon = this; } }
        public ToolTipController ToolTipController { get; set; }

        public CommandLayout CommandLayout
        {
            get => commandLayout;
            set { if (commandLayout == value) return; commandLayout = value; CommandLayoutChanged?.Invoke(this, new CommandLayoutChangedEventArgs(value)); }
        }
        public event CommandLayoutChangedEventHandler CommandLayoutChanged;
        public BarItemLinkCollection CaptionBarItemLinks { get; } = new BarItemLinkCollection(null);
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems => Manager.RepositoryItems;
        public RibbonControl MergedRibbon => merged;

        public void SelectPage(RibbonPage page) => SelectedPage = page;

        /// <summary>Shows the pages of another ribbon (a child's) in this one until UnMergeRibbon.</summary>
        public void MergeRibbon(RibbonControl ribbon)
        {
            UnMergeRibbon();
            if (ribbon == null) return;
            merged = ribbon;
            foreach (var page in ribbon.Pages.ToList()) Pages.Add(page);
            foreach (var category in ribbon.PageCategories.ToList()) PageCategories.Add(category);
            RefreshPages();
        }
        public void UnMergeRibbon()
        {
            if (merged == null) return;
            foreach (var page in merged.Pages.ToList()) { Pages.Remove(page); page.Ribbon = merged; }
            foreach (var category in merged.PageCategories.ToList()) { PageCategories.Remove(category); category.Ribbon = merged; }
            merged = null;
            RefreshPages();
        }

        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) => Manager.ShowPopupMenu(menu, control, pos);

        public bool Minimized
        {
            get => minimized;
            set { if (minimized == value) return; minimized = value; groupStrip.Visible = !value; UpdateHeight(); MinimizedChanged?.Invoke(this, EventArgs.Empty); }
        }
        public event EventHandler MinimizedChanged;

        public RibbonPage SelectedPage
        {
            get => selectedPage != null && VisiblePages().Contains(selectedPage) ? selectedPage : Pages.FirstOrDefault(p => p.Visible);
            set
            {
                if (selectedPage == value) return;
                var prev = selectedPage;
                selectedPage = value;
                RefreshPages();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler SelectedPageChanged;

        public event EventHandler<GalleryItemClickEventArgs> GalleryItemClick;
        internal void RaiseGalleryItemClick(GalleryItemClickEventArgs e) => GalleryItemClick?.Invoke(this, e);

        public virtual void BeginInit() { initializing = true; }
        public virtual void EndInit() { initializing = false; RefreshPages(); }
        public void ForceInitialize() => RefreshPages();

        private IEnumerable<RibbonPage> VisiblePages()
        {
            foreach (var p in Pages) if (p.Visible) yield return p;
            foreach (var c in PageCategories) if (c.Visible) foreach (var p in c.Pages) if (p.Visible) yield return p;
        }

        public RibbonPage GetPageByText(string text) => VisiblePages().FirstOrDefault(p => p.Text == text);

        /// <summary>Rebuilds the page headers and the selected page's groups.</summary>
        internal void RefreshPages()
        {
            if (initializing) return;
            foreach (ToolStripItem old in pageStrip.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            pageStrip.Items.Clear();
            var current = SelectedPage;
            if (ShowApplicationButton && ApplicationButtonDropDownControl is PopupMenuBase appMenu)
            {
                var appButton = new ToolStripButton(string.IsNullOrEmpty(ApplicationButtonText) ? "File" : ApplicationButtonText, ApplicationButtonImageOptions.Image ?? ApplicationIcon);
                appButton.Click += (s, e) => appMenu.ShowPopup(pageStrip.PointToScreen(new Point(appButton.Bounds.Left, appButton.Bounds.Bottom)));
                pageStrip.Items.Add(appButton);
            }
            if (ToolbarLocation != RibbonQuickAccessToolbarLocation.Hidden) BarManager.FillToolStrip(pageStrip.Items, Toolbar.ItemLinks, false);
            int firstCaptionItem = pageStrip.Items.Count;
            BarManager.FillToolStrip(pageStrip.Items, CaptionBarItemLinks, false);
            for (int i = firstCaptionItem; i < pageStrip.Items.Count; i++) pageStrip.Items[i].Alignment = ToolStripItemAlignment.Right;
            foreach (var page in VisiblePages())
            {
                var p = page;
                var header = new ToolStripButton(page.Text) { Checked = page == current, CheckOnClick = false };
                header.Click += (s, e) => SelectedPage = p;
                pageStrip.Items.Add(header);
            }
            foreach (ToolStripItem old in groupStrip.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            groupStrip.Items.Clear();
            if (current != null)
            {
                foreach (var group in current.Groups.Where(g => g.Visible))
                {
                    if (groupStrip.Items.Count > 0) groupStrip.Items.Add(new ToolStripSeparator());
                    BarManager.FillToolStrip(groupStrip.Items, group.ItemLinks, false);
                }
            }
            foreach (ToolStripItem item in groupStrip.Items)
                item.TextImageRelation = TextImageRelation.ImageAboveText;
            groupStrip.PerformLayout();
        }

        private void UpdateHeight()
        {
            // Mono's tool strip keeps its default height for taller items (a large button's image above its caption):
            // the strip takes its tallest item's height.
            groupStrip.Height = Math.Max(25, groupStrip.Items.Cast<ToolStripItem>().Select(i => i.GetPreferredSize(Size.Empty).Height).DefaultIfEmpty(0).Max() + groupStrip.Padding.Vertical + 2);
            Height = pageStrip.PreferredSize.Height + (Minimized ? 0 : groupStrip.Height);
        }

        public RibbonPageGroup GetGroupByName(string name) => VisiblePages().SelectMany(p => p.Groups).FirstOrDefault(g => g.Name == name);

        protected override void Dispose(bool disposing)
        {
            if (disposing) manager?.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>Popup window showing a group of a minimized ribbon.</summary>
    public class RibbonMinimizedGroupPopupForm : Form { }

    /// <summary>The status bar under a ribbon form.</summary>
    [ToolboxItem(false)]
    public class RibbonStatusBar : Control
    {
        private readonly StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };
        private RibbonControl ribbon;
        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            Controls.Add(strip);
            Height = strip.PreferredSize.Height;
            ItemLinks.CollectionChanged += (s, e) => Rebuild();
        }
        public RibbonControl Ribbon { get => ribbon; set { ribbon = value; if (value != null && value.StatusBar != this) value.StatusBar = this; Rebuild(); } }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
        public void Rebuild()
        {
            foreach (ToolStripItem old in strip.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            strip.Items.Clear();
            BarManager.FillToolStrip(strip.Items, ItemLinks, false);
            foreach (var link in ItemLinks)
                if (link.Item.Alignment == BarItemLinkAlignment.Right)
                    foreach (var ts in link.Item.shownItems) ts.Alignment = ToolStripItemAlignment.Right;
            Invalidate();
        }
    }

    /// <summary>The menu of the ribbon's application button.</summary>
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu() { }
        public ApplicationMenu(IContainer container) : base(container) { }
        public bool ShowRightPane { get; set; }
        public Control RightPaneControlContainer { get; set; }
    }

    /// <summary>A form with a ribbon at the top and a status bar at the bottom.</summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        private RibbonControl ribbon;
        private RibbonStatusBar statusBar;
        public RibbonForm() { }
        public RibbonControl Ribbon
        {
            get => ribbon;
            set { ribbon = value; if (value != null && !Controls.Contains(value)) Controls.Add(value); }
        }
        public RibbonStatusBar StatusBar
        {
            get => statusBar;
            set { statusBar = value; if (value != null && !Controls.Contains(value)) Controls.Add(value); }
        }
        public DefaultBoolean AllowFormGlass { get; set; }
        public bool RibbonVisibility { get; set; } = true;
    }

    public class GalleryItem
    {
        public GalleryItem() { }
        public GalleryItem(Image image, string caption, string description) { Image = image; Caption = caption; Description = description; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }
        public object Value { get; set; }
        public bool Checked { get; set; }
    }

    public class GalleryItemCollection : List<GalleryItem>
    {
        public void AddRange(GalleryItem[] items) => base.AddRange(items);
    }

    public class GalleryItemGroup
    {
        public GalleryItemGroup() { }
        public string Caption { get; set; }
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(object gallery, GalleryItem item) { Gallery = gallery; Item = item; }
        public object Gallery { get; }
        public GalleryItem Item { get; }
    }

    public class RibbonGalleryBarItem : BarItem
    {
        public RibbonGalleryBarItem() { }
        public List<GalleryItemGroup> Groups => Gallery.Groups;
        public BaseGallery Gallery { get; } = new BaseGallery();
        public event EventHandler<GalleryItemClickEventArgs> GalleryItemClick;

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            var drop = new ToolStripDropDownButton();
            drop.DropDownItems.Add(new ToolStripSeparator());
            drop.DropDownOpening += (s, e) =>
            {
                drop.DropDownItems.Clear();
                foreach (var group in Gallery.Groups)
                    foreach (var item in group.Items)
                    {
                        var gi = item;
                        var mi = new ToolStripMenuItem(gi.Caption, gi.Image) { Checked = gi.Checked };
                        mi.Click += (o, a) => OnGalleryItemClick(gi);
                        drop.DropDownItems.Add(mi);
                    }
            };
            return Track(drop);
        }

        protected virtual void OnGalleryItemClick(GalleryItem item)
        {
            var e = new GalleryItemClickEventArgs(Gallery, item);
            GalleryItemClick?.Invoke(this, e);
            (Manager as RibbonBarManager)?.Ribbon?.RaiseGalleryItemClick(e);
        }
    }

    public class BaseGallery
    {
        public List<GalleryItemGroup> Groups { get; } = new List<GalleryItemGroup>();
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public bool ShowItemText { get; set; } = true;
        public Size ImageSize { get; set; }
        public IEnumerable<GalleryItem> GetAllItems() => Groups.SelectMany(g => g.Items);
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public class RibbonViewInfo
    {
        public RibbonViewInfo(RibbonControl ribbon) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; }
        public Rectangle Bounds => Ribbon.Bounds;
    }
}

namespace DevExpress.XtraBars.Ribbon.Helpers
{
    public static class RibbonHelper
    {
        public static RibbonControl FindRibbon(Control control)
        {
            for (var c = control; c != null; c = c.Parent)
                if (c is RibbonForm f && f.Ribbon != null) return f.Ribbon;
            return null;
        }
    }
}
