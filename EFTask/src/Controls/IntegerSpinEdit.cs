using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common.Lang;

namespace EFTask.Controls
{
    /// <summary>
    /// Common Integer Value Spin Edit control
    /// </summary>
    public class IntegerSpinEdit : SpinEdit, ILanguageSupport 
    {
        #region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IntegerSpinEdit"/> class.
		/// </summary>
		public IntegerSpinEdit()
			: base()
		{
			// Range is 1 to 97. The mask accepts up to three digits, and the designer narrows some
			// instances to 31 with a two-digit mask.
			Properties.MinValue = 1;
			Properties.MaxValue = 97;
			Properties.Mask.EditMask = "###";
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
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public new int Value
		{
			// Hides the decimal Value of SpinEdit, so code holding a SpinEdit reference still gets
			// the decimal.
			set
			{
				this.EditValue = value;
			}
			get
			{
				// A null EditValue converts to 0, which is below MinValue.
				return Convert.ToInt32(this.EditValue);
			}
		}

		#endregion 
    }
}
