// Stand-in for DevExpress Utils.Controls (not the real library): plain .NET written from what this project calls.
using System;
using System.Drawing;

namespace DevExpress.Utils.Controls
{
    /// <summary>A control that tells its layout its minimum and maximum size.</summary>
    public interface IXtraResizableControl
    {
        Size MinSize { get; }
        Size MaxSize { get; }
        bool IsCaptionVisible { get; }
        event EventHandler Changed;
    }
}

namespace DevExpress.Utils.Controls
{
    public static class DXCursors
    {
        public static System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor cursor) => cursor;
        public static System.Windows.Forms.Cursor GetCursor(System.Windows.Forms.Cursor cursor, LookAndFeel.UserLookAndFeel lookAndFeel, System.Windows.Forms.Control control) => cursor;
    }
}
