using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Interfaces;

namespace EFTask.Controls
{
	/// <summary>
	/// Check box drawn as a radio button that carries a translation key and the layout items tied
	/// to it.
	/// </summary>
	public class RadioButton : CheckEdit, ILanguageSupport
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RadioButton"/> class.
		/// </summary>
		public RadioButton()
			: base()
		{
			// The designer sets Radio again on each instance.
			Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the key to find translation text.
		/// </summary>
		/// <value></value>
		[Category("jalsaRen"), Description("Gets or sets the key to find translation text.")]
		public string Translate
		{
			set;
			get;
		}
		
		/// <summary>
		/// Gets or sets the dependent layout items.
		/// </summary>
		/// <value>The dependent layout items.</value>
		public LayoutControlItem[] DependentLayoutItems
		{
			// Null when the button has no dependent items, so readers must check for null.
			set;
			get;
		}

		#endregion
	}
}
