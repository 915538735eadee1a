/*
 * Subclass of the WinForms WebBrowser that intercepts window message 0x210. Outside design mode,
 * when that message's WParam equals 2, it raises WebBrowserClosing. In every case that message
 * then goes to DefWndProc rather than to the WebBrowser's own WndProc, while all other messages
 * take the normal base path.
 */
namespace jalsaRen.Core.GUI.Controls
{
    using jalsaRen.Core.GUI.Common.Lang;
    using System;
    using System.Windows.Forms;

    public class ExtendedWebBrowserControl : WebBrowser
    {
        public delegate void WebBrowserClosingEventHandler(object sender, System.EventArgs e);
        public event WebBrowserClosingEventHandler WebBrowserClosing;

        public ExtendedWebBrowserControl()
        {
            this.InitializeComponent();
        }

        protected override void WndProc(ref Message m)
        {

            if (m.Msg == 0x210)
            {
                if (!this.DesignMode)
                {
                    if (m.WParam.ToInt32() == 2)
                    {
                        if (this.WebBrowserClosing != null)
                        {
                            this.WebBrowserClosing(this, new System.EventArgs());
                        }
                    }
                }
                // Because this branch calls DefWndProc, the WebBrowser base class never sees
                // message 0x210, even when no handler is attached or the control is in design
                // mode.
                this.DefWndProc(ref m);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
        }
    }
}
