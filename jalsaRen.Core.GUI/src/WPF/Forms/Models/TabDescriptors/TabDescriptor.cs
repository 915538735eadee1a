/*
 * Base for tab pages of an item detail window that host WinForms content inside WPF. Content is
 * built lazily: the first time IsSelected becomes true, EnsureContentIsInitialized calls the
 * subclass's CreateContent under a wait cursor. The result is wrapped in a host whose root panel
 * forwards unhandled command keys to the parent window. Visibility and the tooltip derive from an
 * optional licensed Functionality, and setters raise PropertyChanged only on real changes so
 * bindings update. Dispose releases the created content and its host.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;

    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors.Internal;

    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Common.Editors;
    using jalsaRen.Core.GUI.Common.Interfaces;
    using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
    using jalsaRen.Core.Licence;
    using jalsaRen.Core.Licence.Enumerations;
    using jalsaRen.Core.Licence.Restrictions;

    using Control = System.Windows.Forms.Control;

    using Image = System.Drawing.Image;

    public abstract class TabDescriptor : IFunctionalityRestrictingElement, INotifyPropertyChanged, IDisposable
    {
        #region Private Fields

        #region Readonly

        /// <summary>
        /// Owning window, required to be non-null. Subclasses share it for data access and key
        /// handling.
        /// </summary>
        protected readonly ItemDetailWindow parentForm;

        #endregion

        private WindowsFormsHost contentHost;

        /// <summary>
        /// The Control returned by CreateContent, kept so Dispose can release it.
        /// </summary>
        private Control content;

        private string toolTip;

        private bool isSelected;

        /// <summary>
        /// Becomes true in the ContentHost setter, the only place where content counts as
        /// initialized.
        /// </summary>
        private bool isContentInitialized;

        /// <summary>
        /// Null until Visibility is first read or set, after which it holds the cached value.
        /// </summary>
        private Visibility? visibility;

        #endregion

        #region Constructors and Destructors

        protected TabDescriptor(ItemDetailWindow parentForm, Functionality? restrictedByFunctionality = null)
        {
            if (parentForm == null)
            {
                throw new ArgumentNullException(nameof(parentForm));
            }

            this.parentForm = parentForm;
            this.RestrictedByFunctionality = restrictedByFunctionality;
        }

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        public abstract string Header { get; }

        /// <summary>
        /// A null tooltip is not cached, so while the tab is unrestricted CreateToolTipText runs on
        /// every read.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return this.toolTip ?? (this.toolTip = this.CreateToolTipText());
            }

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

        public int Index { get; internal set; }

        private bool isEnabled = true;

        /// <summary>
        /// Raises PropertyChanged only when the value changes. It defaults to true.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                if (this.isEnabled == value)
                {
                    return;
                }

                this.isEnabled = value;
                this.RaisePropertyChanged(nameof(this.IsEnabled));
            }
        }

        /// <summary>
        /// With no setter, this is false unless a subclass overrides it.
        /// </summary>
        public virtual bool IsMoveable { get; }

        #endregion

        #region Properties

        public WindowsFormsHost ContentHost
        {
            get
            {
                return this.contentHost;
            }

            // Setting a new host marks the content as initialized before PropertyChanged is
            // raised, so handlers already see IsContentInitialized as true.
            private set
            {
                if (this.contentHost == value)
                {
                    return;
                }

                this.isContentInitialized = true;
                this.contentHost = value;
                this.RaisePropertyChanged(nameof(this.ContentHost));
            }
        }

        /// <summary>
        /// Root panel of the most recent host built by CreateWinFormsControlHost. Content controls
        /// are placed inside it.
        /// </summary>
        protected HotKeysProvidingContentPanelControl ContentRootPanelControl { get; private set; }
        
        public Visibility Visibility
        {
            get
            {
                // Computed once from the licence and then cached. Assigning the property replaces
                // the cached value.
                return (Visibility)(this.visibility ?? (this.visibility = this.GetVisibility()));
            }

            set
            {
                // The cache is nullable and starts as null, so the first assignment always raises
                // PropertyChanged.
                if (this.visibility == value)
                {
                    return;
                }

                this.visibility = value;
                this.RaisePropertyChanged(nameof(this.Visibility));
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            // Content is ensured before SelectionChanged fires, so subclass handlers can rely on
            // it existing.
            set
            {
                if (this.isSelected == value)
                {
                    return;
                }

                this.isSelected = value;

                if (value)
                {
                    this.EnsureContentIsInitialized();
                }

                this.SelectionChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public Functionality? RestrictedByFunctionality { get; }

        public bool IsFunctionalityRestrictedByLicence
        {
            get
            {
                return this.IsFunctionalityRestricted(out _);
            }
        }

        /// <summary>
        /// Collapsed unless the loaded licence restricts this tab's functionality.
        /// </summary>
        public Visibility RestrictionSymbolVisibility
        {
            get
            {
                return this.IsFunctionalityRestrictedByLicence ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion

        #region Properties

        protected virtual bool IsContentInitialized
        {
            get
            {
                return this.isContentInitialized;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Only notifies bindings of the two restriction properties, both of which are recomputed
        /// on every read.
        /// </summary>
        public void RefreshLicenceFunctionalityRestriction()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsFunctionalityRestrictedByLicence)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.RestrictionSymbolVisibility)));
        }

        #endregion

        protected event EventHandler SelectionChanged;

        #region Methods

        /// <summary>
        /// The content is disposed before the host that contains it.
        /// </summary>
        public virtual void Dispose()
        {
            this.content?.Dispose();
            this.ContentHost?.Dispose();
        }

        internal void InitializeContent()
        {
            // Assigning ContentHost is what marks the content as initialized.
            this.ContentHost = this.CreateWinFormsControlHost(this.content = this.CreateContent());
        }

        /// <summary>
        /// The host's child is a new HotKeysProvidingContentPanelControl docked to fill. A non-null
        /// control is added into that panel and also docked to fill, while null leaves the panel
        /// empty. Each call replaces ContentRootPanelControl.
        /// </summary>
        protected WindowsFormsHost CreateWinFormsControlHost(Control control = null)
        {
            var xWindowsFormsHost = new XWindowsFormsHost
                                        {
                                            Child = this.ContentRootPanelControl = new HotKeysProvidingContentPanelControl(this.parentForm)
                                                                                       {
                                                                                           Name = @"ContentPanelControl",
                                                                                           Dock = DockStyle.Fill
                                                                                       }
                                        };

            if (control != null)
            {
                this.ContentRootPanelControl.Controls.Add(control);
                control.Dock = DockStyle.Fill;
            }

            return xWindowsFormsHost;
        }

        /// <summary>
        /// Does nothing once content exists, and in that case the callback is not invoked.
        /// Otherwise the content is created under a wait cursor and the callback runs after it.
        /// </summary>
        protected internal void EnsureContentIsInitialized(Action onInitializationCompleted = null)
        {
            if (this.IsContentInitialized)
            {
                return;
            }

            Common.Design.DisplayWaitCursor(
                () =>
                    {
                        this.InitializeContent();

                        onInitializationCompleted?.Invoke();
                    });
        }

        protected MenuItemDescriptor CreateRestoreDefaultTabsOrderMenuItemDescriptor()
        {
            return new MenuItemDescriptor("TABCONTROL_RESTORE_DEFAULT_TABS_ORDER", "Reset", this.OnRestoreDefaultTabsOrderClick);
        }

        protected abstract Control CreateContent();

        /// <summary>
        /// Unrestricted tabs are visible. Restricted ones are visible only when
        /// ShowFeaturesRestrictedByCurrentLicence is on, so a restricted tab with that setting off
        /// is collapsed.
        /// </summary>
        private Visibility GetVisibility()
        {
            if (!this.IsFunctionalityRestrictedByLicence)
            {
                return Visibility.Visible;
            }

            if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Returns null when the tab is unrestricted. Otherwise it takes the restriction's user
        /// text and turns each ". " into a period plus a line break, putting every sentence on its
        /// own line.
        /// </summary>
        private string CreateToolTipText()
        {
            return !this.IsFunctionalityRestricted(out LicenseRestriction licenseRestriction)
                       ? null
                       : licenseRestriction.GetRestrictionUserFriendlyString(LicenseRestriction.MoreInfoTypeHint.ClickOnLockIcon)
                             .Replace(". ", "." + Environment.NewLine);
        }

        /// <summary>
        /// Returns false without any licence query when no functionality is set. Otherwise the
        /// loaded licence decides and supplies the restriction.
        /// </summary>
        private bool IsFunctionalityRestricted(out LicenseRestriction restriction)
        {
            restriction = null;

            return this.RestrictedByFunctionality.HasValue
                       && UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(this.RestrictedByFunctionality.Value, out restriction);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Subclasses that offer the restore default tabs order item must override this, because
        /// the base throws NotImplementedException.
        /// </summary>
        protected virtual void OnRestoreDefaultTabsOrderClick()
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// WinForms panel used as the content root so that hot keys reach the parent window.
        /// </summary>
        protected class HotKeysProvidingContentPanelControl : PanelControl
        {
            private readonly ItemDetailWindow parentForm;

            internal HotKeysProvidingContentPanelControl(ItemDetailWindow parentForm)
            {
                if (parentForm == null)
                {
                    throw new ArgumentNullException(nameof(parentForm));
                }

                this.parentForm = parentForm;
            }

            /// <summary>
            /// Keys the panel's own chain handles stop here. All other keys go to the parent
            /// window's ProcessKey, and its Handled flag is returned as the result.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (base.ProcessCmdKey(ref msg, keyData))
                {
                    return true;
                }

                var keyEventArgs = new KeyEventArgs(keyData);

                this.parentForm.ProcessKey(keyEventArgs);

                return keyEventArgs?.Handled ?? false;
            }
        }
    }
}
