// Stand-in for DevExpress painters and view infos (not the real library): plain GDI+ written from what this project calls.
// The plain controls draw themselves; these painters draw their objects simply when called.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text.Internal;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.Utils.Text.Internal
{
    public class StringBlock
    {
        public string Text { get; set; }
        public string Link { get; set; }
        public FontStyle FontStyle { get; set; }
        public Color ForeColor { get; set; }
    }
    public class StringInfo
    {
        public List<StringBlock> Blocks { get; } = new List<StringBlock>();
        public string SourceString { get; set; }

        /// <summary>Splits simple html text into plain and link blocks.</summary>
        public static StringInfo Parse(string html)
        {
            var info = new StringInfo { SourceString = html };
            int pos = 0;
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(html ?? "", "<href\\s*=?\\s*\"?([^\">]*)\"?>(.*?)</href>", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                if (m.Index > pos) info.Blocks.Add(new StringBlock { Text = Strip(html.Substring(pos, m.Index - pos)) });
                info.Blocks.Add(new StringBlock { Text = Strip(m.Groups[2].Value), Link = m.Groups[1].Value });
                pos = m.Index + m.Length;
            }
            if (pos < (html ?? "").Length) info.Blocks.Add(new StringBlock { Text = Strip(html.Substring(pos)) });
            return info;
        }
        /// <summary>
        /// Every tag other than href is stripped here, so bold, italic and color markup leaves no
        /// trace and each block keeps the default FontStyle and an empty ForeColor; DevExpress HTML
        /// text formatting applies those tags to the text.
        /// </summary>
        static string Strip(string s) => System.Text.RegularExpressions.Regex.Replace(s, "<[^>]+>", "");
    }
}

namespace DevExpress.Utils.Drawing
{
    public class GroupObjectInfoArgs : StyleObjectInfoArgs
    {
        public Rectangle CaptionBounds { get; set; }
        public Rectangle TextBounds { get; set; }
        public Rectangle ControlClientBounds { get; set; }
        public AppearanceObject BackAppearance { get; set; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; set; } = new AppearanceObject();
        public Locations CaptionLocation { get; set; } = Locations.Top;
        public bool ShowCaption { get; set; } = true;
        public string Caption { get; set; }
    }

    /// <summary>Draws a group: background, border and caption.</summary>
    public class GroupObjectPainter : ObjectPainter
    {
        public GroupObjectPainter(XtraEditors.IPanelControlOwner owner) { Owner = owner; }
        public XtraEditors.IPanelControlOwner Owner { get; }
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (!(e is GroupObjectInfoArgs info)) return;
            DrawBackground(info);
            DrawBorder(info);
            // Captions placed Left or Right are drawn like top captions, as horizontal text in
            // CaptionBounds, because IsVerticalCaption is never consulted; DevExpress draws such
            // captions rotated.
            if (info.ShowCaption) { DrawCaptionSkinElement(info); DrawCaptionText(info); }
        }
        protected bool IsVerticalCaption(GroupObjectInfoArgs info) => GetCaptionLocation(info) == Locations.Left || GetCaptionLocation(info) == Locations.Right;
        protected Locations GetCaptionLocation(GroupObjectInfoArgs info) => info.CaptionLocation == Locations.Default ? Locations.Top : info.CaptionLocation;
        protected virtual Rectangle GetBorderBounds(GroupObjectInfoArgs info) => info.Bounds;
        protected virtual void DrawBackground(GroupObjectInfoArgs info) { using (var b = new SolidBrush(info.BackAppearance.GetBackColor())) info.Graphics.FillRectangle(b, info.Bounds); }
        protected virtual void DrawBorder(GroupObjectInfoArgs info) { var r = GetBorderBounds(info); r.Width--; r.Height--; using (var p = new Pen(info.BackAppearance.GetBorderColor())) info.Graphics.DrawRectangle(p, r); }
        protected virtual void DrawCaptionSkinElement(GroupObjectInfoArgs info) { using (var b = new SolidBrush(SystemColors.ControlLight)) info.Graphics.FillRectangle(b, info.CaptionBounds); }
        protected virtual void DrawCaptionText(GroupObjectInfoArgs info) => info.AppearanceCaption.DrawString(info.Cache, info.Caption, info.TextBounds.IsEmpty ? info.CaptionBounds : info.TextBounds);
    }

    /// <summary>
    /// Provider is stored but never used, so this draws exactly like the plain group painter;
    /// DevExpress paints the group from the skin's elements.
    /// </summary>
    public class SkinGroupObjectPainter : GroupObjectPainter
    {
        public SkinGroupObjectPainter(XtraEditors.IPanelControlOwner owner, ISkinProvider provider) : base(owner) { Provider = provider; }
        public ISkinProvider Provider { get; }
    }

    public class ToggleObjectInfoArgs : ObjectInfoArgs
    {
        public Rectangle SwitchRect { get; set; }
        public bool IsOn { get; set; }
        public string Text { get; set; }
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
    }

    public class BaseCheckObjectPainter : ObjectPainter { }

    /// <summary>Draws a toggle switch: a track and a thumb at the on or off end.</summary>
    public class SkinToggleObjectPainter : BaseCheckObjectPainter
    {
        public SkinToggleObjectPainter(ISkinProvider provider) { Provider = provider; }
        public ISkinProvider Provider { get; }
        protected virtual double PercentRatio => 0.5;
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (!(e is ToggleObjectInfoArgs args) || args.Graphics == null) return;
            // Track and thumb are flat rectangles in system colors and Provider is ignored;
            // DevExpress paints the toggle from skin images.
            using (var b = new SolidBrush(args.IsOn ? SystemColors.Highlight : SystemColors.ControlDark)) args.Graphics.FillRectangle(b, args.Bounds);
            int w = (int)(args.Bounds.Width * PercentRatio);
            args.SwitchRect = new Rectangle(args.IsOn ? args.Bounds.Right - w : args.Bounds.X, args.Bounds.Y, w, args.Bounds.Height);
            DrawToggleSwitchThumb(args);
        }
        protected virtual void DrawToggleSwitchThumb(ToggleObjectInfoArgs args) => args.Graphics.FillRectangle(SystemBrushes.Window, args.SwitchRect);
    }
}

namespace DevExpress.XtraEditors
{
    public interface IPanelControlOwner
    {
        AppearanceObject Appearance { get; }
        UserLookAndFeel LookAndFeel { get; }
    }

}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class LabelInfoArgs : StyleObjectInfoArgs
    {
        public LabelInfoArgs(BaseStyleControlViewInfo viewInfo) { ViewInfo = viewInfo; }
        public BaseStyleControlViewInfo ViewInfo { get; }
        public string DisplayText { get; set; }
        public StringInfo StringInfo { get; set; }
        public Rectangle TextRect { get; set; }
        public System.Drawing.Text.HotkeyPrefix HotkeyPrefixState { get; set; } = System.Drawing.Text.HotkeyPrefix.Show;
    }

    public class LabelControlViewInfo : BaseStyleControlViewInfo
    {
        public LabelControlViewInfo(BaseStyleControl owner) : base(owner) { }
        protected virtual LabelControlObjectPainter GetLabelPainter() => new LabelControlObjectPainter();
        protected virtual Color LinkColor => Color.Blue;
        public LabelControlObjectPainter Painter => GetLabelPainter();
        public Color GetLinkColor() => LinkColor;
    }

    public class BaseButtonViewInfo : BaseStyleControlViewInfo
    {
        public BaseButtonViewInfo(BaseStyleControl owner) : base(owner) { }
        public ButtonObjectInfoArgs ButtonInfo { get; } = new ButtonObjectInfoArgs();
    }
    public class ButtonObjectInfoArgs : StyleObjectInfoArgs { public bool DrawFocusRectangle { get; set; } = true; }

    public class ToggleSwitchViewInfo : BaseEditViewInfo
    {
        public ToggleSwitchViewInfo(RepositoryItem item) : base(item) { }
        protected virtual BaseCheckObjectPainter CreateCheckPainter() => new SkinToggleObjectPainter(LookAndFeel);
        public BaseCheckObjectPainter CheckPainter => CreateCheckPainter();
    }

    public class SearchLookUpEditBaseViewInfo : PopupBaseEditViewInfo
    {
        public SearchLookUpEditBaseViewInfo(RepositoryItem item) : base(item) { }
    }

    public class CheckObjectInfoArgs : ObjectInfoArgs { public System.Windows.Forms.CheckState CheckState { get; set; } }

    /// <summary>The layout of a checked list: one entry per shown item.</summary>
    public class CheckedListBoxViewInfo : BaseStyleControlViewInfo
    {
        public CheckedListBoxViewInfo(CheckedListBoxControl owner) : base(owner) { }
        public class CheckedItemInfo { public int Index { get; set; } public Rectangle Bounds { get; set; } public CheckObjectInfoArgs CheckArgs { get; } = new CheckObjectInfoArgs(); }
        public System.Collections.IList VisibleItems => ((CheckedListBoxControl)OwnerControl).GetVisibleItemInfos();
    }

    public class LookUpEditViewInfo : PopupBaseEditViewInfo
    {
        public LookUpEditViewInfo(RepositoryItem item) : base(item) { }
        public new RepositoryItemLookUpEdit Item => base.Item as RepositoryItemLookUpEdit;
        protected virtual Size CalcTextSizeCore(GraphicsCache cache, string text, int maxWidth)
        {
            var f = Item?.Appearance.GetFont() ?? Control.DefaultFont;
            return cache?.Graphics != null ? Size.Ceiling(cache.Graphics.MeasureString(text ?? "", f, maxWidth)) : TextRenderer.MeasureText(text ?? "", f);
        }
        public Size CalcTextSize(GraphicsCache cache, string text, int maxWidth) => CalcTextSizeCore(cache, text, maxWidth);
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class ToggleSwitchPainter : BaseEditPainter { }
    /// <summary>Draws a label's text, plain or with links.</summary>
    public class LabelControlObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (!(e is LabelInfoArgs le)) return;
            if (le.StringInfo != null) DrawHtmlString(le); else DrawSimpleString(le);
        }
        protected virtual void DrawSimpleString(LabelInfoArgs labelInfo) => labelInfo.Appearance.DrawString(labelInfo.Cache, labelInfo.DisplayText, labelInfo.TextRect.IsEmpty ? labelInfo.Bounds : labelInfo.TextRect);
        protected virtual void DrawHtmlString(LabelInfoArgs le)
        {
            // Link blocks are merged into plain text in the label's own color, so Link and
            // GetLinkColor go unused; a DevExpress label with HTML text draws links in the link
            // color.
            le.DisplayText = string.Concat(System.Linq.Enumerable.Select(le.StringInfo.Blocks, b => b.Text));
            DrawSimpleString(le);
        }
    }
    public class LabelControlSkinObjectPainter : LabelControlObjectPainter
    {
        public LabelControlSkinObjectPainter() { }
        public LabelControlSkinObjectPainter(ISkinProvider provider) { Provider = provider; }
        public ISkinProvider Provider { get; }
    }

    public class BaseButtonPainter : BaseControlPainter { }
}
