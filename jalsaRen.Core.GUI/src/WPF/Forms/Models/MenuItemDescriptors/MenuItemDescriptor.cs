/*
 * Models one bindable menu entry whose Caption, Checked, Enabled, Visibility and IconImageSource
 * are computed on read from resource keys or from the overridable hooks IsChecked, IsEnabled,
 * GetVisibility and CreateImageSource. Setters raise PropertyChanged only when the value actually
 * changes. An optional licence restriction, checked against the loaded licence through
 * IsFunctionalityRestricted, overrides the entry's state: Checked reads false, Enabled reads true,
 * ToolTip shows the restriction text and a click opens the upgrade dialog instead of running the
 * action. Getters write hook results back into their fields, so setter equality checks compare
 * against the latest computed value.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors
{
    /// <summary>
    /// Bindable menu entry with lazy caption and icon, optional status suffix and licence
    /// restriction, mirroring HeaderButtonDescriptor.
    /// </summary>
    public class MenuItemDescriptor : WPF.Interfaces.IHeaderObjectDescriptor, Common.Interfaces.IFunctionalityRestrictingElement
    {
        /// <summary>
        /// Keys for the status suffix on Caption. They are read through ResourceManager directly,
        /// so an override of GetResourceString does not affect them.
        /// </summary>
        const string ACTIVE_LABEL_RESOURCE_STRING_KEY = "Active";
        const string INACTIVE_LABEL_RESOURCE_STRING_KEY = "Inactive";

        private readonly Action onClickAction;
        private readonly Func<bool> canExecute;
        private readonly string captionResourceString;
        private readonly string imageResourceName;
        private readonly System.Reflection.Assembly stringResourcesAssembly;
        private readonly Functionality? restrictedByFunctionality;
        private string caption;
        private string toolTip;
        private bool isChecked;
        private Visibility visibility;
        private ImageSource iconImageSource;
        private bool isEnabled = true;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Chains to the two-argument constructor for the action and predicate, then stores the
        /// keys. A null restrictedByFunctionality means the entry is never restricted.
        /// </summary>
        public MenuItemDescriptor(string captionResourceString = null, string imageResourceName = null, Action onClickAction = null, Func<bool> canExecute = null, System.Reflection.Assembly stringResourcesAssembly = null, Functionality? restrictedByFunctionality = null)
            : this(onClickAction, canExecute)
        {
            this.captionResourceString = captionResourceString;
            this.imageResourceName = imageResourceName;
            this.stringResourcesAssembly = stringResourcesAssembly;
            this.restrictedByFunctionality = restrictedByFunctionality;
        }

        /// <summary>
        /// Leaves both resource keys null, so Caption stays null until set and IconImageSource
        /// stays null unless CreateImageSource is overridden.
        /// </summary>
        public MenuItemDescriptor(Action onClickAction, Func<bool> canExecute = null)
        {
            this.onClickAction = onClickAction;
            this.canExecute = canExecute;
        }

        public string Caption
        {
            get
            {
                // The cached field is checked first, so a caption assigned through the setter wins
                // over the resource key. Working on a local copy keeps the status suffix out of
                // the cache.
                var caption = this.caption ?? (this.caption = !string.IsNullOrEmpty(this.captionResourceString) ? this.GetResourceString(this.captionResourceString) : null);
                // No suffix is added while restricted, because Checked then reads false whatever
                // the real state is.
                if (!this.IsFunctionalityRestricted() && this.ShowCheckedStatusInCaption)
                {
                    // Example: a caption "Private" shown with its status becomes "Private
                    // (Active)"; the suffix is added on each read and never cached.
                    caption = caption + " (" + ResourceManager.GetResourceString(this.Checked ? ACTIVE_LABEL_RESOURCE_STRING_KEY : INACTIVE_LABEL_RESOURCE_STRING_KEY) + ")";
                }

                return caption;
            }
            set
            {
                // Compares with the raw cached caption, which never carries the status suffix.
                if (value == this.caption)
                {
                    return;
                }

                this.caption = value;
                RaisePropertyChanged(nameof(Caption));
            }
        }

        /// <summary>
        /// A new Command is created on every read.
        /// </summary>
        public ICommand Command => this.CreateCommnad();

        public bool Checked
        {
            get
            {
                if (this.IsFunctionalityRestricted())
                {
                    return false;
                }

                // Subclasses supply the live state; the result is stored so the setter's equality
                // check compares against it.
                return this.isChecked = this.IsChecked();
            }
            set
            {
                // Subclasses that override IsChecked only change the field here; the next read of
                // Checked overwrites it with the hook's result.
                if (this.isChecked == value)
                {
                    return;
                }

                this.isChecked = value;
                RaisePropertyChanged(nameof(this.Checked));
                // Caption is notified as well because its suffix depends on Checked.
                if (this.ShowCheckedStatusInCaption)
                {
                    RaisePropertyChanged(nameof(this.Caption));
                }
            }
        }

        public bool Enabled
        {
            get
            {
                if (this.IsFunctionalityRestricted())
                {
                    // Stays enabled while restricted so the click can open the upgrade dialog.
                    return true;
                }

                // The base IsEnabled returns the field, so a value set through the setter
                // persists. An override replaces it on every read.
                return this.isEnabled = this.IsEnabled();
            }
            set
            {
                if (value == this.isEnabled)
                {
                    return;
                }

                this.isEnabled = value;
                RaisePropertyChanged(nameof(this.Enabled));
            }
        }

        public string ToolTip
        {
            // The tooltip exists only while restricted; a value passed to the setter is stored and
            // raises a notification, but the getter never returns it.
            get => this.IsFunctionalityRestricted(out LicenseRestriction restriction) ? restriction.GetRestrictionUserFriendlyString(LicenseRestriction.MoreInfoTypeHint.ClickOnLockIcon).Replace(". ", "." + Environment.NewLine) : null;
            set
            {
                if (this.toolTip == value)
                {
                    return;
                }

                this.toolTip = value;
                this.RaisePropertyChanged(nameof(this.ToolTip));
            }
        }

        public Visibility Visibility
        {
            // The base GetVisibility returns the stored field, so a value from the protected
            // setter survives unless a subclass overrides the hook.
            get => this.visibility = this.GetVisibility();
            protected set
            {
                if (value == this.visibility)
                {
                    return;
                }

                this.visibility = value;
                this.RaisePropertyChanged(nameof(this.Visibility));
            }
        }

        /// <summary>
        /// Only a non-null image is cached; when CreateImageSource returns null, it runs again on
        /// every read.
        /// </summary>
        public virtual ImageSource IconImageSource => this.iconImageSource ?? (this.iconImageSource = this.CreateImageSource());

        /// <summary>
        /// Only one indicator is shown: either the caption status suffix or the check mark.
        /// </summary>
        public bool ShowCheckedMark => !this.ShowCheckedStatusInCaption && this.Checked;

        public bool IsFunctionalityRestrictedByLicence => this.IsFunctionalityRestricted();

        /// <summary>
        /// When false, state is shown by the check mark rather than by a caption suffix.
        /// </summary>
        protected virtual bool ShowCheckedStatusInCaption => false;

        public void RefreshLicenceFunctionalityRestriction()
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(this.IsFunctionalityRestrictedByLicence)));
        }

        /// <summary>
        /// The base hooks return the stored fields, which makes the setters the source of state
        /// when a subclass does not override them.
        /// </summary>
        protected virtual bool IsChecked() => this.isChecked;

        protected virtual bool IsEnabled() => this.isEnabled;

        protected virtual Visibility GetVisibility()
        {
            // Otherwise the stored value is returned, and its default is Visibility.Visible.
            if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence && this.IsFunctionalityRestricted())
            {
                return Visibility.Collapsed;
            }

            return this.visibility;
        }

        protected virtual ImageSource CreateImageSource(string imageResourceName = null)
        {
            // An explicit name overrides the stored one; if both are empty, no image is produced.
            if (string.IsNullOrEmpty(imageResourceName ?? this.imageResourceName))
            {
                return null;
            }

            // Resolves the name the same way as the emptiness check above, so both use the same
            // key.
            var image = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap(imageResourceName ?? this.imageResourceName).SvgImage;
            if (image == null)
            {
                return null;
            }

            // Rendered at the same fixed 16x16 size as header button icons.
            return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(image, new Size(16, 16));
        }

        protected virtual Command CreateCommnad()
        {
            // Because Command calls this on every read, an entry without an action throws as soon
            // as Command is bound or read, not when it is clicked. Subclasses without an action
            // override this method.
            if (this.onClickAction == null)
            {
                throw new NotImplementedException();
            }

            return new Command(() =>
            {
                // Restriction is tested when the entry is clicked, not when the command is built,
                // so licence changes take effect without rebuilding the menu.
                if (this.IsFunctionalityRestricted(out LicenseRestriction restriction))
                {
                    UpgradeUserLicenseDialog.Show(restriction);
                    return;
                }

                // A null canExecute counts as executable; only an explicit false blocks the
                // action.
                if (this.canExecute?.Invoke() == false)
                {
                    return;
                }

                this.onClickAction.Invoke();
            });
        }

        /// <summary>
        /// Falls back to this assembly's resources when no assembly is given. It is virtual so
        /// subclasses can post-process the text.
        /// </summary>
        protected virtual string GetResourceString(string translateKey) => Core.Resources.StaticCachedResourceStringManager.GetResourceString(this.stringResourcesAssembly ?? typeof(MenuItemDescriptor).Assembly, translateKey);

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected bool IsFunctionalityRestricted()
        {
            return this.IsFunctionalityRestricted(out _);
        }

        protected virtual bool IsFunctionalityRestricted(out LicenseRestriction restriction)
        {
            if (this.restrictedByFunctionality == null)
            {
                restriction = null;
                return false;
            }

            // Evaluated against the loaded licence on every call, with no caching, which is why
            // RefreshLicenceFunctionalityRestriction only needs to raise a notification.
            return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(this.restrictedByFunctionality.Value, out restriction);
        }
    }
}
