// Stand-in for DevExpress XtraEditors.ViewInfo (not the real library): plain .NET written from what this project calls.
// View infos hold an editor's layout rectangles for painters; the plain editors lay out with WinForms.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseControlViewInfo
    {
        public Rectangle Bounds { get; set; }
        public Rectangle ClientRect { get; protected set; }
        public Rectangle ContentRect { get; protected set; }
        public int FocusRectThin => 1;
        public bool AllowDrawFocusRect { get; set; }
        public virtual AppearanceObject PaintAppearance { get; } = new AppearanceObject();
        public Utils.Drawing.ObjectPainter BorderPainter { get; } = new Utils.Drawing.ObjectPainter();
        public virtual void Offset(int x, int y) { var b = Bounds; b.Offset(x, y); Bounds = b; var c = ContentRect; c.Offset(x, y); ContentRect = c; }
        protected virtual void Assign(BaseControlViewInfo info) { if (info == null) return; Bounds = info.Bounds; ClientRect = info.ClientRect; ContentRect = info.ContentRect; }
        public virtual Size CalcBestFit(Graphics g) => Bounds.Size;
        /// <summary>
        /// ContentRect and ClientRect are set to the whole bounds here, with no border or padding
        /// taken off, whereas in DevExpress both are inset from the bounds by the editor's border.
        /// </summary>
        protected virtual void CalcContentRect(Rectangle bounds) { ContentRect = bounds; ClientRect = bounds; }
        public virtual void CalcViewInfo(Graphics g) => CalcContentRect(Bounds);
        public virtual Cursor GetMouseCursor(Point pt) => Cursors.Default;
    }

    public class BaseStyleControlViewInfo : BaseControlViewInfo
    {
        public BaseStyleControlViewInfo(BaseStyleControl owner) { OwnerControl = owner; }
        public BaseStyleControl OwnerControl { get; }
        public override AppearanceObject PaintAppearance => OwnerControl?.Appearance ?? base.PaintAppearance;
    }

    public class BaseEditViewInfo : BaseControlViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) { Item = item; }
        public RepositoryItem Item { get; }
        public RepositoryItem Owner => Item;
        public BaseEdit OwnerEdit => Item?.OwnerEdit;
        public UserLookAndFeel LookAndFeel => Item?.LookAndFeel;
        public object EditValue { get; set; }
        public string DisplayText => Item?.GetDisplayText(EditValue) ?? "";
        public string ErrorIconText { get; set; }
        protected virtual int CalcMinHeightCore(Graphics g) => (Item?.Appearance.GetFont() ?? Control.DefaultFont).Height + 6;
        public int CalcMinHeight(Graphics g) => CalcMinHeightCore(g);
        public virtual Rectangle GetTextBounds() => ContentRect;
        public virtual Rectangle TextRectangle => ContentRect;
        public virtual Rectangle MaskBoxRect => ContentRect;
        public virtual EditHitInfo CalcHitInfo(Point p) => new EditHitInfo(p, Bounds.Contains(p));
    }

    public enum EditHitTest { None, Bounds, MaskBox, Button, Button2, Image, Link }
    public class EditHitInfo { public EditHitInfo(Point p, bool inEdit) { HitPoint = p; InEdit = inEdit; HitTest = inEdit ? EditHitTest.Bounds : EditHitTest.None; } public Point HitPoint { get; } public bool InEdit { get; } public EditHitTest HitTest { get; set; } public object HitObject { get; set; } }

    public class TextEditViewInfo : BaseEditViewInfo
    {
        protected Rectangle fMaskBoxRect;
        public TextEditViewInfo(RepositoryItem item) : base(item) { }
        public override Rectangle MaskBoxRect => fMaskBoxRect;
        protected virtual Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds) => content;
        protected override void CalcContentRect(Rectangle bounds) { base.CalcContentRect(bounds); var r = Rectangle.Empty; fMaskBoxRect = CalcMaskBoxRect(ContentRect, ref r); }
        public override Size CalcBestFit(Graphics g)
        {
            var s = TextRenderer.MeasureText(DisplayText.Length == 0 ? " " : DisplayText, Item?.Appearance.GetFont() ?? Control.DefaultFont);
            return new Size(s.Width + 6, s.Height + 6);
        }
    }

    public class ButtonEditViewInfo : TextEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }
        /// <summary>
        /// This list holds every button of the item, left-aligned ones included, and LeftButtons is
        /// always empty, whereas DevExpress sorts the buttons into the two sides by their IsLeft
        /// setting.
        /// </summary>
        public System.Collections.Generic.List<Controls.EditorButton> RightButtons => new System.Collections.Generic.List<Controls.EditorButton>((Item as RepositoryItemButtonEdit)?.Buttons ?? new Controls.EditorButtonCollection());
        public System.Collections.Generic.List<Controls.EditorButton> LeftButtons => new System.Collections.Generic.List<Controls.EditorButton>();
    }

    public class PopupBaseEditViewInfo : ButtonEditViewInfo { public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public class HyperLinkEditViewInfo : ButtonEditViewInfo
    {
        public HyperLinkEditViewInfo(RepositoryItem item) : base(item) { }
        public override Cursor GetMouseCursor(Point pt) => Cursors.Hand;
    }
    public class PictureEditViewInfo : BaseEditViewInfo { public PictureEditViewInfo(RepositoryItem item) : base(item) { } public Image Image { get; set; } }
    public class CheckEditViewInfo : BaseEditViewInfo { public CheckEditViewInfo(RepositoryItem item) : base(item) { } }
}
