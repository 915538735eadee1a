/*
 * Print snapshot of a field control, where the base copies its print text and this class also
 * keeps its field value.
 */
using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing.PrintItems
{
	class PrintableFieldControl : PrintableTextBoxItem, IPrintableFieldControl
	{
		public PrintableFieldControl(IPrintableFieldControl control)
			: base(control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			this.Field = control.Field;
		}

		public string Field { get; private set;}
	}
}
