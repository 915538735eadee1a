// Stand-in for DevExpress XtraEditors controls (not the real library): plain WinForms written from what this project calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
        UserLookAndFeel LookAndFeel { get; }
        BorderStyles BorderStyle { get; }
        event EventHandler PropertiesChanged;
    }

    public interface ISupportStyleController { IStyleController StyleController { get; set; } }

    /// <summary>Shared appearance settings for several editors.</summary>
    public class StyleController : Component, IStyleController, ISupportInitialize
    {
        public StyleController() { }
        public StyleController(IContainer container) { container?.Add(this); }
        public virtual AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public virtual UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles ButtonsStyle { get; set; }
        public event EventHandler PropertiesChanged;
        public void BeginInit() { }
        public void EndInit() => PropertiesChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Applies an appearance to a plain control.</summary>
    internal static class AppearanceHelper
    {
        public static void Apply(Control c, AppearanceObject a)
        {
            if (a == null) return;
            // A plain text box cannot be see-through: a transparent colour leaves it as it is.
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty && (a.BackColor.A == 255 || !(c is TextBoxBase))) c.BackColor = a.BackColor;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) c.ForeColor = a.ForeColor;
            if (a.Options.UseFont) c.Font = a.Font;
        }
    }

    /// <summary>Base of the editors' controls: look-and-feel, tool tips and a style controller.</summary>
    public class BaseControl : Control, ISupportStyleController, Utils.Controls.IXtraResizableControl
    {
        public virtual Size MinSize => CalcSizeableMinSize();
        public virtual Size MaxSize => CalcSizeableMaxSize();
        protected virtual Size CalcSizeableMinSize() => MinimumSize.IsEmpty ? new Size(10, Math.Max(10, PreferredSize.Height)) : MinimumSize;
        protected virtual Size CalcSizeableMaxSize() => MaximumSize;
        public virtual bool IsCaptionVisible => false;
        /// <summary>Editors may answer a null Text; the native window still needs a caption.</summary>
        protected override CreateParams CreateParams { get { var cp = base.CreateParams; if (cp.Caption == null) cp.Caption = ""; return cp; } }
        /// <summary>True from the start of Dispose.</summary>
        public bool IsDisposing { get; private set; }
        protected override void Dispose(bool disposing) { IsDisposing = true; base.Dispose(disposing); }
        public event EventHandler Changed;
        protected void RaiseSizeableChanged() => Changed?.Invoke(this, EventArgs.Empty);

        static readonly ToolTip toolTips = new ToolTip();
        string toolTip;
        SuperToolTip superTip;
        IStyleController styleController;

        public BaseControl() { SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true); }

        /// <summary>
        /// LookAndFeel is only stored: no skin is applied to any control in this stub, unlike
        /// DevExpress, where it sets the skin the control is painted with.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public virtual string ToolTip { get => toolTip; set { toolTip = value; UpdateToolTip(); } }
        public string ToolTipTitle { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public virtual SuperToolTip SuperTip { get => superTip; set { superTip = value; UpdateToolTip(); } }
        public ToolTipController ToolTipController { get; set; }
        public virtual IStyleController StyleController
        {
            get => styleController;
            set { styleController = value; OnStyleControllerChanged(); }
        }
        protected virtual void OnStyleControllerChanged() { }
        public bool IsLoading { get; protected set; }

        protected void UpdateToolTip()
        {
            // A super tip is flattened to one plain string in a standard ToolTip, and ToolTipTitle
            // and ToolTipIconType are ignored. DevExpress shows the title, icon and formatted
            // sections.
            var text = superTip != null && !superTip.IsEmpty ? superTip.ToString() : toolTip;
            if (ToolTipController != null) ToolTipController.SetToolTip(this, text); else toolTips.SetToolTip(this, text);
        }

        public virtual Size CalcBestSize() => GetPreferredSize(Size.Empty);
        public virtual void Refresh(bool full) => Refresh();
        public void LayoutChanged() { PerformLayout(); Invalidate(); }
    }

    /// <summary>A control with an appearance and a border style.</summary>
    public class BaseStyleControl : BaseControl
    {
        BaseStyleControlViewInfo viewInfo;
        public BaseStyleControl() { Appearance.Changed += (s, e) => OnAppearanceChanged(); }
        public virtual AppearanceObject Appearance { get; } = new AppearanceObject();
        public virtual BorderStyles BorderStyle { get; set; }
        protected virtual BaseStyleControlViewInfo CreateViewInfo() => new BaseStyleControlViewInfo(this);
        protected internal BaseStyleControlViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        protected virtual void OnAppearanceChanged() { AppearanceHelper.Apply(this, Appearance); Invalidate(); }
        /// <summary>
        /// The controller's appearance is copied once, when it is set. Its later changes and its
        /// PropertiesChanged event are not followed, unlike in DevExpress, where editors update on
        /// them.
        /// </summary>
        protected override void OnStyleControllerChanged() { if (StyleController != null) AppearanceHelper.Apply(this, StyleController.Appearance); }
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    /// <summary>How a control shows that it is loading data.</summary>
    public enum WaitAnimationOptions { Default, Panel, Indicator }
    public enum LabelLineOrientation { Default, Horizontal, Vertical }
    public enum LineLocation { Default, Top, Center, Bottom, Left, Right }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    public class LabelControlImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => svg; set => svg = value; }
        DevExpress.Utils.Svg.SvgImage svg;
        public Size SvgImageSize { get; set; }
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleLeft;
        public object Images { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    /// <summary>A text label painted with its appearance; sizes itself by AutoSizeMode.</summary>
    public class LabelControl : BaseStyleControl
    {
        /// <summary>Images that html text may name.</summary>
        public object HtmlImages { get; set; }
        LabelAutoSizeMode autoSizeMode;
        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            BackColor = Color.Transparent;
        }
        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; AdjustSize(); } }
        public bool AutoEllipsis { get; set; }
        public bool AllowHtmlString { get; set; }
        public bool UseMnemonic { get; set; } = true;
        public bool LineVisible { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public LineLocation LineLocation { get; set; }
        public DashStyleEx LineStyle { get; set; }
        public Color LineColor { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public LabelControlImageOptions ImageOptions { get; } = new LabelControlImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; Invalidate(); } }
        public ContentAlignment ImageAlignment { get => ImageOptions.Alignment; set => ImageOptions.Alignment = value; }
        public event HyperlinkClickEventHandler HyperlinkClick;

        public override string Text { get => base.Text; set { base.Text = value; AdjustSize(); Invalidate(); } }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); AdjustSize(); }
        protected override void OnAppearanceChanged() { base.OnAppearanceChanged(); AdjustSize(); }

        /// <summary>The text without the simple html tags allowed by AllowHtmlString.</summary>
        protected string PlainText => AllowHtmlString ? System.Text.RegularExpressions.Regex.Replace(Text ?? "", "<[^>]+>", "") : Text ?? "";

        public override Size GetPreferredSize(Size proposedSize)
        {
            var flags = TextFormatFlags.WordBreak | (UseMnemonic ? 0 : TextFormatFlags.NoPrefix);
            int width = autoSizeMode == LabelAutoSizeMode.Vertical ? Math.Max(1, Width - Padding.Horizontal) : int.MaxValue;
            // Measuring and drawing use the text with its tags stripped, so html text shows
            // unformatted here, while DevExpress renders the bold, colour and other formatting the
            // tags ask for.
            var s = TextRenderer.MeasureText(PlainText.Length == 0 ? " " : PlainText, Appearance.GetFont(), new Size(width, int.MaxValue), flags);
            if (Image != null) s = new Size(s.Width + Image.Width + 4, Math.Max(s.Height, Image.Height));
            return new Size(s.Width + Padding.Horizontal, s.Height + Padding.Vertical);
        }

        void AdjustSize()
        {
            if (autoSizeMode == LabelAutoSizeMode.None) return;
            var s = GetPreferredSize(Size.Empty);
            if (autoSizeMode == LabelAutoSizeMode.Vertical) Height = s.Height;
            else if (autoSizeMode == LabelAutoSizeMode.Horizontal || autoSizeMode == LabelAutoSizeMode.Default) Size = s;
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            if (Image != null) { e.Graphics.DrawImage(Image, r.X, r.Y + (r.Height - Image.Height) / 2, Image.Width, Image.Height); r.X += Image.Width + 4; r.Width -= Image.Width + 4; }
            var ha = Appearance.TextOptions.HAlignment; var va = Appearance.TextOptions.VAlignment;
            var flags = (ha == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : ha == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left)
                      | (va == VertAlignment.Center ? TextFormatFlags.VerticalCenter : va == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top)
                      | (Appearance.TextOptions.WordWrap == WordWrap.Wrap || autoSizeMode == LabelAutoSizeMode.Vertical ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine)
                      | (AutoEllipsis || Appearance.TextOptions.Trimming == Trimming.EllipsisCharacter ? TextFormatFlags.EndEllipsis : 0)
                      | (UseMnemonic ? 0 : TextFormatFlags.NoPrefix);
            var color = Enabled ? (Appearance.Options.UseForeColor ? Appearance.ForeColor : ForeColor) : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, PlainText, Appearance.Options.UseFont ? Appearance.Font : Font, r, color, flags);
            // The line is always a solid horizontal one through the middle, right of the text.
            // LineStyle, LineOrientation and LineLocation are ignored, while DevExpress honours
            // them.
            if (LineVisible)
            {
                var sz = TextRenderer.MeasureText(PlainText, Font);
                using (var p = new Pen(LineColor.IsEmpty ? SystemColors.ControlDark : LineColor))
                    e.Graphics.DrawLine(p, r.X + sz.Width + 4, Height / 2, Width - 1, Height / 2);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (AllowHtmlString && HyperlinkClick != null)
            {
                // The first link in the text is reported wherever the label was clicked, unlike
                // DevExpress, which raises HyperlinkClick only for a click on the link itself.
                var m = System.Text.RegularExpressions.Regex.Match(Text ?? "", "<href\\s*=?\\s*\"?([^\">]*)\"?>([^<]*)</href>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (m.Success) HyperlinkClick(this, new HyperlinkClickEventArgs { Link = m.Groups[1].Value, Text = m.Groups[2].Value, MouseArgs = e as MouseEventArgs ?? new MouseEventArgs(Control.MouseButtons, 1, 0, 0, 0) });
            }
        }
    }
    public enum DashStyleEx { Solid, Dash, Dot }

    /// <summary>A label that shows links and raises HyperlinkClick.</summary>
    public class HyperlinkLabelControl : LabelControl
    {
        public HyperlinkLabelControl() { AllowHtmlString = true; Cursor = Cursors.Hand; }
        /// <summary>
        /// Only stored: links are drawn as plain text in the label's own colours. DevExpress paints
        /// them with LinkAppearance.
        /// </summary>
        public AppearanceObject LinkAppearance { get; } = new AppearanceObject();
    }

    /// <summary>A form with a look-and-feel.</summary>
    public class XtraForm : Form
    {
        /// <summary>True while this form is the active window.</summary>
        public bool IsActive => Form.ActiveForm == this;
        public XtraForm() { }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// FormBorderEffect and the glow colours are only stored, and the form keeps the native
        /// Windows frame with no shadow or glow.
        /// </summary>
        public FormBorderEffect FormBorderEffect { get; set; }
        public Color ActiveGlowColor { get; set; }
        public Color InactiveGlowColor { get; set; }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
        public DefaultBoolean ShowMdiChildCaptionInParentTitle { get; set; }
        public bool AllowMdiBar { get; set; }
        public static bool ProgressMode { get; set; }
        public bool IsMdiChildForm => MdiParent != null;
        protected virtual bool GetAllowSkin() => true;
        protected virtual Skins.XtraForm.FormPainter CreateFormBorderPainter() => null;
        internal Skins.XtraForm.FormPainter BorderPainter => CreateFormBorderPainter();
        public static void SuppressDeactivation() { }
        FormWindowState lastWindowState;
        /// <summary>The size a form takes when it is restored to a normal window.</summary>
        protected virtual Size PatchFormSizeInRestoreWindowBoundsIfNecessary(int width, int height) => new Size(width, height);
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (lastWindowState != FormWindowState.Normal && WindowState == FormWindowState.Normal)
            {
                var size = PatchFormSizeInRestoreWindowBoundsIfNecessary(Width, Height);
                if (size != Size) Size = size;
            }
            lastWindowState = WindowState;
        }
    }
    public enum FormBorderEffect { Default, None, Shadow, Glow }
    public class FormIconOptions
    {
        public Icon Icon { get; set; }
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public bool ShowIcon { get; set; } = true;
    }

    /// <summary>A user control with a look-and-feel.</summary>
    public class XtraUserControl : UserControl, Utils.Controls.IXtraResizableControl
    {
        public virtual Size MinSize => GetInnerIXtraResizableControl()?.MinSize ?? MinimumSize;
        public virtual Size MaxSize => GetInnerIXtraResizableControl()?.MaxSize ?? MaximumSize;
        public virtual bool IsCaptionVisible => false;
        public event EventHandler Changed;
        protected void RaiseSizeableChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public XtraUserControl() { }
        bool firstLoadDone;
        /// <summary>Runs once, when the control is loaded for the first time.</summary>
        protected virtual void OnFirstLoad() { }
        protected override void OnLoad(EventArgs e) { base.OnLoad(e); if (!firstLoadDone) { firstLoadDone = true; OnFirstLoad(); } }
        public DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool IsLoading { get; protected set; }
        protected virtual Utils.Controls.IXtraResizableControl GetInnerIXtraResizableControl() => null;
        /// <summary>Whether MinSize/MaxSize are taken from the inner resizable control.</summary>
        public bool EnableIXtraResizeableControlInterfaceProxy { get; set; } = true;
    }

    /// <summary>A scrollable panel with a look-and-feel.</summary>
    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AlwaysScrollActiveControlIntoView { get; set; }
        public bool FireScrollEventOnMouseWheel { get; set; }
    }

    /// <summary>A panel with a border style and an appearance.</summary>
    public class PanelControl : Panel, ISupportStyleController, IPanelControlOwner, ISupportInitialize
    {
        public virtual void BeginInit() => IsLoading = true;
        public virtual void EndInit() => IsLoading = false;
        BorderStyles borderStyle;
        ObjectPainter painter;
        public PanelControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); Appearance.Changed += (s, e) => { AppearanceHelper.Apply(this, Appearance); Invalidate(); }; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; Invalidate(); } }
        public IStyleController StyleController { get; set; }
        public Image ContentImage { get; set; }
        public ContentAlignment ContentImageAlignment { get; set; }
        public bool AllowTouchScroll { get; set; }
        public virtual bool ShowCaption { get; set; }
        public bool IsLoading { get; protected set; }
        protected virtual ObjectPainter CreatePainter() => null;
        protected ObjectPainter Painter => painter ?? (painter = CreatePainter());

        /// <summary>The area inside the border.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                if (borderStyle != BorderStyles.NoBorder) r.Inflate(-1, -1);
                return r;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ContentImage != null) e.Graphics.DrawImage(ContentImage, 0, 0);
            // Every border style but NoBorder gives the same one-pixel solid line here, while
            // DevExpress draws the styles differently.
            if (borderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>A panel with a caption bar.</summary>
    public class GroupControl : PanelControl
    {
        /// <summary>
        /// The caption height is fixed here, unlike DevExpress, where it follows the caption font
        /// and skin.
        /// </summary>
        const int CaptionHeight = 20;
        public GroupControl() { ShowCaption = true; Padding = new Padding(0, CaptionHeight, 0, 0); }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public Locations CaptionLocation { get; set; } = Locations.Top;
        public GroupElementLocation CaptionImageLocation { get; set; }
        public Image CaptionImage { get; set; }
        public GroupControlImageOptions CaptionImageOptions { get; } = new GroupControlImageOptions();
        public GroupStyle GroupStyle { get; set; }
        public override bool ShowCaption { get => base.ShowCaption; set { base.ShowCaption = value; Padding = new Padding(0, value ? CaptionHeight : 0, 0, 0); Invalidate(); } }
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowCaption) return;
            // The caption is always drawn along the top and CaptionImage is never drawn, whatever
            // CaptionLocation says, unlike in DevExpress.
            var r = new Rectangle(0, 0, Width, CaptionHeight);
            using (var b = new SolidBrush(AppearanceCaption.Options.UseBackColor ? AppearanceCaption.BackColor : SystemColors.ControlLight)) e.Graphics.FillRectangle(b, r);
            TextRenderer.DrawText(e.Graphics, Text, AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font, new Rectangle(4, 0, Width - 8, CaptionHeight),
                AppearanceCaption.Options.UseForeColor ? AppearanceCaption.ForeColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
    public class GroupControlImageOptions { public Image Image { get; set; } public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; } public Size SvgImageSize { get; set; } }
}


namespace DevExpress.XtraEditors
{
    /// <summary>A small button with a close cross.</summary>
    public class CloseButton : SimpleButton
    {
        public CloseButton() { Text = "×"; Size = new Size(23, 23); }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>A plain popup window.</summary>
    public class SimplePopupBaseForm : Form
    {
        public SimplePopupBaseForm() { FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; TopMost = true; }
    }
}

namespace DevExpress.Accessibility
{
    /// <summary>Accessibility objects registered with custom editors.</summary>
    public class BaseAccessible { }
    /// <summary>
    /// These classes are empty in this stub, while the DevExpress ones give accessibility clients
    /// the editor's role, name and value.
    /// </summary>
    public class BaseEditAccessible : BaseAccessible { }
    public class ButtonEditAccessible : BaseEditAccessible { }
    public class PopupEditAccessible : ButtonEditAccessible { }
}
