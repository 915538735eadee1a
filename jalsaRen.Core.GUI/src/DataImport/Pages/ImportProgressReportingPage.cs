/*
 * Shows import progress inside the dialog and acts as the progress reporter for the import.
 * ReportProgress swaps between a marquee bar and a percentage bar hosted in a container panel, and
 * updates a caption label. Ask shows a yes/no prompt on the parent form's thread. Error and Inform
 * throw.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.DataImport.Pages
{
    public partial class ImportProgressReportingPage : DataImportDialogPageBase, IProgressReporter
    {
        /// <summary>
        /// A plain auto-property that starts at true, so the page counts as ready at once and the
        /// base setter and its InitializationCompleted event are bypassed.
        /// </summary>
        public override bool IsInitialized { get; protected set; } = true;

        public ImportProgressReportingPage()
        {
            InitializeComponent();
        }

        public override string HeaderText => this.GetResourceString("Import_ProgressBarText");

        public override ImportDialogButtonDescriptor ProcessButton => new(
            "Import"
            , false, ButtonKind.Accept
        );
        public override ImportDialogButtonDescriptor CancelButton => new(
            "Cancel"
            , true, ButtonKind.Cancel
        );

        public override ImportDialogButtonDescriptor BackButton => null;

        public override string GetTitle() => ResourceManager.GetResourceString("MENU_ITEM_IMPORT_FROM_EXCEL");

        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();
            // Starts with an indeterminate marquee until a percentage arrives.
            SetProgressBar(new MarqueeProgressBarControl());
        }

        #region IProgressReporter

        public bool Ask(string message)
        {
            bool result = false;
            // The lambda assigns the captured result, which stays false unless the user answers
            // Yes.
            ParentForm.SafeInvoke(new MethodInvoker(
                () => result = MessageBoxHelper.Ask(ParentForm, message) == DialogResult.Yes
            ));
            return result;
        }

        public void Error(string message)
        {
            throw new NotSupportedException();
        }

        public void Inform(string message)
        {
            throw new NotSupportedException();
        }

        public void ReportProgress(int percent, string text = null)
        {
            MethodInvoker progressMethod = new MethodInvoker(() =>
            {
                // Trace: at 40 a marquee is replaced by a titled bar at position 40, and at 60
                // that bar is reused. At 100 the display falls back to a marquee.
                if (percent == 100)
                    SetProgressBar(new MarqueeProgressBarControl());
                else
                {
                    if (progressBar is MarqueeProgressBarControl)
                        SetProgressBar(new ProgressBarControl { Properties = { ShowTitle = true } });
                    ((ProgressBarControl)progressBar).Position = percent;
                }
                lblProgressText.Visible = true;
                // The text may be null, which leaves the now visible label empty.
                lblProgressText.Text = text;
            });

            // Calls from a worker thread are marshalled onto the control's thread before the
            // controls are touched.
            if (InvokeRequired)
                Invoke(progressMethod);
            else
                progressMethod.DynamicInvoke();
        }

        /// <summary>
        /// The field is reassigned first so that the type check in ReportProgress sees the new bar.
        /// The finally block resumes layout even if adding the bar throws.
        /// </summary>
        private void SetProgressBar(ProgressBarBaseControl progressBar)
        {
            this.progressBar = progressBar;
            progressBarContainer.SuspendLayout();
            try
            {
                progressBar.Dock = DockStyle.Fill;
                progressBarContainer.Controls.Clear();
                progressBarContainer.Controls.Add(progressBar);
            }
            finally
            {
                progressBarContainer.ResumeLayout();
            }
        }
        #endregion
    }
}
