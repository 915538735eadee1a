// Stand-in for DevExpress XtraLayout customization (not the real library): plain WinForms written from what this project calls.
// The customization form lists the hidden items; double-clicking one puts it back into the root group.
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraLayout.Customization
{
    public class UserCustomizationForm : DevExpress.XtraEditors.XtraForm
    {
        public UserCustomizationForm() { }
        public UserCustomizationForm(ILayoutControl owner) : this() { Register(owner); }
        protected ILayoutControl OwnerControl { get; private set; }
        HiddenItemsList list;
        public virtual void Register(ILayoutControl owner)
        {
            OwnerControl = owner;
            Text = "Customization";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            Size = new Size(240, 360);
            list = new HiddenItemsList { Dock = DockStyle.Fill };
            list.Init(owner);
            Controls.Add(list);
        }
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); list?.Fill(); }
        /// <summary>The layout's undo stack changed: the hidden items list is filled again.</summary>
        public virtual void OnUndoStackChanged(ILayoutControl owner) => list?.Fill();
    }

    /// <summary>The list of hidden layout items, drawn by the list itself.</summary>
    public class HiddenItemsList : ListBox
    {
        public HiddenItemsList() { DrawMode = DrawMode.OwnerDrawFixed; ItemHeight = 20; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; set => base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        protected ILayoutControl OwnerControl { get; private set; }
        public void Init(ILayoutControl owner) { OwnerControl = owner; Fill(); }
        internal void Fill()
        {
            Items.Clear();
            if (OwnerControl == null) return;
            foreach (var i in OwnerControl.HiddenItems) Items.Add(i);
        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
                using (var cache = new GraphicsCache(e.Graphics)) DrawItemObject(cache, e.Bounds, (BaseLayoutItem)Items[e.Index], e.Index);
            e.DrawFocusRectangle();
        }
        protected virtual void DrawItemObject(GraphicsCache cache, Rectangle bounds, BaseLayoutItem item, int itemIndex) => DrawSimpleString(cache, bounds, item.Text ?? item.Name);
        protected void DrawSimpleString(GraphicsCache cache, Rectangle bounds, string text) => TextRenderer.DrawText(cache.Graphics, text ?? "", Font, bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (SelectedItem is BaseLayoutItem item) { item.RestoreFromCustomization(OwnerControl?.RootGroup); Fill(); }
        }
    }

    public interface IDragDropDispatcherClient { void DoDrop(Point clientPoint); }
    /// <summary>The item being dragged between the customization list and the layout.</summary>
    public class DragDropDispatcherFactory
    {
        public static DragDropDispatcherFactory Default { get; } = new DragDropDispatcherFactory();
        public BaseLayoutItem DragItem { get; set; }
    }

    public class DragHeaderPainter : ObjectPainter
    {
        public DragHeaderPainter() { }
        public DragHeaderPainter(DevExpress.LookAndFeel.UserLookAndFeel owner, object activeStyle) { Owner = owner; }
        public DevExpress.LookAndFeel.UserLookAndFeel Owner { get; }
    }

    /// <summary>Builds the right-click menu of layout items in customization mode.</summary>
    public class RightButtonMenuManager
    {
        public RightButtonMenuManager(ILayoutControl control) { Owner = control; }
        protected ILayoutControl Owner { get; }
        protected virtual void CreateItemPopUpMenuData(ArrayList menuItemInfoList)
        {
            menuItemInfoList.Add(new MenuItemInfo("Hide Item", OnHideItem));
        }
        /// <summary>
        /// The Hide Item handler is empty in this stub, so choosing the entry leaves the item in
        /// place, unlike DevExpress, where it moves the item to the hidden items list.
        /// </summary>
        void OnHideItem(object sender, EventArgs e) { }
        public ArrayList CreateMenuData() { var l = new ArrayList(); CreateItemPopUpMenuData(l); return l; }
    }

    public class MenuItemInfo
    {
        public MenuItemInfo(string text, EventHandler handler) { Text = text; Handler = handler; }
        public string Text { get; }
        public EventHandler Handler { get; }
    }
    public class HeaderMenuItemInfo : MenuItemInfo
    {
        public HeaderMenuItemInfo(string text) : base(text, null) { }
        public ArrayList MenuItems { get; } = new ArrayList();
    }
    public class ParentMenuItemInfo : MenuItemInfo
    {
        public ParentMenuItemInfo(string text) : base(text, null) { }
        public ArrayList MenuItems { get; } = new ArrayList();
    }

    public class LayoutItemDragController
    {
        public LayoutItemDragController(BaseLayoutItem dragItem, BaseLayoutItem baseItem, InsertLocation location, DevExpress.XtraLayout.Utils.LayoutType layoutType) { DragItem = dragItem; Item = baseItem; }
        public LayoutItemDragController(BaseLayoutItem dragItem, LayoutGroup group, Point point) { DragItem = dragItem; Item = group; Point = point; }
        public Point Point { get; }
        public BaseLayoutItem DragItem { get; }
        public BaseLayoutItem Item { get; }
        /// <summary>
        /// Drag does nothing in this stub, and the constructor above ignores location and
        /// layoutType, so the dragged item is never moved, unlike DevExpress, where Drag places
        /// DragItem next to Item at the given location.
        /// </summary>
        public void Drag() { }
    }
    public enum InsertLocation { After, Before }
}
