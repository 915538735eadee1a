/*
 * Checked combo box editor that registers itself under its repository item's name and counts
 * custom ClearButton instances as clear buttons. The null-input key clears the value only while
 * such a button is visible and enabled. Each checked list box it creates is handed to subscribers
 * through an event.
 */
namespace jalsaRen.Core.GUI.Common.Editors.ClearableControls
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Common.RepositoryItems;
    using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;
    using System;
    using System.Linq;
    using System.Windows.Forms;

    /// <inheritdoc />
    public class ClearableCheckedComboBoxEdit : DevExpress.XtraEditors.CheckedComboBoxEdit
    {
        public event EventHandler<CheckedListBoxControl> CheckedListBoxCreated;

        /// <inheritdoc />
        public override String EditorTypeName
        {
            get
            {
                // Registration runs on every read of the name, before the name is returned,
                // passing the base type name along with the editor and item types.
                EditorRegistrationHelper.Register(
                    nameof(ClearableCheckedComboBoxEditRepositoryItem),
                    typeof(ClearableCheckedComboBoxEdit),
                    typeof(ClearableCheckedComboBoxEditRepositoryItem),
                    base.EditorTypeName);

                return nameof(ClearableCheckedComboBoxEditRepositoryItem);
            }
        }

        /// <inheritdoc />
        protected override Boolean IsClearButton(EditorButton button)
        {
            return button is ClearButton || base.IsClearButton(button);
        }
        
        /// <inheritdoc />
        protected override void DoNullInputKeysCore(KeyEventArgs e)
        {
            // With no visible, enabled ClearButton among the buttons, the key is ignored and the
            // value stays.
            var isClearableButtonExist = Properties.Buttons
                .Where(x => x.Visible && x.Enabled)
                .Any(x => x is ClearButton);

            if (isClearableButtonExist)
            {
                base.DoNullInputKeysCore(e);
            }
        }
        
        protected override CheckedListBoxControl CreateCheckedListBox(bool forFilter)
        {
            var box = base.CreateCheckedListBox(forFilter);
            // Subscribers receive the box before it is returned; the forFilter flag is not passed
            // on to them.
            this.CheckedListBoxCreated?.Invoke(this, box);
            return box;
        }
    }
}
