/*
 * Handler signature for link events: sender plus LinkEventArgs.
 */
using jalsaRen.Core.GUI.EventArgs;

namespace jalsaRen.Core.GUI.Forms
{
	public delegate void LinkEvent(object sender, LinkEventArgs args);
}
