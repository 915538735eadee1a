/*
 * Exposes the location, size, splitter position, collapsed state and key handling needed for
 * layout customization.
 */
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface ILayoutCustomizableForm
    {
        Point Location { get; set; }
        Size Size { get; set; }
        int FormSplitterPosition { get; set; }
        bool IsFormSplitterCollapsed { get; set; }
        void ProcessKey(KeyEventArgs e);
    }
}
