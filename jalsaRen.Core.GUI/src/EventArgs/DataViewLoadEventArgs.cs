/*
 * Event data whose DataView starts null for a handler to supply.
 */
using System.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class DataViewLoadEventArgs : System.EventArgs
	{
		public DataView DataView { get; set; }

		public DataViewLoadEventArgs()
		{
		}
	}
}
