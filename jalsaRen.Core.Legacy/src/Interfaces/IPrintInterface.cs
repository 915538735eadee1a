using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Interfaces
{
	/// <summary>
	/// Interface for printig functionalities
	/// </summary>
	public interface IPrintInterface
	{
        /// <summary>
        /// The preview flag shows a print preview instead of printing.
        /// </summary>
        bool PrintItem(OutlookItem diItem, bool preview);

		/// <summary>
		/// Print form.
		/// </summary>
        bool PrintForm(System.Windows.Forms.Form form, bool preview);

		/// <summary>
		/// Prints each form on one page.
		/// </summary>
		bool PrintForms(IList<System.Windows.Forms.Form> forms, bool eachFormOnNewPage, bool preview);

		/// <summary>
		/// Print whole data from gridControl
		/// </summary>
		void PrintItems(string type, DataSet items);
	}
}
