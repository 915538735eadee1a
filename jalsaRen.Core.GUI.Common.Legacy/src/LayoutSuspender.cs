using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Wrapps control layout suspension
    /// </summary>
    /// <remarks>
    /// Suitable to be used in <c>using (new LayoutSuspender(...))</c>
    /// </remarks>
    public class LayoutSuspender : IDisposable
    {
        private readonly Cursor originalCursor;
        private readonly Control layoutSuspendableControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutSuspender"/> class.
        /// </summary>
        public LayoutSuspender()
        {
            // The cursor in place on entry is kept so that Dispose puts it back, even when it was
            // already a wait cursor.
            originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutSuspender"/> class.
        /// </summary>
        public LayoutSuspender(Control control) : this()
        {
            // The check runs after this() has already set the wait cursor, so a null control
            // leaves the wait cursor showing, because no instance is returned to dispose.
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            this.layoutSuspendableControl = control;
            this.layoutSuspendableControl.SuspendLayout();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // It is null when the parameterless constructor was used, and then only the cursor is
            // restored.
            if (this.layoutSuspendableControl != null)
            {
                this.layoutSuspendableControl.ResumeLayout();
            }

            Cursor.Current = originalCursor;
        }
    }
}
