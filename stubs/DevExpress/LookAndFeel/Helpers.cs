// Stand-in for DevExpress LookAndFeel helpers, masks and drawing helpers (not the real library): plain .NET written from what this project calls.
using System;
using System.Drawing;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelChangeReason { Unknown, SkinChanged, StyleChanged, PaletteChanged, FullReset }
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
    public class LookAndFeelChangedEventArgs : EventArgs
    {
        public LookAndFeelChangedEventArgs(LookAndFeelChangeReason reason) { Reason = reason; }
        public LookAndFeelChangeReason Reason { get; }
    }
}

namespace DevExpress.LookAndFeel.Helpers
{
    public class ContainerUserLookAndFeel : UserLookAndFeel { public ContainerUserLookAndFeel(object owner) : base(owner) { } }
}

namespace DevExpress.Data.Mask.Internal
{
    public static class BaseDateTimeMaskManager { public static bool DoNotClearValueOnInsertAfterSelectAll { get; set; } }
}

namespace DevExpress.Utils.Drawing.Helpers
{
    public class Win32SubclasserException : Exception { public static bool Allow { get; set; } = true; }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>A shared Graphics for measuring outside paint events.</summary>
    public class GraphicsInfo
    {
        public static GraphicsInfo Default { get; } = new GraphicsInfo();
        Bitmap bitmap;
        int count;
        public Graphics Graphics { get; private set; }
        public Graphics AddGraphics(Graphics g)
        {
            if (count++ == 0) Graphics = g ?? Graphics.FromImage(bitmap = new Bitmap(1, 1));
            return Graphics;
        }
        public void ReleaseGraphics()
        {
            if (count == 0 || --count > 0) return;
            if (bitmap != null) { Graphics.Dispose(); bitmap.Dispose(); bitmap = null; }
            Graphics = null;
        }
    }
}
