// Stand-in for DevExpress Utils.Win popups (not the real library): plain WinForms written from what this project calls.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Win
{
    /// <summary>A control with a popup window that closes when the user clicks outside.</summary>
    public interface IPopupControl
    {
        Control PopupWindow { get; }
        bool SuppressOutsideMouseClick { get; }
        void ClosePopup();
    }
    public interface IPopupControlEx : IPopupControl { void CheckClosePopup(Control activeControl, IntPtr hWnd); }
    public interface IPopupControlHookPopupFactory { HookPopup CreateHookPopup(IPopupControl popup); }

    public static class CoreMessages { public const int WM_ACTIVATE = 0x0006, WM_NCACTIVATE = 0x0086, WM_MOUSEACTIVATE = 0x0021, WM_KILLFOCUS = 0x0008; }

    /// <summary>Watches window messages and closes the popup when another window becomes active.</summary>
    public class HookPopup : IMessageFilter
    {
        public HookPopup(IPopupControl popup) { Popup = popup; }
        public IPopupControl Popup { get; }
        public IPopupControlEx PopupEx => Popup as IPopupControlEx;
        public bool PreFilterMessage(ref Message m) => PreFilterMessageCore(m.Msg, m.HWnd, m.WParam);
        /// <summary>Whether activating another window closes the popup.</summary>
        protected virtual bool AllowClosePopupOnDeactivation => true;
        protected virtual bool PreFilterMessageCore(int Msg, IntPtr HWnd, IntPtr WParam)
        {
            if (Msg == CoreMessages.WM_ACTIVATE && LoWord(WParam) != 0 && PopupEx != null && AllowClosePopupOnDeactivation) PopupEx.CheckClosePopup(GetControl(HWnd), HWnd);
            return false;
        }
        protected Control GetControl(IntPtr hWnd) => Control.FromHandle(hWnd);
        protected static int LoWord(IntPtr value) => (int)((long)value & 0xFFFF);
        protected static int HiWord(IntPtr value) => (int)(((long)value >> 16) & 0xFFFF);
    }
}

namespace DevExpress.Utils
{
    /// <summary>Runs a callback once after a delay on the UI thread.</summary>
    public class DTimer
    {
        public static DTimer Current { get; } = new DTimer();
        public void AddTimer(Action<object> callback, object sender, int interval)
        {
            var t = new Timer { Interval = Math.Max(1, interval) };
            t.Tick += (s, e) => { t.Stop(); t.Dispose(); callback(sender); };
            t.Start();
        }
    }
}
