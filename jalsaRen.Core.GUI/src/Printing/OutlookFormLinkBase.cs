/*
 * Base for the form print links: it sets A4 paper, owns the printer that derived links draw with,
 * hides command 9 and draws the marginal footer through that printer.
 */
using System.Drawing.Printing;
using DevExpress.XtraPrinting;

namespace jalsaRen.Core.GUI.Printing
{
	public class OutlookFormLinkBase : Link
	{
		private int currentPageWidth;

		protected OutlookFormPrinter OutlookFormPrinter { get; private set; }
		
		public OutlookFormLinkBase(PrintingSystem printingSystem):base(printingSystem)
		{
			PaperKind = PaperKind.A4;
			OutlookFormPrinter = new OutlookFormPrinter();
			printingSystem.SetCommandVisibility((PrintingSystemCommand)9,
				CommandVisibility.None);
		}
		protected override void UpdatePageSettings()
		{
			base.UpdatePageSettings();
			// currentPageWidth is recorded in CreateDocument. The reset and rebuild run only when
			// the width has changed.
			if (currentPageWidth == PrintingSystem.PageSettings.Bounds.Width) return;
			OutlookFormPrinter.Reset();
			CreateDocument();
		}
		public override void CreateDocument(PrintingSystem ps)
		{
			base.CreateDocument(ps);
			currentPageWidth = ps.PageSettings.Bounds.Width;
		}
		protected override void CreateMarginalFooter(BrickGraphics graph)
		{
			OutlookFormPrinter.CreateMarginalFooter(graph);
		}
	}
}
