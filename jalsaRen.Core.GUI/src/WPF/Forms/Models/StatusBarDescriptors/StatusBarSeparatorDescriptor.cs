/*
 * Declares an empty internal type with no fields or members.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors
{
    using SD = System.Drawing;
    using WF = System.Windows.Forms;

    internal class StatusBarSeparatorDescriptor
    {
    }
}
