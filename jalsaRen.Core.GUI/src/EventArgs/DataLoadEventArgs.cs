/*
 * Event data whose DataSource starts null for a handler to fill.
 */
namespace jalsaRen.Core.GUI.EventArgs
{
	public class DataLoadEventArgs : System.EventArgs
	{
		public DataLoadEventArgs()
		{
		}

		public object DataSource { get; set; }
	}
}
