/*
 * Lets validation handlers record failing controls into a dictionary that the caller owns and
 * supplies; Result starts true and Handled false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class ControlsValidationEventArgs : System.EventArgs
	{
		public bool Result { get; set; } = true;
		private readonly Dictionary<Control, ValidationResult> validationFailedControls;

		public ControlsValidationEventArgs(Dictionary<Control, ValidationResult> validationFailedControls)
		{
			this.validationFailedControls = validationFailedControls;
		}

		public bool Handled { get; set; }

		/// <summary>
		/// Uses Dictionary.Add, so reporting the same control twice throws ArgumentException.
		/// </summary>
		public void OnControlValidationFailed(Control control, ValidationResult validationResult) => validationFailedControls.Add(control, validationResult);
	}
}
