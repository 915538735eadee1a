using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// The wait panel shown by Design.DisplayWaitPanel: a caption, a description and a running
    /// progress bar while the action works.
    /// </summary>
    public class WaitDialog : WaitForm
    {
        public WaitDialog()
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(260, 66);
            this.Controls.Add(new ProgressPanel { Dock = DockStyle.Fill });
        }
    }
}
