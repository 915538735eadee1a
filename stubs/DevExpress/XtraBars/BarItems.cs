// Stand-in for DevExpress XtraBars (not the real library): plain WinForms written from what this project calls.
// Bar items keep their values and raise ItemClick; each link is shown as a ToolStrip item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Imitates DevExpress bar items with plain WinForms ToolStrip items, so its behavior proves
    /// nothing about the real library. An item keeps its own state, and Track records every
    /// ToolStrip item made for its links. Refresh pushes that state into those ToolStrip items, and
    /// a click on one comes back through OnClick to ItemPress, ItemClick and the manager. Link
    /// collections keep both sides in step: a link added to a bar's links is also recorded in the
    /// item's own Links.
    /// </summary>
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }
    public enum BarLinkProperty { Caption, Glyph, Enabled, Visible, Hint, ShortCut, Width }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }
    public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Glyph = 4, Width = 8, KeyTip = 16 }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum ToolTipAnchor { Default, BarItemLink, Cursor }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public bool IsExist => Key != Keys.None;
        public Keys Key { get; }
        public override string ToString() => Key == Keys.None ? string.Empty : Key.ToString();
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public ImageCollection Images { get; set; }
    }

    /// <summary>Base of all bar items: holds caption, state and raises ItemClick.</summary>
    [ToolboxItem(false)]
    public class BarItem : Component
    {
        protected bool fIsPrivateItem;
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private SuperToolTip superTip;
        private BarManager manager;
        internal readonly List<ToolStripItem> shownItems = new List<ToolStripItem>();

        public BarItem() { }
        public BarItem(BarManager manager) : this() { Manager = manager; }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;

        public BarManager Manager
        {
            get => manager;
            set
            {
                if (manager == value) return;
                manager?.Items.Remove(this);
                manager = value;
                if (manager != null && !manager.Items.Contains(this)) manager.Items.Add(this);
            }
        }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Caption { get => caption; set { caption = value ?? string.Empty; Refresh(); } }
        public string Description { get; set; }
        public string Hint { get; set; }
        public virtual bool Enabled { get => enabled; set { enabled = value; Refresh(); } }
        /// <summary>A hidden item has no ToolStrip item in its bars: showing or hiding it builds its bars again.</summary>
        public virtual BarItemVisibility Visibility
        {
            get => visibility;
            set
            {
                bool wasShown = IsShown;
                visibility = value;
                if (IsShown == wasShown) Refresh();
                else foreach (var link in Links) link.Links?.OnChanged();
            }
        }
        public virtual SuperToolTip SuperTip { get => superTip; set { superTip = value; Refresh(); } }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public int LargeImageIndex { get => ImageOptions.LargeImageIndex; set => ImageOptions.LargeImageIndex = value; }
        public Image Glyph { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public Image LargeGlyph { get => ImageOptions.LargeImage; set => ImageOptions.LargeImage = value; }
        public RibbonItemStyles RibbonStyle { get; set; } = RibbonItemStyles.All;
        public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;
        public DefaultBoolean ShowItemShortcut { get; set; }
        public int ImageIndexDisabled { get; set; } = -1;
        public int LargeImageIndexDisabled { get; set; } = -1;
        /// <summary>
        /// Stored only: UpdateToolStripItem always sets both the text and the image. In DevExpress,
        /// a paint style such as Caption shows the caption without the glyph.
        /// </summary>
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public bool CloseSubMenuOnClick { get; set; } = true;
        public bool CloseOwnerMenuOnlyOnClick { get; set; }
        public BarItemLinkCollection Links { get; } = new BarItemLinkCollection(null);
        public AppearanceObject ItemAppearance { get; } = new AppearanceObject();

        protected internal bool IsShown => Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;

        /// <summary>Clicks the item as the user would.</summary>
        public void PerformClick() => OnClick(Links.Count > 0 ? Links[0] : null);

        protected virtual void OnClick(BarItemLink link)
        {
            if (!Enabled) return;
            var args = new ItemClickEventArgs(this, link);
            // ItemPress is raised here on a click, just before ItemClick and with the same
            // arguments. DevExpress raises ItemPress when the link is pressed, before the mouse
            // button is released.
            ItemPress?.Invoke(this, args);
            ItemClick?.Invoke(this, args);
            manager?.RaiseItemClick(args);
        }

        internal void ClickFromLink(BarItemLink link) => OnClick(link);

        /// <summary>Shows a changed property (caption, image, ...) on all links again.</summary>
        protected void UpdateLinkProperty(BarLinkProperty property) => Refresh();
        /// <summary>Pushes the item's state into the ToolStrip items that show it.</summary>
        public virtual void Refresh()
        {
            foreach (var ts in shownItems) UpdateToolStripItem(ts);
        }

        protected internal virtual void UpdateToolStripItem(ToolStripItem ts)
        {
            ts.Text = Caption;
            ts.Enabled = Enabled;
            ts.Visible = IsShown;
            // A SuperTip becomes a plain ToolStrip tooltip made of the joined texts of its
            // ToolTipItem entries. DevExpress shows a super tooltip as a formatted popup instead.
            ts.ToolTipText = SuperTip == null ? Hint : string.Join(Environment.NewLine, SuperTip.Items.OfType<ToolTipItem>().Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)));
            var image = ImageOptions.Image ?? ImageOptions.LargeImage;
            if (image == null && ImageOptions.SvgImage != null)
                image = ImageOptions.SvgImage.Render(ImageOptions.SvgImageSize.IsEmpty ? new Size(16, 16) : ImageOptions.SvgImageSize);
            if (image == null && ImageOptions.ImageIndex >= 0 && manager?.Images is ImageCollection ic && ImageOptions.ImageIndex < ic.Images.Count)
                image = ic.Images[ImageOptions.ImageIndex];
            ts.Image = image;
        }

        protected internal virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem ts = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            ts.Click += (s, e) => OnClick(link);
            return Track(ts);
        }

        internal ToolStripItem Track(ToolStripItem ts)
        {
            shownItems.Add(ts);
            ts.Disposed += (s, e) => shownItems.Remove(ts);
            UpdateToolStripItem(ts);
            return ts;
        }

        protected internal virtual BarItemLink CreateLink(BarItemLinkReadOnlyCollection links, object linkedObject) => new BarItemLink(links, this, linkedObject);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var ts in shownItems.ToArray()) ts.Dispose();
                if (manager != null) manager.Items.Remove(this);
            }
            base.Dispose(disposing);
        }
    }

    public class BarButtonItem : BarItem
    {
        private bool down;
        private BarButtonStyle buttonStyle;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : base(manager) { Caption = caption; }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public virtual BarButtonStyle ButtonStyle { get => buttonStyle; set { buttonStyle = value; Refresh(); } }
        public virtual bool CanDown => ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown;
        public virtual bool Down { get => down; set { down = value; Refresh(); } }
        /// <summary>
        /// GroupIndex and AllowAllUp are only stored: Toggle flips Down for this button alone. As a
        /// result, two Check-style buttons with the same GroupIndex can both be down, whereas
        /// DevExpress keeps at most one button of a group down.
        /// </summary>
        public int GroupIndex { get; set; }
        public bool AllowAllUp { get; set; }
        public bool ActAsDropDown { get; set; }
        public PopupControl DropDownControl { get; set; }
        /// <summary>
        /// Stored only: the split button's drop-down opens whatever this value is. DevExpress
        /// disables the drop-down part when it is false.
        /// </summary>
        public bool DropDownEnabled { get; set; } = true;
        public event EventHandler DownChanged;

        /// <summary>Switches Down and raises DownChanged.</summary>
        protected virtual void Toggle(BarItemLink link) { Down = !Down; DownChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnClick(BarItemLink link)
        {
            if (Enabled && CanDown) Toggle(link);
            if (ActAsDropDown && DropDownControl is PopupMenuBase menu) { menu.ShowPopup(Cursor.Position); return; }
            base.OnClick(link);
        }

        protected internal override void UpdateToolStripItem(ToolStripItem ts)
        {
            base.UpdateToolStripItem(ts);
            if (ts is ToolStripButton b) b.Checked = Down;
            if (ts is ToolStripMenuItem m) m.Checked = Down;
        }

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            if (ButtonStyle == BarButtonStyle.DropDown && DropDownControl is PopupMenuBase menu && !inMenu)
            {
                var split = new ToolStripSplitButton();
                split.ButtonClick += (s, e) => OnClick(link);
                split.DropDownOpening += (s, e) =>
                {
                    split.DropDownItems.Clear();
                    menu.RaisePopup();
                    foreach (var l in menu.ItemLinks) if (l.Item.IsShown) split.DropDownItems.Add(l.Item.CreateToolStripItem(l, true));
                };
                split.DropDownItems.Add(new ToolStripSeparator());
                return Track(split);
            }
            return base.CreateToolStripItem(link, inMenu);
        }

        protected internal override BarItemLink CreateLink(BarItemLinkReadOnlyCollection links, object linkedObject) => new BarButtonItemLink(links, this, linkedObject);
    }

    public class BarCheckItem : BarItem
    {
        private bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager) : base(manager) { }
        public BarCheckItem(BarManager manager, bool check) : base(manager) { isChecked = check; }
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; Refresh(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public int GroupIndex { get; set; }
        public BarCheckStyles CheckStyle { get; set; }
        public event ItemClickEventHandler CheckedChanged;

        protected override void OnClick(BarItemLink link)
        {
            if (!Enabled) return;
            Checked = GroupIndex != 0 || !Checked;
            if (GroupIndex != 0 && Manager != null)
                foreach (var other in Manager.Items.OfType<BarCheckItem>())
                    if (other != this && other.GroupIndex == GroupIndex) other.Checked = false;
            base.OnClick(link);
        }

        protected internal override void UpdateToolStripItem(ToolStripItem ts)
        {
            base.UpdateToolStripItem(ts);
            if (ts is ToolStripButton b) b.Checked = Checked;
            if (ts is ToolStripMenuItem m) m.Checked = Checked;
        }

        protected internal override BarItemLink CreateLink(BarItemLinkReadOnlyCollection links, object linkedObject) => new BarCheckItemLink(links, this, linkedObject);
    }

    public enum BarCheckStyles { Standard, Radio }

    public class BarStaticItem : BarItem
    {
        public BarStaticItem() { }
        protected internal override BarItemLink CreateLink(BarItemLinkReadOnlyCollection links, object linkedObject) => new BarStaticItemLink(links, this, linkedObject);
        public bool AutoSize { get; set; } = true;
        public int Width { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public AppearanceObject Appearance => ItemAppearance;
        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            var label = new ToolStripStatusLabel();
            label.Click += (s, e) => OnClick(link);
            return Track(label);
        }
    }

    /// <summary>An item that shows a drop-down of other items.</summary>
    public class BarLinkContainerItem : BarItem
    {
        public BarLinkContainerItem() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarLinkContainerItem(BarManager manager, string caption) : base(manager) { Caption = caption; LinksPersistInfo = new LinksInfo(ItemLinks); }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
        public LinksInfo LinksPersistInfo { get; }

        public void AddItems(BarItem[] items) { foreach (var item in items) ItemLinks.Add(item); }
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void ClearLinks() => ItemLinks.Clear();

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem ts = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            ts.DropDownItems.Add(new ToolStripSeparator());
            ts.DropDownOpening += (s, e) =>
            {
                OnPopup();
                ts.DropDownItems.Clear();
                BarManager.FillToolStrip(ts.DropDownItems, ItemLinks, true);
            };
            ts.DropDownClosed += (s, e) => OnCloseUp();
            return Track(ts);
        }

        protected virtual void OnPopup() => Popup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnCloseUp() => CloseUp?.Invoke(this, EventArgs.Empty);
        public event EventHandler Popup;
        public event EventHandler CloseUp;
    }

    public class BarSubItem : BarLinkContainerItem
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) : base(manager, caption) { }
        public int PopupMinWidth { get; set; }
        public BarMenuAppearance MenuAppearance { get; } = new BarMenuAppearance();

        protected virtual BarItemLink CreateLinkCore(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject) => new BarSubItemLink(ALinks, AItem, ALinkedObject);
        protected internal override BarItemLink CreateLink(BarItemLinkReadOnlyCollection links, object linkedObject) => CreateLinkCore(links, this, linkedObject);
    }

    public class BarMenuAppearance
    {
        public AppearanceObject Menu { get; } = new AppearanceObject();
        public AppearanceObject MenuCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceMenu { get; } = new AppearanceObject();
    }

    public class BarButtonGroup : BarLinkContainerItem
    {
        public BarButtonGroup() { }
        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            // The group's buttons are shown in a row: the host strip adds them one after another.
            var holder = new ToolStripDropDownButton { Visible = false };
            return Track(holder);
        }
        protected internal override void UpdateToolStripItem(ToolStripItem ts) { ts.Visible = false; }
    }

    /// <summary>An item hosting an editor (a repository item) in a bar.</summary>
    public class BarEditItem : BarItem
    {
        private object editValue;
        public BarEditItem() { }
        public BarEditItem(BarManager manager) : base(manager) { }
        public BarEditItem(BarManager manager, DevExpress.XtraEditors.Repository.RepositoryItem edit) : base(manager) { Edit = edit; }
        public DevExpress.XtraEditors.Repository.RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; }
        public object EditValue
        {
            get => editValue;
            set { if (Equals(editValue, value)) return; editValue = value; Refresh(); EditValueChanged?.Invoke(this, EventArgs.Empty); }
        }
        public event EventHandler EditValueChanged;
        public event EventHandler ShowingEditor;
        public event EventHandler HiddenEditor;

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            if (Edit is DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit)
            {
                // A check or toggle switch editor shows as a check button with the item's caption.
                var check = new ToolStripButton { CheckOnClick = true };
                check.CheckedChanged += (s, e) => EditValue = check.Checked;
                return Track(check);
            }
            // Every editor except a check editor becomes a plain text box, so EditValue set from
            // it is always a string. DevExpress keeps the value in the editor's own type, such as
            // a number or a date.
            var box = new ToolStripTextBox { Width = EditWidth };
            box.Enter += (s, e) => ShowingEditor?.Invoke(this, EventArgs.Empty);
            box.Leave += (s, e) => { EditValue = box.Text; HiddenEditor?.Invoke(this, EventArgs.Empty); };
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) { EditValue = box.Text; OnClick(link); } };
            return Track(box);
        }

        protected internal override void UpdateToolStripItem(ToolStripItem ts)
        {
            ts.Enabled = Enabled;
            ts.Visible = IsShown;
            ts.ToolTipText = Caption;
            if (ts is ToolStripTextBox box && !box.Focused) box.Text = Convert.ToString(EditValue);
            if (ts is ToolStripButton check) { check.Text = Caption; check.Checked = Equals(EditValue, true); }
        }
    }

    /// <summary>One appearance of an item in a bar, menu or ribbon group.</summary>
    public class BarItemLink : IDisposable
    {
        private bool visible = true;
        public BarItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject)
        {
            Links = links;
            Item = item;
            LinkedObject = linkedObject;
        }
        public BarItem Item { get; }
        public BarItemLinkReadOnlyCollection Links { get; internal set; }
        public object LinkedObject { get; }
        public bool BeginGroup { get; set; }
        public string KeyTip { get; set; }
        public bool Visible { get => visible; set { visible = value; Links?.OnChanged(); } }
        public string Caption => Item?.Caption;
        public virtual Image Glyph => Item?.ImageOptions.Image;
        public BarManager Manager => Item?.Manager;
        public Rectangle ScreenBounds { get; internal set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarShortcut ItemShortcut => Item?.ItemShortcut ?? BarShortcut.Empty;
        /// <summary>
        /// Does nothing in this stub, whereas DevExpress moves keyboard focus to the link.
        /// </summary>
        public void Focus() { }
        /// <summary>Shows the item's current state again.</summary>
        public void Invalidate() => Item?.Refresh();
        public virtual void Dispose()
        {
            if (Links is BarItemLinkCollection owner && owner.Contains(this)) owner.Remove(this);
            Item?.Links.RemoveQuiet(this);
        }
    }

    public class BarButtonItemLink : BarItemLink
    {
        public BarButtonItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarButtonItem Item => (BarButtonItem)base.Item;
    }

    public class BarStaticItemLink : BarItemLink
    {
        public BarStaticItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarStaticItem Item => (BarStaticItem)base.Item;
    }

    public class BarCheckItemLink : BarItemLink
    {
        public BarCheckItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
    }

    public class BarLinkContainerItemLink : BarItemLink
    {
        public BarLinkContainerItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarLinkContainerItem Item => (BarLinkContainerItem)base.Item;
    }

    public class BarSubItemLink : BarLinkContainerItemLink
    {
        private Controls.CustomPopupBarControl subControl;
        public BarSubItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarSubItem Item => (BarSubItem)base.Item;
        /// <summary>The links shown in this sub-menu.</summary>
        public BarItemLinkReadOnlyCollection VisibleLinks => new BarItemLinkReadOnlyCollection(Item.ItemLinks.Where(l => l.Visible && l.Item.IsShown));
        protected virtual Controls.CustomPopupBarControl CreateSubControl() => new Controls.CustomPopupBarControl(Item.Manager, VisibleLinks);
        internal Controls.CustomPopupBarControl GetSubControl() => subControl == null || subControl.IsDisposed ? (subControl = CreateSubControl()) : subControl;
    }

    public class BarItemLinkReadOnlyCollection : IEnumerable<BarItemLink>, IList
    {
        // IList: reading works on every link collection; changing works on BarItemLinkCollection.
        object IList.this[int index] { get => list[index]; set => throw new NotSupportedException(); }
        bool IList.IsReadOnly => !(this is BarItemLinkCollection);
        bool IList.IsFixedSize => false;
        int IList.Add(object value) { AddObject(value); return list.Count - 1; }
        void IList.Clear() => ClearObjects();
        bool IList.Contains(object value) => list.Contains(value as BarItemLink);
        int IList.IndexOf(object value) => list.IndexOf(value as BarItemLink);
        void IList.Insert(int index, object value) => InsertObject(index, value);
        void IList.Remove(object value) => RemoveObject(value);
        void IList.RemoveAt(int index) => RemoveObject(list[index]);
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => list;
        internal virtual void AddObject(object value) => throw new NotSupportedException();
        internal virtual void InsertObject(int index, object value) => throw new NotSupportedException();
        internal virtual void RemoveObject(object value) => throw new NotSupportedException();
        internal virtual void ClearObjects() => throw new NotSupportedException();
        protected readonly List<BarItemLink> list = new List<BarItemLink>();
        public BarItemLinkReadOnlyCollection() { }
        internal BarItemLinkReadOnlyCollection(IEnumerable<BarItemLink> links) { list.AddRange(links); }
        public int Count => list.Count;
        public bool IsEmpty => list.Count == 0;
        public BarItemLink this[int index] => list[index];
        public bool Contains(BarItemLink link) => list.Contains(link);
        public int IndexOf(BarItemLink link) => list.IndexOf(link);
        public IEnumerator<BarItemLink> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
        public event EventHandler CollectionChanged;
        internal void OnChanged() => CollectionChanged?.Invoke(this, EventArgs.Empty);
        internal void RemoveQuiet(BarItemLink link) => list.Remove(link);
    }

    /// <summary>The links of a bar, menu, ribbon group or status bar.</summary>
    public class BarItemLinkCollection : BarItemLinkReadOnlyCollection
    {
        public BarItemLinkCollection(object owner) { Owner = owner; }
        public object Owner { get; }
        public BarItemLink Add(BarItem item) => Insert(list.Count, item);
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = Add(item);
            link.BeginGroup = beginGroup;
            return link;
        }
        public BarItemLink Add(BarItem item, string keyTip)
        {
            var link = Add(item);
            link.KeyTip = keyTip;
            return link;
        }
        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip)
        {
            var link = Add(item, beginGroup);
            link.KeyTip = keyTip;
            return link;
        }
        public BarItemLink Insert(int index, BarItem item)
        {
            var link = item.CreateLink(this, Owner);
            item.Links.list.Add(link);
            list.Insert(Math.Min(Math.Max(index, 0), list.Count), link);
            OnChanged();
            return link;
        }
        public BarItemLink Insert(BarItemLink before, BarItem item)
        {
            int index = before == null ? list.Count : list.IndexOf(before);
            return Insert(index < 0 ? list.Count : index, item);
        }
        public void AddRange(BarItem[] items) { foreach (var item in items) Add(item); }
        public void Remove(BarItemLink link)
        {
            if (link == null || !list.Remove(link)) return;
            link.Item?.Links.RemoveQuiet(link);
            OnChanged();
        }
        public void Remove(BarItem item)
        {
            foreach (var link in list.Where(l => l.Item == item).ToList()) Remove(link);
        }
        public void RemoveAt(int index) => Remove(list[index]);
        internal override void AddObject(object value) { if (value is BarItemLink l) Add(l.Item); else Add((BarItem)value); }
        internal override void InsertObject(int index, object value) { if (value is BarItemLink l) Insert(index, l.Item); else Insert(index, (BarItem)value); }
        internal override void RemoveObject(object value) { if (value is BarItemLink l) Remove(l); else if (value is BarItem i) Remove(i); }
        internal override void ClearObjects() => Clear();
        public void Clear()
        {
            foreach (var link in list) link.Item?.Links.RemoveQuiet(link);
            list.Clear();
            OnChanged();
        }
    }

    /// <summary>Designer form of a link: adds the link to its owner at once.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item) { BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup) : this(item, beginGroup) { UserDefine = userDefine; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width)
            : this(item, beginGroup) { UserDefine = userDefine; UserCaption = caption; Visible = visible; Width = width; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle, string keyTip, string dropDownKeyTip)
            : this(userDefine, item, caption, beginGroup, visible, mostRecentlyUsed, width) { PaintStyle = paintStyle; KeyTip = keyTip; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public BarLinkUserDefines UserDefine { get; set; }
        public string UserCaption { get; set; }
        public int Width { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public string KeyTip { get; set; }
    }

    public class LinksInfo : CollectionBase
    {
        private readonly BarItemLinkCollection links;
        public LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public LinkPersistInfo this[int index] => (LinkPersistInfo)List[index];
        public int Add(LinkPersistInfo info)
        {
            var link = links.Add(info.Item, info.BeginGroup);
            link.Visible = info.Visible;
            link.KeyTip = info.KeyTip;
            return List.Add(info);
        }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var info in infos) Add(info); }
        /// <summary>Removes the entry and the link it made.</summary>
        public void Remove(LinkPersistInfo info)
        {
            if (!List.Contains(info)) return;
            List.Remove(info);
            var link = links.OfType<BarItemLink>().FirstOrDefault(l => l.Item == info.Item);
            if (link != null) links.Remove(link);
        }
    }

    /// <summary>The items of a bar manager.</summary>
    public class BarItems : CollectionBase, IEnumerable<BarItem>
    {
        private readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[int index] => (BarItem)List[index];
        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public int Add(BarItem item)
        {
            if (List.Contains(item)) return List.IndexOf(item);
            int index = List.Add(item);
            if (item.Manager != manager) item.Manager = manager;
            if (item.Id <= 0 && manager != null) item.Id = manager.GetNewItemId();
            return index;
        }
        public void AddRange(BarItem[] items) { foreach (var item in items) Add(item); }
        public bool Contains(BarItem item) => List.Contains(item);
        public int IndexOf(BarItem item) => List.IndexOf(item);
        public void Remove(BarItem item) { if (List.Contains(item)) List.Remove(item); }
        public new IEnumerator<BarItem> GetEnumerator() => InnerList.Cast<BarItem>().GetEnumerator();
    }
}
