/*
 * Adapts an ItemDetailWindow, a WPF window, to the WinForms-shaped IPersistStateWindowWithLayout
 * interface. This lets window-state persistence code read and write position, size, border style
 * and window state, and subscribe to window events. The constructor forwards the window's layout,
 * size, location and closing events to the wrapper's own events. Geometry is rounded from WPF
 * doubles to ints, and enum values are mapped between the two frameworks; any value without a
 * mapping throws NotImplementedException.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms;

namespace jalsaRen.Core.GUI.WPF
{
    internal class PersistStateWindowWrapper : IPersistStateWindowWithLayout
    {
        private readonly ItemDetailWindow window;

        public event EventHandler LayoutFinalizating;
        public event EventHandler LayoutFinalized;
        public event FormClosingEventHandler FormClosing;
        public event EventHandler Resize;
        public event EventHandler Move;

        public PersistStateWindowWrapper(ItemDetailWindow window)
        {
            this.window = window;

            // Each forwarded event passes on the window's sender, not the wrapper, so handlers
            // should not compare the sender with this object.
            this.window.LayoutFinalizating += (sender, e) => LayoutFinalizating?.Invoke(sender, e);
            this.window.LayoutFinalized += (sender, e) => LayoutFinalized?.Invoke(sender, e);
            this.window.SizeChanged += (sender, e) =>
            {
                Resize?.Invoke(sender, e);
            };
            this.window.LocationChanged += (sender, e) =>
            {
                Move?.Invoke(sender, e);
            };
            this.window.Closing += (sender, e) =>
            {
                // Every WPF close is reported with CloseReason.UserClosing, whatever caused it.
                // Cancel is copied back afterwards, so a FormClosing handler that sets Cancel
                // stops the WPF close.
                FormClosingEventArgs args = new FormClosingEventArgs(CloseReason.UserClosing, e.Cancel);
                FormClosing?.Invoke(sender, args);
                e.Cancel = args.Cancel;
            };
        }

        /// <summary>
        /// WPF reports NaN for Left and Top before the window has a position, and ConvertToInt
        /// turns that into 0.
        /// </summary>
        public int Left
        {
            get { return ConvertToInt(window.Left); }
            set { window.Left = value; }
        }

        public int Top
        {
            get { return ConvertToInt(window.Top); }
            set { window.Top = value; }
        }

        public int Width
        {
            get { return ConvertToInt(window.Width); }
            set { window.Width = value; }
        }

        public int Height
        {
            get { return ConvertToInt(window.Height); }
            set { window.Height = value; }
        }

        public System.Drawing.Point Location
        {
            // The point is built through Left and Top, so it gets the same rounding and NaN
            // handling.
            get { return new System.Drawing.Point(Left, Top); }
            set
            {
                window.Left = value.X;
                window.Top = value.Y;
            }
        }

        public System.Drawing.Size Size
        {
            get { return new System.Drawing.Size(Width, Height); }
            set
            {
                window.Width = value.Width;
                window.Height = value.Height;
            }
        }

        public FormBorderStyle FormBorderStyle
        {
            get
            {
                // SingleBorderWindow and ThreeDBorderWindow both read as Sizable. Writing Sizable
                // back always sets SingleBorderWindow, so a 3D border does not survive a round
                // trip.
                switch (window.WindowStyle)
                {
                    case WindowStyle.None:
                        return FormBorderStyle.None;
                    case WindowStyle.SingleBorderWindow:
                    case WindowStyle.ThreeDBorderWindow:
                        return FormBorderStyle.Sizable;
                    case WindowStyle.ToolWindow:
                        return FormBorderStyle.SizableToolWindow;
                    default:
                        throw new NotImplementedException();
                }
            }
            set
            {
                switch (value)
                {
                    case FormBorderStyle.None:
                        window.WindowStyle = WindowStyle.None;
                        break;
                    case FormBorderStyle.Sizable:
                        window.WindowStyle = WindowStyle.SingleBorderWindow;
                        break;
                    case FormBorderStyle.SizableToolWindow:
                        window.WindowStyle = WindowStyle.ToolWindow;
                        break;
                    // Any style other than None, Sizable and SizableToolWindow throws, including
                    // all fixed and Fixed3D styles.
                    case FormBorderStyle.FixedSingle:
                    case FormBorderStyle.FixedDialog:
                    case FormBorderStyle.FixedToolWindow:
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        public FormWindowState WindowState
        {
            get
            {
                FormWindowState state;
                // The three states map one to one in both directions; other values are reachable
                // only through out-of-range casts and throw.
                switch (window.WindowState)
                {
                    case System.Windows.WindowState.Normal:
                        state = FormWindowState.Normal;
                        break;
                    case System.Windows.WindowState.Minimized:
                        state = FormWindowState.Minimized;
                        break;
                    case System.Windows.WindowState.Maximized:
                        state = FormWindowState.Maximized;
                        break;
                    default:
                        throw new NotImplementedException();
                }
                return state;
            }
            set
            {
                switch (value)
                {
                    case FormWindowState.Normal:
                        window.WindowState = System.Windows.WindowState.Normal;
                        break;
                    case FormWindowState.Minimized:
                        window.WindowState = System.Windows.WindowState.Minimized;
                        break;
                    case FormWindowState.Maximized:
                        window.WindowState = System.Windows.WindowState.Maximized;
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        public Control.ControlCollection Controls => window.Controls;

        private int ConvertToInt(double value)
        {
            if (double.IsNaN(value))
            {
                return 0;
            }

            // Convert.ToInt32 rounds halves to the nearest even number, so 10.5 gives 10 and 11.5
            // gives 12. Infinity or values beyond the int range throw OverflowException.
            return Convert.ToInt32(value);
        }
    }
}
