/*
 * Grid lookup editor that registers itself under its repository item's name and keeps its popup
 * closed when bound to an empty DataView. It counts custom ClearButton instances as clear buttons
 * and lets the null-input key clear only while such a button is visible and enabled.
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
    public class ClearableGridLookUpEdit : DevExpress.XtraEditors.GridLookUpEdit
    {
        /// <inheritdoc />
        public override String EditorTypeName
        {
            get
            {
                EditorRegistrationHelper.Register(
                    nameof(ClearableRepositoryItemGridLookUpEdit),
                    typeof(ClearableGridLookUpEdit),
                    typeof(ClearableRepositoryItemGridLookUpEdit),
                    base.EditorTypeName);

                return nameof(ClearableRepositoryItemGridLookUpEdit);
            }
        }

        /// <inheritdoc />
        protected override Boolean CanShowPopup
        {
            get
            {
                // Only a DataView source is checked. A DataView with 0 rows blocks the popup,
                // while a null source or any other source type leaves the decision to the base
                // property.
                var dataSource = Properties.DataSource as System.Data.DataView;

                // Empty data source - don't show popup
                return (dataSource == null || dataSource.Count != 0) && base.CanShowPopup;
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
            // Any visible, enabled ClearButton allows the clear; if there is none, the key press
            // does nothing.
            var isClearableButtonExist = Properties.Buttons
                .Where(x => x.Visible && x.Enabled)
                .Any(x => x is ClearButton);

            if (isClearableButtonExist)
            {
                base.DoNullInputKeysCore(e);
            }
        }
    }
}
