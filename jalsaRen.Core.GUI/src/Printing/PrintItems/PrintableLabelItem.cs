/*
 * Immutable print holder that returns the label passed to its constructor, unchanged.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing.PrintItems
{
	class PrintableLabelItem : IPrintableLabel
	{
		private readonly string label;

		public PrintableLabelItem(string label)
		{
			this.label = label;
		}

		public string PrintLabel
		{
			get
			{
				return this.label;
			}
		}
	}
}
