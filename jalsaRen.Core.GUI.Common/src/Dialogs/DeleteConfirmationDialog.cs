/*
 * Builds a fixed-size dialog centred on its parent: the message at the top, the list of items in
 * the middle and Yes and No buttons at the bottom. Each item is shown by its FileAs text, or by
 * its guid text when the store returns no item or the item has no FileAs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Asks to confirm the removal of items, listing each of them by its name; answers Yes or No
    /// (No when closed).
    /// </summary>
    public class DeleteConfirmationDialog : XtraForm
    {
        public DeleteConfirmationDialog(ILocalItemStore itemStore, IEnumerable<ItemIdentificator> itemIdentificators, string message)
        {
            this.Text = Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.ClientSize = new Size(420, 260);

            var items = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            // Loads each item from the store only to get its display name.
            items.Items.AddRange(itemIdentificators
                .Select(x => (object)(itemStore.LoadItem(x.ItemGuid, x.FolderName)?.FileAs ?? x.ItemGuid.ToString()))
                .ToArray());

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var noButton = new Button { Text = "No", DialogResult = DialogResult.No };
            var yesButton = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
            // With right-to-left flow the first button added, No, sits at the far right and Yes
            // sits to its left.
            buttons.Controls.Add(noButton);
            buttons.Controls.Add(yesButton);

            // The fill list is added before the docked label and button panel, so those take their
            // edges and the list takes the space that remains.
            this.Controls.Add(items);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = message, Height = 48, Padding = new Padding(4) });
            this.Controls.Add(buttons);
            this.AcceptButton = yesButton;
            this.CancelButton = noButton;
            // Focus starts on No, so an immediate Enter or Space activates No; Escape also answers
            // No.
            this.ActiveControl = noButton;
        }
    }
}
