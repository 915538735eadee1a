using System.Windows.Forms;

namespace jalsaRen.StandardEdition.Printing
{
    partial class FormControlsSorter
    {
        /// <summary>
        /// Collects the controls of the parent and of all its children in reading order (each level top to
        /// bottom, left to right), each control followed by its own children.
        /// </summary>
        private void GetControlsFrom(Control parent)
        {
            foreach (Control control in new FormControlCollection(parent.Controls))
            {
                _controls.Add(control);
                GetControlsFrom(control);
            }
        }
    }
}
