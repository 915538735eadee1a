/*
 * Immutable holder for a group box's print label, which stays null when the parameterless
 * constructor is used.
 */
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing.PrintItems
{
	class PrintableGroupBoxItem : IPrintableGroupBox
	{
		private readonly string printLabel;

		/// <summary>
		/// Creates empty instance of PrintableGroupBoxItem.
		/// </summary>
		public PrintableGroupBoxItem()
		{
			this.printLabel = null;
		}

		/// <summary>
		/// The label is stored exactly as given, null included.
		/// </summary>
		public PrintableGroupBoxItem(string printLabel)
		{
			this.printLabel = printLabel;
        }

        public string PrintLabel
		{
			get { return this.printLabel; }
		}
	}
}
