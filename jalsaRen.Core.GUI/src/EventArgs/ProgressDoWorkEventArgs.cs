/*
 * Event data for progress work; Result defaults to true until a handler clears it.
 */
namespace jalsaRen.Core.GUI.EventArgs
{
	public class ProgressDoWorkEventArgs : System.EventArgs
	{
		public bool Result { get; set; } = true;
	}
}
