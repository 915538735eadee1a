/*
 * A HookPopup subclass that lets DevExpress dropdown popups close when their editor sits inside an
 * ItemDetailWindow. For such popups, a WM_ACTIVATE that activates a window asks the popup whether
 * to close for the control behind the message handle. A WM_NCACTIVATE returns false before the
 * base filter runs, when closing on deactivation is allowed. In every other case the message is
 * passed to the base HookPopup filter.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.WPF.Forms;

namespace jalsaRen.Core.GUI.WPF
{
    /// <summary>
    /// Fixes issue when dropdown editors did not close when they should within WPF windows
    /// </summary>
    internal class WpfAwareHookPopup : HookPopup
    {
        public WpfAwareHookPopup(IPopupControl popup) 
            : base(popup)
        {
        }

        protected override bool PreFilterMessageCore(int Msg, IntPtr HWnd, IntPtr WParam)
        {
            switch (Msg)
            {
                case CoreMessages.WM_ACTIVATE:
                    if (IsPopupOwnerWpfWindow())
                    {
                        // The low word of WParam is the activation state, and 0 means the window
                        // is being deactivated. Only activations, meaning non-zero values, trigger
                        // the close check.
                        int n = LoWord(WParam);
                        if (PopupEx != null && n != 0)
                            PopupEx.CheckClosePopup(GetControl(HWnd), HWnd);
                    }
                    break;

                case CoreMessages.WM_NCACTIVATE:
                    if (AllowClosePopupOnDeactivation)
                    {
                        if (IsPopupOwnerWpfWindow())
                        {
                            // Returning here means the base filter is not run for this message.
                            return false;
                        }
                    }
                    break;
            }

            return base.PreFilterMessageCore(Msg, HWnd, WParam);
        }

        private bool IsPopupOwnerWpfWindow()
        {
            // A popup that is not a WinForms Control is never treated as WPF-owned.
            var controlPopup = Popup as Control;

            if (controlPopup != null)
            {
                // The popup counts as WPF-owned when its nearest ItemDetailContainerBase ancestor
                // belongs to an ItemDetailWindow.
                var itemDetailContainerBase = controlPopup.GetFirstParentOfType<ItemDetailContainerBase>();

                if (itemDetailContainerBase?.ParentItemDetailForm is ItemDetailWindow)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Going through long lets a 64-bit pointer truncate to int without overflow. The mask then
        /// keeps the low 16 bits, so 0x00010002 gives 2.
        /// </summary>
        private int LoWord(IntPtr n) { return LoWord((int)(long)n); }
        private int LoWord(int n) { return n & 0xffff; }
    }
}
