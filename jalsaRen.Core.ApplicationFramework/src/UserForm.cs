/*
 * A form base that joins the current context's Forms list and exits the context's message loop
 * when the last such form closes.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace jalsaRen.Core.ApplicationFramework
{
	public class UserForm : XtraForm
	{
		public UserForm()
		{
			if (UserApplicationContext.Current != null)
			{
				UserApplicationContext.Forms.Add(this);
			}

			this.Closed += new EventHandler(UserForm_Closed);
		}

		protected override void OnClosed(EventArgs e)
		{
			// base.OnClosed raises Closed first, so UserForm_Closed still counts this form; a
			// Count of 1 means it is the last form, and only then is it removed.
			base.OnClosed (e);

			if (UserApplicationContext.Current != null)
			{
				UserApplicationContext.Forms.Remove (this);
			}
		}

		private void UserForm_Closed(object sender, EventArgs e)
		{
			if(UserApplicationContext.Current != null && UserApplicationContext.Forms.Count == 1)
			{
				UserApplicationContext.Current.ExitThread();
			}
		}
	}
}
