/*
 * Menu toggle for the item's "GDPR" boolean field in an ItemDetailWindow. It is checked from the
 * field's value, enabled only when the item is editable, the field is not read-only and no
 * workflow lock applies, and visible according to the GDPR rules helper. Its command writes the
 * inverse of the current Checked state back through the window's indexer.
 */
using System;
using System.Windows;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors
{
    internal class GdprMenuItemDescriptor : ToggleMenuItemDescriptor
    {
        private const string CAPTION_RESOURCE_STRING = "MI_GDPR";
        private const string GDPR_FIELD_NAME = "GDPR";

        private readonly ItemDetailWindow parentForm;

        public GdprMenuItemDescriptor(ItemDetailWindow parentForm) :
            base("MI_GDPR", "Gdpr")
        {
            this.parentForm = parentForm;
        }

        /// <summary>
        /// A missing value falls back to false through the default passed to GetBoolean.
        /// </summary>
        protected override bool IsChecked() => parentForm.DataItem.GetBoolean(GDPR_FIELD_NAME, false).Value;

        protected override bool IsEnabled() =>
            parentForm.IsEditable() &&
            !parentForm.DataItem.IsFieldReadOnly(GDPR_FIELD_NAME) &&
            !BasicWorkflowManager.IsFieldLocked(parentForm.ItemStore, parentForm.ItemGuid, GDPR_FIELD_NAME);

        /// <summary>
        /// Visibility is computed from the item's folder on each call, ignoring any licence rule
        /// from the base.
        /// </summary>
        protected override Visibility GetVisibility()
        {
            ControlPermissions permissions = new ControlPermissions(parentForm.ItemStore);
            if (GeneralDataProtectionRulesHelper.IsGdprOptionVisibleForItem(parentForm.ItemStore, permissions, parentForm.FolderName))
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        protected override Command CreateCommnad() =>
            new Command(() => parentForm[GDPR_FIELD_NAME] = !Checked);

        protected override string GetResourceString(string translateKey)
        {
            string text = base.GetResourceString(translateKey);
            if (translateKey == CAPTION_RESOURCE_STRING)
            {
                // Only the caption loses its line breaks. For example, "A" + NewLine + "B" becomes
                // "A B", so the menu text stays on one line.
                return text.Replace(Environment.NewLine, " ");
            }

            return text;
        }
    }
}
