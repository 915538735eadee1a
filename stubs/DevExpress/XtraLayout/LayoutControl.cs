// Stand-in for DevExpress XtraLayout LayoutControl (not the real library): plain WinForms written from what this project calls.
// The control places each item's control in the item's rectangle (relative to its group) and paints captions, group frames and tab headers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout
{
    /// <summary>What layout items and helpers need from their layout control.</summary>
    public interface ILayoutControl
    {
        LayoutControlGroup RootGroup { get; }
        BaseItemCollection Items { get; }
        BaseItemCollection HiddenItems { get; }
        Control Parent { get; }
        Control Control { get; }
        LayoutControlItem GetItemByControl(Control control);
        bool EnableCustomizationMode { get; }
        bool DesignMode { get; }
        bool IsDeserializing { get; }
        int ClientWidth { get; }
        int ClientHeight { get; }
        LayoutScroller Scroller { get; }
        TextAlignManager TextAlignManager { get; }
        OptionsItemText OptionsItemText { get; }
        void Invalidate();
        BaseLayoutItem CreateLayoutItem(LayoutGroup parent);
        bool DisposingFlag { get; }
        DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
        FocusHelperBase FocusHelper { get; set; }
        UndoManager UndoManager { get; }
    }
    /// <summary>The control that owns a layout: it raises the layout's events.</summary>
    public interface ILayoutControlOwner
    {
        void RaiseOwnerEvent_DefaultLayoutLoading(object sender, EventArgs e);
        void RaiseOwnerEvent_DefaultLayoutLoaded(object sender, EventArgs e);
        Control Parent { get; }
    }

    public class LayoutScroller
    {
        readonly ScrollableControl control;
        public LayoutScroller(ScrollableControl control) { this.control = control; }
        public int VScrollPos { get => -control.AutoScrollPosition.Y; set => control.AutoScrollPosition = new Point(-control.AutoScrollPosition.X, value); }
        public int HScrollPos { get => -control.AutoScrollPosition.X; set => control.AutoScrollPosition = new Point(value, -control.AutoScrollPosition.Y); }
    }

    public class TextAlignManager
    {
        public TextAlignMode GetAllowedAlignType(BaseLayoutItem item) => new TextHelperDispatcher(this).GetAllowedAlignTypePublic(item);
        public SizeF Scale { get; set; } = new SizeF(1, 1);
        public void Reset() { }
    }

    public class OptionsItemText
    {
        public TextAlignMode TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public bool AllowHtmlString { get; set; }
    }
    public class OptionsView
    {
        public bool UseParentAutoScaleFactor { get; set; }
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
        public bool AllowHotTrack { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
        public bool HighlightFocusedItem { get; set; }
        public bool IsReadOnly { get => readOnly == DefaultBoolean.True; set => readOnly = value ? DefaultBoolean.True : DefaultBoolean.False; }
        DefaultBoolean readOnly;
        public bool EnableTransparentBackColor { get; set; } = true;
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public bool AllowGlyphSkinning { get; set; }
        public DefaultBoolean GroupStyle { get; set; }
    }
    public class OptionsCustomizationForm
    {
        public System.Drawing.Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; }
        public bool ShowPropertyGrid { get; set; }
        public bool AllowHandleDeleteKey { get; set; } = true;
    }
    public class OptionsCustomizationLayout { public bool AllowHandleDeleteKey { get; set; } = true; public bool ShowPropertyGrid { get; set; } }
    public class LayoutSerializationOptions
    {
        public DefaultBoolean StoreAppearance { get; set; }
        public DefaultBoolean StoreEnabledState { get; set; }
        public DefaultBoolean StorePrintOptions { get; set; }
        public bool RestoreLayoutItemText { get; set; } = true;
        public bool RestoreLayoutItemCustomizationFormText { get; set; } = true;
        public bool DiscardOldItems { get; set; }
    }
    public class OptionsPrintControl { public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject(); }

    /// <summary>Options of keyboard focus in a layout control.</summary>
    public class OptionsFocus
    {
        protected readonly ILayoutControl owner;
        public OptionsFocus(ILayoutControl owner) { this.owner = owner; }
        bool enableAutoTabOrder = true;
        public bool EnableAutoTabOrder { get => enableAutoTabOrder; set { if (StartChange()) enableAutoTabOrder = value; } }
        protected virtual bool StartChange() => true;
    }

    /// <summary>Moves focus to the control of a layout item.</summary>
    public class FocusHelperBase
    {
        protected readonly ILayoutControl layoutControl;
        public FocusHelperBase(ILayoutControl layoutControl) { this.layoutControl = layoutControl; }
        public virtual bool FocusElement(Component component, bool tabStopOnly)
        {
            var c = component is LayoutControlItem lci ? FindChildControlToFocus(lci.Control, tabStopOnly) : component is BaseLayoutItem item ? FindItemControl(item, true) : null;
            return c != null && c.Focus();
        }
        /// <summary>The control itself or its first focusable child.</summary>
        protected virtual Control FindChildControlToFocus(Control control, bool tabStopOnly)
        {
            if (control == null) return null;
            if (control.CanFocus && (!tabStopOnly || control.TabStop)) return control;
            foreach (Control c in control.Controls) { var r = FindChildControlToFocus(c, tabStopOnly); if (r != null) return r; }
            return null;
        }
        /// <summary>The first control in tab order.</summary>
        public Control GetFirstControl() => Ordered().FirstOrDefault();
        public Control GetNextControl(Control current) { var l = Ordered(); int i = l.IndexOf(current); return i >= 0 && i + 1 < l.Count ? l[i + 1] : null; }
        List<Control> Ordered() => layoutControl.Items.OfType<LayoutControlItem>().Where(i => i.Visible && i.Control != null && i.Control.CanSelect).OrderBy(i => i.Control.TabIndex).Select(i => i.Control).ToList();
        public virtual void PlaceItemIntoView(BaseLayoutItem layoutItem) { }
        Control FindItemControl(BaseLayoutItem item, bool forward)
        {
            if (item is LayoutControlItem lci) return FindChildControlToFocus(lci.Control, false);
            if (item is LayoutGroup g) foreach (var i in (forward ? g.Items.AsEnumerable() : g.Items.Reverse())) { var c = FindItemControl(i, forward); if (c != null) return c; }
            return null;
        }
    }

    public class LayoutControlDefaultsPropertyBag
    {
        public int TextToControlDistance { get; set; } = 5;
    }

    public class UndoManager
    {
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// Undo and redo are never allowed here, and Undo, Redo and Reset do nothing in this stub,
        /// unlike DevExpress, where the undo manager records the layout changes made while
        /// customizing and can revert and repeat them.
        /// </summary>
        public bool IsUndoAllowed => false;
        public bool IsRedoAllowed => false;
        public void Undo() { }
        public void Redo() { }
        public void Reset() { }
        public event EventHandler UndoStackChanged;
        internal void RaiseChanged() => UndoStackChanged?.Invoke(this, EventArgs.Empty);
    }

    public class LayoutAppearanceCollection
    {
        public AppearanceObject Control { get; } = new AppearanceObject();
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu, BaseLayoutItemHitInfo hitInfo, Point point) { Menu = menu; HitInfo = hitInfo; Point = point; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; }
        public BaseLayoutItemHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }
    public class BaseLayoutItemHitInfo
    {
        public BaseLayoutItem Item { get; set; }
        public Point HitPoint { get; set; }
        public bool IsGroup => Item is LayoutGroup;
        public bool IsTabbedGroup => Item is TabbedGroup;
        public bool IsLastRow { get; set; }
        public int TabPageIndex { get; set; } = -1;
    }

    /// <summary>The overridable parts of a layout control: root, group factories, serialisation, focus.</summary>
    public class LayoutControlImplementor
    {
        protected readonly ILayoutControlOwner owner;
        protected LayoutSerializationOptions optionsSerializationCore;
        protected OptionsFocus focusOptions;
        FocusHelperBase focusHelper;
        readonly List<Type> fixedItemTypes = new List<Type>();
        LayoutControlGroup root;

        public LayoutControlImplementor(ILayoutControlOwner owner) { this.owner = owner; }
        protected ILayoutControl as_I => owner as ILayoutControl;
        public LayoutControlGroup RootGroup { get => root ?? (root = InitRoot()); set { root = value; value?.PassOwner(as_I); } }
        LayoutControlGroup InitRoot()
        {
            var r = CreateRoot();
            r.Owner = as_I;
            r.GroupBordersVisible = false;
            var defaults = new LayoutControlDefaultsPropertyBag();
            UpdateDefaultValues(defaults);
            return r;
        }
        public BaseItemCollection Items => new BaseItemCollection(new BaseLayoutItem[] { RootGroup }.Concat(RootGroup.AllItems()).Concat(HiddenItems).Distinct());
        public BaseItemCollection HiddenItems { get; } = new BaseItemCollection();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public virtual LayoutSerializationOptions OptionsSerialization => optionsSerializationCore ?? (optionsSerializationCore = new LayoutSerializationOptions());
        public virtual OptionsFocus OptionsFocus => focusOptions ?? (focusOptions = new OptionsFocus(as_I));
        public virtual FocusHelperBase FocusHelper { get => focusHelper ?? (focusHelper = new FocusHelperBase(as_I)); set => focusHelper = value; }
        public bool IsDeserializing { get; protected set; }
        public bool DesignMode => (owner as System.ComponentModel.IComponent)?.Site?.DesignMode == true;
        /// <summary>True once the owner has finished its initialisation (EndInit or its handle was created).</summary>
        public bool IsInitialized { get; internal set; }
        /// <summary>Hides the controls of the hidden items.</summary>
        public virtual void UpdateHiddenItems() { foreach (var lci in HiddenItems.OfType<LayoutControlItem>()) if (lci.Control != null) lci.Control.Visible = false; }
        public bool HasUndoManager => (owner as LayoutControl)?.UndoManager != null;

        protected virtual LayoutControlGroup CreateRoot() => new LayoutControlGroup((LayoutGroup)null);
        protected virtual void UpdateDefaultValues(LayoutControlDefaultsPropertyBag defaults) { }
        public virtual LayoutGroup CreateLayoutGroup(LayoutGroup parent) => new LayoutControlGroup(parent);
        public virtual TabbedGroup CreateTabbedGroup(LayoutGroup parent) => new TabbedControlGroup(parent);
        public virtual SplitterItem CreateSplitterItem(LayoutGroup parent) => new SplitterItem(parent as LayoutControlGroup);
        public virtual void RegisterFixedItemType(Type itemType) { if (!fixedItemTypes.Contains(itemType)) fixedItemTypes.Add(itemType); }
        public virtual void UnRegisterFixedItemType(Type itemType) => fixedItemTypes.Remove(itemType);
        public virtual void OnEndDeserializing(string restoredVersion) { IsDeserializing = false; }
        /// <summary>The menu manager that shows the layout's context menus.</summary>
        public virtual DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        /// <summary>Adds an item for every child control that has none.</summary>
        public virtual void CheckControlsWithoutItems()
        {
            if (!(owner is Control c)) return;
            var withItems = new HashSet<Control>(Items.OfType<LayoutControlItem>().Select(i => i.Control).Where(x => x != null));
            foreach (Control child in c.Controls)
                if (!withItems.Contains(child) && !(child is ScrollBar)) RootGroup.AddItem(child.Name, child).Visibility = LayoutVisibility.Always;
        }
        public virtual void PlaceItemIntoView(BaseLayoutItem layoutItem)
        {
            var lc = as_I;
            if (lc?.Scroller == null) return;
            if (lc.Scroller.VScrollPos > layoutItem.Y || layoutItem.Y > lc.Scroller.VScrollPos + lc.ClientHeight) lc.Scroller.VScrollPos = layoutItem.Y;
        }
        public virtual void RestoreDefaultLayout() { owner.RaiseOwnerEvent_DefaultLayoutLoading(owner, EventArgs.Empty); if (defaultLayout != null) using (var s = new MemoryStream(defaultLayout)) RestoreLayoutFromStream(s); owner.RaiseOwnerEvent_DefaultLayoutLoaded(owner, EventArgs.Empty); }
        byte[] defaultLayout;
        public virtual void SetDefaultLayout() { using (var s = new MemoryStream()) { SaveLayoutToStream(s); defaultLayout = s.ToArray(); } }
        public virtual void SaveLayoutToStream(Stream stream) => SaveLayoutCore(null, stream);
        public virtual void RestoreLayoutFromStream(Stream stream) => RestoreLayoutCore(null, stream);

        /// <summary>Writes the items (name, type, parent, position, size, text, visibility) through the serializer.</summary>
        protected void SaveLayoutCore(DevExpress.Utils.Serializing.XtraSerializer serializer, object path)
        {
            serializer = serializer ?? new DevExpress.Utils.Serializing.XmlXtraSerializer();
            var appName = owner?.GetType().Name ?? "LayoutControl";
            if (path is Stream s) serializer.SerializeObject(owner, s, appName, OptionsSerializationBase);
            else if (path is string f) serializer.SerializeObject(owner, f, appName, OptionsSerializationBase);
        }
        /// <summary>Reads items back: known items are found by name, unknown ones created by type; then parents and hidden state are applied.</summary>
        protected void RestoreLayoutCore(DevExpress.Utils.Serializing.XtraSerializer serializer, object path)
        {
            serializer = serializer ?? new DevExpress.Utils.Serializing.XmlXtraSerializer();
            var appName = owner?.GetType().Name ?? "LayoutControl";
            IsDeserializing = true;
            restored.Clear();
            try
            {
                if (path is Stream s) serializer.DeserializeObject(owner, s, appName, OptionsSerializationBase);
                else if (path is string f) serializer.DeserializeObject(owner, f, appName, OptionsSerializationBase);
                ApplyRestoredStructure();
            }
            finally { OnEndDeserializing("1.0"); }
        }
        DevExpress.Utils.OptionsLayoutBase OptionsSerializationBase => null;

        readonly List<(BaseLayoutItem Item, string Parent, bool Hidden)> restored = new List<(BaseLayoutItem, string, bool)>();
        static string Child(DevExpress.Utils.Serializing.XtraItemEventArgs e, string name) => Convert.ToString(e.Item?.ChildProperties[name]?.Value);
        internal BaseLayoutItem FindItem(DevExpress.Utils.Serializing.XtraItemEventArgs e)
        {
            var name = Child(e, "Name");
            var item = Items.FirstOrDefault(i => !string.IsNullOrEmpty(name) && i.Name == name);
            if (item != null) restored.Add((item, Child(e, "ParentName"), string.Equals(Child(e, "IsHidden"), "True", StringComparison.OrdinalIgnoreCase)));
            return item;
        }
        internal BaseLayoutItem CreateItem(DevExpress.Utils.Serializing.XtraItemEventArgs e)
        {
            BaseLayoutItem item;
            switch (Child(e, "TypeName"))
            {
                case "LayoutGroup": case "LayoutControlGroup": item = CreateLayoutGroup(null); break;
                case "TabbedGroup": case "TabbedControlGroup": item = CreateTabbedGroup(null); break;
                case "SplitterItem": item = CreateSplitterItem(null); break;
                case "EmptySpaceItem": item = new EmptySpaceItem(); break;
                case "SimpleLabelItem": item = new SimpleLabelItem(); break;
                case "SimpleSeparator": item = new SimpleSeparator(); break;
                case "LayoutControlItem": return null;
                default: return null;
            }
            item.Name = Child(e, "Name");
            item.Owner = as_I;
            restored.Add((item, Child(e, "ParentName"), string.Equals(Child(e, "IsHidden"), "True", StringComparison.OrdinalIgnoreCase)));
            return item;
        }
        void ApplyRestoredStructure()
        {
            var byName = Items.Concat(restored.Select(r => r.Item)).Where(i => !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var (item, parentName, hidden) in restored)
            {
                if (item == RootGroup) continue;
                if (hidden) { if (!item.IsHidden) item.HideToCustomization(); continue; }
                if (!byName.TryGetValue(parentName ?? "", out var p)) continue;
                if (item.IsHidden) { HiddenItems.Remove(item); item.IsHidden = false; }
                if (p is TabbedGroup tg) { if (item is LayoutGroup page && !tg.TabPages.Contains(page)) { item.Parent?.Items.Remove(item); tg.TabPages.Add(page); } }
                else if (p is LayoutGroup g && item.Parent != g) { item.Parent?.Items.Remove(item); g.Items.Add(item); }
            }
        }
    }

    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design")]
    public class LayoutControl : ContainerControl, ILayoutControl, ILayoutControlOwner, ISupportInitialize, DevExpress.XtraEditors.IStyleController, DevExpress.Utils.Controls.IXtraResizableControl
    {
        LayoutControlImplementor implementor;
        int lockCount;
        bool inLayout;
        UserCustomizationForm customizationForm;
        RightButtonMenuManager menuManager;

        public LayoutControl() : this(false, false) { }
        public LayoutControl(bool createFast, bool allowSkins)
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
            AutoScroll = true;
            Scroller = new LayoutScroller(this);
        }

        LayoutControlImplementor Impl => implementor ?? (implementor = CreateILayoutControlImplementorCore());
        protected virtual LayoutControlImplementor CreateILayoutControlImplementorCore() => new LayoutControlImplementor(this);

        public LayoutControlGroup Root { get => Impl.RootGroup; set { Impl.RootGroup = value; UpdateLayout(); } }
        LayoutControlGroup ILayoutControl.RootGroup => Root;
        Control ILayoutControl.Control => this;
        bool ILayoutControl.DesignMode => DesignMode;
        [DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Collection, true, true)]
        public BaseItemCollection Items => Impl.Items;
        protected internal object XtraFindItemsItem(DevExpress.Utils.Serializing.XtraItemEventArgs e) => Impl.FindItem(e);
        protected internal object XtraCreateItemsItem(DevExpress.Utils.Serializing.XtraItemEventArgs e) => Impl.CreateItem(e);
        public BaseItemCollection HiddenItems => Impl.HiddenItems;
        public bool AllowCustomization { get; set; } = true;
        public bool EnableCustomizationMode => customizationForm != null && customizationForm.Visible;
        public bool IsDeserializing => Impl.IsDeserializing;
        public int ClientWidth => ClientSize.Width;
        public int ClientHeight => ClientSize.Height;
        public LayoutScroller Scroller { get; }
        public TextAlignManager TextAlignManager { get; } = new TextAlignManager();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsCustomizationLayout OptionsCustomization { get; } = new OptionsCustomizationLayout();
        public OptionsFocus OptionsFocus => Impl.OptionsFocus;
        public OptionsItemText OptionsItemText => Impl.OptionsItemText;
        public LayoutSerializationOptions OptionsSerialization => Impl.OptionsSerialization;
        public OptionsPrintControl OptionsPrint { get; } = new OptionsPrintControl();
        public FocusHelperBase FocusHelper { get => Impl.FocusHelper; set => Impl.FocusHelper = value; }
        public LayoutAppearanceCollection Appearance { get; } = new LayoutAppearanceCollection();
        public UndoManager UndoManager { get; } = new UndoManager();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get => Impl.MenuManager; set => Impl.MenuManager = value; }
        public DevExpress.XtraEditors.IStyleController StyleController { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public bool AllowWheelScrollProcessing { get; set; }
        public UserCustomizationForm CustomizationForm => customizationForm;
        public bool IsUpdateLocked => lockCount > 0;
        public bool DisposingFlag => Disposing || IsDisposed;
        protected bool EnableIXtraResizeableControlInterfaceProxy { get; set; }
        public AutoSizeMode AutoSizeMode { get; set; }
        BaseLayoutItem ILayoutControl.CreateLayoutItem(LayoutGroup parent) => CreateLayoutItem(parent);
        AppearanceObject DevExpress.XtraEditors.IStyleController.Appearance => Appearance.Control;
        DevExpress.XtraEditors.Controls.BorderStyles DevExpress.XtraEditors.IStyleController.BorderStyle => DevExpress.XtraEditors.Controls.BorderStyles.Default;
        public event EventHandler PropertiesChanged;
        Size DevExpress.Utils.Controls.IXtraResizableControl.MinSize => MinimumSize;
        Size DevExpress.Utils.Controls.IXtraResizableControl.MaxSize => MaximumSize;
        bool DevExpress.Utils.Controls.IXtraResizableControl.IsCaptionVisible => false;

        public event EventHandler ItemAdded, ItemRemoved, Updated, ShowCustomization, HideCustomization, DefaultLayoutLoading, DefaultLayoutLoaded, Changed;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public void RaiseOwnerEvent_DefaultLayoutLoading(object sender, EventArgs e) => DefaultLayoutLoading?.Invoke(sender, e);
        public void RaiseOwnerEvent_DefaultLayoutLoaded(object sender, EventArgs e) => DefaultLayoutLoaded?.Invoke(sender, e);

        public virtual LayoutGroup CreateLayoutGroup(LayoutGroup parent) => Impl.CreateLayoutGroup(parent);
        public virtual TabbedGroup CreateTabbedGroup(LayoutGroup parent) => Impl.CreateTabbedGroup(parent);
        public virtual SplitterItem CreateSplitterItem(LayoutGroup parent) => Impl.CreateSplitterItem(parent);
        public virtual LayoutControlItem CreateLayoutItem(LayoutGroup parent) { var i = new LayoutControlItem(); parent?.Items.Add(i); return i; }
        public virtual EmptySpaceItem CreateEmptySpaceItem(LayoutGroup parent) { var i = new EmptySpaceItem(); parent?.Items.Add(i); return i; }
        Type customizationFormType;
        /// <summary>The form type CreateCustomizationForm makes (a UserCustomizationForm with a parameterless constructor).</summary>
        public void RegisterUserCustomizationForm(Type formType) => customizationFormType = formType;
        public virtual UserCustomizationForm CreateCustomizationForm()
        {
            if (customizationFormType == null) return new UserCustomizationForm(this);
            var form = (UserCustomizationForm)Activator.CreateInstance(customizationFormType);
            form.Register(this);
            return form;
        }
        /// <summary>Hides the selected items into the customization list.</summary>
        public void HideSelectedItems() { foreach (var item in Items.Where(i => i.Selected && i != Root).ToList()) item.HideToCustomization(); }
        public event EventHandler BeforeLoadLayout;
        protected virtual RightButtonMenuManager CreateRightButtonMenuManager() => new RightButtonMenuManager(this);
        public void RegisterFixedItemType(Type t) => Impl.RegisterFixedItemType(t);
        public void UnRegisterFixedItemType(Type t) => Impl.UnRegisterFixedItemType(t);

        public LayoutControlItem AddItem() => (LayoutControlItem)Root.AddItem();
        public LayoutControlItem AddItem(string text) => Root.AddItem(text);
        public LayoutControlItem AddItem(string text, Control control) => Root.AddItem(text, control);
        public BaseLayoutItem AddItem(BaseLayoutItem item) => Root.AddItem(item);
        public LayoutControlGroup AddGroup() => Root.AddGroup();
        public LayoutControlGroup AddGroup(string text) => Root.AddGroup(text);
        public TabbedControlGroup AddTabbedGroup() => Root.AddTabbedGroup();
        public LayoutControlItem GetItemByControl(Control control) => Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control) ?? HiddenItems.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
        public Control GetControlByName(string name) => Controls.Find(name, true).FirstOrDefault();
        public BaseLayoutItem GetItemByControl(Control control, LayoutGroup group) => group.AllItems().OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
        public BaseLayoutItemHitInfo CalcHitInfo(Point pt) => new BaseLayoutItemHitInfo { HitPoint = pt, Item = ItemAt(pt) };
        public void SetClassicStyle() { }
        public void BestFit() => UpdateLayout();
        public void SetDefaultLayout() => Impl.SetDefaultLayout();
        public void RestoreDefaultLayout() => Impl.RestoreDefaultLayout();
        public virtual void SaveLayoutToStream(Stream stream) => Impl.SaveLayoutToStream(stream);
        public virtual void RestoreLayoutFromStream(Stream stream) { BeforeLoadLayout?.Invoke(this, EventArgs.Empty); Impl.RestoreLayoutFromStream(stream); UpdateLayout(); }
        public void SaveLayoutToXml(string path) { using (var f = File.Create(path)) SaveLayoutToStream(f); }
        public void RestoreLayoutFromXml(string path) { using (var f = File.OpenRead(path)) RestoreLayoutFromStream(f); }
        /// <summary>
        /// Both registry methods have empty bodies in this stub, so nothing is saved or restored,
        /// unlike DevExpress, which writes the layout to the system registry under the given path
        /// and reads it back from there.
        /// </summary>
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromRegistry(string path) { }
        public void ShowCustomizationForm()
        {
            if (!AllowCustomization) return;
            if (customizationForm == null || customizationForm.IsDisposed) customizationForm = CreateCustomizationForm();
            menuManager = menuManager ?? CreateRightButtonMenuManager();
            ShowCustomization?.Invoke(this, EventArgs.Empty);
            customizationForm.Show(FindForm());
        }
        public void HideCustomizationForm() { customizationForm?.Hide(); HideCustomization?.Invoke(this, EventArgs.Empty); }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0 && --lockCount == 0) UpdateLayout(); }
        public void BeginInit() => lockCount++;
        public void EndInit() { Impl.IsInitialized = true; EndUpdate(); }
        protected override void OnHandleCreated(EventArgs e) { Impl.IsInitialized = true; base.OnHandleCreated(e); }
        public override void Refresh() { UpdateLayout(); base.Refresh(); }
        public string GetLayoutXml() { using (var m = new MemoryStream()) { SaveLayoutToStream(m); return System.Text.Encoding.UTF8.GetString(m.ToArray()); } }
        public ILayoutControlOwner OwnerControl { get; set; }

        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); UpdateLayout(); }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); }

        // ---- layout ----
        internal const int GroupCaptionHeight = 20;
        const int TabHeaderHeight = 22;
        readonly Dictionary<BaseLayoutItem, Rectangle> placed = new Dictionary<BaseLayoutItem, Rectangle>();
        double scaleX = 1;

        /// <summary>Places every item's control and repaints.</summary>
        public void UpdateLayout()
        {
            if (lockCount > 0 || inLayout || implementor == null) return;
            inLayout = true;
            try
            {
                placed.Clear();
                var shown = new HashSet<Control>();
                var root = Root;
                // Items keep their designed heights; when the control is wider than designed, widths grow with it.
                scaleX = root.Width > 0 ? Math.Max(1, (double)ClientSize.Width / root.Width) : 1;
                // The root takes the control's size, but never less than its items need.
                var rootBounds = new Rectangle(AutoScrollPosition, new Size(Math.Max(ClientSize.Width, root.MinSize.Width), Math.Max(ClientSize.Height, root.MinSize.Height)));
                Place(root, rootBounds, shown);
                Impl.UpdateHiddenItems();
                foreach (var lci in Items.OfType<LayoutControlItem>()) if (lci.Control != null && !shown.Contains(lci.Control)) lci.Control.Visible = false;
                var extent = placed.Values.Select(r => new Point(r.Right - AutoScrollPosition.X, r.Bottom - AutoScrollPosition.Y)).DefaultIfEmpty(Point.Empty);
                AutoScrollMinSize = new Size(extent.Max(p => p.X), extent.Max(p => p.Y));
            }
            finally { inLayout = false; }
            Invalidate();
        }

        void Place(BaseLayoutItem item, Rectangle bounds, HashSet<Control> shown)
        {
            if (!item.Visible) return;
            placed[item] = bounds;
            switch (item)
            {
                case TabbedGroup tg:
                    var page = tg.SelectedTabPage;
                    var client = new Rectangle(bounds.X, bounds.Y + TabHeaderHeight, bounds.Width, Math.Max(0, bounds.Height - TabHeaderHeight));
                    if (page != null) PlaceChildren(page, client, shown);
                    break;
                case LayoutGroup g:
                    var inner = bounds;
                    if (g.GroupBordersVisible && item != Root) inner = new Rectangle(bounds.X + 2, bounds.Y + (g.TextVisible ? GroupCaptionHeight : 2), bounds.Width - 4, bounds.Height - (g.TextVisible ? GroupCaptionHeight : 2) - 2);
                    PlaceChildren(g, inner, shown);
                    if (Grown(g, inner.Y, int.MaxValue) > 0) placed[item] = g.Items.Where(placed.ContainsKey).Aggregate(bounds, (u, i) => Rectangle.Union(u, placed[i]));
                    break;
                case LayoutControlItem lci when lci.Control != null:
                    var r = new Rectangle(bounds.X + lci.Padding.Left, bounds.Y + lci.Padding.Top, Math.Max(0, bounds.Width - lci.Padding.Width), Math.Max(0, bounds.Height - lci.Padding.Height));
                    if (lci.TextVisible)
                    {
                        var ts = AlignedCaptionSize(lci);
                        int gap = Math.Max(0, OptionsItemText.TextToControlDistance);
                        if (lci.TextLocation == Locations.Top) { r.Y += ts.Height + 2; r.Height -= ts.Height + 2; }
                        else if (lci.TextLocation == Locations.Bottom) r.Height -= ts.Height + 2;
                        else if (lci.TextLocation == Locations.Right) r.Width -= ts.Width + gap;
                        else { r.X += ts.Width + gap; r.Width -= ts.Width + gap; }
                    }
                    if (lci.Control.Parent != this) Controls.Add(lci.Control);
                    if (!lci.FillControlToClientArea || (lci.SizeConstraintsType == SizeConstraintsType.Default && !lci.Control.AutoSize && lci.Control.Height < r.Height && lci.Control is TextBoxBase == false && lci.Control.MaximumSize.Height > 0))
                        r.Height = Math.Min(r.Height, lci.Control.Height);
                    // A user control is not made lower than its minimum size, or its own size when it has none, as in the real
                    // control: its item grows, and the items below it move down (PlaceChildren).
                    int grow = lci.Control is UserControl ? Math.Max(0, (lci.Control.MinimumSize.Height > 0 ? lci.Control.MinimumSize.Height : lci.ControlSize.Height) - r.Height) : 0;
                    r.Height += grow;
                    placed[item] = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height + grow);
                    lci.Control.Bounds = new Rectangle(r.X, r.Y, Math.Max(1, r.Width), Math.Max(1, r.Height));
                    lci.Control.Visible = true;
                    shown.Add(lci.Control);
                    break;
            }
        }
        void PlaceChildren(LayoutGroup g, Rectangle client, HashSet<Control> shown)
        {
            placed[g] = placed.TryGetValue(g, out var gb) ? gb : client;
            foreach (var child in g.Items.OrderBy(i => i.Y))
            {
                // An item moved down by the growth of those above it gives up as much of its height as it takes to end inside the group, at most that growth.
                int dy = Grown(g, client.Y, child.Y), height = dy > 0 ? Math.Max(child.Height - dy, Math.Min(child.Height, client.Height - child.Y - dy)) : child.Height;
                Place(child, new Rectangle(client.X + (int)(child.X * scaleX), client.Y + child.Y + dy, (int)(child.Width * scaleX), height), shown);
            }
        }
        /// <summary>How much lower than designed the placed items of the group that end above <paramref name="y"/> end.</summary>
        int Grown(LayoutGroup g, int top, int y) => g.Items.Where(i => i.Bounds.Bottom <= y && placed.ContainsKey(i)).Select(i => placed[i].Bottom - top - i.Bounds.Bottom).DefaultIfEmpty(0).Max();
        /// <summary>Captions on the left side of a group's items share the widest caption width, unless the item sets its own size.</summary>
        Size AlignedCaptionSize(LayoutControlItem lci)
        {
            var own = lci.CaptionSize();
            if (lci.TextSize.Width > 0 || lci.Parent == null || lci.TextLocation == Locations.Top || lci.TextLocation == Locations.Bottom) return own;
            int w = lci.Parent.Items.OfType<LayoutControlItem>().Where(i => i.Control != null && i.Visible && i.TextVisible && i.TextSize.Width <= 0 && (i.TextLocation == Locations.Default || i.TextLocation == Locations.Left))
                .Select(i => i.CaptionSize().Width).DefaultIfEmpty(own.Width).Max();
            return new Size(w, own.Height);
        }
        internal Rectangle? GetPlacedBounds(BaseLayoutItem item) => placed.TryGetValue(item, out var r) ? r : (Rectangle?)null;
        BaseLayoutItem ItemAt(Point pt) => placed.Where(p => p.Value.Contains(pt)).OrderBy(p => p.Value.Width * p.Value.Height).Select(p => p.Key).FirstOrDefault();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            foreach (var kv in placed)
            {
                var item = kv.Key; var b = kv.Value;
                var app = item.AppearanceItemCaption;
                var color = Enabled ? app.GetForeColor() : SystemColors.GrayText;
                switch (item)
                {
                    case TabbedGroup tg:
                        int x = b.X;
                        foreach (var p in tg.TabPages.Where(p => p.Visible))
                        {
                            var size = TextRenderer.MeasureText(p.Text ?? "", Font);
                            var hr = new Rectangle(x, b.Y, size.Width + 12, TabHeaderHeight);
                            ControlPaint.DrawBorder(g, hr, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                            if (p == tg.SelectedTabPage) g.FillRectangle(SystemBrushes.Window, Rectangle.Inflate(hr, -1, -1));
                            TextRenderer.DrawText(g, p.Text ?? "", Font, hr, color);
                            x = hr.Right;
                        }
                        ControlPaint.DrawBorder(g, new Rectangle(b.X, b.Y + TabHeaderHeight, b.Width, b.Height - TabHeaderHeight), SystemColors.ControlDark, ButtonBorderStyle.Solid);
                        break;
                    case LayoutGroup lg when lg != Root && lg.GroupBordersVisible && !(lg.TabOwner != null):
                        ControlPaint.DrawBorder(g, b, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                        if (lg.TextVisible) TextRenderer.DrawText(g, lg.Text ?? "", lg.AppearanceGroup.Options.UseFont ? lg.AppearanceGroup.Font : Font, new Rectangle(b.X + 4, b.Y, b.Width - 8, GroupCaptionHeight), color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                        break;
                    case SimpleLabelItem sl when sl.TextVisible:
                        TextRenderer.DrawText(g, sl.Text ?? "", app.GetFont(), new Rectangle(b.X + sl.Padding.Left, b.Y, b.Width - sl.Padding.Width, b.Height), color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                        break;
                    case SimpleSeparator _:
                        g.DrawLine(SystemPens.ControlDark, b.X, b.Y + b.Height / 2, b.Right, b.Y + b.Height / 2);
                        break;
                    case EmptySpaceItem _:
                        break;
                    case LayoutControlItem lci when lci.TextVisible && !string.IsNullOrEmpty(lci.Text) && lci.Control != null:
                        var ts = AlignedCaptionSize(lci);
                        var tr = lci.TextLocation == Locations.Top ? new Rectangle(b.X + lci.Padding.Left, b.Y + lci.Padding.Top, b.Width - lci.Padding.Width, ts.Height)
                            : new Rectangle(b.X + lci.Padding.Left, b.Y + lci.Padding.Top, ts.Width, Math.Max(ts.Height, b.Height - lci.Padding.Height));
                        TextRenderer.DrawText(g, lci.Text, app.GetFont(), tr, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                        break;
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var kv in placed.Where(p => p.Key is TabbedGroup).ToList())
            {
                var tg = (TabbedGroup)kv.Key; var b = kv.Value; int x = b.X;
                foreach (var p in tg.TabPages.Where(p => p.Visible))
                {
                    var hr = new Rectangle(x, b.Y, TextRenderer.MeasureText(p.Text ?? "", Font).Width + 12, TabHeaderHeight);
                    if (hr.Contains(e.Location)) { tg.SelectedTabPage = p; UpdateLayout(); return; }
                    x = hr.Right;
                }
            }
            if (e.Button == MouseButtons.Right && PopupMenuShowing != null)
            {
                var args = new PopupMenuShowingEventArgs(new DevExpress.Utils.Menu.DXPopupMenu(), CalcHitInfo(e.Location), e.Location);
                PopupMenuShowing(this, args);
                if (args.Allow && args.Menu.Items.Count > 0) args.Menu.ShowPopup(this, e.Location);
            }
        }
    }

    public class SelectionHelper
    {
        public List<BaseLayoutItem> GetItemsList(LayoutGroup group) => group == null ? new List<BaseLayoutItem>() : new[] { (BaseLayoutItem)group }.Concat(group.AllItems()).ToList();
    }
}
