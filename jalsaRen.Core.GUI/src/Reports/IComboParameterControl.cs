using System.Data;

namespace jalsaRen.Core.GUI.Reports
{
	/// <summary>
	/// Combo parameters draw their choices from a data table.
	/// </summary>
	public interface IComboParameterControl : IParameterControl
	{
		/// <summary>
		/// Binds data table to this control
		/// </summary>
		DataTable DataSource { get; set; }
	}
}
