// Stand-in for DevExpress Utils.Svg (not the real library): plain .NET written from what this project calls.
// An svg image keeps its XML; rendering draws its basic shapes with GDI+ into a plain bitmap.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Utils.Svg
{
    public class SvgElement
    {
        internal SvgElement(XElement x) { Xml = x; }
        internal XElement Xml { get; }
        public string Id => (string)Xml.Attribute("id");
        public string Name => Xml.Name.LocalName;
    }

    /// <summary>
    /// Empty in this stub, so it carries no colors, unlike the DevExpress palette that holds named
    /// colors for recoloring.
    /// </summary>
    public class SvgPalette { }

    public class SvgImage
    {
        readonly XDocument doc;
        public SvgImage(XDocument doc) { this.doc = doc; }
        public SvgImage(Stream stream) : this(XDocument.Load(stream)) { }
        public static SvgImage FromStream(Stream stream) => new SvgImage(stream);
        public static SvgImage FromFile(string path) { using (var s = File.OpenRead(path)) return new SvgImage(s); }
        public static implicit operator SvgImage(byte[] data) => data == null ? null : new SvgImage(new MemoryStream(data));

        XElement Root => doc.Root;
        static double Num(string s, double d = 0)
        {
            if (string.IsNullOrEmpty(s)) return d;
            s = new string(s.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-' || c == 'e' || c == 'E').ToArray());
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : d;
        }
        public double Width => Num((string)Root.Attribute("width"), ViewBox.Width);
        public double Height => Num((string)Root.Attribute("height"), ViewBox.Height);
        RectangleF ViewBox
        {
            get
            {
                var vb = ((string)Root.Attribute("viewBox"))?.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (vb != null && vb.Length == 4) return new RectangleF((float)Num(vb[0]), (float)Num(vb[1]), (float)Num(vb[2]), (float)Num(vb[3]));
                return new RectangleF(0, 0, (float)Num((string)Root.Attribute("width"), 32), (float)Num((string)Root.Attribute("height"), 32));
            }
        }

        /// <summary>A copy whose elements' style values (keys "Fill", "Stroke", ...) the action may change.</summary>
        public SvgImage Clone(Action<SvgElement, Hashtable> changeStyle)
        {
            var copy = new XDocument(doc);
            if (changeStyle != null)
                foreach (var e in copy.Descendants().Where(IsShape).ToList())
                {
                    var h = new Hashtable();
                    foreach (var a in new[] { "fill", "stroke", "opacity" })
                        if (e.Attribute(a) != null) h[char.ToUpperInvariant(a[0]) + a.Substring(1)] = (string)e.Attribute(a);
                    changeStyle(new SvgElement(e), h);
                    foreach (DictionaryEntry kv in h) e.SetAttributeValue(((string)kv.Key).ToLowerInvariant(), kv.Value?.ToString());
                }
            return new SvgImage(copy);
        }
        public SvgImage Clone() => Clone(null);

        static bool IsShape(XElement e) => new[] { "path", "rect", "circle", "ellipse", "polygon", "polyline", "line" }.Contains(e.Name.LocalName);

        /// <summary>
        /// The palette, useCache and autoSize arguments are ignored in this stub, whereas in
        /// DevExpress a palette recolors the image; here the drawing is only stretched to the size
        /// over the viewBox.
        /// </summary>
        public Image Render(Size size, SvgPalette palette = null, DefaultBoolean useCache = DefaultBoolean.Default, DefaultBoolean autoSize = DefaultBoolean.Default) => Render(size.Width, size.Height);
        public Image Render(SvgPalette palette) => Render((int)Math.Max(1, Width), (int)Math.Max(1, Height));
        public Image Render() => Render(null);

        /// <summary>
        /// Only path, rect, circle, ellipse, polygon, polyline and line elements are drawn here;
        /// transform attributes and gradient paints (a url fill gives no paint) are skipped, though
        /// DevExpress renders them.
        /// </summary>
        Image Render(int w, int h)
        {
            var bmp = new Bitmap(Math.Max(1, w), Math.Max(1, h));
            using (var g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var vb = ViewBox;
                if (vb.Width > 0 && vb.Height > 0) { g.ScaleTransform(w / vb.Width, h / vb.Height); g.TranslateTransform(-vb.X, -vb.Y); }
                foreach (var e in Root.Descendants().Where(IsShape)) DrawShape(g, e);
            }
            return bmp;
        }

        static Color? Paint(XElement e, string name, string fallback)
        {
            string v = null;
            for (var x = e; x != null && v == null; x = x.Parent) v = (string)x.Attribute(name) ?? StyleValue(x, name);
            v = v ?? fallback;
            if (v == null || v == "none" || v.StartsWith("url")) return null;
            try { return ColorTranslator.FromHtml(v); } catch { return null; }
        }
        static string StyleValue(XElement e, string name) =>
            ((string)e.Attribute("style"))?.Split(';').Select(p => p.Split(':')).Where(p => p.Length == 2 && p[0].Trim() == name).Select(p => p[1].Trim()).FirstOrDefault();

        static void DrawShape(Graphics g, XElement e)
        {
            string A(string n) => (string)e.Attribute(n);
            float F(string n) => (float)Num(A(n));
            using (var path = new GraphicsPath())
            {
                switch (e.Name.LocalName)
                {
                    case "rect": path.AddRectangle(new RectangleF(F("x"), F("y"), F("width"), F("height"))); break;
                    case "circle": path.AddEllipse(F("cx") - F("r"), F("cy") - F("r"), 2 * F("r"), 2 * F("r")); break;
                    case "ellipse": path.AddEllipse(F("cx") - F("rx"), F("cy") - F("ry"), 2 * F("rx"), 2 * F("ry")); break;
                    case "line": path.AddLine(F("x1"), F("y1"), F("x2"), F("y2")); break;
                    case "polygon":
                    case "polyline":
                        var n = Numbers(A("points"));
                        var pts = Enumerable.Range(0, n.Length / 2).Select(i => new PointF(n[2 * i], n[2 * i + 1])).ToArray();
                        if (pts.Length > 1) { if (e.Name.LocalName == "polygon") path.AddPolygon(pts); else path.AddLines(pts); }
                        break;
                    case "path": AddPath(path, A("d") ?? ""); break;
                }
                var fill = Paint(e, "fill", e.Name.LocalName == "line" || e.Name.LocalName == "polyline" ? "none" : "#000000");
                if (fill != null) using (var b = new SolidBrush(fill.Value)) g.FillPath(b, path);
                var stroke = Paint(e, "stroke", null);
                if (stroke != null) using (var p = new Pen(stroke.Value, (float)Num(A("stroke-width"), 1))) g.DrawPath(p, path);
            }
        }

        static float[] Numbers(string s) =>
            System.Text.RegularExpressions.Regex.Matches(s ?? "", @"-?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>Adds the commands M, L, H, V, C, S, Q, Z (absolute and relative) of path data; arcs become lines.</summary>
        static void AddPath(GraphicsPath path, string d)
        {
            var tokens = System.Text.RegularExpressions.Regex.Matches(d, @"[A-Za-z]|-?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value).ToList();
            PointF cur = PointF.Empty, start = PointF.Empty, lastCtrl = PointF.Empty;
            char cmd = 'M'; int i = 0;
            float N() => float.Parse(tokens[i++], CultureInfo.InvariantCulture);
            while (i < tokens.Count)
            {
                if (char.IsLetter(tokens[i][0])) cmd = tokens[i++][0];
                bool rel = char.IsLower(cmd);
                PointF P(float x, float y) => rel ? new PointF(cur.X + x, cur.Y + y) : new PointF(x, y);
                try
                {
                    switch (char.ToUpperInvariant(cmd))
                    {
                        case 'M': cur = start = P(N(), N()); path.StartFigure(); cmd = rel ? 'l' : 'L'; break;
                        case 'L': { var p = P(N(), N()); path.AddLine(cur, p); cur = p; break; }
                        case 'H': { var x = N(); var p = new PointF(rel ? cur.X + x : x, cur.Y); path.AddLine(cur, p); cur = p; break; }
                        case 'V': { var y = N(); var p = new PointF(cur.X, rel ? cur.Y + y : y); path.AddLine(cur, p); cur = p; break; }
                        case 'C': { var c1 = P(N(), N()); var c2 = P(N(), N()); var p = P(N(), N()); path.AddBezier(cur, c1, c2, p); lastCtrl = c2; cur = p; break; }
                        case 'S': { var c1 = new PointF(2 * cur.X - lastCtrl.X, 2 * cur.Y - lastCtrl.Y); var c2 = P(N(), N()); var p = P(N(), N()); path.AddBezier(cur, c1, c2, p); lastCtrl = c2; cur = p; break; }
                        case 'Q': { var c = P(N(), N()); var p = P(N(), N()); path.AddBezier(cur, new PointF(cur.X + 2f / 3 * (c.X - cur.X), cur.Y + 2f / 3 * (c.Y - cur.Y)), new PointF(p.X + 2f / 3 * (c.X - p.X), p.Y + 2f / 3 * (c.Y - p.Y)), p); cur = p; break; }
                        case 'A': { N(); N(); N(); N(); N(); var p = P(N(), N()); path.AddLine(cur, p); cur = p; break; }
                        case 'Z': path.CloseFigure(); cur = start; break;
                        default: i++; break;
                    }
                }
                catch (ArgumentOutOfRangeException) { break; }
            }
        }
    }

    /// <summary>An svg image that can be drawn at a size.</summary>
    public class SvgBitmap
    {
        public SvgBitmap(SvgImage image) { SvgImage = image; }
        public SvgImage SvgImage { get; }
        public static implicit operator SvgImage(SvgBitmap bitmap) => bitmap?.SvgImage;
        public static SvgBitmap FromStream(Stream stream) => new SvgBitmap(new SvgImage(stream));
        public static SvgBitmap FromFile(string path) => new SvgBitmap(SvgImage.FromFile(path));
        public Image Render(SvgPalette palette = null) => SvgImage.Render(palette);
        public Image Render(Size size, SvgPalette palette = null, DefaultBoolean useCache = DefaultBoolean.Default, DefaultBoolean autoSize = DefaultBoolean.Default) => SvgImage.Render(size, palette, useCache, autoSize);
        public Image Render(SvgPalette palette, double scale) => SvgImage.Render(new Size((int)(SvgImage.Width * scale), (int)(SvgImage.Height * scale)), palette);
    }
}
