/*
 * Date editor that registers itself under its repository item's name and counts custom ClearButton
 * instances as clear buttons. It calls CompleteChanges right after clearing, whether the clear
 * came from the null-input key or from the clear button.
 */
namespace jalsaRen.Core.GUI.Common.Editors.ClearableControls
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Common.RepositoryItems;
    using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;
    using System;
    using System.Windows.Forms;

    /// <inheritdoc />
    public class ClearableDateEdit : DateEdit
    {
        /// <inheritdoc />
        public override String EditorTypeName
        {
            get
            {
                EditorRegistrationHelper.Register(
                    nameof(ClearableRepositoryItemDateEdit),
                    typeof(ClearableDateEdit),
                    typeof(ClearableRepositoryItemDateEdit),
                    base.EditorTypeName);

                return nameof(ClearableRepositoryItemDateEdit);
            }
        }

        /// <inheritdoc />
        public new ClearableRepositoryItemDateEdit Properties => (ClearableRepositoryItemDateEdit)base.Properties;

        /// <inheritdoc />
        protected override bool IsClearButton(EditorButton button)
        {
            return button is ClearButton || base.IsClearButton(button);
        }

        /// <inheritdoc />
        protected override void DoNullInputKeysCore(KeyEventArgs e)
        {
            // The null-input key clears only when the button returned by GetClearButton is both
            // visible and enabled; otherwise the key is ignored.
            var existingClearButton = Properties.GetClearButton();
            if (existingClearButton.Visible && existingClearButton.Enabled)
            {
                base.DoNullInputKeysCore(e);
                // CompleteChanges follows the base clear, so the emptied value is completed as
                // part of the same key press.
                this.CompleteChanges();
            }
        }

        /// <inheritdoc />
        protected override void PerformDefaultClearButtonAction()
        {
            base.PerformDefaultClearButtonAction();
            // The clear button path ends the same way, so both ways of clearing finish alike.
            this.CompleteChanges();
        }
    }
}
