// Stand-in for DevExpress XtraSplashScreen (not the real library): plain WinForms written from what this project calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraSplashScreen
{
    public enum SplashFormStartPosition { Default, Manual, CenterParent }

    public class SplashFormProperties
    {
        public SplashFormProperties() { }
        public SplashFormProperties(Form parentForm, bool useFadeIn, bool useFadeOut) { ParentForm = parentForm; UseFadeIn = useFadeIn; UseFadeOut = useFadeOut; }
        public Form ParentForm { get; set; }
        public bool UseFadeIn { get; set; }
        public bool UseFadeOut { get; set; }
    }

    /// <summary>Shows a wait form (a WaitForm type, else a plain panel) and passes it caption and description.</summary>
    public class SplashScreenManager : Component
    {
        readonly Type formType;
        readonly SplashFormStartPosition startPosition;
        readonly Point location;
        Form form;

        public SplashScreenManager() { }
        /// <summary>
        /// The fade arguments are ignored in this stub, so the wait form appears and closes at
        /// once, unlike DevExpress, which fades it in and out when they are true.
        /// </summary>
        public SplashScreenManager(Form parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut) { ParentForm = parentForm; formType = waitFormType; }
        public SplashScreenManager(Type waitFormType, SplashFormStartPosition startPosition, Point location, SplashFormProperties properties)
        { formType = waitFormType; this.startPosition = startPosition; this.location = location; ParentForm = properties?.ParentForm; }
        public Form ParentForm { get; set; }
        public bool IsSplashFormVisible => form != null && form.Visible;
        public static SplashScreenManager Default { get; private set; }

        public void ShowWaitForm()
        {
            if (form != null) return;
            form = formType != null && typeof(Form).IsAssignableFrom(formType) ? (Form)Activator.CreateInstance(formType) : new WaitForm();
            if (form is WaitForm && form.Controls.Count == 0) form.Controls.Add(new ProgressPanel { Dock = DockStyle.Fill });
            var owner = ParentForm ?? Form.ActiveForm;
            if (startPosition == SplashFormStartPosition.Manual) { form.StartPosition = FormStartPosition.Manual; form.Location = location; }
            else if (owner != null) { form.StartPosition = FormStartPosition.Manual; form.Location = new Point(owner.Left + (owner.Width - form.Width) / 2, owner.Top + (owner.Height - form.Height) / 2); }
            else form.StartPosition = FormStartPosition.CenterScreen;
            form.Show(owner);
            form.Refresh();
            Default = this;
        }
        public void CloseWaitForm() { form?.Close(); form?.Dispose(); form = null; if (Default == this) Default = null; }
        public void SetWaitFormCaption(string caption) { (form as WaitForm)?.SetCaption(caption); form?.Refresh(); }
        public void SetWaitFormDescription(string description) { (form as WaitForm)?.SetDescription(description); form?.Refresh(); }
        public void SendCommand(Enum cmd, object arg) => (form as WaitForm)?.ProcessCommand(cmd, arg);
        public static void ShowForm(Type formType) { Default = new SplashScreenManager(formType, SplashFormStartPosition.Default, Point.Empty, null); Default.ShowWaitForm(); }
        public static void CloseForm() => Default?.CloseWaitForm();
        /// <summary>
        /// throwException is ignored here: with no form open nothing happens, unlike DevExpress,
        /// which throws in that case when the argument is true.
        /// </summary>
        public static void CloseForm(bool throwException) => Default?.CloseWaitForm();
        protected override void Dispose(bool disposing) { if (disposing) CloseWaitForm(); base.Dispose(disposing); }
    }
}
