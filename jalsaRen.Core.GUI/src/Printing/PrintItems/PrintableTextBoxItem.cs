/*
 * Print snapshot of a text box that copies its print text in the constructor and rejects a null
 * control.
 */
using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing.PrintItems
{
	class PrintableTextBoxItem : IPrintableTextBox
	{
		public PrintableTextBoxItem(IPrintableTextBox control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			this.PrintText = control.PrintText;
		}

		public string PrintText { get; private set; }
	}
}
