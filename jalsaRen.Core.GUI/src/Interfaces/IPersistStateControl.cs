using jalsaRen.Core.GUI.Forms;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides methods to persist nested controls' size and position.
    /// </summary>
    public interface IPersistStateControl
    {
        /// <summary>
        /// Initiates state.
        /// </summary>
        /// <param name="state">Manager of state values to be used by the control.</param>
        void InitPersistState(PersistWindowState state);
    }
}
