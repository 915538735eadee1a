/*
 * A bar check item that is restricted by a Functionality value taken from the licence loaded by
 * UserLicenseLocalHelper.Instance. A restriction can be limiting: the item then counts as
 * restricted only when the number of items reported by the CountRestrictionLimitedItems handlers
 * is greater than the restriction's CurrentLimit. When the item is restricted, it reports itself
 * enabled and shows a licence tooltip, with its own text for UserViews. A click then shows the
 * upgrade prompt and does not toggle the check state. Every getter works out the restriction again
 * on each read.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraBars;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.GUI.Bars
{
    public class FunctionalityRestrictingBarCheckItem : BarCheckItem, IFunctionalityRestrictingElement
        {
            /// <summary>
            /// No bar manager is attached by this constructor.
            /// </summary>
            public FunctionalityRestrictingBarCheckItem(Functionality restrictedByFunctionality)
            {
                RestrictedByFunctionality = restrictedByFunctionality;
            }

            public FunctionalityRestrictingBarCheckItem(DevExpress.XtraBars.BarManager manager) : base(manager)
            {
            }

            public FunctionalityRestrictingBarCheckItem(DevExpress.XtraBars.BarManager manager, bool check) : base(manager, check)
            {
            }

            /// <summary>
            /// Gets or sets the restricted by functionality.
            /// </summary>
            public Functionality? RestrictedByFunctionality { get; set; }

            /// <summary>
            /// Same result as IsFunctionalityRestricted(), so a limiting restriction raises
            /// CountRestrictionLimitedItems on each read.
            /// </summary>
            public bool IsFunctionalityRestrictedByLicence => IsFunctionalityRestricted();

            /// <summary>
            /// Gets or sets a value describing the third-party superTip settings for the current control.
            /// </summary>
            public override SuperToolTip SuperTip
            {
                get
                {
                    LicenseRestriction licenseRestriction;

                    if (IsFunctionalityRestricted(out licenseRestriction))
                    {
                        // For UserViews, a limiting restriction gets a limit-exceeded tip built
                        // from the current count. In that case the count handlers run a second
                        // time, after the check above. A non-limiting restriction joins two
                        // resource strings with a single space.
                        if (this.RestrictedByFunctionality == Functionality.UserViews)
                        {
                            return LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(
                                licenseRestriction.IsLimiting
                                    ? LicenseRestrictionsHelper.GetRestrictionLimitExceededTip(this.RestrictedByFunctionality.Value, licenseRestriction, this.GetRestrictionLimitedItemsCount())
                                    : this.GetResourceString("UserViewsForbiddenSuperTip") + " " + this.GetSharedResourceString("LicenseUpgradeToUnlockFeatureTip")
                            );
                        }

                        // Every other functionality gets the helper's standard tooltip built from
                        // the restriction object.
                        return LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(licenseRestriction);
                    }

                    // An unrestricted item, including one whose count is within its limit, keeps
                    // the tooltip that was set.
                    return base.SuperTip;
                }

                set
                {
                    base.SuperTip = value;
                }
            }

            public override bool Enabled
            {
                get
                {
                    if (IsFunctionalityRestricted())
                    {
                        // A restricted item stays enabled so that a click reaches OnClick and can
                        // show the upgrade prompt.
                        return true;
                    }

                    return base.Enabled;
                }

                set
                {
                    base.Enabled = value;
                }
            }

            /// <summary>
            /// Refreshes the licence functionality restriction.
            /// </summary>
            public void RefreshLicenceFunctionalityRestriction()
            {
                Refresh();
            }

            /// <summary>
            /// Occurs when restriction is limiting
            /// </summary>
            /// <exception cref="InvalidOperationException">{CountRestrictionLimitedItems} event has to be handled when restriction is limiting</exception>
            public event EventHandler<GenericEventArgs<int>> CountRestrictionLimitedItems;

            protected override void OnClick(BarItemLink link)
            {
                // The return value of the prompt call is ignored, so a restricted click never
                // reaches base.OnClick and the check state does not change. A limiting restriction
                // that is still within its limit does not count as restricted, so the click
                // proceeds.
                if (RestrictedByFunctionality.HasValue && IsFunctionalityRestricted())
                {
                    UserLicenseLocalHelper.Instance.ShowUpgradeLicenceWhenFunctionalityIsRestricted(RestrictedByFunctionality.Value);
                    return;
                }

                base.OnClick(link);
            }

            /// <summary>
            /// Determines whether this instance is functionality restricted.
            /// </summary>
            /// <returns>
            ///   <c>true</c> if this instance is functionality restricted; otherwise, <c>false</c>.
            /// </returns>
            public bool IsFunctionalityRestricted()
            {
                LicenseRestriction restriction;
                return IsFunctionalityRestricted(out restriction);
            }

            /// <summary>
            /// Virtual, so a subclass can replace the restriction rule. The out value starts as
            /// null and stays null when no functionality is set. After the licence query it holds
            /// whatever the helper returned, even when the method then returns false.
            /// </summary>
            protected virtual bool IsFunctionalityRestricted(out LicenseRestriction licenseRestriction)
            {
                licenseRestriction = null;

                if (!RestrictedByFunctionality.HasValue)
                {
                    return false;
                }

                if (!UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictedByFunctionality.Value, out licenseRestriction))
                {
                    return false;
                }
                // Example: with CurrentLimit 5, a reported count of 6 means restricted and a count
                // of 5 means not restricted.
                if (licenseRestriction.IsLimiting)
                {
                    var limitedItemsCount = this.GetRestrictionLimitedItemsCount();
                    if (limitedItemsCount > licenseRestriction.CurrentLimit)
                    {
                        return true;
                    }

                    return false;
                }

                return true;
            }

            private int GetRestrictionLimitedItemsCount()
            {
                // Throws only when it is called, which happens only for limiting restrictions. A
                // non-limiting restriction never needs a handler.
                if (this.CountRestrictionLimitedItems == null)
                {
                    throw new InvalidOperationException($"{nameof(CountRestrictionLimitedItems)} event has to be handled when restriction is limiting");
                }

                var eventArgs = new GenericEventArgs<int>();
                // All handlers share one args object and run in order, so with several handlers
                // the last value assigned to Argument wins.
                this.CountRestrictionLimitedItems(this, eventArgs);

                return eventArgs.Argument;
            }
        }
}
