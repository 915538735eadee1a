/*
 * Table event handler; it takes LinkEventArgs, the same as LinkEvent.
 */
using jalsaRen.Core.GUI.EventArgs;

namespace jalsaRen.Core.GUI.Forms
{
	public delegate void TableEvent(object sender, LinkEventArgs args);
}
