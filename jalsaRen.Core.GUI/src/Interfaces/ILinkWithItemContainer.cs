using jalsaRen.Core.GUI.EventArgs;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Specifies object which be target of "link with item" action
    /// </summary>
    public interface ILinkWithItemContainer : IWin32Window
    {
        /// <summary>
        /// Method called when linking with an item has finished
        /// </summary>
        /// <param name="sender">Associated linking operation.</param>
        /// <param name="args">Relevant event arguments</param>
        void OnLinkWithFinished(object sender, LinkEventArgs args);
    }
}
