/*
 * Extends the DevExpress layout customization hidden-items list so a subscriber can veto a layout
 * item dropped onto it, and so item captions draw without hotkey-prefix handling. On drop, DoDrop
 * raises ItemDragDrop and hides the item to customization only if allowed. On draw, DrawItemObject
 * uses reflection to swap the base class's private header painter for one whose label painter
 * ignores '&' prefixes.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Dialogs {
  class jalsaRenHiddenItemsList : HiddenItemsList, IDragDropDispatcherClient {
    public jalsaRenHiddenItemsList() {
      BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
    }

    public event EventHandler<jalsaRenItemDraggingEventArgs> ItemDragDrop;

    void IDragDropDispatcherClient.DoDrop(Point clientPoint) {
      BaseLayoutItem dragItem = DragDropDispatcherFactory.Default.DragItem;
      // Hides only when allowed and the item is still placed in a layout (not hidden and with an
      // owner).
      if (RaiseOnItemDragDrop(dragItem, clientPoint) && !dragItem.IsHidden && dragItem.Owner != null)
        dragItem.HideToCustomization();
      // The cursor is reset even when the drop was vetoed.
      DragDropItemCursor.Default.Cursor = Cursors.Arrow;
      if (DragDropItemCursor.Default.Visible)
        DragDropItemCursor.Default.Visible = false;
    }

    private bool RaiseOnItemDragDrop(BaseLayoutItem dragItem, Point clientPoint) {
      // With no subscribers, every drop is allowed.
      if (ItemDragDrop == null)
        return true;

      jalsaRenItemDraggingEventArgs e = new jalsaRenItemDraggingEventArgs(new LayoutItemDragController(dragItem, OwnerControl.RootGroup, clientPoint));
      ItemDragDrop(this, e);
      // AllowDrop starts true, so handlers must clear it to veto; with several handlers the last
      // assignment wins.
      return e.AllowDrop;
    }

    protected override void DrawItemObject(GraphicsCache cache, Rectangle bounds, BaseLayoutItem item, int itemIndex) {
      DragHeaderPainter hPainter;
      if (!ReflectionHelper.GetNonPublicFieldValue(this, typeof(HiddenItemsList), "hPainter", out hPainter))
        throw new InvalidOperationException("HiddenItemsList does not contains hPainter.");

      // Swapped once: later calls find the subclass and skip; a null painter is left as is.
      if (hPainter != null && !(hPainter is SuppressingPrefixHotKeyDrawingDragHeaderPainter))
        ReflectionHelper.SetPrivateMemberOfClass(this, typeof(HiddenItemsList), "hPainter", new SuppressingPrefixHotKeyDrawingDragHeaderPainter(OwnerControl.LookAndFeel.ActiveLookAndFeel, OwnerControl.LookAndFeel.ActiveStyle));

      base.DrawItemObject(cache, bounds, item, itemIndex);
    }

    private class SuppressingPrefixHotKeyDrawingDragHeaderPainter : DragHeaderPainter {
      public SuppressingPrefixHotKeyDrawingDragHeaderPainter(UserLookAndFeel owner, ActiveLookAndFeelStyle activeStyle) : base(owner, activeStyle) {
        // Replaces the base painter's private label painter at construction and fails loudly if
        // the field is absent.
        if (!ReflectionHelper.SetPrivateMemberOfClass(this, typeof(DragHeaderPainter), "labelPainter", new SuppressingPrefixHotKeyDrawingLabelControlSkinObjectPainter(owner)))
          throw new InvalidOperationException("Could not find label painter on DragHeaderPainter object type instance");
      }
    }

    private class SuppressingPrefixHotKeyDrawingLabelControlSkinObjectPainter : LabelControlSkinObjectPainter {
      public SuppressingPrefixHotKeyDrawingLabelControlSkinObjectPainter(ISkinProvider skinProvider) : base(skinProvider) { }

      protected override void DrawSimpleString(LabelInfoArgs labelInfo) {
        // With HotkeyPrefix.None an '&' in a caption is drawn literally instead of underlining the
        // next character.
        labelInfo.HotkeyPrefixState = HotkeyPrefix.None;
        base.DrawSimpleString(labelInfo);
      }
    }
  }

  class jalsaRenItemDraggingEventArgs : System.EventArgs {
    public LayoutItemDragController DragController { get; private set; }
    public bool AllowDrop { get; set; } = true;
    public jalsaRenItemDraggingEventArgs(LayoutItemDragController dragController) {
      this.DragController = dragController;
    }
	}
}
