// Stand-in for small DevExpress XtraBars namespaces (not the real library): plain WinForms written from what this project calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.MessageFilter
{
    /// <summary>The bar manager's message hook; the plain menus here need no extra mouse filtering.</summary>
    public static class BarManagerHook
    {
        public static bool MouseEventsFiltered { get; private set; }
        public static void FilterMouseEvents() { MouseEventsFiltered = true; }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    /// <summary>How a header button behaves: a push button or a check button.</summary>
    public enum ButtonStyle { PushButton, CheckButton }

    /// <summary>Draws a soft shadow frame around a borderless form while it is shown.</summary>
    public class ShadowManager : IDisposable
    {
        private readonly Form owner;
        private Form shadow;
        public ShadowManager(Form owner) { this.owner = owner; }
        public void Show()
        {
            if (owner == null || !owner.IsHandleCreated) return;
            if (shadow == null)
            {
                shadow = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.Manual,
                    BackColor = Color.Black,
                    Opacity = 0.15
                };
            }
            var b = owner.Bounds;
            shadow.Bounds = new Rectangle(b.X + 3, b.Y + 3, b.Width, b.Height);
            shadow.Show(owner);
            owner.BringToFront();
        }
        public void Hide() => shadow?.Hide();
        public void Dispose() { shadow?.Dispose(); shadow = null; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Customization
{
    public enum FlyoutCommandType { Button }
}

namespace DevExpress.XtraBars.Docking2010.Views.WindowsUI
{
    public class WindowsUIButton
    {
        public string Caption { get; set; }
        public object Tag { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.WindowsUI.ImageCollection
{
    public enum WindowsUIImageKind { Default }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
}

namespace DevExpress.XtraBars.Helpers
{
    public enum SkinGalleryKind { Default }
}

namespace DevExpress.XtraBars.Localization
{
    public enum BarString { None }
    public class BarLocalizer
    {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();
        public virtual string GetLocalizedString(BarString id) => id.ToString();
    }
}

namespace DevExpress.XtraBars.Commands
{
    public enum BarItemCommandKind { None }
}

namespace DevExpress.XtraTabbedMdi
{
    /// <summary>Shows the MDI children of its parent form; here they stay plain MDI windows.</summary>
    public class XtraTabbedMdiManager : Component
    {
        public XtraTabbedMdiManager() { }
        public XtraTabbedMdiManager(IContainer container) : this() { container?.Add(this); }
        public Form MdiParent { get; set; }
    }
}
