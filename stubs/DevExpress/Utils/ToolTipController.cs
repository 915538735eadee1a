// Stand-in for DevExpress Utils tool tips (not the real library): plain WinForms ToolTip written from what this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipItemBase { }

    public class ToolTipItem : ToolTipItemBase
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean AllowHtmlText { get; set; }
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
    }
    public class ToolTipItemImageOptions { public Image Image { get; set; } public Svg.SvgImage SvgImage { get; set; } public ToolTipImageAlignment Alignment { get; set; } public Size ImageSize { get; set; } }
    public enum ToolTipImageAlignment { Default, Left, Right }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class ToolTipItemCollection : List<ToolTipItemBase>
    {
        public ToolTipItem Add(string text) { var i = new ToolTipItem { Text = text }; Add(i); return i; }
        public ToolTipTitleItem AddTitle(string text) { var i = new ToolTipTitleItem { Text = text }; Add(i); return i; }
        public ToolTipSeparatorItem AddSeparator() { var i = new ToolTipSeparatorItem(); Add(i); return i; }
    }

    /// <summary>A tool tip of several text items.</summary>
    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public bool AllowHtmlText { get; set; }
        public int MaxWidth { get; set; }
        public bool FixedTooltipWidth { get; set; }
        public bool IsEmpty => Items.Count == 0;


        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (args == null) return;
            if (!string.IsNullOrEmpty(args.Title.Text)) Items.Add(new ToolTipTitleItem { Text = args.Title.Text, Image = args.Title.Image });
            if (!string.IsNullOrEmpty(args.Contents.Text)) Items.Add(new ToolTipItem { Text = args.Contents.Text, Image = args.Contents.Image });
            if (args.ShowFooterSeparator) Items.Add(new ToolTipSeparatorItem());
            if (!string.IsNullOrEmpty(args.Footer.Text)) Items.Add(new ToolTipTitleItem { Text = args.Footer.Text, Image = args.Footer.Image });
        }

        /// <summary>The text of all items, one a line (as shown by the plain tool tip).</summary>
        public override string ToString() => string.Join(Environment.NewLine, Items.OfType<ToolTipItem>().Where(i => !string.IsNullOrEmpty(i.Text)).Select(i => i.Text));
    }

    public class SuperToolTipSetupArgs
    {
        public SuperToolTipSetupArgs() { }
        public SuperToolTipSetupArgs(SuperToolTip tip) { }
        public ToolTipItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public ToolTipControlInfo(object obj, string text, ToolTipIconType iconType) : this(obj, text) { IconType = iconType; }
        public ToolTipControlInfo(object obj, string text, string title, ToolTipIconType iconType) : this(obj, text, title) { IconType = iconType; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public Point ToolTipPosition { get; set; }
        public bool Interval { get; set; }
        public ToolTipIconType IconType { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { }
        public ToolTipControllerShowEventArgs(Control control, object selectedObject, string toolTip) { SelectedControl = control; SelectedObject = selectedObject; ToolTip = toolTip; }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipIconType IconType { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    /// <summary>Shows tool tips for controls through a plain WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        static ToolTipController defaultController;
        readonly ToolTip tip = new ToolTip();
        Control hintControl;

        public ToolTipController() { }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }
        public static ToolTipController DefaultController => defaultController ?? (defaultController = new ToolTipController());

        /// <summary>
        /// ToolTipType, AllowHtmlText, ShowBeak, Rounded, ShowShadow, CloseOnClick,
        /// KeepWhileHovered, ToolTipLocation, IconType and both appearances are only stored in this
        /// stub and never change the plain tip, unlike DevExpress.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        public bool AllowHtmlText { get; set; }
        public bool ShowBeak { get; set; }
        public bool Rounded { get; set; }
        public bool ShowShadow { get; set; }
        public bool CloseOnClick { get; set; }
        public bool KeepWhileHovered { get; set; }
        public bool Active { get => tip.Active; set => tip.Active = value; }
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }
        public int InitialDelay { get => tip.InitialDelay; set => tip.InitialDelay = value; }
        public int ReshowDelay { get => tip.ReshowDelay; set => tip.ReshowDelay = value; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipIconType IconType { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();

        /// <summary>
        /// This stub never raises GetActiveObjectInfo by itself when the mouse is over a control,
        /// as DevExpress does; it and HyperlinkClick fire only when a subclass calls the Raise
        /// methods.
        /// </summary>
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event HyperlinkClickEventHandler HyperlinkClick;
        public event EventHandler BeforeShow;

        public void SetToolTip(Control control, string text) => tip.SetToolTip(control, text);
        public string GetToolTip(Control control) => tip.GetToolTip(control);
        public void SetSuperTip(Control control, SuperToolTip superTip) => tip.SetToolTip(control, superTip?.ToString());
        /// <summary>
        /// The title goes onto the one shared ToolTip, so it applies to every control rather than
        /// only the given one as in DevExpress, and ShowAt overwrites it on each hint.
        /// </summary>
        public void SetTitle(Control control, string title) => tip.ToolTipTitle = title;
        /// <summary>
        /// This setter and the next do nothing in this stub, while DevExpress keeps the icon type
        /// and the HTML setting for the control.
        /// </summary>
        public void SetToolTipIconType(Control control, ToolTipIconType type) { }
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { }

        public void ShowHint(ToolTipControllerShowEventArgs args) => ShowAt(args?.SelectedControl, args?.SuperTip?.ToString() ?? args?.ToolTip, args?.Title, Cursor.Position);
        public void ShowHint(ToolTipControllerShowEventArgs args, Point location) => ShowAt(args?.SelectedControl, args?.SuperTip?.ToString() ?? args?.ToolTip, args?.Title, location);
        public void ShowHint(ToolTipControlInfo info) => ShowAt(info?.Object as Control, info?.SuperTip?.ToString() ?? info?.Text, info?.Title, Cursor.Position);
        public void ShowHint(string text) => ShowAt(null, text, null, Cursor.Position);
        public void ShowHint(string text, Point location) => ShowAt(null, text, null, location);
        public void ShowHint(string text, string title) => ShowAt(null, text, title, Cursor.Position);
        public void ShowHint(string text, string title, Point location) => ShowAt(null, text, title, location);
        /// <summary>
        /// The ToolTipLocation argument here and in the next overload is ignored, so the hint
        /// appears near the cursor instead of being placed against the control.
        /// </summary>
        public void ShowHint(string text, Control control, ToolTipLocation location) => ShowAt(control, text, null, Cursor.Position);
        public void ShowHint(string text, string title, Control control, ToolTipLocation location) => ShowAt(control, text, title, Cursor.Position);
        public void ShowHint(SuperToolTip superTip, Point location) => ShowAt(null, superTip?.ToString(), null, location);

        /// <summary>
        /// Without a control and with no active form, this stub shows nothing, though DevExpress
        /// can show a hint without an owner form.
        /// </summary>
        void ShowAt(Control control, string text, string title, Point screenLocation)
        {
            var owner = control ?? Form.ActiveForm;
            if (owner == null || string.IsNullOrEmpty(text)) return;
            BeforeShow?.Invoke(this, EventArgs.Empty);
            tip.ToolTipTitle = title ?? "";
            hintControl = owner;
            (ToolWindow ?? (ToolWindow = new ToolTipControllerWindow())).Visible = true;
            var p = owner.PointToClient(screenLocation);
            tip.Show(text, owner, p.X + 12, p.Y + 18, AutoPopDelay > 0 ? AutoPopDelay : 5000);
        }

        public void HideHint() { if (hintControl != null) tip.Hide(hintControl); hintControl = null; if (ToolWindow != null) ToolWindow.Visible = false; }
        /// <summary>The window of the last hint (null before the first one).</summary>
        protected ToolTipControllerWindow ToolWindow { get; private set; }
        /// <summary>
        /// Only a visibility flag in this stub; no window is ever created.
        /// </summary>
        public class ToolTipControllerWindow { public bool Visible { get; internal set; } }

        protected ToolTipControlInfo RaiseGetActiveObjectInfo(Control control, Point p)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, p);
            GetActiveObjectInfo?.Invoke(this, e);
            return e.Info;
        }
        protected void RaiseHyperlinkClick(HyperlinkClickEventArgs e) => HyperlinkClick?.Invoke(this, e);

        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }
}
