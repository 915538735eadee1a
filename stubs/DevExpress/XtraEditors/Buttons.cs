// Stand-in for DevExpress XtraEditors buttons, split container and message box (not the real library): plain WinForms written from what this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class SimpleButtonImageOptions
    {
        readonly BaseButton owner;
        public SimpleButtonImageOptions(BaseButton owner) { this.owner = owner; }
        public Image Image { get => owner.PlainImage; set => owner.PlainImage = value; }
        /// <summary>
        /// The vector image is rendered to a bitmap once, when it is assigned, at SvgImageSize or
        /// else 16 by 16. Setting SvgImageSize afterwards changes nothing in this stub, unlike
        /// DevExpress, which draws the vector image at paint time.
        /// </summary>
        public DevExpress.Utils.Svg.SvgImage SvgImage { get => svg; set { svg = value; if (value != null) owner.PlainImage = value.Render(SvgImageSize.IsEmpty ? new Size(16, 16) : SvgImageSize); } }
        DevExpress.Utils.Svg.SvgImage svg;
        public Size SvgImageSize { get; set; }
        public ImageLocation Location { get => owner.ImageLocation; set => owner.ImageLocation = value; }
        /// <summary>
        /// ImageToTextAlignment, ImageToTextIndent, ImageList, ImageIndex and AllowGlyphSkinning
        /// are only stored here and never affect drawing, unlike DevExpress.
        /// </summary>
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; }
        public object ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool AllowGlyphSkinning { get; set; }
    }

    /// <summary>A push button with an appearance and a look-and-feel.</summary>
    public class BaseButton : Button, ISupportStyleController, Utils.Controls.IXtraResizableControl
    {
        public virtual Size MinSize => MinimumSize.IsEmpty ? new Size(10, Math.Max(10, CalcBestSize().Height)) : MinimumSize;
        public virtual Size MaxSize => MaximumSize;
        public virtual bool IsCaptionVisible => false;
        public event EventHandler Changed;
        protected void RaiseSizeableChanged() => Changed?.Invoke(this, EventArgs.Empty);

        ImageLocation imageLocation;
        public BaseButton()
        {
            ImageOptions = new SimpleButtonImageOptions(this);
            Appearance.Changed += (s, e) => AppearanceHelper.Apply(this, Appearance);
            UseVisualStyleBackColor = true;
        }
        public new AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// Only Appearance is applied. The hovered, pressed and disabled appearances are kept but
        /// never used, unlike DevExpress, which draws the button with them in those states.
        /// </summary>
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        /// <summary>
        /// LookAndFeel and StyleController are ignored in this stub, so the button keeps the plain
        /// WinForms look instead of a DevExpress skin.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public IStyleController StyleController { get; set; }
        public SimpleButtonImageOptions ImageOptions { get; }
        internal Image PlainImage { get => base.Image; set { base.Image = value; AlignImage(); } }
        public new Image Image { get => base.Image; set { base.Image = value; AlignImage(); } }
        public ImageLocation ImageLocation { get => imageLocation; set { imageLocation = value; AlignImage(); } }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set { SetStyle(ControlStyles.Selectable, value); TabStop = value; } }
        public BorderStyles ButtonStyle { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public bool AllowHtmlDraw { get; set; }
        public string ToolTip { get => tips.GetToolTip(this); set => tips.SetToolTip(this, value); }
        public string ToolTipTitle { get; set; }
        /// <summary>
        /// The super tooltip appears as a plain WinForms tooltip holding its ToString text, and
        /// ToolTipTitle and ToolTipController are ignored, unlike DevExpress, which shows the rich
        /// tooltip.
        /// </summary>
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; tips.SetToolTip(this, value?.ToString()); } }
        SuperToolTip superTip;
        public ToolTipController ToolTipController { get; set; }
        public bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));
        protected virtual Drawing.BaseControlPainter CreatePainter() => new Drawing.BaseButtonPainter();
        static readonly ToolTip tips = new ToolTip();

        void AlignImage()
        {
            switch (imageLocation)
            {
                case ImageLocation.MiddleCenter: ImageAlign = ContentAlignment.MiddleCenter; TextImageRelation = TextImageRelation.Overlay; break;
                case ImageLocation.MiddleRight: ImageAlign = ContentAlignment.MiddleRight; TextImageRelation = TextImageRelation.TextBeforeImage; break;
                case ImageLocation.TopCenter: ImageAlign = ContentAlignment.TopCenter; TextImageRelation = TextImageRelation.ImageAboveText; break;
                case ImageLocation.BottomCenter: ImageAlign = ContentAlignment.BottomCenter; TextImageRelation = TextImageRelation.TextAboveImage; break;
                default: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = base.Image != null && !string.IsNullOrEmpty(Text) ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay; break;
            }
        }

        /// <summary>
        /// Mono's button leaves out a text line higher than its client area less 4 pixels on each side, so the 20-pixel
        /// buttons of the layouts showed none: the text is drawn then across the whole client area, as the real button does.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Type.GetType("Mono.Runtime") != null && TextRenderer.MeasureText(Text, Font).Height > ClientSize.Height - 8)
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        /// <summary>The size that fits the text and image.</summary>
        public virtual Size CalcBestSize()
        {
            var t = TextRenderer.MeasureText(Text ?? "", Font);
            int w = t.Width + 16 + (base.Image != null ? base.Image.Width + 4 : 0);
            int h = Math.Max(t.Height, base.Image?.Height ?? 0) + 10;
            return new Size(w, h);
        }
    }

    public class SimpleButton : BaseButton
    {
        public bool AllowGlyphSkinning { get; set; }
        public PaintStyles PaintStyle { get; set; }
        public override string Text { get => base.Text; set => base.Text = value; }
    }
    public enum PaintStyles { Default, Light }

    /// <summary>A button that stays pressed; Checked toggles on click.</summary>
    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; } = true;
        public event EventHandler CheckedChanged;
        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex >= 0 && Parent != null)
            {
                if (!Checked) foreach (var o in Parent.Controls.OfType<CheckButton>().Where(b => b != this && b.GroupIndex == GroupIndex)) o.Checked = false;
                if (!Checked || AllowAllUnchecked) Checked = !Checked;
            }
            else Checked = !Checked;
            base.OnClick(e);
        }
    }

    public enum DropDownArrowStyle { Default, SplitButton, Show, Hide }

    /// <summary>A button that opens a menu or popup control below it.</summary>
    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public event EventHandler ArrowButtonClick;
        protected override void OnClick(EventArgs e)
        {
            // With SplitButton there is no separate arrow area here. Unless ActAsDropDown is set,
            // a click acts only as a plain click: it never opens the drop-down and never raises
            // ArrowButtonClick. In DevExpress, clicking the arrow part opens the drop-down.
            if (DropDownArrowStyle == DropDownArrowStyle.SplitButton && !ActAsDropDown) { base.OnClick(e); return; }
            ArrowButtonClick?.Invoke(this, EventArgs.Empty);
            ShowDropDown();
            if (!ActAsDropDown) base.OnClick(e);
        }
        public void ShowDropDown()
        {
            switch (DropDownControl)
            {
                case Utils.Menu.DXPopupMenu m: m.ShowPopup(this, new Point(0, Height)); break;
                case Utils.Menu.IDXDropDownControl d: d.Show(null, this, new Point(0, Height)); break;
                case ContextMenuStrip c: c.Show(this, new Point(0, Height)); break;
                case Control c: c.Location = PointToScreen(new Point(0, Height)); c.Show(); break;
                default: DropDownControl?.GetType().GetMethod("ShowPopup", new[] { typeof(Point) })?.Invoke(DropDownControl, new object[] { PointToScreen(new Point(0, Height)) }); break;
            }
        }
    }

    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    /// <summary>One panel of a split container.</summary>
    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel() { BorderStyle = BorderStyles.NoBorder; }
        /// <summary>
        /// MinSize is only stored and is not passed to the inner splitter, so a panel can be
        /// dragged smaller, unlike DevExpress, which keeps the panel at least that size.
        /// </summary>
        public int MinSize { get; set; }
        internal SplitContainerControl Owner;
        /// <summary>The split container that holds the panel (its inner splitter panel is not exposed).</summary>
        public new Control Parent { get => (Control)Owner ?? base.Parent; set => base.Parent = value; }
    }

    /// <summary>Two panels with a movable splitter.</summary>
    public class SplitContainerControl : BaseStyleControl, ISupportInitialize
    {
        public void BeginInit() => IsLoading = true;
        public void EndInit() => IsLoading = false;
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = System.Windows.Forms.FixedPanel.Panel1 };
        SplitPanelVisibility visibility;
        SplitCollapsePanel collapsePanel;
        bool collapsed;
        int? pendingPosition;
        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Panel1.Owner = Panel2.Owner = this;
            split.Panel1.Controls.Add(Panel1);
            split.Panel2.Controls.Add(Panel2);
            Controls.Add(split);
            split.SplitterMoved += (s, e) => SplitterMoved?.Invoke(this, EventArgs.Empty);
            split.SplitterMoving += (s, e) => SplitterPositionChanging?.Invoke(this, EventArgs.Empty);
            split.SizeChanged += (s, e) => { if (pendingPosition is int position) SplitterPosition = position; };
            Size = new Size(400, 200);
        }
        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public bool Horizontal { get => split.Orientation == Orientation.Vertical; set => split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        public int SplitterPosition
        {
            get => FixedPanel == SplitFixedPanel.Panel2 ? (Horizontal ? split.Width : split.Height) - split.SplitterDistance - split.SplitterWidth : split.SplitterDistance;
            set
            {
                int total = Horizontal ? split.Width : split.Height;
                int d = FixedPanel == SplitFixedPanel.Panel2 ? total - value - split.SplitterWidth : value;
                pendingPosition = null;
                if (d > 0 && d < total) try { split.SplitterDistance = d; } catch (InvalidOperationException) { }
                // Designer code sets the position before the container has its size: it is applied once the size allows.
                else pendingPosition = value;
            }
        }
        public SplitFixedPanel FixedPanel
        {
            get => split.FixedPanel == System.Windows.Forms.FixedPanel.Panel1 ? SplitFixedPanel.Panel1 : split.FixedPanel == System.Windows.Forms.FixedPanel.Panel2 ? SplitFixedPanel.Panel2 : SplitFixedPanel.None;
            set => split.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None;
        }
        public SplitPanelVisibility PanelVisibility
        {
            get => visibility;
            set { visibility = value; split.Panel1Collapsed = value == SplitPanelVisibility.Panel2; split.Panel2Collapsed = value == SplitPanelVisibility.Panel1; }
        }
        public SplitCollapsePanel CollapsePanel { get => collapsePanel; set => collapsePanel = value; }
        public bool Collapsed
        {
            get => collapsed;
            set
            {
                collapsed = value;
                split.Panel1Collapsed = value && collapsePanel == SplitCollapsePanel.Panel1 || visibility == SplitPanelVisibility.Panel2;
                split.Panel2Collapsed = value && collapsePanel == SplitCollapsePanel.Panel2 || visibility == SplitPanelVisibility.Panel1;
                SplitGroupPanelCollapsed?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool IsSplitterFixed { get => split.IsSplitterFixed; set => split.IsSplitterFixed = value; }
        /// <summary>
        /// ShowSplitGlyph is ignored and the splitter shows no glyph, unlike DevExpress.
        /// </summary>
        public bool ShowSplitGlyph { get; set; }
        public event EventHandler SplitterMoved;
        public event EventHandler SplitterPositionChanging;
        public event EventHandler SplitGroupPanelCollapsed;
        public SplitGroupPanel GetPanelByFixedPanel() => FixedPanel == SplitFixedPanel.Panel2 ? Panel2 : Panel1;
    }

    /// <summary>Arguments of a message box: caption, text, buttons, icon, owner.</summary>
    public class XtraMessageBoxArgs
    {
        public XtraMessageBoxArgs() { }
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex)
        { Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon; DefaultButtonIndex = defaultButtonIndex; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public DialogResult[] Buttons { get; set; } = { DialogResult.OK };
        public Icon Icon { get; set; }
        public IWin32Window Owner { get; set; }
        public int DefaultButtonIndex { get; set; }
        public bool AllowHtmlText { get; set; }
        public int AutoCloseTimeout { get; set; }
        public event EventHandler<XtraMessageShowingArgs> Showing;
        internal void RaiseShowing(XtraMessageShowingArgs e) => Showing?.Invoke(this, e);
    }

    public class XtraMessageShowingArgs : EventArgs
    {
        internal XtraMessageShowingArgs(Form form, Dictionary<DialogResult, SimpleButton> buttons) { Form = form; Buttons = buttons; }
        public Form Form { get; }
        public Dictionary<DialogResult, SimpleButton> Buttons { get; }
    }

    /// <summary>Message boxes: plain MessageBox, or a small form when button texts can be changed.</summary>
    public static class XtraMessageBox
    {
        /// <summary>
        /// AllowCustomLookAndFeel and AllowHtmlText are ignored. The overloads below show the
        /// standard system MessageBox and ignore any UserLookAndFeel argument, unlike DevExpress,
        /// which shows its own skinned dialog.
        /// </summary>
        public static bool AllowCustomLookAndFeel { get; set; }
        public static DefaultBoolean AllowHtmlText { get; set; }
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);

        public static DialogResult Show(XtraMessageBoxArgs args)
        {
            using (var form = new Form { Text = args.Caption ?? "", FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(12) })
            {
                var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
                if (args.Icon != null) layout.Controls.Add(new PictureBox { Image = args.Icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
                layout.Controls.Add(new Label { Text = args.Text ?? "", AutoSize = true, MaximumSize = new Size(500, 0), Margin = new Padding(8) }, 1, 0);
                var panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
                var buttons = new Dictionary<DialogResult, SimpleButton>();
                foreach (var r in (args.Buttons ?? new[] { DialogResult.OK }).Reverse())
                {
                    // Captions are the DialogResult names, such as OK, Cancel or Yes, not the
                    // localized texts DevExpress uses. A Showing handler can rename them through
                    // the Buttons dictionary before the dialog opens.
                    var b = new SimpleButton { Text = r.ToString(), DialogResult = r, AutoSize = false, Size = new Size(80, 26) };
                    buttons[r] = b; panel.Controls.Add(b);
                }
                layout.Controls.Add(panel, 0, 1); layout.SetColumnSpan(panel, 2);
                form.Controls.Add(layout);
                var order = args.Buttons ?? new[] { DialogResult.OK };
                if (args.DefaultButtonIndex >= 0 && args.DefaultButtonIndex < order.Length) form.AcceptButton = buttons[order[args.DefaultButtonIndex]];
                if (buttons.ContainsKey(DialogResult.Cancel)) form.CancelButton = buttons[DialogResult.Cancel];
                args.RaiseShowing(new XtraMessageShowingArgs(form, buttons));
                // AutoCloseTimeout and AllowHtmlText of the arguments are ignored, so the dialog
                // stays open until a button is pressed or it is closed, unlike DevExpress, which
                // closes it after the timeout.
                return form.ShowDialog(args.Owner);
            }
        }
    }
}

namespace DevExpress.XtraEditors.Internal
{
    public static class XtraMessageHelper
    {
        public static Icon MessageBoxIconToIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }
    }
}
