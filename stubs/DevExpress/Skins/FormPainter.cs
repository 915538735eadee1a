// Stand-in for DevExpress Skins (not the real library): plain .NET written from what this project calls.
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;

namespace DevExpress.Skins
{
    public interface ISkinProvider { string SkinName { get; } }

    public class SkinPaddingEdges
    {
        public SkinPaddingEdges() { }
        public SkinPaddingEdges(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public SkinPaddingEdges(int all) : this(all, all, all, all) { }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int All { set { Left = Top = Right = Bottom = value; } }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
    }
}

namespace DevExpress.Skins.XtraForm
{
    /// <summary>Draws a form's frame; the plain forms keep the system frame and call it only for the painted parts.</summary>
    public enum FrameKind { Left, Top, Right, Bottom }

    public class FormPainter
    {
        public FormPainter(System.Windows.Forms.Control owner, ISkinProvider provider) { Owner = owner; Provider = provider; }
        public System.Windows.Forms.Control Owner { get; }
        public ISkinProvider Provider { get; }
        public virtual SkinPaddingEdges Margins => new SkinPaddingEdges();
        protected virtual bool IsDrawCaption => true;
        protected virtual Icon GetIcon() => (Owner as System.Windows.Forms.Form)?.Icon;
        protected virtual void DrawFrameCore(GraphicsCache cache, SkinElementInfo info, FrameKind kind) { }
        /// <summary>The caption bar: the top strip of the owner, one system caption high.</summary>
        protected ObjectInfoArgs GetCaptionInfo() => new ObjectInfoArgs { Bounds = new Rectangle(0, 0, Owner?.Width ?? 0, System.Windows.Forms.SystemInformation.CaptionHeight) };
        protected virtual void DrawBackground(GraphicsCache cache) { }
        public void DrawFrame(GraphicsCache cache, Rectangle bounds) { DrawBackground(cache); foreach (FrameKind k in System.Enum.GetValues(typeof(FrameKind))) DrawFrameCore(cache, new SkinElementInfo(new SkinElement(null, "Form" + k), bounds), k); }
    }
}
