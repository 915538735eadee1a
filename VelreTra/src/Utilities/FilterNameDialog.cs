using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VelreTra.Entities;

namespace VelreTra.Utilities
{
    /// <summary>
    /// Asks for the name under which the current filter is saved; the source's filters are
    /// offered, so choosing one of them overwrites it.
    /// </summary>
    internal class FilterNameDialog : XtraForm
    {
        private readonly ComboBoxEdit cboName = new ComboBoxEdit { Dock = DockStyle.Top };
        private readonly SimpleButton btnOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public FilterNameDialog(Source source)
        {
            Text = "Filter name";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 64);

            cboName.Properties.Items.AddRange(source.OrderedFilters.Select(filter => filter.Name).ToArray());
            cboName.TextChanged += (sender, e) => btnOk.Enabled = !string.IsNullOrWhiteSpace(cboName.Text);
            btnOk.Enabled = false;

            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(buttons);
            Controls.Add(cboName);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The name entered or chosen, without surrounding spaces.
        /// </summary>
        public string FilterName => cboName.Text.Trim();
    }
}
