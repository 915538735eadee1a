using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI.Interfaces;
using System.ComponentModel;
using jalsaRen.Core.GUI.Common.Lang;

namespace EFTask.Controls
{
	/// <summary>
	/// Check box for one weekday whose unchecked text comes from the translation table.
	/// </summary>
	public class DayOfWeekCheckBox : CheckEdit, ILanguageSupport 
	{
		#region Members

		private DayOfWeek m_dayOfWeek;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DayOfWeekCheckBox"/> class.
		/// </summary>
		public DayOfWeekCheckBox()
			: base()
		{
			// UserDefined style lets DisplayValueUnchecked supply the shown text instead of a
			// standard glyph.
			Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
			Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
			// Makes EditValue the boolean true when the box is checked.
			Properties.ValueChecked = true;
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
		/// Gets or sets the day of week.
		/// </summary>
		/// <value>The day of week.</value>
		public DayOfWeek DayOfWeek
		{
			// Setting the day rebuilds the unchecked display text. There is no default branch, so
			// a value outside Monday to Sunday stores the day but leaves the text as it was.
			set
			{
				m_dayOfWeek = value;

				switch (m_dayOfWeek)
				{
					case DayOfWeek.Monday:
						Properties.DisplayValueUnchecked = Translator.GetText(StringTable.Monday);
						break;
					case DayOfWeek.Tuesday:
						Properties.DisplayValueUnchecked = Translator.GetText(StringTable.Tuesday);
						break;
					case DayOfWeek.Wednesday:
						Properties.DisplayValueUnchecked = Translator.GetText(StringTable.Wednesday);
						break;
					case DayOfWeek.Thursday:
						Properties.DisplayValueUnchecked = Translator.GetText(StringTable.Thursday);
						break;
					case DayOfWeek.Friday:
						Properties.DisplayValueUnchecked = Translator.GetText(StringTable.Friday);
						break;
					case DayOfWeek.Saturday:
						Properties.DisplayValueUnchecked = Translator.GetText(StringTable.Saturday);
						break;
					case DayOfWeek.Sunday:
						Properties.DisplayValueUnchecked = Translator.GetText(StringTable.Sunday);
						break;
				}
			}
			get
			{
				return m_dayOfWeek;
			}
		}

		/// <summary>
		/// Gets or sets the dependent layout items.
		/// </summary>
		/// <value>The dependent layout items.</value>
		public LayoutControlItem[] DependentLayoutItems
		{
			set;
			get;
		}

		#endregion
	}
}
