/*
 * Mutable width and height pair, both starting at zero.
 */
using System;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class SizeEventArgs : System.EventArgs
	{
		public int Width { get; set; }
		public int Height { get; set; }

		public SizeEventArgs()
		{
		}
	}
}
