/*
 * Prints several forms in one document. LoadControls snapshots each form's title and printable
 * controls into FormItem entries. CreateDetail resets the shared printer once and then lays the
 * forms out one after another, each under its own title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing
{
	class OutlookFormListLink : OutlookFormLinkBase
	{
		private readonly bool eachFormOnNewPage;
		private readonly List<FormItem> forms = new List<FormItem>();

		public OutlookFormListLink(PrintingSystem printingSystem, bool eachFormOnNewPage)
			: base(printingSystem)
		{
			this.eachFormOnNewPage = eachFormOnNewPage;
		}
		
		public void LoadControls(IPrintableForm[] forms)
		{
			foreach (IPrintableForm form in forms)
			{
				this.forms.Add(new FormItem(form.GetWindowTitle(), form.GetPrintableControls().ToArray()));
			}
		}
		protected override void CreateDetail(BrickGraphics graph)
		{
			OutlookFormPrinter.Reset();
			foreach (FormItem form in forms)
			{
				OutlookFormPrinter.CreateDetail(graph, form.FormTitle, form.Controls);
				// After every form, including the last, the code either inserts a page break at
				// the printer's current top or passes a step of one to IncrementCurrentTop.
				if (eachFormOnNewPage)
				{
					graph.PrintingSystem.InsertPageBreak(OutlookFormPrinter.CurrentTop);
				}
				else
				{
					OutlookFormPrinter.IncrementCurrentTop(graph, 1);
				}
			}
		}

		private class FormItem
		{
			public string FormTitle { get; private set; }
			public IPrintableControl[] Controls { get; private set; }

			public FormItem(string formTitle, IPrintableControl[] controls)
			{
				// A null or empty window title throws during LoadControls. Forms added before it
				// stay in the list.
				if (string.IsNullOrEmpty(formTitle))
					throw new ArgumentNullException("formTitle");
				if (controls == null)
					throw new ArgumentNullException("controls");

				FormTitle = formTitle;
				Controls = controls;
			}
		}
	}
}
