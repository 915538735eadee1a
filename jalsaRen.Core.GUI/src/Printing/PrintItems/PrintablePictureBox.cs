/*
 * Print snapshot of a picture box, where the image and size are read once in the constructor and
 * kept for later printing.
 */
using System;
using System.Drawing;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Printing.PrintItems
{
	class PrintablePictureBox : IPrintablePictureBox
	{
		public PrintablePictureBox(IPrintablePictureBox control)
		{
			if (control == null)
			{
				throw new ArgumentNullException("control");
			}

			this.PrintImage = control.PrintImage;
			this.Size = control.Size;
		}

		public System.Drawing.Image PrintImage { get; private set; }

		public System.Drawing.Size Size { get; private set; }
	}
}
