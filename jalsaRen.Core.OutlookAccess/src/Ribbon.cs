using System.Runtime.InteropServices;
using jalsaRen.Core.Extensions;
using Redemption;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Represents a wrapper that holds a <see cref="SafeRibbon"/> instance and manages operations on it.
    /// </summary>
    /// <remarks>Use <see cref="Ribbon"/> to manage the most common <see cref="SafeRibbon"/> operations.</remarks>
    public class Ribbon : DisposableObject
    {
        #region Fields

        /// <summary>
        /// The underlying <see cref="SafeRibbon"/> instance.
        /// </summary>
        private SafeRibbon safeRibbon;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Ribbon"/> class.
        /// </summary>
        /// <param name="safeRibbon">The <see cref="SafeRibbon"/> instance that is to be wrapped.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="safeRibbon"/> is <see langword="null"/>.</exception>
        public Ribbon(SafeRibbon safeRibbon)
        {
            if (safeRibbon == null)
            {
                throw new System.ArgumentNullException("safeRibbon");
            }

            this.safeRibbon = safeRibbon;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Activates a ribbon tab with the provided name.
        /// </summary>
        /// <param name="name">The name of the tab to activate. This is the same as in the customized Microsoft Office Fluent Ribbon User Interface (UI).</param>
        /// <returns>
        /// <see langword="true"/> if the execution completes successfully; otherwise, <see langword="false"/>.
        /// </returns>
        public bool ActivateTab(string name)
        {
            try
            {
                // Returning early avoids setting ActiveTab when that tab is already active.
                if (safeRibbon.ActiveTab == name)
                {
                    // no need to activate it again.
                    return true;
                }

                // Setting ActiveTab to an empty ribbon is an error in Outlook 2013 and 2016/365.
                // We'll just return false in such cases.
                if (((System.Collections.IEnumerable)safeRibbon.Tabs).IsEmpty())
                {
                    return false;
                }

                safeRibbon.ActiveTab = name;
                return true;
            }
            catch (COMException ex)
            {
                // COM failures are logged and reported as false rather than thrown, so callers
                // only need to check the result.
                Logger.LogWarning(string.Format("Unable to activate tab '{0}'", name), ex);
                return false;
            }
        }

        #endregion

        #region Ovrerrides

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The Disposed check makes repeated Dispose calls release the COM object only once.
            if (!Disposed)
            {
                if (disposing)
                {
                    // The wrapped COM object is released only on explicit disposal; on the
                    // finalizer path only the reference is dropped.
                    InteropUtils.ReleaseComObject(safeRibbon);
                }

                // The field is cleared in both cases, so any use after disposal fails rather than
                // touching a released object.
                safeRibbon = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
