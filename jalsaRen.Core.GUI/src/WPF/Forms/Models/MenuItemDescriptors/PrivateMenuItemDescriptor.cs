/*
 * Menu toggle that marks or unmarks the item as private. It reads the state from the detail
 * container's "Private" entry and writes it through the window's indexer. The icon switches
 * between two cached images; each Checked change raises a change for IconImageSource, so bindings
 * re-read the icon. The licence restriction applies only while the item is not yet private, so
 * unmarking is always possible.
 */
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using System.Windows;
using System.Windows.Media;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors
{
    internal class PrivateMenuItemDescriptor : ToggleMenuItemDescriptor
    {
        private const string CHECKED_MENU_IMAGE_RESOURCE_KEY = "Private";
        private const string UNCHECKED_MENU_IMAGE_RESOURCE_KEY = "PrivateInactive";

        private readonly ItemDetailWindow parentForm;
        private readonly ItemDetailContainerBase itemDetailContainer;
        private ImageSource checkedMenuImageSource;
        private ImageSource uncheckedMenuImageSource;

        internal PrivateMenuItemDescriptor(ItemDetailWindow parentForm, ItemDetailContainerBase itemDetailContainer) :
            base("MI_Private", null, null, null, Functionality.PrivateItems)
        {
            this.parentForm = parentForm;
            this.itemDetailContainer = itemDetailContainer;
            // Enabled is recomputed each time the window raises RefreshWindowControlsStatus.
            this.parentForm.RefreshWindowControlsStatus += OnRefreshControlsStatus;

            // IconImageSource depends on Checked, so a change to Checked also raises a change for
            // the icon.
            this.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(this.Checked))
                {
                    this.RaisePropertyChanged(nameof(IconImageSource));
                }
            };
        }

        /// <summary>
        /// Each image is created on first use and then reused.
        /// </summary>
        public override ImageSource IconImageSource => 
            !this.Checked ? this.uncheckedMenuImageSource ?? (this.uncheckedMenuImageSource = this.CreateImageSource(UNCHECKED_MENU_IMAGE_RESOURCE_KEY))
            : this.checkedMenuImageSource ?? (this.checkedMenuImageSource = this.CreateImageSource(CHECKED_MENU_IMAGE_RESOURCE_KEY));

        protected override Command CreateCommnad() =>
            new Command(() =>
            {
                // The licence check runs here as well, because the command path does not go
                // through the header button's click gate.
                if (this.IsFunctionalityRestricted(out LicenseRestriction restriction))
                {
                    Dialogs.UpgradeUserLicenseDialog.Show(restriction);
                    return;
                }

                // The same "Private" key names the field written here and the container entry read
                // in IsChecked.
                this.parentForm[CHECKED_MENU_IMAGE_RESOURCE_KEY] = !this.Checked;
            });

        protected override bool IsFunctionalityRestricted(out LicenseRestriction restriction)
        {
            // Unmarking data item as PRIVATE cannot be restricted by licence
            // Marking data item as PRIVATE is restricted by licence
            if (this.IsChecked())
            {
                restriction = null;
                return false;
            }

            return base.IsFunctionalityRestricted(out restriction);
        }

        protected override bool IsChecked() => (bool)this.itemDetailContainer[CHECKED_MENU_IMAGE_RESOURCE_KEY];

        protected override bool IsEnabled()
        {
            //Note: Marking of PRIVATE status is restricted by licence
            if (this.IsFunctionalityRestrictedByLicence)
            {
                return true;
            }

            return this.itemDetailContainer.IsPrivateButtonEnabled();
        }

        protected override Visibility GetVisibility()
        {
            // The container's own visibility rule is checked first. A restricted item is then
            // shown only when the application shows restricted features.
            if (!this.itemDetailContainer.IsPrivateButtonVisible())
            {
                return Visibility.Collapsed;
            }

            if (this.IsFunctionalityRestrictedByLicence)
            {
                if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }

            return Visibility.Visible;
        }

        private void OnRefreshControlsStatus()
        {
            this.Enabled = this.IsEnabled();
        }
    }
}
