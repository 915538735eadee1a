// Stand-in for DevExpress XtraGrid scrolling (not the real library): plain WinForms written from what this project calls.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Scrolling
{
    /// <summary>The scroll bars of a view; the DataGridView draws its own, this keeps their sizes.</summary>
    public class ScrollInfo
    {
        DevExpress.XtraEditors.VScrollBar vscroll;
        public ScrollInfo(BaseView view) { View = view; }
        public BaseView View { get; }
        public DevExpress.XtraEditors.VScrollBar VScroll => vscroll ?? (vscroll = CreateVScroll());
        protected virtual VCrkScrollBar CreateVScroll() => new VCrkScrollBar(this);
        protected virtual HCrkScrollBar CreateHScroll() => new HCrkScrollBar(this);
        public virtual int VScrollSize => System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
        public virtual int HScrollSize => System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
        protected virtual int HScrollHeight => HScrollSize;
    }
    public class VCrkScrollBar : DevExpress.XtraEditors.VScrollBar
    {
        public VCrkScrollBar(ScrollInfo scrollInfo) { ScrollInfo = scrollInfo; }
        public ScrollInfo ScrollInfo { get; }
    }
    public class HCrkScrollBar : DevExpress.XtraEditors.HScrollBar
    {
        public HCrkScrollBar(ScrollInfo scrollInfo) { ScrollInfo = scrollInfo; }
        public ScrollInfo ScrollInfo { get; }
    }
}
