// Stand-in for DevExpress Utils.Menu (not the real library): plain WinForms context menus written from what this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public enum DXMenuItemPriority { Low, Normal, High }
    public enum MenuViewType { Menu, RibbonMiniToolbar, Toolbar }

    public class DXMenuItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    /// <summary>A command item of a popup menu.</summary>
    public class DXMenuItem
    {
        public DXMenuItem() : this("") { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public DXMenuItem(string caption, EventHandler click, Image image, Image imageDisabled) : this(caption, click, image) { ImageDisabled = imageDisabled; }

        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Shortcut Shortcut { get; set; }
        public DXMenuItemPriority MenuItemPriority { get; set; }
        public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public Image LargeImage { get => ImageOptions.LargeImage; set => ImageOptions.LargeImage = value; }
        public Image ImageDisabled { get; set; }
        public Image LargeImageDisabled { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool CloseMenuOnClick { get; set; } = true;
        public bool CloseOwnerMenuOnlyOnClick { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DXSubMenuItem Collection => Owner;
        public DXSubMenuItem Owner { get; internal set; }

        public event EventHandler Click;

        protected virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);
        public void GenerateClickEvent() => OnClick();

        /// <summary>The WinForms item that shows this item in a menu.</summary>
        internal virtual ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripMenuItem(Caption, Image, (s, e) => OnClick()) { Enabled = Enabled, ShortcutKeys = Shortcut == Shortcut.None ? Keys.None : (Keys)Shortcut, Tag = this };
            // The super tip becomes plain ToolStrip tool tip text here, where DevExpress shows a
            // SuperToolTip window.
            if (SuperTip != null) t.ToolTipText = SuperTip.ToString();
            return t;
        }
    }

    /// <summary>A menu item that holds a check mark.</summary>
    public class DXMenuCheckItem : DXMenuItem
    {
        bool isChecked;
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { isChecked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image) { isChecked = check; if (checkedChanged != null) CheckedChanged += checkedChanged; }
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler CheckedChanged;
        protected override void OnClick() { Checked = !Checked; base.OnClick(); }
        internal override ToolStripItem CreateToolStripItem() { var t = (ToolStripMenuItem)base.CreateToolStripItem(); t.Checked = Checked; return t; }
    }

    public class DXMenuItemCollection : System.Collections.CollectionBase, IEnumerable<DXMenuItem>
    {
        readonly DXSubMenuItem owner;
        public DXMenuItemCollection() { }
        public DXMenuItemCollection(DXSubMenuItem owner) { this.owner = owner; }
        public DXMenuItem this[int index] => (DXMenuItem)List[index];
        public DXMenuItem this[string caption] => this.FirstOrDefault(i => i.Caption == caption);
        public bool IsEmpty() => Count == 0;
        public int VisibleItemCount => this.Count(i => i.Visible);
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, so every Add or Insert takes effect
        /// at once, unlike DevExpress, where they suspend updates of the menu while items change.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public int Add(DXMenuItem item) { item.Owner = owner; return List.Add(item); }
        public void AddRange(IEnumerable<DXMenuItem> range) { foreach (var i in range) Add(i); }
        public void Insert(int index, DXMenuItem item) { item.Owner = owner; List.Insert(index, item); }
        public void Remove(DXMenuItem item) => List.Remove(item);
        public bool Contains(DXMenuItem item) => List.Contains(item);
        public int IndexOf(DXMenuItem item) => List.IndexOf(item);
        public new IEnumerator<DXMenuItem> GetEnumerator() => InnerList.Cast<DXMenuItem>().GetEnumerator();
    }

    /// <summary>A menu item that opens a sub menu.</summary>
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() : this("") { }
        public DXSubMenuItem(string caption) : base(caption) { Items = new DXMenuItemCollection(this); }
        public DXSubMenuItem(string caption, EventHandler beforePopup) : this(caption) { if (beforePopup != null) BeforePopup += beforePopup; }
        public DXMenuItemCollection Items { get; }
        public event EventHandler BeforePopup;
        public event EventHandler CloseUp;
        public void GenerateBeforePopupEvent() => BeforePopup?.Invoke(this, EventArgs.Empty);
        internal void GenerateCloseUpEvent() => CloseUp?.Invoke(this, EventArgs.Empty);

        internal override ToolStripItem CreateToolStripItem()
        {
            var t = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = this };
            t.DropDownOpening += (s, e) => { GenerateBeforePopupEvent(); DXPopupMenu.Fill(t.DropDownItems, Items); };
            DXPopupMenu.Fill(t.DropDownItems, Items);
            return t;
        }
    }

    public class OptionsMultiColumn { public int ColumnCount { get; set; } public DefaultBoolean ShowItemText { get; set; } public DefaultBoolean LargeImages { get; set; } public int ImageHorizontalAlignment { get; set; } }

    /// <summary>A control a drop-down button opens below itself.</summary>
    public interface IDXDropDownControl
    {
        void Show(IDXMenuManager manager, Control control, Point pos);
        void Hide();
    }

    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }

    /// <summary>A popup menu shown as a WinForms context menu.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup) : base("", beforePopup) { }
        /// <summary>
        /// MenuViewType, IsRightToLeft, ShowCaption, MultiColumn and OptionsMultiColumn are only
        /// stored here. ShowPopup always shows a plain WinForms ContextMenuStrip, while DevExpress
        /// uses these options to shape the menu it shows.
        /// </summary>
        public MenuViewType MenuViewType { get; set; }
        public bool IsRightToLeft { get; set; }
        public bool ShowCaption { get; set; }
        public DefaultBoolean MultiColumn { get; set; }
        public OptionsMultiColumn OptionsMultiColumn { get; } = new OptionsMultiColumn();

        internal static void Fill(ToolStripItemCollection target, IEnumerable<DXMenuItem> items)
        {
            target.Clear();
            foreach (var i in items.Where(i => i.Visible))
            {
                if (i.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(i.CreateToolStripItem());
            }
        }

        /// <summary>Shows the menu at a point of the control.</summary>
        public void ShowPopup(Control control, Point pos)
        {
            GenerateBeforePopupEvent();
            var strip = new ContextMenuStrip();
            Fill(strip.Items, Items);
            strip.Closed += (s, e) => GenerateCloseUpEvent();
            strip.Show(control, pos);
        }
    }

    public static class MenuManagerHelper
    {
        /// <summary>
        /// This always gives null in this stub, so ShowMenu falls back to menu.ShowPopup unless a
        /// caller passes its own manager.
        /// </summary>
        public static IDXMenuManager GetMenuManager(object lookAndFeel) => null;
        public static void ShowMenu(DXPopupMenu menu, object lookAndFeel, IDXMenuManager manager, Control control, Point pos)
        {
            if (manager != null) manager.ShowPopupMenu(menu, control, pos); else menu.ShowPopup(control, pos);
        }
    }
}
