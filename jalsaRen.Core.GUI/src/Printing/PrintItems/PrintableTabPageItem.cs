/*
 * Print snapshot of a tab page that reads its label, record count, grid and relation once during
 * construction. Values the page reports after that are not reflected here.
 */
using System;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.GUI.Printing.PrintItems
{
	class PrintableTabPageItem : IPrintableTabPage
	{
		private readonly string printLabel;
		private readonly int recordsCount;
		private readonly IPrintableGrid gridControl;
		private readonly RelationItem relation;

		public PrintableTabPageItem(IPrintableTabPage wrappedTabPage)
		{
			if (wrappedTabPage == null)
			{
				throw new ArgumentNullException("wrappedTabPage");
			}

			this.printLabel = wrappedTabPage.PrintLabel;
			this.recordsCount = wrappedTabPage.RecordsCount;
			// The page's grid object itself is kept, not a PrintableGridItem snapshot, so print
			// data comes from that grid each time it is asked.
			this.gridControl = wrappedTabPage.PrintableGrid;
			this.relation = wrappedTabPage.Relation;
		}

		public IPrintableGrid PrintableGrid
		{
			get { return this.gridControl; }
		}

		public string PrintLabel
		{
			get { return this.printLabel; }
		}

		public int RecordsCount
		{
			get { return this.recordsCount; }
		}

		public RelationItem Relation
		{
			get { return this.relation; }
		}

		public string UserSettingName
		{
			get { throw new NotImplementedException(); }
		}
	}
}
