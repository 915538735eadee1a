// Stand-in for DevExpress XtraBars Navigation, FluentDesignSystem and small XtraBars namespaces (not the real library):
// plain WinForms written from what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.Styles;
using DevExpress.XtraBars.ViewInfo;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle { Group, Item }
    public enum HeaderElementType { Image, Text, HeaderControl, ContextButtons }
    public enum ScrollBarMode { Default, Auto, Touch, Hidden }

    public class HeaderElementInfo
    {
        public HeaderElementInfo(HeaderElementType type) { ElementType = type; }
        public HeaderElementType ElementType { get; }
    }

    public class HeaderElementInfoCollection : List<HeaderElementInfo>
    {
        public void AddRange(HeaderElementInfo[] infos) => base.AddRange(infos);
    }

    public class AccordionElementImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public DevExpress.Utils.SvgImageColorizationMode SvgImageColorizationMode { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public class AccordionElementStateAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class AccordionControlAppearances
    {
        public AppearanceObject AccordionControl { get; } = new AppearanceObject();
        public AccordionElementStateAppearances Group { get; } = new AccordionElementStateAppearances();
        public AccordionElementStateAppearances Item { get; } = new AccordionElementStateAppearances();
        public AppearanceObject Hint { get; } = new AppearanceObject();
    }

    public class AccordionControlElementCollection : List<AccordionControlElement>
    {
        readonly AccordionControl owner;
        public AccordionControlElementCollection() { }
        internal AccordionControlElementCollection(AccordionControl owner) { this.owner = owner; }
        public void AddRange(AccordionControlElement[] elements) { foreach (var element in elements) element.Owner = owner; base.AddRange(elements); }
    }

    /// <summary>One entry of an accordion: a header (group or item) that can be clicked.</summary>
    public class AccordionControlElement : Component
    {
        public AccordionControlElement() { }
        public AccordionControlElement(ElementStyle style) { Style = style; }
        public string Name { get; set; }
        string text;
        internal AccordionControl Owner { get; set; }
        /// <summary>A new text is drawn at once, as the real control draws a changed element again.</summary>
        public string Text { get => text; set { text = value; Owner?.Invalidate(); } }
        public object Tag { get; set; }
        public ElementStyle Style { get; set; } = ElementStyle.Group;
        public int Height { get; set; }
        public bool Expanded { get; set; }
        public bool Visible { get; set; } = true;
        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();
        public HeaderElementInfoCollection HeaderTemplate { get; } = new HeaderElementInfoCollection();
        public AccordionElementImageOptions ImageOptions { get; } = new AccordionElementImageOptions();
        public AccordionElementStateAppearances Appearance { get; } = new AccordionElementStateAppearances();
        public event EventHandler Click;
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class AccordionOptionsMinimizing
    {
        public int NormalWidth { get; set; }
        public bool AllowMinimizeMode { get; set; }
    }

    public class AccordionElementBaseViewInfo
    {
        public AccordionElementBaseViewInfo(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
        public Rectangle HeaderBounds { get; set; }
        public Rectangle TextBounds { get; set; }
        public Rectangle ImageBounds { get; set; }
        public Image Image { get; set; }
    }

    public class AccordionControlViewInfo
    {
        private readonly AccordionControl owner;
        internal AccordionControlViewInfo(AccordionControl owner)
        {
            this.owner = owner;
            Bounds = owner.ClientRectangle;
            int y = 0;
            // Only the top-level elements are laid out, one header under another. Their child
            // Elements are never shown and Expanded changes nothing. In DevExpress, an expanded
            // group lists its items below its header.
            foreach (var element in owner.Elements.Where(e => e.Visible))
            {
                int height = element.Height > 0 ? element.Height : owner.Font.Height + 12;
                var header = new Rectangle(0, y, Bounds.Width, height);
                // An svg image is drawn at its SvgImageSize (its own size when none is given).
                var options = element.ImageOptions;
                var image = options.Image ?? (options.SvgImage == null ? null : options.SvgImageSize.IsEmpty ? options.SvgImage.Render() : options.SvgImage.Render(options.SvgImageSize));
                var imageBounds = image == null ? Rectangle.Empty : new Rectangle(4, y + (height - image.Height) / 2, image.Width, image.Height);
                ElementsInfo.Add(new AccordionElementBaseViewInfo(element)
                {
                    HeaderBounds = header,
                    Image = image,
                    ImageBounds = imageBounds,
                    TextBounds = new Rectangle(imageBounds.Right + 4, y, Bounds.Width - imageBounds.Right - 8, height)
                });
                y += height;
            }
        }
        public Rectangle Bounds { get; }
        public List<AccordionElementBaseViewInfo> ElementsInfo { get; } = new List<AccordionElementBaseViewInfo>();
        public AccordionElementBaseViewInfo GetElementInfo(AccordionControlElement element) => ElementsInfo.FirstOrDefault(i => i.Element == element);
    }

    public class CustomDrawElementEventArgs : EventArgs
    {
        public CustomDrawElementEventArgs(GraphicsCache cache, AccordionElementBaseViewInfo info, AppearanceObject appearance)
        {
            Cache = cache;
            ObjectInfo = info;
            Appearance = appearance;
        }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public AccordionElementBaseViewInfo ObjectInfo { get; }
        public AccordionControlElement Element => ObjectInfo.Element;
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawElementEventHandler(object sender, CustomDrawElementEventArgs e);

    /// <summary>A side panel listing its elements as clickable headers.</summary>
    [ToolboxItem(false)]
    public class AccordionControl : Control, ISupportInitialize
    {
        public AccordionControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Elements = new AccordionControlElementCollection(this);
        }
        public AccordionControlElementCollection Elements { get; }
        public AccordionControlAppearances Appearance { get; } = new AccordionControlAppearances();
        /// <summary>
        /// These options are only stored: this stub has no minimized mode.
        /// </summary>
        public AccordionOptionsMinimizing OptionsMinimizing { get; } = new AccordionOptionsMinimizing();
        /// <summary>
        /// ShowToolTips, the expand-button and header-click options and ScrollBarMode are only
        /// stored in this stub. No tooltips, expand buttons or scroll bar appear, and a click never
        /// expands a group, unlike in the DevExpress control.
        /// </summary>
        public bool ShowToolTips { get; set; } = true;
        public bool ShowItemExpandButtons { get; set; } = true;
        public bool ShowGroupExpandButtons { get; set; } = true;
        public bool ExpandItemOnHeaderClick { get; set; } = true;
        public bool ExpandGroupOnHeaderClick { get; set; } = true;
        public ScrollBarMode ScrollBarMode { get; set; }
        public AccordionControlElement SelectedElement { get; set; }
        public event CustomDrawElementEventHandler CustomDrawElement;
        public event EventHandler<ElementClickEventArgs> ElementClick;

        public object GetViewInfo() => new AccordionControlViewInfo(this);
        public void BeginInit() { }
        public void EndInit() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var back = Appearance.AccordionControl.BackColor;
            e.Graphics.Clear(back.IsEmpty ? BackColor : back);
            var viewInfo = new AccordionControlViewInfo(this);
            using (var cache = new GraphicsCache(e.Graphics))
            {
                foreach (var info in viewInfo.ElementsInfo)
                {
                    // The element's own appearance, what it leaves empty taken from the control's (its kind's, then its own) and colours.
                    var appearance = info.Element.Appearance.Normal.Clone();
                    appearance.Combine(info.Element.Style == ElementStyle.Group ? Appearance.Group.Normal : Appearance.Item.Normal);
                    appearance.Combine(Appearance.AccordionControl);
                    if (!appearance.Options.UseForeColor) appearance.ForeColor = ForeColor;
                    var args = new CustomDrawElementEventArgs(cache, info, appearance);
                    CustomDrawElement?.Invoke(this, args);
                    if (args.Handled) continue;
                    if (info.Image != null) e.Graphics.DrawImage(info.Image, info.ImageBounds);
                    TextRenderer.DrawText(e.Graphics, info.Element.Text, appearance.Font ?? Font, info.TextBounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var hit = new AccordionControlViewInfo(this).ElementsInfo.FirstOrDefault(i => i.HeaderBounds.Contains(e.Location));
            if (hit == null) return;
            // Setting SelectedElement draws no highlight in this stub, while DevExpress marks the
            // selected item.
            SelectedElement = hit.Element;
            hit.Element.RaiseClick();
            ElementClick?.Invoke(this, new ElementClickEventArgs(hit.Element));
        }
    }

    public class ElementClickEventArgs : EventArgs
    {
        public ElementClickEventArgs(AccordionControlElement element) { Element = element; }
        public AccordionControlElement Element { get; }
    }
}

namespace DevExpress.XtraBars.ToolbarForm
{
    public class ToolbarFormControlViewInfo : CustomControlViewInfo
    {
        public ToolbarFormControlViewInfo(BarManager manager, BarDrawParameters parameters, Controls.CustomControl owner) : base(manager, parameters, owner) { }
        public LinkInfoProvider LinkInfoProvider
        {
            get
            {
                var control = Owner as FluentDesignSystem.FluentDesignFormControl;
                var helpers = new Utils.BarManagerHelpers(Manager);
                var infos = control == null ? Enumerable.Empty<BarLinkViewInfo>() : control.TitleItemLinks.Select(l => helpers.CreateLinkViewInfo(l));
                return new LinkInfoProvider(infos);
            }
        }
    }

    public class ToolbarFormControlPainter : CustomPainter
    {
        public ToolbarFormControlPainter(BarManagerPaintStyle paintStyle) : base(paintStyle) { }
        protected virtual void DrawFormCaption(GraphicsCache cache, ToolbarFormControlViewInfo info)
        {
            var form = info.Owner?.FindForm();
            if (form == null) return;
            TextRenderer.DrawText(cache.Graphics, form.Text, SystemFonts.CaptionFont, info.Owner.ClientRectangle, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
        }
    }
}

namespace DevExpress.XtraBars.FluentDesignSystem
{
    using DevExpress.XtraBars.ToolbarForm;

    /// <summary>A form with a title bar control and a content container.</summary>
    public class FluentDesignForm : DevExpress.XtraEditors.XtraForm
    {
        private FluentDesignFormControl control;
        public FluentDesignForm() { }
        /// <summary>
        /// Only stored: no acrylic backdrop is ever drawn, unlike the DevExpress fluent form, which
        /// blurs what lies behind it where Windows supports that.
        /// </summary>
        public bool EnableAcrylicAccent { get; set; } = true;
        /// <summary>Whether the caption text is drawn in the title bar.</summary>
        public bool ShowText { get; set; } = true;
        public FluentDesignFormControl FluentDesignFormControl
        {
            get => control;
            set { control = value; if (value != null && !Controls.Contains(value)) Controls.Add(value); }
        }
        public FluentDesignFormContainer ControlContainer { get; set; }
        public AccordionControl NavigationControl { get; set; }
    }

    /// <summary>Lists the skins that fluent forms may use.</summary>
    public static class FluentDesignFormCompatibleSkins
    {
        public static List<string> Skins { get; } = new List<string>();
    }

    [ToolboxItem(false)]
    public class FluentDesignFormContainer : Panel
    {
        public FluentDesignFormContainer() { }
    }

    /// <summary>The title bar of a fluent form: shows its title links as a ToolStrip.</summary>
    [ToolboxItem(false)]
    public class FluentDesignFormControl : Controls.CustomControl, ISupportInitialize
    {
        private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
        public FluentDesignFormControl()
        {
            Dock = DockStyle.Top;
            Height = 31;
            Controls.Add(strip);
            TitleItemLinks.CollectionChanged += (s, e) => Rebuild();
            strip.Paint += (s, e) => PaintTitle(e);
        }
        public FluentDesignForm FluentDesignForm { get; set; }
        public BarItemLinkCollection TitleItemLinks { get; } = new BarItemLinkCollection(null);
        public BarItems Items => (Manager ?? (Manager = new BarManager())).Items;
        public void BeginInit() { }
        public void EndInit() => Rebuild();

        private void Rebuild()
        {
            foreach (ToolStripItem old in strip.Items.Cast<ToolStripItem>().ToList()) old.Dispose();
            strip.Items.Clear();
            BarManager.FillToolStrip(strip.Items, TitleItemLinks, false);
        }

        protected virtual CustomViewInfo CreateViewInfo()
        {
            var helpers = new Utils.BarManagerHelpers(Manager);
            return new FluentDesignFormControlViewInfo(Manager, helpers.PaintStyle.DrawParameters, this);
        }

        private void PaintTitle(PaintEventArgs e)
        {
            var info = CreateViewInfo();
            if (info?.Painter == null) return;
            info.Bounds = ClientRectangle;
            using (var cache = new GraphicsCache(e.Graphics))
                info.Painter.Draw(new GraphicsInfoArgs(cache, ClientRectangle), info, null);
        }
    }

    public class FluentDesignFormControlViewInfo : ToolbarFormControlViewInfo
    {
        public FluentDesignFormControlViewInfo(BarManager manager, BarDrawParameters param, Controls.CustomControl owner) : base(manager, param, owner) { }
    }

    public class FluentDesignFormControlPainter : ToolbarFormControlPainter
    {
        public FluentDesignFormControlPainter(BarManagerPaintStyle paintStyle) : base(paintStyle) { }
        /// <summary>
        /// Draws nothing here, so the ToolStrip alone shows the title links. The DevExpress painter
        /// draws the whole title bar.
        /// </summary>
        public override void Draw(GraphicsInfoArgs e, CustomViewInfo info, object sourceInfo) { }
    }

    /// <summary>Border painter of fluent forms; the icon comes from GetIcon.</summary>
    public class FluentDesignFormPainterEx : DevExpress.Skins.XtraForm.FormPainter
    {
        public FluentDesignFormPainterEx(Control owner, DevExpress.Skins.ISkinProvider provider) : base(owner, provider) { }
    }

    /// <summary>The bar manager of a fluent form.</summary>
    public class FluentFormDefaultManager : BarManager
    {
        public FluentFormDefaultManager() { }
        public FluentFormDefaultManager(IContainer container) : base(container) { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public enum DockingViewStyle { Classic, Light, Default }
}

namespace DevExpress.XtraBars.InternalItems
{
    /// <summary>The ribbon's internal menu of auto-hidden pages.</summary>
    public class AutoHiddenPagesMenuItem : BarSubItem
    {
        public AutoHiddenPagesMenuItem() { }
    }
}
