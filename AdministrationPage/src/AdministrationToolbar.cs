/*
 * Base toolbar that tells listeners which action was chosen, as a string through ButtonClick;
 * subclasses raise it with OnButtonClick.
 */
using System;
using System.Windows.Forms;

namespace AdministrationPage
{
	public class AdministrationToolbar : UserControl
	{
		#region Events
		public delegate void ButtonClickEvent(string Action);
		public event ButtonClickEvent ButtonClick;

		protected void OnButtonClick(string Action)
		{
			// Without subscribers the event is null, so the call is skipped.
			if(ButtonClick != null)
				ButtonClick(Action);
		}
		#endregion
	}
}
