// Stand-in for DevExpress Utils appearances (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.Utils
{
    /// <summary>Which appearance values are set.</summary>
    public class AppearanceOptions
    {
        public virtual bool UseBackColor { get; set; }
        public virtual bool UseForeColor { get; set; }
        public virtual bool UseBorderColor { get; set; }
        public virtual bool UseFont { get; set; }
        public virtual bool UseTextOptions { get; set; }
        public virtual bool UseImage { get; set; }
        public virtual void Assign(AppearanceOptions source)
        {
            if (source == null) return;
            UseBackColor = source.UseBackColor; UseForeColor = source.UseForeColor; UseBorderColor = source.UseBorderColor;
            UseFont = source.UseFont; UseTextOptions = source.UseTextOptions; UseImage = source.UseImage;
        }
    }

    public class TextOptions
    {
        public virtual HorzAlignment HAlignment { get; set; }
        public virtual VertAlignment VAlignment { get; set; }
        public virtual WordWrap WordWrap { get; set; }
        public virtual Trimming Trimming { get; set; }
        HKeyPrefix hotKeyPrefix;
        public virtual HKeyPrefix HotkeyPrefix { get => hotKeyPrefix; set => hotKeyPrefix = value; }
        public TextOptions() { }
        /// <summary>
        /// The owner is ignored here, so changing these options raises no Changed event on the
        /// appearance, unlike DevExpress, where text option changes notify the owning appearance.
        /// </summary>
        public TextOptions(AppearanceObject owner) { }
        public virtual void Assign(TextOptions source)
        {
            if (source == null) return;
            HAlignment = source.HAlignment; VAlignment = source.VAlignment; WordWrap = source.WordWrap; Trimming = source.Trimming; HotkeyPrefix = source.HotkeyPrefix;
        }

        /// <summary>A StringFormat that follows these options.</summary>
        public StringFormat GetStringFormat()
        {
            var sf = new StringFormat();
            sf.Alignment = HAlignment == HorzAlignment.Center ? StringAlignment.Center : HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            sf.LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (WordWrap == WordWrap.NoWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            switch (Trimming)
            {
                case Trimming.None: sf.Trimming = StringTrimming.None; break;
                case Trimming.Character: sf.Trimming = StringTrimming.Character; break;
                case Trimming.Word: sf.Trimming = StringTrimming.Word; break;
                case Trimming.EllipsisWord: sf.Trimming = StringTrimming.EllipsisWord; break;
                case Trimming.EllipsisPath: sf.Trimming = StringTrimming.EllipsisPath; break;
                default: sf.Trimming = StringTrimming.EllipsisCharacter; break;
            }
            sf.HotkeyPrefix = HotkeyPrefix == HKeyPrefix.Show ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
            return sf;
        }
    }

    /// <summary>Colours, font and text layout of an element; setting a value marks it as used.</summary>
    public class AppearanceObject : IDisposable
    {
        Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        Font font;
        Image image;
        AppearanceOptions options;
        TextOptions textOptions;
        public event EventHandler Changed;

        public AppearanceObject() { }
        public AppearanceObject(AppearanceObject parent) { ParentAppearance = parent; }
        public AppearanceObject ParentAppearance { get; set; }
        public string Name { get; set; }

        protected virtual AppearanceOptions CreateOptions() => new AppearanceOptions();
        protected virtual TextOptions CreateTextOptions() => new TextOptions(this);
        public AppearanceOptions Options => options ?? (options = CreateOptions());
        public TextOptions TextOptions => textOptions ?? (textOptions = CreateTextOptions());

        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; OnChanged(); } }
        public Font Font { get => font ?? ParentAppearance?.Font ?? System.Windows.Forms.Control.DefaultFont; set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public Image Image { get => image; set { image = value; Options.UseImage = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get; set; }
        public float FontSizeDelta { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public HorzAlignment HAlignment => TextOptions.HAlignment;
        public static Font DefaultFont { get; set; } = System.Windows.Forms.Control.DefaultFont;

        public Font GetFont() => Font;
        public Color GetForeColor() => ForeColor.IsEmpty ? (ParentAppearance?.GetForeColor() ?? SystemColors.ControlText) : ForeColor;
        public Color GetBackColor() => BackColor.IsEmpty ? (ParentAppearance?.GetBackColor() ?? SystemColors.Control) : BackColor;
        public Color GetBorderColor() => BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor;
        public StringFormat GetStringFormat() => TextOptions.GetStringFormat();
        /// <summary>
        /// The cache argument is ignored and a new brush is made on each call, which the caller
        /// then owns, unlike DevExpress, which takes the brush from the given cache.
        /// </summary>
        public Brush GetForeBrush(object cache = null) => new SolidBrush(GetForeColor());
        public Brush GetBackBrush(object cache = null) => new SolidBrush(GetBackColor());

        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor; borderColor = source.borderColor;
            font = source.font; image = source.image; GradientMode = source.GradientMode;
            Options.Assign(source.Options); TextOptions.Assign(source.TextOptions);
            OnChanged();
        }
        public virtual void Reset()
        {
            backColor = backColor2 = foreColor = borderColor = Color.Empty; font = null; image = null;
            options = null; textOptions = null; OnChanged();
        }
        public void Combine(AppearanceObject other)
        {
            if (other == null) return;
            if (!Options.UseBackColor && other.Options.UseBackColor) BackColor = other.BackColor;
            if (!Options.UseForeColor && other.Options.UseForeColor) ForeColor = other.ForeColor;
            if (!Options.UseFont && other.Options.UseFont) Font = other.Font;
        }
        public virtual AppearanceObject Clone() { var a = new AppearanceObject(); a.Assign(this); return a; }

        public void DrawString(object cache, string text, Rectangle bounds) => DrawString(cache, text, bounds, GetStringFormat());
        public void DrawString(object cache, string text, Rectangle bounds, StringFormat format)
        {
            var g = DevExpress.Utils.Drawing.GraphicsCache.GraphicsOf(cache);
            if (g == null) return;
            using (var b = new SolidBrush(GetForeColor())) g.DrawString(text ?? "", GetFont(), b, bounds, format);
        }
        public void DrawString(object cache, string text, Rectangle bounds, Brush foreBrush)
        {
            var g = DevExpress.Utils.Drawing.GraphicsCache.GraphicsOf(cache);
            if (g == null) return;
            using (var f = GetStringFormat()) g.DrawString(text ?? "", GetFont(), foreBrush, bounds, f);
        }
        public void DrawBackground(object cache, Rectangle bounds)
        {
            var g = DevExpress.Utils.Drawing.GraphicsCache.GraphicsOf(cache);
            if (g == null) return;
            using (var b = new SolidBrush(GetBackColor())) g.FillRectangle(b, bounds);
        }
        public void FillRectangle(object cache, Rectangle bounds) => DrawBackground(cache, bounds);
        public SizeF CalcTextSize(object cache, string text, int width)
        {
            var g = DevExpress.Utils.Drawing.GraphicsCache.GraphicsOf(cache);
            if (g != null) return g.MeasureString(text ?? "", GetFont(), width);
            return System.Windows.Forms.TextRenderer.MeasureText(text ?? "", GetFont(), new Size(width, int.MaxValue), System.Windows.Forms.TextFormatFlags.WordBreak);
        }
        public void Dispose() { }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject parent) : base(parent) { }
    }

    public class AppearanceDefault
    {
        public AppearanceDefault() { }
        public AppearanceDefault(Color foreColor, Color backColor) { ForeColor = foreColor; BackColor = backColor; }
        public AppearanceDefault(Color foreColor, Color backColor, HorzAlignment hAlignment) : this(foreColor, backColor) { HAlignment = hAlignment; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Named appearances of a control or view.</summary>
    public class BaseAppearanceCollection : IEnumerable<AppearanceObject>
    {
        readonly Dictionary<string, AppearanceObject> items = new Dictionary<string, AppearanceObject>();
        /// <summary>The appearance of the name (made on first use).</summary>
        protected AppearanceObject Get(string name) { if (!items.TryGetValue(name, out var a)) items[name] = a = new AppearanceObject { Name = name }; return a; }
        public AppearanceObject this[string name] => Get(name);
        public virtual void Assign(BaseAppearanceCollection source) { if (source == null) return; foreach (var kv in source.items) Get(kv.Key).Assign(kv.Value); }
        public IEnumerator<AppearanceObject> GetEnumerator() => items.Values.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
