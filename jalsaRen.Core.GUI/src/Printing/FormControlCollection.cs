/*
 * Wraps a control's ControlCollection so that each GetEnumerator call, and so each foreach, walks
 * it through a new FormControlCollectionEnumerator.
 */
using System.Collections;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Printing
{
	public class FormControlCollection : IEnumerable
	{
		#region Private member vars
		Control.ControlCollection _controls;
		#endregion

		#region Constructor
		public FormControlCollection(Control.ControlCollection controls)
		{
			_controls = controls;
		}
		#endregion

		#region IEnumerable Members
		public IEnumerator GetEnumerator() 
		{
			return new FormControlCollectionEnumerator(_controls); 
		}
		#endregion
	}
}
