namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Implemented by windows that take a PersistWindowState to restore their state.
	/// </summary>
	public interface IPersistWindowState
	{
		/// <summary>
		/// Inits the persist state.
		/// </summary>
		/// <param name="state">The state.</param>
		void InitPersistState(PersistWindowState state);
	}
}
