/*
 * Abstract base for report parameter editors. Each subclass wraps one inner editor as its first
 * child control, exposes that editor's value and text, and reports changes through the
 * EditValueChanged event by calling InvokeEditValueChanged. Layout sizing is passed on to the same
 * first child.
 */
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using jalsaRen.Core.Extensions;
using System;
using System.Drawing;

namespace jalsaRen.Core.GUI.Reports.ParameterControls
{
    public abstract class ParameterBase : XtraUserControl, IParameterControl
    {
        public abstract object EditValue { get; protected set; }
        public abstract string EditText { get; }
        public abstract bool Nullable { get; set; }

        public ParameterBase()
            : base()
        {
            // This is the same 120x20 floor that every subclass sets on its inner editor.
            this.MinimumSize = new System.Drawing.Size(120, 20);
        }

        public event EventHandler EditValueChanged;

        protected void InvokeEditValueChanged()
        {
            // Because the call is null-conditional, raising the event with no subscribers does
            // nothing.
            EditValueChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// This lets a DevExpress layout host size the control by the wrapped editor's own resizing
        /// rules. It returns null while the control is disposing, when the proxy is turned off, or
        /// when there is no child control.
        /// </summary>
        protected override IXtraResizableControl GetInnerIXtraResizableControl()
        {
            if (Disposing || !EnableIXtraResizeableControlInterfaceProxy || Controls.IsEmpty())
                return null;
            // The first child must implement IXtraResizableControl, or the cast throws
            // InvalidCastException.
            return (IXtraResizableControl)Controls[0];
        }

        Point IParameterControl.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        string IParameterControl.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
    }
}
