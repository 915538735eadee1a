// Stand-in for DevExpress XtraLayout items (not the real library): plain WinForms written from what this project calls.
// An item has a caption and a rectangle inside its group; a LayoutControlItem places its control in that rectangle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignMode { UseParentOptions, AlignInGroups, AlignInLayoutControl, AlignInGroupsRecursive, CustomSize, AutoSize, DoNotAlign, UseMinSize, AlignInsideLayoutGroup, AlignInsideTopLayoutGroup, UseItemCaptionWidth }
    public enum TextAlignModeItem { UseParentOptions, CustomSize, AutoSize }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
    public enum ItemDragDropMode { Default, Disable, CanBeDragged, CanBeDropped, Allow }
    public enum MoveType { Inside, Outside }
    public enum InsertType { Left, Right, Top, Bottom }

    public class OptionsTableLayoutItem { public int ColumnIndex { get; set; } public int RowIndex { get; set; } public int ColumnSpan { get; set; } = 1; public int RowSpan { get; set; } = 1; }
    public class OptionsCustomizationItem { public ItemDragDropMode AllowDrag { get; set; } public ItemDragDropMode AllowDrop { get; set; } }
    public class OptionsPrintItem { public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject(); }
    public class BaseLayoutItemOptionsToolTip { public string ToolTip { get; set; } public string ToolTipTitle { get; set; } public ToolTipIconType ToolTipIconType { get; set; } }

    /// <summary>Base of all layout items.</summary>
    public abstract class BaseLayoutItem : Component, System.ComponentModel.ISupportInitialize
    {
        string text = "";
        Point location;
        Size size = new Size(100, 24);
        protected bool isTextVisible = true;
        Size textSize = new Size(0, 0);
        LayoutVisibility visibility;
        ILayoutControl owner;

        protected BaseLayoutItem() { }
        [XtraSerializableProperty] public string Name { get; set; } = "";
        [XtraSerializableProperty] public virtual string Text { get => text; set { text = value ?? ""; Invalidate(); } }
        [XtraSerializableProperty] public virtual string CustomizationFormText { get; set; } = "";
        [XtraSerializableProperty] public virtual bool TextVisible { get => isTextVisible; set { isTextVisible = value; Changed(); } }
        [XtraSerializableProperty] public virtual Size TextSize { get => textSize; set { textSize = value; Changed(); } }
        [XtraSerializableProperty] public virtual Locations TextLocation { get; set; }
        int textToControlDistance = 5;
        public virtual int TextToControlDistance { get => textToControlDistance; set => textToControlDistance = value; }
        /// <summary>The distance set on this item itself.</summary>
        protected int GetCustomTextToControlDistance() => textToControlDistance;
        public virtual TextAlignModeItem TextAlignMode { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool AllowHtmlStringInCaption { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public object Tag { get; set; }
        [XtraSerializableProperty] public Point Location { get => location; set { location = value; Changed(); } }
        [XtraSerializableProperty] public Size Size { get => size; set { size = value; Changed(); } }
        public int X => location.X;
        public int Y => location.Y;
        public int Width { get => size.Width; set => Size = new Size(value, size.Height); }
        public int Height { get => size.Height; set => Size = new Size(size.Width, value); }
        public Rectangle Bounds => new Rectangle(location, size);
        public virtual Size MinSize { get; set; }
        public virtual Size MaxSize { get; set; }
        public virtual SizeConstraintsType SizeConstraintsType { get; set; }
        /// <summary>Space round the item's caption and control: 2 px on each side by default, as in the real library.</summary>
        public Padding Padding { get; set; } = new Padding(2);
        public Padding Spacing { get; set; }
        [XtraSerializableProperty] public LayoutVisibility Visibility { get => visibility; set { bool was = Visible; visibility = value; Changed(); RaiseShownHidden(was); } }
        public event EventHandler Shown, Hidden;
        void RaiseShownHidden(bool wasVisible) { if (wasVisible != Visible) (Visible ? Shown : Hidden)?.Invoke(this, EventArgs.Empty); }
        public bool Visible => visibility != LayoutVisibility.Never && visibility != LayoutVisibility.OnlyInCustomization && !IsHidden;
        [XtraSerializableProperty] public bool IsHidden { get; internal set; }
        public bool IsGroup => this is LayoutGroup;
        public bool Selected { get; set; }
        public bool Expanded { get; set; } = true;
        public LayoutGroup Parent { get; private set; }
        [XtraSerializableProperty] public string ParentName => Parent?.Name ?? TabOwner?.Name ?? "";
        internal void SetParent(LayoutGroup g) { Parent = g; }
        /// <summary>Tells the item (and a group's items) the layout control it now belongs to, as the library does when items join a control.</summary>
        internal void PassOwner(ILayoutControl o)
        {
            if (o == null) return;
            if (owner != o) Owner = o;
            if (this is LayoutGroup g) foreach (BaseLayoutItem child in g.Items) child.PassOwner(o);
        }
        public virtual ILayoutControl Owner { get => owner ?? Parent?.Owner ?? TabOwner?.Owner; set => owner = value; }
        internal TabbedGroup TabOwner { get; private set; }
        internal void SetTabOwner(TabbedGroup t) => TabOwner = t;
        AppearanceObject appearanceItemCaption = new AppearanceObject();
        public AppearanceObject AppearanceItemCaptionBase => appearanceItemCaption;
        public virtual AppearanceObject AppearanceItemCaption => AppearanceItemCaptionBase;
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
        public OptionsCustomizationItem OptionsCustomization { get; } = new OptionsCustomizationItem();
        public OptionsPrintItem OptionsPrint { get; } = new OptionsPrintItem();
        public BaseLayoutItemOptionsToolTip OptionsToolTip { get; } = new BaseLayoutItemOptionsToolTip();
        public BaseLayoutItemViewInfo ViewInfo => new BaseLayoutItemViewInfo(this);
        [XtraSerializableProperty] public virtual string TypeName => GetType().Name;
        public ImageOptions ImageOptions { get; } = new ImageOptions();

        public virtual void BeginInit() { }
        public virtual void EndInit() { Changed(); }
        /// <summary>
        /// BeginUpdate is empty in this stub, so every property set between it and EndUpdate still
        /// relays out the owning LayoutControl at once, and EndUpdate adds one more pass; the real
        /// library holds layout updates until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() => Changed();
        protected void Changed() => (Owner as LayoutControl)?.UpdateLayout();
        protected void Invalidate() => (Owner as Control)?.Invalidate();
        public void Update() => Changed();

        /// <summary>Hides the item into the customization list.</summary>
        public virtual void HideToCustomization()
        {
            var o = Owner;
            bool was = Visible;
            Parent?.Items.Remove(this);
            IsHidden = true;
            RaiseShownHidden(was);
            if (o != null && !o.HiddenItems.Contains(this)) { owner = o; o.HiddenItems.Add(this); }
            Changed();
            (o as LayoutControl)?.UpdateLayout();
        }
        public virtual void RestoreFromCustomization() => RestoreFromCustomization(Owner?.RootGroup);
        public virtual void RestoreFromCustomization(LayoutGroup group)
        {
            var o = Owner;
            o?.HiddenItems.Remove(this);
            bool was = Visible;
            IsHidden = false;
            RaiseShownHidden(was);
            group?.Items.Add(this);
            OnItemRestored();
            (o as LayoutControl)?.UpdateLayout();
        }
        /// <summary>
        /// The baseItem and insertType only choose the group here: the item is appended to
        /// baseItem's group, or to the root when baseItem or its group is null, unlike the real
        /// library, which puts it beside baseItem on the given side.
        /// </summary>
        public void RestoreFromCustomization(BaseLayoutItem baseItem, InsertType insertType) => RestoreFromCustomization(baseItem?.Parent ?? Owner?.RootGroup);
        protected virtual void OnItemRestored() { }
        /// <summary>The new width (horizontal) or height of an item resized by dif.</summary>
        protected virtual int ChangeItemSize(BaseLayoutItem item, int dif, LayoutType layoutType, DevExpress.XtraLayout.Resizing.Constraints constraint)
            => Math.Max(0, (layoutType == LayoutType.Horizontal ? item.Width : item.Height) + dif);
        /// <summary>
        /// InsertType is ignored in this stub: the item is only appended to baseItem's group, and
        /// nothing happens when both already share a group or baseItem has none, unlike the real
        /// library, which places the item next to baseItem on the given side.
        /// </summary>
        public void Move(BaseLayoutItem baseItem, InsertType type) { if (baseItem?.Parent != null && baseItem.Parent != Parent) { Parent?.Items.Remove(this); baseItem.Parent.Items.Add(this); } }
        public void Move(BaseLayoutItem baseItem, InsertType type, MoveType moveType) => Move(baseItem, type);
        protected virtual bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) => true;
        protected virtual void XtraDeserializeText(XtraEventArgs e) { Text = e.Info?.Value as string; }
        protected virtual void XtraDeserializeCustomizationFormText(XtraEventArgs e) { CustomizationFormText = e.Info?.Value as string; }
        public override string ToString() => string.IsNullOrEmpty(Text) ? Name : Text;
    }

    /// <summary>Where an item lies in its layout control.</summary>
    public class BaseLayoutItemViewInfo
    {
        public BaseLayoutItemViewInfo(BaseLayoutItem item)
        {
            Item = item;
            BoundsRelativeToControl = (item.Owner as LayoutControl)?.GetPlacedBounds(item) ?? item.Bounds;
            var p = item.Padding;
            ClientAreaRelativeToControl = new Rectangle(BoundsRelativeToControl.X + p.Left, BoundsRelativeToControl.Y + p.Top, Math.Max(0, BoundsRelativeToControl.Width - p.Width), Math.Max(0, BoundsRelativeToControl.Height - p.Height));
        }
        public BaseLayoutItem Item { get; }
        public Rectangle BoundsRelativeToControl { get; }
        public Rectangle ClientAreaRelativeToControl { get; }
    }

    public class ImageOptions
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public DevExpress.XtraEditors.ImageAlignToText Alignment { get; set; }
    }

    /// <summary>An item that places a control next to its caption.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;
        public LayoutControlItem() { }
        public LayoutControlItem(LayoutControl layoutControl, Control control) { Owner = layoutControl; Control = control; layoutControl?.Root.Items.Add(this); }
        public virtual Control Control
        {
            get => control;
            set
            {
                if (control == value) return;
                if (control != null) control.Enter -= ControlEnter;
                control = value;
                if (control != null)
                {
                    ControlSize = control.Size;
                    control.Enter += ControlEnter;
                    if (!enabled) control.Enabled = false;
                    if (Owner is LayoutControl lc && control.Parent != lc) lc.Controls.Add(control);
                    if (string.IsNullOrEmpty(Name)) Name = control.Name + "item";
                }
                Changed();
            }
        }
        /// <summary>The control's own size, as it was when it joined the item.</summary>
        internal Size ControlSize { get; private set; }
        void ControlEnter(object sender, EventArgs e) => OnControlEnter(sender, e);
        protected virtual void OnControlEnter(object sender, EventArgs e) { }
        protected void SetControl(Control c) => control = c;
        protected void SetControl(Control c, bool addToLayoutControl) { if (addToLayoutControl) Control = c; else control = c; }
        bool enabled = true;
        /// <summary>Whether the item's control takes input.</summary>
        public bool Enabled { get => enabled; set { enabled = value; if (control != null) control.Enabled = value; } }
        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public VertAlignment ContentVertAlignment { get; set; }
        public HorzAlignment ContentHorzAlignment { get; set; }
        public bool ContentVisible { get; set; } = true;
        public bool FillControlToClientArea { get; set; } = true;
        public bool TrimClientAreaToControl { get; set; } = true;
        public override string TypeName => "LayoutControlItem";
        /// <summary>The size the caption needs.</summary>
        protected virtual Size GetTextSize()
        {
            if (!TextVisible || string.IsNullOrEmpty(Text)) return Size.Empty;
            return TextRenderer.MeasureText(Text, AppearanceItemCaption.Font);
        }
        protected virtual Size CalcControlSize() => Control?.Size ?? Size.Empty;
        internal Size CaptionSize() => TextSize.Width > 0 || TextSize.Height > 0 ? TextSize : GetTextSize();
    }

    /// <summary>
    /// Derives from LayoutControlItem in this stub, so an empty space item also carries Control,
    /// Enabled and the other control members; in the real library it derives from BaseLayoutItem.
    /// </summary>
    public class EmptySpaceItem : LayoutControlItem
    {
        public EmptySpaceItem() { TextVisible = false; }
        public EmptySpaceItem(LayoutControlGroup parent) : this() { parent?.Items.Add(this); }
        public override string TypeName => "EmptySpaceItem";
    }

    public class SimpleLabelItem : LayoutControlItem
    {
        public SimpleLabelItem() { }
        public override string TypeName => "SimpleLabelItem";
    }

    public class SimpleSeparator : LayoutControlItem
    {
        public SimpleSeparator() { TextVisible = false; Size = new Size(100, 2); }
        public override string TypeName => "SimpleSeparator";
    }

    public class SplitterItem : BaseLayoutItem
    {
        public SplitterItem() { TextVisible = false; }
        public SplitterItem(LayoutControlGroup parent) : this() { parent?.Items.Add(this); }
        public bool IsVertical => Width < Height;
        public DefaultBoolean IsCollapsible { get; set; }
        public bool IsCollapsed { get; set; }
        public bool Inverted { get; set; }
        public bool ShowSplitGlyph { get; set; }
        public int Position { get; set; }
        public override string TypeName => "SplitterItem";
    }

    public class OptionsTableLayoutGroup
    {
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public void Add(ColumnDefinition d) => ColumnDefinitions.Add(d);
        public void Add(RowDefinition d) => RowDefinitions.Add(d);
    }
    public class ColumnDefinition { public ColumnDefinition() { } public ColumnDefinition(double width, SizeType type) { Width = width; SizeType = type; } public ColumnDefinition(LayoutGroup owner, double width, SizeType type) : this(width, type) { } public double Width { get; set; } public SizeType SizeType { get; set; } }
    public class RowDefinition { public RowDefinition() { } public RowDefinition(double height, SizeType type) { Height = height; SizeType = type; } public RowDefinition(LayoutGroup owner, double height, SizeType type) : this(height, type) { } public double Height { get; set; } public SizeType SizeType { get; set; } }

    /// <summary>Caption layout of a group's items.</summary>
    public class OptionsItemTextGroup
    {
        public OptionsItemTextGroup() { }
        public OptionsItemTextGroup(LayoutGroup owner) { Owner = owner; }
        protected LayoutGroup Owner { get; }
        public TextAlignModeGroup TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        protected int GetTextToControlDistance(BaseLayoutItem item) => item?.TextToControlDistance > 0 && item.TextToControlDistance != 5 ? item.TextToControlDistance : TextToControlDistance;
    }

    /// <summary>A group of items with optional border and caption.</summary>
    /// <summary>An item that holds other items (groups and tabbed groups).</summary>
    public abstract class LayoutItemContainer : BaseLayoutItem
    {
        AppearanceObject appearanceGroup = new AppearanceObject();
        Helpers.LayoutPageAppearance appearanceTabPage = new Helpers.LayoutPageAppearance();
        public AppearanceObject AppearanceGroup => appearanceGroup;
        public Helpers.LayoutPageAppearance AppearanceTabPage => appearanceTabPage;
    }

    public class LayoutGroup : LayoutItemContainer
    {
        public LayoutGroup() { Items = new LayoutGroupItemCollection(this); OptionsItemText = new OptionsItemTextGroup(this); Padding = new Padding(5); }
        public LayoutGroup(LayoutGroup parent) : this() { parent?.Items.Add(this); }
        /// <summary>Buttons of the group's caption (kept with the group; the plain caption does not draw them).</summary>
        public DevExpress.Utils.GroupElementLocation HeaderButtonsLocation { get; set; }
        DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection customHeaderButtons;
        public virtual DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection CustomHeaderButtons => customHeaderButtons ?? (customHeaderButtons = new DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection());
        public event DevExpress.XtraEditors.ButtonPanel.BaseButtonEventHandler CustomButtonClick;
        protected void RaiseCustomButtonClick(DevExpress.XtraEditors.ButtonPanel.BaseButtonEventArgs e) => CustomButtonClick?.Invoke(this, e);
        public LayoutGroupItemCollection Items { get; }
        OptionsItemTextGroup optionsItemTextCore;
        public OptionsItemTextGroup OptionsItemText { get => optionsItemTextCore; protected set => optionsItemTextCore = value; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public LayoutType DefaultLayoutType { get; set; }
        public GroupStyle GroupStyle { get; set; }
        public bool AllowCustomizeChildren { get; set; } = true;
        public bool ExpandButtonVisible { get; set; }
        public bool ExpandOnDoubleClick { get; set; }
        public bool AllowDrawBackground { get; set; } = true;
        public LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
        public int ItemCount => Items.Count;
        internal void OnItemsChanged() => Changed();
        public override string TypeName => "LayoutGroup";
        public LayoutControlItem AddItem() => PlaceUnderLast(new LayoutControlItem());
        public BaseLayoutItem AddItem(BaseLayoutItem item) => PlaceUnderLast(item);
        public LayoutControlItem AddItem(string text) => PlaceUnderLast(new LayoutControlItem { Text = text });
        public LayoutControlItem AddItem(string text, Control control) => PlaceUnderLast(new LayoutControlItem { Text = text, Control = control });
        /// <summary>
        /// The baseItem and type arguments are ignored in this stub: the item is appended without
        /// being sized or placed, and the result is null for any item that is not a
        /// LayoutControlItem, unlike the real library, which inserts the item beside baseItem on
        /// the given side.
        /// </summary>
        public LayoutControlItem AddItem(BaseLayoutItem item, BaseLayoutItem baseItem, InsertType type) { Items.Add(item); return item as LayoutControlItem; }
        public LayoutControlGroup AddGroup() => PlaceUnderLast(new LayoutControlGroup());
        public LayoutControlGroup AddGroup(string text) => PlaceUnderLast(new LayoutControlGroup { Text = text });
        public LayoutGroup AddGroup(LayoutGroup group) => PlaceUnderLast(group);
        /// <summary>
        /// Adds an item as the real control's AddItem/AddGroup do: under the group's last item, across the group's inside,
        /// as high as its control; the group and the groups holding it grow to take it in.
        /// </summary>
        T PlaceUnderLast<T>(T item) where T : BaseLayoutItem
        {
            int top = Items.Select(i => i.Bounds.Bottom).DefaultIfEmpty(0).Max();
            Items.Add(item);
            item.Size = new Size(Width - Chrome.Width, item is LayoutControlItem { Control: Control c } ? c.Height + item.Padding.Height : item.Height);
            item.Location = new Point(0, top);
            for (var g = this; g != null; g = g.Parent) g.Height = Math.Max(g.Height, g.Items.Select(i => i.Bounds.Bottom).Max() + g.Chrome.Height);
            return item;
        }
        /// <summary>
        /// The size that holds the group's shown items where they lie, with its border and caption; a group inside
        /// the root is laid out at its own size, which it never goes below (set values are not kept).
        /// </summary>
        public override Size MinSize
        {
            get
            {
                var shown = Items.Where(i => i.Visible).ToList();
                var own = Owner?.RootGroup == this ? Size.Empty : Size;
                return new Size(Math.Max(own.Width, shown.Select(i => i.Bounds.Right).DefaultIfEmpty(0).Max() + Chrome.Width),
                    Math.Max(own.Height, shown.Select(i => i.Bounds.Bottom).DefaultIfEmpty(0).Max() + Chrome.Height));
            }
            set { }
        }
        /// <summary>What the group's border and caption take of its size.</summary>
        Size Chrome => !GroupBordersVisible || Owner?.RootGroup == this ? Size.Empty : new Size(4, (TextVisible ? LayoutControl.GroupCaptionHeight : 2) + 2);
        public TabbedControlGroup AddTabbedGroup() { var g = new TabbedControlGroup(); Items.Add(g); return g; }
        public EmptySpaceItem AddEmptySpaceItem() { var e = new EmptySpaceItem(); Items.Add(e); return e; }
        public void Clear() { foreach (var i in Items.ToArray()) if (i is LayoutControlItem lci) lci.Control?.Hide(); Items.Clear(); }
        public void Remove(BaseLayoutItem item) => Items.Remove(item);
        public IEnumerable<BaseLayoutItem> AllItems() { foreach (var i in Items) { yield return i; if (i is LayoutGroup g) foreach (var c in g.AllItems()) yield return c; if (i is TabbedGroup t) foreach (var p in t.TabPages) { yield return p; foreach (var c in p.AllItems()) yield return c; } } }
    }

    public class LayoutControlGroup : LayoutGroup
    {
        public LayoutControlGroup() { }
        public LayoutControlGroup(LayoutGroup parent) : base(parent) { }
        public LayoutControlGroup(LayoutControl owner) { Owner = owner; }
        public void Add(BaseLayoutItem item) => Items.Add(item);
        public override string TypeName => "LayoutControlGroup";
        public bool ShowTabPageCloseButton { get; set; }
    }

    public class LayoutGroupCollection : List<LayoutGroup>
    {
        readonly TabbedGroup owner;
        public LayoutGroupCollection(TabbedGroup owner) { this.owner = owner; }
        public new LayoutGroup Add(LayoutGroup g) { g.SetParent(null); g.Owner = null; base.Add(g); owner.OnPageAdded(g); return g; }
        public LayoutControlGroup Add() => (LayoutControlGroup)Add(new LayoutControlGroup());
        public void AddRange(BaseLayoutItem[] groups) { foreach (var g in groups.OfType<LayoutGroup>()) Add(g); }
        public LayoutGroup this[string name] => this.FirstOrDefault(g => g.Name == name);
    }

    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);
    public class LayoutTabPageChangedEventArgs : EventArgs
    {
        public LayoutTabPageChangedEventArgs(LayoutGroup page, LayoutGroup prevPage) { Page = page; PrevPage = prevPage; }
        public LayoutGroup Page { get; }
        public LayoutGroup PrevPage { get; }
    }

    /// <summary>A set of groups of which one (the selected page) is shown.</summary>
    public class TabbedGroup : LayoutGroup
    {
        LayoutGroup selected;
        public TabbedGroup() { TabPages = new LayoutGroupCollection(this); }
        public TabbedGroup(LayoutGroup parent) : this() { parent?.Items.Add(this); }
        public LayoutGroupCollection TabPages { get; }
        public LayoutGroup SelectedTabPage { get => selected ?? TabPages.FirstOrDefault(); set { var p = SelectedTabPage; selected = value; Changed(); if (p != value) SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(value, p)); } }
        public int SelectedTabPageIndex { get => TabPages.IndexOf(SelectedTabPage); set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; } }
        public event LayoutTabPageChangedEventHandler SelectedPageChanged;
        public event DevExpress.XtraTab.TabHeaderCustomDrawEventHandler CustomDrawTabHeader;
        internal void OnPageAdded(LayoutGroup g) { g.SetTabOwner(this); Changed(); }
        public LayoutGroup AddTabPage() => TabPages.Add();
        public LayoutGroup AddTabPage(string text) { var p = TabPages.Add(); p.Text = text; return p; }
        public override string TypeName => "TabbedGroup";
        public DevExpress.XtraTab.TabHeaderLocation HeaderLocation { get; set; }
    }

    public class TabbedControlGroup : TabbedGroup
    {
        public TabbedControlGroup() { }
        public TabbedControlGroup(LayoutGroup parent) : base(parent) { }
        public new LayoutControlGroup SelectedTabPage { get => base.SelectedTabPage as LayoutControlGroup; set => base.SelectedTabPage = value; }
        public override string TypeName => "TabbedControlGroup";
    }

}
