using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace UserSettingsPage
{
	/// <summary>
	/// Base page that satisfies IUserSettingsPage with neutral defaults, so a page overrides only
	/// what it needs.
	/// </summary>
	public class UserSettingsPage : Office.Windows.Controls.Editors.UserControl, IUserSettingsPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserSettingsPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// UserSettingsPage
			// 
			this.ClientSize = new System.Drawing.Size(336, 254);
			this.Name = "UserSettingsPage";

		}

		#endregion

		#region IUserSettingsPage Members
		public virtual string GetPageName()
		{
			// A null name is the default; derived pages are expected to return their own caption.
			return null;
		}

		/// <summary>
		/// This method hides the inherited Control.Enabled property rather than overriding it.
		/// </summary>
		public virtual bool Enabled()
		{
			return true; 
		}

		public virtual int PageIndex()
		{
			return 0;
		}

		public virtual void Initialize()
		{
					
		}

		public virtual bool NeedRestart
		{
			get
			{
				return false;
			}
		}
		
		public virtual void Save()
		{
			
		}

		/// <summary>
		/// Not part of IUserSettingsPage, so it is reachable only through this class or a derived
		/// one.
		/// </summary>
		public virtual bool ErrorDuringSave
		{
			get
			{
				return false;
			}
		}
		#endregion

	}
	
}
