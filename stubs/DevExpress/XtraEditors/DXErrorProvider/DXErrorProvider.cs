// Stand-in for DevExpress XtraEditors.DXErrorProvider (not the real library): plain WinForms ErrorProvider written from what this project calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    public class DXErrorProvider : Component, ISupportInitialize
    {
        readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        public DXErrorProvider() { }
        public void BeginInit() { }
        public void EndInit() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }
        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        readonly System.Collections.Generic.HashSet<Control> withErrors = new System.Collections.Generic.HashSet<Control>();
        public void SetError(Control control, string errorText) { provider.SetError(control, errorText ?? ""); if (string.IsNullOrEmpty(errorText)) withErrors.Remove(control); else withErrors.Add(control); }
        /// <summary>
        /// errorType is ignored in this stub, so every error shows the standard WinForms icon,
        /// while DevExpress picks the icon by error type.
        /// </summary>
        public void SetError(Control control, string errorText, ErrorType errorType) => SetError(control, errorText);
        public string GetError(Control control) => provider.GetError(control);
        public bool HasErrors => withErrors.Count > 0;
        public void ClearErrors() { provider.Clear(); withErrors.Clear(); }
        public void SetIconAlignment(Control control, ErrorIconAlignment value) => provider.SetIconAlignment(control, value);
        protected override void Dispose(bool disposing) { if (disposing) provider.Dispose(); base.Dispose(disposing); }
    }
}
