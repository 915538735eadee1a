/*
 * Turns one printable control into the print items that describe it. Grid, group box and label are
 * checked independently, so a single control may yield several of these items together. After
 * them, at most one value item is added, chosen by the first match among field control, text box
 * and picture box. If nothing at all is produced, the control is rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Printing.PrintItems;

namespace jalsaRen.Core.GUI.Printing
{
    internal static class ItemFactory
    {
        public static IPrintableControl[] CreatePrintItems(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            if (!(control is IPrintableControl))
                throw new ArgumentException("The control should implement IPrintableControl", "control");
            var items = new List<IPrintableControl>();
            if (control is IPrintableGrid) {
                IPrintableGrid grid = (IPrintableGrid)control;
                items.Add(new PrintableGridItem(grid));
            }
            if (control is IPrintableGroupBox) {
                IPrintableGroupBox groupBox = (IPrintableGroupBox)control;
                items.Add(new PrintableGroupBoxItem(groupBox.PrintLabel));
            }
            if (control is IPrintableLabel) {
                IPrintableLabel label = (IPrintableLabel)control;
                // A label whose caption is null or empty contributes no item.
                if (!String.IsNullOrEmpty(label.PrintLabel)) {
                    items.Add(new PrintableLabelItem(label.PrintLabel));
                }
            }

			// The order decides the outcome: a control that is both a field control and a text box
			// prints only as a field control.
			if (control is IPrintableFieldControl) {
                items.Add(new PrintableFieldControl((IPrintableFieldControl)control));
            } else if (control is IPrintableTextBox) {
                items.Add(new PrintableTextBoxItem((IPrintableTextBox)control));
            } else if (control is IPrintablePictureBox) {
                items.Add(new PrintablePictureBox((IPrintablePictureBox)control));
            }

            // This is also reached by a label-only control whose caption is empty.
            if (items.Count == 0)
                throw new NotImplementedException("Unknown IPrintableControl");
            return items.ToArray();
        }
    }
}
