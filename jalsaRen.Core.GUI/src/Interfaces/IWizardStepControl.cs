namespace jalsaRen.Core.GUI.Interfaces
{
	/// <summary>
	/// Interface representing Wizard
	/// </summary>
	public interface IWizardStepControl
	{
		/// <summary>
		/// Returs true if step is allowed to leave
		/// </summary>
		/// <param name="forward">is changing forward</param>
		/// <returns>
		/// True if changing was successful
		/// </returns>
		bool ChangingStepControl(bool forward);

		/// <summary>
		/// Called when step is shown
		/// </summary>
		void ShowStep();
	}
}
