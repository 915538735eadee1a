// Stand-in for DevExpress Utils.Drawing (not the real library): plain GDI+ written from what this project calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Wraps a Graphics for painting.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) { Graphics = e.Graphics; PaintArgs = e; }
        public GraphicsCache(DXPaintEventArgs e) { Graphics = e.Graphics; }
        public Graphics Graphics { get; }
        public PaintEventArgs PaintArgs { get; }
        public void FillRectangle(Brush brush, Rectangle r) => Graphics.FillRectangle(brush, r);
        public void FillRectangle(Color color, Rectangle r) { using (var b = new SolidBrush(color)) Graphics.FillRectangle(b, r); }
        public void DrawRectangle(Pen pen, Rectangle r) => Graphics.DrawRectangle(pen, r);
        public void DrawString(string s, Font font, Brush brush, Rectangle r, StringFormat f) => Graphics.DrawString(s, font, brush, r, f);
        public void DrawString(string s, Font font, Brush brush, Rectangle r) => Graphics.DrawString(s, font, brush, r);
        public void DrawString(string s, Font font, Brush brush, Rectangle r, StringFormatInfo f) => Graphics.DrawString(s, font, brush, r, f?.Value);
        public void DrawString(string s, Font font, Brush brush, RectangleF r, StringFormatInfo f) => Graphics.DrawString(s, font, brush, r, f?.Value);
        public void DrawString(string s, Font font, Brush brush, RectangleF r, StringFormat f) => Graphics.DrawString(s, font, brush, r, f);
        public void DrawString(string s, Font font, Brush brush, float x, float y) => Graphics.DrawString(s, font, brush, x, y);
        public void DrawString(string s, Font font, Brush brush, RectangleF r) => Graphics.DrawString(s, font, brush, r);
        public void DrawImage(Image image, Rectangle r) => Graphics.DrawImage(image, r);
        public void DrawImage(Image image, RectangleF r) => Graphics.DrawImage(image, r);
        /// <summary>
        /// Each call makes a new brush that this stub neither keeps nor frees, and Dispose is
        /// empty. DevExpress GraphicsCache keeps its brushes and pens in a cache and releases them
        /// itself, so callers there do not dispose them.
        /// </summary>
        public Brush GetSolidBrush(Color c) => new SolidBrush(c);
        public System.Drawing.Drawing2D.SmoothingMode SmoothingMode { get => Graphics.SmoothingMode; set => Graphics.SmoothingMode = value; }
        public void FillEllipse(Brush brush, Rectangle r) => Graphics.FillEllipse(brush, r);
        public void FillEllipse(Brush brush, RectangleF r) => Graphics.FillEllipse(brush, r);
        public void FillEllipse(Color color, RectangleF r) { using (var b = new SolidBrush(color)) Graphics.FillEllipse(b, r); }
        public void FillEllipse(Color color, Rectangle r) { using (var b = new SolidBrush(color)) Graphics.FillEllipse(b, r); }
        public void FillEllipse(float x, float y, float w, float h, Color color) { using (var b = new SolidBrush(color)) Graphics.FillEllipse(b, x, y, w, h); }
        public void DrawLine(Pen pen, Point a, Point b) => Graphics.DrawLine(pen, a, b);
        public void DrawLine(Point a, Point b, Color color, int width) { using (var p = new Pen(color, width)) Graphics.DrawLine(p, a, b); }
        public void DrawImageUnscaled(Image image, Point p) => Graphics.DrawImageUnscaled(image, p);
        public void DrawImageUnscaled(Image image, int x, int y) => Graphics.DrawImageUnscaled(image, x, y);
        public void DrawImageUnscaled(Image image, Rectangle r) => Graphics.DrawImageUnscaled(image, r);
        public void DrawSvgImage(Svg.SvgImage image, Rectangle r, Svg.SvgPalette palette = null) { if (image != null) Graphics.DrawImage(image.Render(r.Size, palette), r); }
        public void DrawSvgImage(Svg.SvgImage image, RectangleF r, Svg.SvgPalette palette = null) { if (image != null) Graphics.DrawImage(image.Render(Size.Ceiling(r.Size), palette), r); }
        public void DrawString(string s, Font font, Color color, Rectangle r, StringFormat f) { using (var b = new SolidBrush(color)) Graphics.DrawString(s, font, b, r, f); }
        public GraphicsPaint Paint { get; } = new GraphicsPaint();
        /// <summary>
        /// Like GetSolidBrush, this makes a new pen on every call, and nothing in the cache
        /// disposes it.
        /// </summary>
        public Pen GetPen(Color c) => new Pen(c);
        public void Dispose() { }

        /// <summary>The Graphics behind a GraphicsCache, Graphics or paint arguments.</summary>
        public static Graphics GraphicsOf(object o) => o is GraphicsCache c ? c.Graphics : o is Graphics g ? g : (o as PaintEventArgs)?.Graphics;
    }

    public class StringFormatInfo
    {
        public StringFormatInfo(StringFormat format) { Value = format; }
        public StringFormat Value { get; }
    }

    public class GraphicsPaint
    {
        public void DrawImage(Graphics g, Image image, Rectangle r) => g.DrawImage(image, r);
        public void DrawImage(Graphics g, Image image, Rectangle dest, Rectangle src, bool enabled) => g.DrawImage(image, dest, src, GraphicsUnit.Pixel);
        public void FillRectangle(Graphics g, Brush brush, Rectangle r) => g.FillRectangle(brush, r);
    }

    public class DXPaintEventArgs : EventArgs
    {
        public DXPaintEventArgs(PaintEventArgs e) { Graphics = e.Graphics; ClipRectangle = e.ClipRectangle; }
        public Graphics Graphics { get; }
        public Rectangle ClipRectangle { get; }
    }
}
