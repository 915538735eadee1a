using System;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides interface for windows whose position and size can be persisted.
    /// </summary>
    public interface IPersistStateWindowWithLayout : IPersistStateWindow
    {
        #region Events

        /// <summary>
        /// Occurs when window is about to finalize its layout.
        /// </summary>
        event EventHandler LayoutFinalizating;

        /// <summary>
        /// Occurs when window has just finalized its layout.
        /// </summary>
        event EventHandler LayoutFinalized;

        #endregion
    }
}
