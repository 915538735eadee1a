// Stand-in for DevExpress Utils.Drawing painters (not the real library): plain GDI+ written from what this project calls.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
        public virtual void OffsetContent(int x, int y) { var b = Bounds; b.Offset(x, y); Bounds = b; }
    }

    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public StyleObjectInfoArgs() { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state = ObjectState.Normal) : base(cache, bounds, state) { SetAppearance(appearance); }
        public AppearanceObject Appearance { get; private set; } = new AppearanceObject();
        public void SetAppearance(AppearanceObject appearance) => Appearance = appearance ?? new AppearanceObject();
    }

    /// <summary>Draws an object into the bounds of its info arguments.</summary>
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e) { }
        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) => e.Bounds;
        public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) => Rectangle.Empty;
        public virtual Rectangle CalcObjectBounds(ObjectInfoArgs e) => e.Bounds;
        /// <summary>The outer bounds for client bounds (a one-pixel border here).</summary>
        public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e) { var r = e.Bounds; r.Inflate(1, 1); return r; }
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) { e.Cache = cache; painter?.DrawObject(e); }
    }

    /// <summary>An inner element drawn with an object (e.g. a column header's sort arrow).</summary>
    public class DrawElementInfo { public ObjectInfoArgs ElementInfo { get; set; } public bool Visible { get; set; } = true; }
    public class DrawElementInfoCollection : System.Collections.Generic.List<DrawElementInfo>
    {
        public void DrawObjects(ObjectInfoArgs info, GraphicsCache cache, Point offset) { }
    }
    /// <summary>Info of a sort arrow shape.</summary>
    public class SortedShapeObjectInfoArgs : ObjectInfoArgs { }
}
