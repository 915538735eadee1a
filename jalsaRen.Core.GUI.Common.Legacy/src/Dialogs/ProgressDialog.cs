using System;
using System.Threading;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Dialogs
{
    /// <summary>
    /// Shows a running bar while Operation runs on a worker thread, and closes itself when it
    /// returns. Result holds the operation's answer, or null when the operation failed.
    /// </summary>
    public class ProgressDialog : Form
    {
        private readonly ProgressBar progressBar;

        public ProgressDialog()
        {
            this.progressBar = new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 80, Left = 12, Top = 20, Width = 360, Height = 18 };
            this.Controls.Add(this.progressBar);
            this.ClientSize = new System.Drawing.Size(384, 58);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
        }

        /// <summary>
        /// Runs on a worker thread; its argument is the dialog itself.
        /// </summary>
        public Func<object, bool> Operation { get; set; }

        public bool? Result { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            var worker = new Thread(() =>
            {
                try
                {
                    this.Result = this.Operation(this);
                }
                catch (Exception ex)
                {
                    Logger.LogError("Progress operation failed", ex);
                }

                this.BeginInvoke(new MethodInvoker(this.Close));
            });
            worker.IsBackground = true;
            worker.SetApartmentState(ApartmentState.STA);
            worker.Start();
        }
    }
}
