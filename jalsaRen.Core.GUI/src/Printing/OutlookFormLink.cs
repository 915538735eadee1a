/*
 * Prints one form. LoadControls gathers its printable controls, and each document build resets the
 * shared printer and lays those controls out under the caption.
 */
using System.Collections.Generic;

using DevExpress.XtraPrinting;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing
{
	public class OutlookFormLink : OutlookFormLinkBase
	{
		private readonly string caption;
		private readonly List<IPrintableControl> controls = new List<IPrintableControl>();

		public OutlookFormLink(PrintingSystem printingSystem, string caption)
			: base(printingSystem)
		{
			this.caption = caption;
		}
		public void LoadControls(IPrintableForm form)
		{
			controls.AddRange(form.GetPrintableControls());
		}
		protected override void CreateDetail(BrickGraphics graph)
		{
			OutlookFormPrinter.Reset();
			OutlookFormPrinter.CreateDetail(graph, caption, controls.ToArray());
		}
	}
}
