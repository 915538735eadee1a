/*
 * Holds a print snapshot of a grid's visible columns and rows, read once from the wrapped grid
 * during construction.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing.PrintItems
{
	class PrintableGridItem : IPrintableGrid
	{
		private readonly List<KeyValuePair<string, string>> visibleColumns;
		private readonly object[][] rows;

		public PrintableGridItem(IPrintableGrid wrappedPrintableGrid)
		{
			if (wrappedPrintableGrid == null)
			{
				throw new ArgumentNullException("wrappedPrintableGrid");
			}

			wrappedPrintableGrid.GetDataForPrint(out this.visibleColumns, out this.rows);
		}

		public void GetDataForPrint(out List<KeyValuePair<string, string>> visibleColumns, out object[][] rows)
		{
			// Returns the stored references, so callers share the same list and row arrays rather
			// than receiving copies.
			visibleColumns = this.visibleColumns;
			rows = this.rows;
		}
	}
}
