using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.ComponentModel;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Interfaces;

namespace EFTask.Controls
{
	/// <summary>
	/// AutoWidthLookUpEdit
	/// </summary>
	public class AutoWidthLookUpEdit : LookUpEdit, ILanguageSupport 
	{
		#region Properties

		/// <summary>
		/// Gets or sets the key to find translation text.
		/// </summary>
		/// <value></value>
		[Category("jalsaRen"), Description("Gets or sets the key to find translation text.")]
		public string Translate
		{
			// The only member added to LookUpEdit. The recurrence dialog never sets it on its
			// lookups.
			set;
			get;
		}

		#endregion
	}
}
