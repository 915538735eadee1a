/*
 * Edits a working copy of a source's ordered filters. Up and Down move the selected filter within
 * the copy, and Delete calls Delete on the filter and removes it from the copy. After each change
 * FillList rebuilds the list box and reselects the moved position. OK numbers the filters from 1
 * in list order and asks the source to save its filter changes. Cancel closes without renumbering,
 * though filters deleted earlier have already had Delete called on them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Interfaces;
using VelreTra.Entities;

namespace VelreTra.Utilities
{
    /// <summary>
    /// Lets the user reorder and delete the saved filters of a source; the changes are saved with
    /// OK and dropped with Cancel.
    /// </summary>
    internal class CustomizeFiltersDialog : XtraForm
    {
        private readonly Source source;
        private readonly List<MarketingSourceFilter> filters;
        private readonly ListBox lstFilters = new ListBox { Dock = DockStyle.Fill };

        public CustomizeFiltersDialog(Source source, IUserLicenseLocalItemStore itemStore)
        {
            this.source = source;
            // A separate list, so moving entries does not reorder the source's sequence; the new
            // order reaches the filters only through Order in Save.
            filters = source.OrderedFilters.ToList();

            Text = "Customize filters";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 260);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 90, FlowDirection = FlowDirection.TopDown };
            // Offsets of -1 and 1 move the selection one place up or down.
            buttons.Controls.Add(CreateButton("Up", (sender, e) => MoveSelected(-1)));
            buttons.Controls.Add(CreateButton("Down", (sender, e) => MoveSelected(1)));
            buttons.Controls.Add(CreateButton("Delete", (sender, e) => DeleteSelected()));
            // Save runs in the click handler, and the DialogResult set below then closes the
            // dialog with OK.
            var btnOk = CreateButton("OK", (sender, e) => Save());
            btnOk.DialogResult = DialogResult.OK;
            // Cancel needs no handler; its DialogResult alone closes the dialog.
            var btnCancel = CreateButton("Cancel", null);
            btnCancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Controls.Add(lstFilters);
            Controls.Add(buttons);
            // Selects the first filter when there is one; with no filters nothing is selected.
            FillList(0);
        }

        private static SimpleButton CreateButton(string text, System.EventHandler click)
        {
            var button = new SimpleButton { Text = text, Width = 80 };
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }

        private void FillList(int selectedIndex)
        {
            lstFilters.Items.Clear();
            // One name per filter in the same order, so list index and filters index always match.
            lstFilters.Items.AddRange(filters.Select(filter => (object)filter.Name).ToArray());
            // An out-of-range index, such as -1 after the last filter is deleted, leaves nothing
            // selected.
            if (selectedIndex >= 0 && selectedIndex < filters.Count)
            {
                lstFilters.SelectedIndex = selectedIndex;
            }
        }

        private void MoveSelected(int offset)
        {
            int index = lstFilters.SelectedIndex;
            int newIndex = index + offset;
            // Ignores a missing selection and moves past either end; for example, the first entry
            // with -1 gives newIndex -1 and nothing happens.
            if (index < 0 || newIndex < 0 || newIndex >= filters.Count)
            {
                return;
            }

            var filter = filters[index];
            filters.RemoveAt(index);
            // Remove, then insert: with [A, B, C], moving B down removes it to give [A, C] and
            // inserts it at 2, giving [A, C, B].
            filters.Insert(newIndex, filter);
            FillList(newIndex);
        }

        private void DeleteSelected()
        {
            int index = lstFilters.SelectedIndex;
            if (index < 0)
            {
                return;
            }

            // Acts on the filter at once, before OK or Cancel.
            filters[index].Delete();
            filters.RemoveAt(index);
            // Keeps the selection at the same position or on the new last entry: deleting index 2
            // of 3 selects Min(2, 1) = 1, and deleting the only filter gives -1, which selects
            // nothing.
            FillList(System.Math.Min(index, filters.Count - 1));
        }

        private void Save()
        {
            // The order follows the list, counted from 1 as new filters are.
            for (int i = 0; i < filters.Count; i++)
            {
                // The third filter in the list, for example, gets Order 3.
                filters[i].Order = i + 1;
            }
            source.SaveFiltersChanges();
        }
    }
}
