/*
 * Lookup editor that registers itself under its repository item's name and exposes null input as a
 * plain boolean. It counts custom ClearButton instances as clear buttons and lets the null-input
 * key clear only while the item's clear button is visible and enabled.
 */
namespace jalsaRen.Core.GUI.Common.Editors.ClearableControls
{
    using DevExpress.XtraEditors.Controls;
    using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Common.RepositoryItems;
    using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <inheritdoc />
    public class ClearableLookUpEdit : LookUpEdit
    {
        /// <inheritdoc />
        public override String EditorTypeName
        {
            get
            {
                // The name is registered on every read, before being returned, with the editor
                // type, the item type and the base type name.
                EditorRegistrationHelper.Register(
                    nameof(ClearableRepositoryItemLookUpEdit),
                    typeof(ClearableLookUpEdit),
                    typeof(ClearableRepositoryItemLookUpEdit),
                    base.EditorTypeName);

                return nameof(ClearableRepositoryItemLookUpEdit);
            }
        }

        /// <inheritdoc />
        public new ClearableRepositoryItemLookUpEdit Properties => (ClearableRepositoryItemLookUpEdit)base.Properties;

        /// <summary>
        /// Indicates whether empty value or null is allowed for input.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Empty value is allowed, in combo is added empty item.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public Boolean EmptyValueAllowed
        {
            // Only DefaultBoolean.True reads as true. False and Default both read as false, so an
            // item left at Default reports false here.
            get => Properties.AllowNullInput == DevExpress.Utils.DefaultBoolean.True;
            // Writing always stores an explicit True or False, never Default.
            set => Properties.AllowNullInput = value ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }

        /// <inheritdoc />
        protected override Boolean IsClearButton(EditorButton button)
        {
            return button is ClearButton || base.IsClearButton(button);
        }

        /// <inheritdoc />
        /// <remarks>
        /// Use this method instead of Editor actions, because actions raise and set EditValueChanged
        /// which resets the user input.
        /// </remarks>
        protected override void DoNullInputKeysCore(KeyEventArgs e)
        {
            // GetClearButton supplies the button whose state gates the clear; a hidden or disabled
            // button makes the key do nothing.
            var clearButton = Properties.GetClearButton();
            if (clearButton.Visible && clearButton.Enabled)
            {
                base.DoNullInputKeysCore(e);
            }
        }
    }
}
