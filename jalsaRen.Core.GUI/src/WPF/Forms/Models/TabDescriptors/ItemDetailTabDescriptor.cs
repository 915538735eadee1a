/*
 * Describes the tab holding the item's own detail view, titled with the module's
 * ITEM_OUTLOOK_CAPTION resource for the window's folder. Its content is reported as already
 * initialized because it comes from XAML, and CreateContent throws if called.
 */
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors
{
    internal class ItemDetailTabDescriptor : TabDescriptor
    {
        public ItemDetailTabDescriptor(ItemDetailWindow parentForm) : base(parentForm)
        {
            Header = parentForm.FormManager.GetModuleResourceString(parentForm.FolderName, "ITEM_OUTLOOK_CAPTION");
        }

        public override string Header { get; }

        protected override bool IsContentInitialized => true;

        protected override Control? CreateContent()
        {
            throw new InvalidOperationException("Content is already created from XAML definition");
        }
    }
}
