/*
 * Layout control that, unless AllowWheelScrollProcessing is set, forwards mouse wheel messages to
 * its parent window instead of handling them, so an enclosing container scrolls.
 */
using System.Windows.Forms;
using DevExpress.XtraLayout;

namespace jalsaRen.Core.GUI.Layout
{
    public class MouseWheelAwareLayoutControl : RescaleableLayoutControl
    {
        public bool AllowWheelScrollProcessing { get; set; }

        protected override void WndProc(ref Message msg)
        {
            // 522 is the Windows WM_MOUSEWHEEL message.
            const int MouseWheelAction = 522;

            if (!AllowWheelScrollProcessing && msg.Msg == MouseWheelAction)
            {
                // The message goes to the parent with its original parameters and is not passed to
                // base handling. This needs a parent control.
                APIWrapper.SendMessage(Parent.Handle, (uint)msg.Msg, msg.WParam, msg.LParam);
            }
            else
            {
                base.WndProc(ref msg);
            }            
        }
    }
}
