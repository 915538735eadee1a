using System.IO;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;

namespace EFDocument.Controls
{
    /// <summary>
    /// Text box for a document's file name: it refuses characters that a file name cannot hold
    /// and carries the button that selects the file.
    /// </summary>
    public class FileNameTextBox : jalsaRenTextBox
    {
        public FileNameTextBox()
        {
            InvalidCharacters = Path.GetInvalidFileNameChars();
        }

        /// <summary>
        /// Whether the file selection button can be pressed.
        /// </summary>
        public bool SearchButtonEnabled
        {
            get { return Properties.Buttons.Count > 0 && Properties.Buttons[0].Enabled; }
            set
            {
                foreach (DevExpress.XtraEditors.Controls.EditorButton button in Properties.Buttons)
                {
                    button.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Shows the file name held by the item.
        /// </summary>
        public void LoadItem(OutlookItem item)
        {
            LoadItem(item, false);
        }
    }
}
