using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.GUI.Reports
{
	/// <summary>
	/// Interface representing parameter control
	/// </summary>
	[ComVisible(false)]
	public interface IParameterControl
	{
		/// <summary>
		/// Occurs after change of edit value
		/// </summary>
		event EventHandler EditValueChanged;

		/// <summary>
		/// Gets edit value of control
		/// </summary>
		object EditValue { get; }

		/// <summary>
		/// Gets edit text of control
		/// </summary>
		string EditText { get; }

		/// <summary>
		/// If is nullable or not
		/// </summary>
		bool Nullable { get; set; }

		/// <summary>
		/// Matches the control members, so a form control satisfies these without extra code.
		/// </summary>
		Point Location { get; set; }

		string Name { get; set; }
	}
}
