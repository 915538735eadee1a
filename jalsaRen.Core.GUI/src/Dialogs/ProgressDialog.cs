/*
 * A progress window that runs a caller's work when it activates and closes itself when the work
 * returns. The caller subscribes to DoWork. On activation, Run raises it once, turns the handler's
 * Result into DialogResult OK or None, and calls Close. The handler runs on the UI thread and
 * reports through ReportProgress or UpdateProgress, which set the labels and bar and then pump
 * messages so the window repaints and Abort can be clicked. Abort only sets the Aborted flag and
 * raises Abort_Clicked. The work stops early only if its handler checks for that.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Dialogs
{
    public class ProgressDialog : jalsaRenDialog, IProgressReporter
    {
        /// <summary>
        /// Set at the start of Run and never cleared, so DoWork is raised at most once, even though
        /// Activated fires again whenever the window regains focus.
        /// </summary>
        private bool isDoWorkExecuting;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressDialog"/> class.
        /// </summary>
        public ProgressDialog()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Determines whether the progress is animate (true) or deterministic (false).
        /// </summary>
        public bool Animate
        {
            get { return this.progressAnimation.Visible; }
            set
            {
                // The marquee and the position bar occupy the same rectangle, so the setter keeps
                // exactly one of them visible.
                this.progressAnimation.Visible = value;
                this.progressBar.Visible = !value;
            }
        }

        /// <summary>
        /// Determines whether it is possible to abort operation
        /// </summary>
        public bool CanAbort
        {
            get { return this.btnAbort.Visible; }
            set { this.btnAbort.Visible = value; }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Occurs when abort button was clicked.
        /// </summary>
        public event EventHandler Abort_Clicked;

        /// <summary>
        /// Occurs when dialog appears
        /// </summary>
        public event EventHandler<ProgressDoWorkEventArgs> DoWork;

        #endregion Events

        #region Overrides

        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // A dialog with no owner, shown modelessly, is made TopMost so other windows do not
            // cover it.
            if (Owner == null && !Modal)
            {
                TopMost = true;
            }

            this.Aborted = false;
        }

        protected override void CreateHandle()
        {
            // Handle creation is skipped while the form is being disposed or already is, because
            // creating a handle for a disposed control throws.
            if (Disposing || IsDisposed)
            {
                return;
            }

            base.CreateHandle();
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
            // Run starts only if a handler is attached and has not run yet.
            if (isDoWorkExecuting || DoWork == null) { return; }
            Run();
        }

        private void btnAbort_Click(object sender, System.EventArgs e)
        {
            this.Aborted = true;
            // Disabling the button stops further clicks from raising Abort_Clicked again.
            this.btnAbort.Enabled = false;
            if (Abort_Clicked != null)
                Abort_Clicked(sender, e);
        }

        #endregion Overrides

        #region IProgressReporter Members

        public string ProgressText
        {
            get { return lblProgressText.Text; }
            set { lblProgressText.Text = value; }
        }

        public string ItemText
        {
            get { return lblItemText.Text; }
            protected set { lblItemText.Text = value; }
        }

        public int CurrentProgress
        {
            get { return progressBar.Position; }
            protected set
            {
                // Out-of-range values are ignored rather than clamped, so the bar keeps its
                // previous position.
                if (value < progressBar.Properties.Minimum || value > progressBar.Properties.Maximum)
                    return;

                progressBar.Position = value;
                // Processing pending messages here lets the bar redraw and the Abort click be
                // handled while the work occupies the UI thread.
                Application.DoEvents();
            }
        }

        public int ItemsCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether the operation was aborted.
        /// </summary>
        /// <value><c>true</c> if the operation was aborted; otherwise, <c>false</c>.</value>
        public bool Aborted { get; private set; }

        /// <summary>
        /// Reports the progress with the specified value.
        /// </summary>
        /// <param name="percent">Progress value (0-100).</param>
        /// <param name="text">The operation caption.</param>
        public void ReportProgress(int percent, string text = null)
        {
            ItemText = text;
            CurrentProgress = percent;
        }

        /// <summary>
        /// Updates the progress with the specified values
        /// </summary>
        /// <param name="itemNumber">Progress item number</param>
        /// <param name="text">Progress message to display</param>
        /// <param name="includeProgressInText">Determines whether progress should be include in Text</param>
        public void UpdateProgress(int itemNumber, string text = null, bool includeProgressInText = true)
        {
            // A zero ItemsCount returns early, which also avoids dividing by zero below.
            if (ItemsCount == 0)
                return;

            if (Animate)
                throw new InvalidOperationException("Unable to update progress when Animate is active");

            // Example: itemNumber 3, ItemsCount 8 and text "Copying" give "Copying (3/8)" and a
            // percent of (int)(0.375 * 100) = 37. With includeProgressInText false the text is
            // just "Copying"; with no text it is "3/8".
            string progress = string.Format("{0}/{1}", itemNumber, ItemsCount);
            if (!string.IsNullOrEmpty(text))
                progress = includeProgressInText
                               ? string.Format("{0} ({1})", text, progress)
                               : text;

            ReportProgress((int)((itemNumber / (double)ItemsCount) * 100), progress);
        }

        public bool Ask(string message)
        {
            throw new NotImplementedException();
        }

        public void Inform(string message)
        {
            throw new NotImplementedException();
        }

        public void Error(string message)
        {
            throw new NotImplementedException();
        }

        #endregion IProgressReporter Members

        #region Privates

        private void Run()
        {
            isDoWorkExecuting = true;
            ProgressDoWorkEventArgs doWorkEventArgs = null;

            // Raising the event through a local copy means the null check and the call see the
            // same handler list. The args stay null only if no handler was attached.
            var handlerCopy = DoWork;
            if (handlerCopy != null)
                handlerCopy(this, doWorkEventArgs = new ProgressDoWorkEventArgs());

            if (doWorkEventArgs == null)
                throw new InvalidOperationException("DoWork has to be assigned when progress dialog is being shown");

            // A false Result leaves DialogResult at None before the form closes itself.
            this.DialogResult = doWorkEventArgs.Result ? DialogResult.OK : DialogResult.None;
            Close();
        }

        #endregion Privates

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources;
        ///     <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not when called from a
            // finalizer.
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        #endregion IDisposable Members

        #region Component Designer generated code

        private DevExpress.XtraEditors.ProgressBarControl progressBar;
        private DevExpress.XtraEditors.LabelControl lblProgressText;
        private DevExpress.XtraEditors.LabelControl lblItemText;

        private Lang.PrintableLangButton btnAbort;

        /// <summary>
        /// Determines the protected or hidden close button on the top right.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // The window's creation parameters are passed through the base dialog's
                // DisableCloseButton before use.
                return DisableCloseButton(base.CreateParams);
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.btnAbort = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.lblProgressText = new DevExpress.XtraEditors.LabelControl();
            this.lblItemText = new DevExpress.XtraEditors.LabelControl();
            this.progressAnimation = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 48);
            this.progressBar.Name = "progressBar";
            this.progressBar.Properties.ShowTitle = true;
            this.progressBar.Size = new System.Drawing.Size(400, 18);
            this.progressBar.TabIndex = 3;
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = AnchorStyles.Bottom;
            this.btnAbort.Location = new System.Drawing.Point(171, 77);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(75, 23);
            this.btnAbort.TabIndex = 3;
            this.btnAbort.Text = "BUTTON_ABORT";
            this.btnAbort.Translate = "BUTTON_ABORT";
            this.btnAbort.Click += btnAbort_Click;
            // 
            // lblProgressText
            // 
            this.lblProgressText.Appearance.Options.UseTextOptions = true;
            this.lblProgressText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblProgressText.AutoEllipsis = true;
            this.lblProgressText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProgressText.Location = new System.Drawing.Point(8, 8);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(400, 13);
            this.lblProgressText.TabIndex = 0;
            // 
            // lblItemText
            // 
            this.lblItemText.Appearance.Options.UseTextOptions = true;
            this.lblItemText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblItemText.AutoEllipsis = true;
            this.lblItemText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblItemText.Location = new System.Drawing.Point(8, 27);
            this.lblItemText.Name = "lblItemText";
            this.lblItemText.Size = new System.Drawing.Size(400, 13);
            this.lblItemText.TabIndex = 1;
            // 
            // progressAnimation
            // 
            this.progressAnimation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressAnimation.Location = new System.Drawing.Point(8, 48);
            this.progressAnimation.MarqueeAnimationSpeed = 80;
            this.progressAnimation.Name = "progressAnimation";
            this.progressAnimation.Size = new System.Drawing.Size(400, 18);
            this.progressAnimation.Style = ProgressBarStyle.Marquee;
            this.progressAnimation.TabIndex = 2;
            this.progressAnimation.Visible = false;
            // 
            // ProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 112);
            this.Controls.Add(this.progressAnimation);
            this.Controls.Add(this.lblItemText);
            this.Controls.Add(this.lblProgressText);
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgressDialog";
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Marquee-style bar shown instead of progressBar when Animate is true; it starts hidden.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressAnimation;

        #endregion Component Designer generated code
    }
}
