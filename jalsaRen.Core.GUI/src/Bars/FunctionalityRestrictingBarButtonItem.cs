/*
 * A bar button that can be tied either to a Functionality value or to a global setting name, and
 * that asks UserLicenseLocalHelper.Instance whether the loaded licence restricts it. When it is
 * restricted, its overridden getters change what the bar sees: the item reports itself enabled,
 * uses the default button style, is hidden unless
 * ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence is set, and adds the restriction text
 * to its tooltip. A click first gives the licence helper the chance to show an upgrade prompt and
 * stop the normal click. Every getter asks the helper again on each read and caches nothing, so
 * RefreshLicenceFunctionalityRestriction only has to repaint.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraBars;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.GUI.Bars
{
    /// <summary>
    /// Functionality restricting informatin system ai bar button item
    /// </summary>
    /// <seealso cref="DevExpress.XtraBars.BarButtonItem" />
    /// <seealso cref="jalsaRen.Core.GUI.Common.Interfaces.IFunctionalityRestrictingElement" />
    public class FunctionalityRestrictingBarButtonItem : BarButtonItem, IFunctionalityRestrictingElement
    {
        /// <summary>
        /// Sets only the functionality; no bar manager is attached by this constructor.
        /// </summary>
        public FunctionalityRestrictingBarButtonItem(Functionality restrictedByFunctionality)
        {
            RestrictedByFunctionality = restrictedByFunctionality;
        }

        public FunctionalityRestrictingBarButtonItem(DevExpress.XtraBars.BarManager manager, bool privateItem)
            : this(manager)
        {
            // Chains to the manager constructor first, then stores the flag in the inherited
            // fIsPrivateItem field.
            fIsPrivateItem = privateItem;
        }

        public FunctionalityRestrictingBarButtonItem(DevExpress.XtraBars.BarManager manager)
            : base(manager, null)
        {
        }

        public FunctionalityRestrictingBarButtonItem()
        {
        }

        /// <summary>
        /// Gets or sets the restricted by functionality.
        /// </summary>
        public Functionality? RestrictedByFunctionality { get; set; }

        /// <summary>
        /// Gets or sets the restricted by global setting.
        /// </summary>
        public string RestrictedByGlobalSetting { get; set; }

        /// <summary>
        /// Asks the licence helper on every read. A Functionality value takes precedence over
        /// RestrictedByGlobalSetting.
        /// </summary>
        public bool IsFunctionalityRestrictedByLicence => IsFunctionalityRestricted(out _);

        /// <summary>
        /// Gets or sets a value describing the third-party superTip settings for the current control.
        /// </summary>
        public override SuperToolTip SuperTip
        {
            get
            {
                LicenseRestriction licenseRestriction;

                // When the item is not restricted, the stored tooltip is returned unchanged.
                if (!IsFunctionalityRestricted(out licenseRestriction))
                {
                    return base.SuperTip;
                }

                string restrictedFunctionalityReasonTip = null;
                if (base.SuperTip != null)
                {
                    // Only the text of the stored tooltip's contents is carried over. Its title
                    // and other settings are not kept in the restricted tooltip.
                    restrictedFunctionalityReasonTip = new SuperToolTipSetupArgs(base.SuperTip).Contents.Text;
                }

                // Any existing text comes first, followed by a blank line (two NewLine sequences)
                // and then the restriction message built with MoreInfoTypeHint. For example,
                // "Export rows" becomes "Export rows", an empty line, and then the restriction
                // text. With no stored tip, or with null contents text, the restriction text
                // stands alone.
                restrictedFunctionalityReasonTip = (restrictedFunctionalityReasonTip != null ? restrictedFunctionalityReasonTip + Environment.NewLine + Environment.NewLine : string.Empty) + licenseRestriction.GetRestrictionUserFriendlyString(this.MoreInfoTypeHint);

                // A new tooltip is built on each read. Because the setter writes to base.SuperTip,
                // the original tooltip is kept and comes back once the restriction is lifted.
                return LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restrictedFunctionalityReasonTip);
            }

            set
            {
                base.SuperTip = value;
            }
        }

        /// <summary>
        /// Passed to GetRestrictionUserFriendlyString when the tooltip text is built.
        /// </summary>
        public LicenseRestriction.MoreInfoTypeHint MoreInfoTypeHint { get; set; } = LicenseRestriction.MoreInfoTypeHint.ClickOnLockIcon;

        public override bool Enabled
        {
            get
            {
                // A restricted item stays enabled whatever was set, which keeps it clickable so
                // that OnClick can show the upgrade prompt.
                if (IsFunctionalityRestrictedByLicence)
                {
                    return true;
                }

                return base.Enabled;
            }

            set
            {
                base.Enabled = value;
            }
        }

        public override BarItemVisibility Visibility
        {
            get
            {
                // The item is hidden only when it is restricted and the application setting is
                // off. In every other case the stored visibility applies, and that value can
                // itself be Never.
                if (IsFunctionalityRestrictedByLicence && !ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence)
                {
                    return BarItemVisibility.Never;
                }

                return base.Visibility;
            }

            set
            {
                base.Visibility = value;
            }
        }

        public override BarButtonStyle ButtonStyle
        {
            get
            {
                // Any stored style is ignored while the item is restricted; it takes effect again
                // once the restriction is lifted.
                if (IsFunctionalityRestrictedByLicence)
                {
                    return BarButtonStyle.Default;
                }

                return base.ButtonStyle;
            }

            set
            {
                base.ButtonStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets translate for bar button
        /// </summary>
        /// <value>
        /// The translate.
        /// </value>
        public string Translate { get; set; }

        /// <summary>
        /// Refreshes the licence functionality restriction.
        /// </summary>
        public void RefreshLicenceFunctionalityRestriction()
        {
            // The overridden getters work out their values on each read, so a refresh is enough to
            // show a licence change.
            Refresh();
        }

        private bool IsFunctionalityRestricted(out LicenseRestriction restriction)
        {
            // When a functionality is set, RestrictedByGlobalSetting is not checked at all, even
            // if it is non-empty.
            if (RestrictedByFunctionality.HasValue)
            {
                return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictedByFunctionality.Value, out restriction);
            }

            if (!string.IsNullOrEmpty(RestrictedByGlobalSetting))
            {
                return UserLicenseLocalHelper.Instance.IsGlobalSettingRestrictedByLoadedLicense(RestrictedByGlobalSetting, out restriction);
            }

            // Neither a functionality nor a setting name means the item is unrestricted and the
            // restriction is null.
            restriction = null;
            return false;
        }

        protected override void OnClick(BarItemLink link)
        {
            // A true result from the helper stops the click here. Otherwise the global setting is
            // checked next, in the same order used by IsFunctionalityRestricted.
            if (RestrictedByFunctionality.HasValue && UserLicenseLocalHelper.Instance.ShowUpgradeLicenceWhenFunctionalityIsRestricted(RestrictedByFunctionality.Value))
            {
                return;
            }

            if (!string.IsNullOrEmpty(RestrictedByGlobalSetting) && UserLicenseLocalHelper.Instance.ShowUpgradeLicenceWhenGlobalSettingIsRestricted(RestrictedByGlobalSetting))
            {
                return;
            }

            // Only a click that neither helper call stopped raises the normal item click.
            base.OnClick(link);
        }
    }
}
