/*
 * Supplies the custom-fields tab of the item detail window. Its header text comes from the
 * resources provider under the CustomFields key, and its content is an additional-fields control
 * built on demand and wired to the item store, parent window and resources provider.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors
{
    internal class AdditionalFieldsTabDescriptor : TabDescriptor
    {
        private readonly IUserLicenseLocalItemStore itemStore;
        private readonly IResourcesProvider resourcesProvider;
        private jalsaRenAdditionalFieldsControl? additionalFieldsControl;

        public AdditionalFieldsTabDescriptor(IUserLicenseLocalItemStore itemStore, ItemDetailWindow parentForm, IResourcesProvider resourcesProvider) : base(parentForm)
        {
            // Both dependencies are checked up front because the Header getter and the control
            // setup dereference them later.
            this.itemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
            this.resourcesProvider = resourcesProvider ?? throw new ArgumentNullException(nameof(resourcesProvider));
        }

        public override string Header => resourcesProvider.GetSystemResourceString("CustomFields");

        protected override Control? CreateContent()
        {
            // The new control is also kept in a field so AdditionalFieldsControl can expose it,
            // and that property returns null until CreateContent has run.
            return additionalFieldsControl = CreateAdditionalFieldsControl();
        }

        internal jalsaRenAdditionalFieldsControl? AdditionalFieldsControl => additionalFieldsControl;

        private jalsaRenAdditionalFieldsControl CreateAdditionalFieldsControl()
        {
            jalsaRenAdditionalFieldsControl control = new jalsaRenAdditionalFieldsControl
            {
                UseTransparentBackground = false
            };
            control.InitializeOutlookControl(itemStore, parentForm, resourcesProvider);
            control.InitializeControls();
            return control;
        }
    }
}
