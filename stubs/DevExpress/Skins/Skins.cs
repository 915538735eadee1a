// Stand-in for DevExpress Skins (not the real library): plain .NET written from what this project calls.
// The plain skin takes its colours from the system colours; elements are made on first use.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.Skins
{
    public enum SkinProductId { Common, Editors, Bars, Ribbon, Grid, Tab, Form, Docking, NavBar, NavPane, Layout, Dashboard }

    public class SkinColor
    {
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color BackColor2 { get; set; } = SystemColors.Control;
        public Color SolidImageCenterColor { get; set; } = SystemColors.Control;
        public Color GetForeColor() => ForeColor;
        public Color GetBackColor() => BackColor;
    }
    public class SkinBorder
    {
        public Color All { get; set; } = SystemColors.ControlDark;
        public Color Left { get => All; set => All = value; }
        public Color Top { get => All; set => All = value; }
        public Color Right { get => All; set => All = value; }
        public Color Bottom { get => All; set => All = value; }
        public SkinPaddingEdges Thin { get; } = new SkinPaddingEdges(1);
    }
    public class SkinImage
    {
        // The plain skin draws no images: an element's image is an empty glyph of the usual 14 px size.
        public Image Image { get; set; } = new Bitmap(14, 14);
        public int ImageCount { get; set; } = 1;
        public ImageCollection GetImages() { var c = new ImageCollection(); c.AddImage(Image ?? new Bitmap(16, 16)); return c; }
    }

    public class SkinElement
    {
        public SkinElement(Skin owner, string name) { Owner = owner; ElementName = name; }
        public Skin Owner { get; }
        public string ElementName { get; }
        public SkinColor Color { get; } = new SkinColor();
        public SkinBorder Border { get; } = new SkinBorder();
        public SkinPaddingEdges ContentMargins { get; } = new SkinPaddingEdges(2);
        public SkinImage Image { get; } = new SkinImage();
        public SkinImage Glyph { get; } = new SkinImage();
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public Size Size { get; set; }
        public bool IsEmpty => false;
        public Color GetForeColor(ISkinProvider provider = null) => Color.ForeColor;
        public static implicit operator SkinElementInfo(SkinElement e) => new SkinElementInfo(e);
    }

    public class SkinElementInfo : Utils.Drawing.ObjectInfoArgs
    {
        public SkinElementInfo(SkinElement element) { Element = element; }
        public SkinElementInfo(SkinElement element, Rectangle bounds) : this(element) { Bounds = bounds; }
        public SkinElement Element { get; set; }
        public int ImageIndex { get; set; }
        public int GlyphIndex { get; set; }
        public SkinImage Image => Element?.Image;
    }

    public class SkinColors : Dictionary<object, Color>
    {
        public Color GetColor(string name) => GetColor(name, Color.Empty);
        public Color GetColor(string name, Color defaultColor) => TryGetValue(name, out var c) ? c : defaultColor;
        public new Color this[object name] { get => TryGetValue(name, out var c) ? c : (string)name == "ReadOnly" ? SystemColors.Control : Color.Empty; set => base[name] = value; }
    }

    public class SvgPaletteColor { public string Name { get; set; } public Color Value { get; set; } }
    public class SkinSvgPalette { public string Name { get; set; } public List<SvgPaletteColor> Colors { get; } = new List<SvgPaletteColor>(); }
    public class SkinSvgPalettes : Dictionary<string, SkinSvgPalette>
    {
        public new SkinSvgPalette this[string name] { get { if (!TryGetValue(name ?? "", out var p)) base[name ?? ""] = p = new SkinSvgPalette { Name = name }; return p; } }
        public SkinSvgPalette DefaultPalette => this[""];
    }

    /// <summary>A named set of elements and colours.</summary>
    public class Skin
    {
        readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();
        public Skin(string name) { Name = name; }
        public string Name { get; }
        /// <summary>
        /// An unknown element name is added as a new, blank element here, so this never gives null,
        /// unlike DevExpress, where a skin without that element gives null.
        /// </summary>
        public SkinElement this[string name] { get { if (!elements.TryGetValue(name ?? "", out var e)) elements[name ?? ""] = e = new SkinElement(this, name); return e; } }
        public SkinColors Colors { get; } = new SkinColors();
        public SkinSvgPalettes SvgPalettes { get; } = new SkinSvgPalettes();
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();
        public Color TranslateColor(Color color) => color;
        public static string DefaultSkinPaletteName => "";
        public Color GetSystemColor(Color color) => color;
    }

    /// <summary>Keeps one plain skin per product.</summary>
    public class SkinManager
    {
        static SkinManager defaultManager;
        readonly Dictionary<SkinProductId, Skin> skins = new Dictionary<SkinProductId, Skin>();
        public static SkinManager Default => defaultManager ?? (defaultManager = new SkinManager());
        public static bool AllowFormSkins { get; private set; }
        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, which registers the skins held in the
        /// given assembly.
        /// </summary>
        public void RegisterAssembly(System.Reflection.Assembly assembly) { }
        public static void EnableFormSkins() => AllowFormSkins = true;
        /// <summary>
        /// Turns form skins on whatever the operating system, unlike DevExpress, which leaves them
        /// off on Windows Vista.
        /// </summary>
        public static void EnableFormSkinsIfNotVista() => AllowFormSkins = true;
        public static void DisableFormSkins() => AllowFormSkins = false;
        /// <summary>
        /// Skins are kept per product only: the provider's skin name is read only on the first call
        /// for a product, so later calls for another skin get that same Skin, unlike DevExpress,
        /// where the skin follows the provider's active skin.
        /// </summary>
        public Skin GetSkin(SkinProductId product, ISkinProvider provider) { if (!skins.TryGetValue(product, out var s)) skins[product] = s = new Skin(provider?.SkinName ?? "DevExpress Style"); return s; }
        public static SkinElement GetSkinElement(SkinProductId product, ISkinProvider provider, string elementName) => Default.GetSkin(product, provider)[elementName];
    }

    public static class CommonSkins
    {
        public const string SkinTextBorder = "TextBorder", SkinLabel = "Label", SkinGroupPanel = "GroupPanel", SkinButton = "Button", SkinForm = "Form", SkinToolTipWindow = "ToolTipWindow";
        public static Skin GetSkin(ISkinProvider provider) => SkinManager.Default.GetSkin(SkinProductId.Common, provider);
    }
    public static class EditorsSkins
    {
        public const string SkinTextBox = "TextBox", SkinHyperlinkTextColor = "HyperLinkTextColor", SkinCheckBox = "CheckBox", SkinComboButton = "ComboButton", SkinToggleSwitch = "ToggleSwitch", SkinToggleSwitchThumb = "ToggleSwitchThumb", SkinProgressBorder = "ProgressBorder";
        public static Skin GetSkin(ISkinProvider provider) => SkinManager.Default.GetSkin(SkinProductId.Editors, provider);
    }
    public static class TabSkins
    {
        public const string SkinTabPane = "TabPane", SkinTabHeader = "TabHeader";
        public static Skin GetSkin(ISkinProvider provider) => SkinManager.Default.GetSkin(SkinProductId.Tab, provider);
    }

    /// <summary>The screen's scale factor (1 at 96 dpi).</summary>
    public class DpiProvider
    {
        static DpiProvider defaultProvider;
        public static DpiProvider Default => defaultProvider ?? (defaultProvider = new DpiProvider());
        public float DpiScaleFactor
        {
            get
            {
                try { using (var g = Graphics.FromHwnd(IntPtr.Zero)) return g.DpiX / 96f; }
                catch (Exception) { return 1f; }
            }
        }
    }

    public static class SvgPaletteHelper
    {
        public static Utils.Svg.SvgPalette GetSvgPalette(ISkinProvider provider, Utils.Drawing.ObjectState state) => new Utils.Svg.SvgPalette();
    }
}
