/*
 * A UserForm subclass preset for dialogs, with a fixed border, no minimize or maximize box, and a
 * start position centred on its parent.
 */
using System.Windows.Forms;

namespace jalsaRen.Core.ApplicationFramework
{
	public class UserDialog : jalsaRen.Core.ApplicationFramework.UserForm
	{
		public UserDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// These new properties only forward to the base ones; they exist to attach DefaultValue
		/// attributes that match InitializeComponent, so the designer treats those values as
		/// defaults.
		/// </summary>
		[System.ComponentModel.DefaultValue(FormBorderStyle.FixedDialog)]
		public new FormBorderStyle FormBorderStyle
		{
			get {return base.FormBorderStyle;}
			set {base.FormBorderStyle = value;}
		}

		[System.ComponentModel.DefaultValue(false)]
		public new bool MaximizeBox
		{
			get {return base.MaximizeBox;}
			set {base.MaximizeBox = value;}
		}

		[System.ComponentModel.DefaultValue(false)]
		public new bool MinimizeBox
		{
			get {return base.MinimizeBox;}
			set {base.MinimizeBox = value;}
		}

		[System.ComponentModel.DefaultValue(FormStartPosition.CenterParent)]
		public new FormStartPosition StartPosition
		{
			get {return base.StartPosition;}
			set {base.StartPosition = value;}
		}

		private void InitializeComponent()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserDialog";
			this.StartPosition = FormStartPosition.CenterParent;
		}
	}
}
