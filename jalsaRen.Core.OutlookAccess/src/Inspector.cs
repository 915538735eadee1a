using System;
using Microsoft.Office.Interop.Outlook;
using Microsoft.VisualBasic;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Redemption;
using System.Windows.Forms;
using OutlookApplication = Microsoft.Office.Interop.Outlook.Application;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Wrapper class for handling Outlook inspectors.
    /// </summary>
    public class Inspector : DisposableObject
    {
        /// <summary>
        /// Occurs when Outlook inspector is closed.
        /// </summary>
        public event InspectorEvents_CloseEventHandler Closed;


        private Redemption.SafeInspector safeInspector;
        private Microsoft.Office.Interop.Outlook.Inspector inspector;
        private IOutlookApplication outlookApplication;

        /// <summary>
        /// Created on first use and tied to the wrapped Outlook inspector. It is released in
        /// Dispose.
        /// </summary>
        private Redemption.SafeInspector SafeInspector
        {
            get
            {
                if (safeInspector != null)
                {
                    return safeInspector;
                }
                safeInspector = RedemptionObjectBuilder.CreateSafeInspector();
                safeInspector.Item = this.inspector;

                return safeInspector;
            }
        }

        /// <summary>
        /// Gets inspector window handle.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                try
                {
                    // Uses the native handle when the Redemption object exposes IWin32Window.
                    // Otherwise it falls back to the first top-level window whose title equals the
                    // caption, which can be a different window if two share a title.
                    if (jalsaRen.Core.InteropUtils.IsComObjectOfType(typeof(IWin32Window), this.SafeInspector))
                    {
                        return ((IWin32Window)this.SafeInspector).Handle;
                    }
                }
                catch (InvalidCastException)
                {
                }

                return APIWrapper.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, this.Caption);
            }
        }

        /// <summary>
        /// Determines if in-place editor is dirty (there are changes done by the user).
        /// Returns always false on Inspector.
        /// </summary>
        public bool IsDirty
        {
            get { return SafeInspector.IsDirty; }
        }

        /// <summary>
        /// Gets inspector window title.
        /// </summary>
        public string Caption
        {
            get
            {
                return this.inspector.Caption;
            }
        }

        /// <summary>
        /// Gets type name of currently inspected item.
        /// </summary>
        public string ItemTypeName
        {
            get
            {
                // CurrentItem hands back a new COM reference, so it is released once the type name
                // has been read.
                object outlookItem = this.inspector.CurrentItem;
                try
                {
                    return Information.TypeName(outlookItem);
                }
                finally
                {
                    InteropUtils.ReleaseComObject(outlookItem);
                }
            }
        }

        /// <summary>
        /// Gets currently inspected item.
        /// </summary>
        /// <returns></returns>
        public ItemBase GetCurrentItem()
        {
            var currentItem = this.outlookApplication.GetWrapperObject(this.inspector.CurrentItem, isFromInspector: true);
            if (currentItem == null)
            {
                return null;
            }
            // Items without a valid item GUID are disposed here and reported as null, so callers
            // never receive them.
            if (!currentItem.CheckItemGuidIsValid())
            {
                currentItem.Dispose();
                return null;
            }
            return currentItem;
        }

        /// <summary>
        /// Gets CommandBars collection of the inspector.
        /// </summary>
        public Microsoft.Office.Core.CommandBars CommandBars
        {
            get
            {
                return this.inspector.CommandBars;
            }
        }

        /// <summary>
        /// Constructs a new <see cref="Inspector"/> instance based on existing <paramref name="inspector"/> instance.
        /// </summary>
        /// <param name="application">Instance of <see cref="IOutlookApplication"/> executing this code.</param>
        /// <param name="inspector">Outlook inspector instance to be wrapped.</param>
        public Inspector(IOutlookApplication application, Microsoft.Office.Interop.Outlook.Inspector inspector)
        {
            if (application == null)
            {
                throw new ArgumentNullException("application");
            }
            if (inspector == null)
            {
                throw new ArgumentNullException("inspector");
            }
            this.inspector = inspector;
            ((InspectorEvents_10_Event)this.inspector).Close += InspectorEvents_Close;
            this.outlookApplication = application;
        }

        /// <summary>
        /// Destructor.
        /// Specified here just to make sure base destructor (and thus <see cref="DisposableObject.Dispose"/> method)
        /// is called. Don't implement anything here.
        /// </summary>
        ~Inspector()
        {
            this.Dispose(false);
        }

        #region Event handling methods
        void InspectorEvents_Close()
        {
            try
            {
                // Subscribers are notified before disposal, so they can still use this wrapper.
                if (this.Closed != null)
                {
                    this.Closed();
                }
                this.Dispose();
            }
            catch (System.Exception e)
            {
                Logger.LogError("Unhandled exception in the InspectorsEvents_Close method", e);
            }
        }
        #endregion Event handling methods

        #region Overrides
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.Disposed)
            {
                // COM objects are released only on explicit disposal. On the finalizer path the
                // fields are just cleared.
                if (disposing)
                {
                    //Release all managed objects
                    ((InspectorEvents_10_Event)this.inspector).Close -= InspectorEvents_Close;
                    InteropUtils.ReleaseComObject(safeInspector);
                    InteropUtils.ReleaseComObject(this.inspector);
                }
                this.safeInspector = null;
                this.inspector = null;
            }
            base.Dispose(disposing);
        }
        #endregion Overrides
    }
}
