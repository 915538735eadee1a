// Stand-in for DevExpress Utils options and DPI helpers (not the real library): plain .NET written from what this project calls.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Which parts of a layout are saved and restored.</summary>
    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();
        public string LayoutVersion { get; set; } = "";
        public virtual void Assign(OptionsLayoutBase options) { if (options != null) LayoutVersion = options.LayoutVersion; }
    }

    public class BaseOptions
    {
        public event EventHandler Changed;
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public virtual void Assign(BaseOptions options) { }
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GraphicsInfoArgs : ObjectInfoArgs
    {
        public GraphicsInfoArgs() { }
        public GraphicsInfoArgs(GraphicsCache cache, Rectangle bounds) { Cache = cache; Bounds = bounds; }
    }
}

namespace DevExpress.Utils.DPI.Internal
{
    public interface IScaleDpiProvider
    {
        float DpiScaleFactor { get; }
    }
}

namespace DevExpress.Utils
{
    /// <summary>Scales sizes by a factor (for high DPI).</summary>
    public class ScaleHelper
    {
        public ScaleHelper(SizeF factor) { Factor = factor; }
        public SizeF Factor { get; }
        public int ScaleHorizontal(int value) => (int)Math.Round(value * Factor.Width);
        public int ScaleVertical(int value) => (int)Math.Round(value * Factor.Height);
        public Size ScaleSize(Size s) => new Size(ScaleHorizontal(s.Width), ScaleVertical(s.Height));
    }
}

namespace DevExpress.Utils
{
    public delegate T Function<T>();
}
