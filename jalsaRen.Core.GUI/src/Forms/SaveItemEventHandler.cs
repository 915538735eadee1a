/*
 * Handler signature for save events: sender plus SaveItemEventArgs.
 */
using jalsaRen.Core.GUI.EventArgs;

namespace jalsaRen.Core.GUI.Forms
{
	public delegate void SaveItemEventHandler(object sender, SaveItemEventArgs e);
}
