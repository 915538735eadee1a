using System;

namespace jalsaRen.Core.GUI.EventArgs
{
	/// <summary>
	/// Raised after workload changed.
	/// </summary>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	public delegate void OnWorkloadChanged(WorkloadChangeEventArgs e);
}
