using System;

namespace jalsaRen.Core.GUI.EventArgs
{
	/// <summary>
	/// Raised after project workload changed.
	/// </summary>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	public delegate void OnProjectWorkloadChanged(ProjectWorkloadChangeEventArgs e);
}
