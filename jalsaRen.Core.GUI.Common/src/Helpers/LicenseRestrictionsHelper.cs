/*
 * Turns license restrictions into user-facing messages and tooltips.
 * CheckSpecialFieldsCountRestriction compares the number of custom and special fields in a folder
 * against the loaded license. It yields one restriction with a localized message for each
 * functionality that is forbidden yet used, or whose limit is exceeded. The tooltip builders and
 * GetRestrictionLimitExceededTip format such restrictions for display, sharing a lazily created
 * lock image and one resource string lookup.
 */
using System.Drawing;
using DevExpress.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;
using System.Collections.Generic;
using static jalsaRen.Core.Licence.Restrictions.LicenseRestriction;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    public static class LicenseRestrictionsHelper
    {
        /// <summary>
        /// Created with the first tooltip and reused afterwards, so it keeps the DPI scale in
        /// effect at that moment.
        /// </summary>
        private static Image _featureLockedImage;

        /// <summary>
        /// Sets the order of checks and of yielded results; each entry needs a case in the count
        /// switch below or the loop throws.
        /// </summary>
        private static readonly Functionality[] _specialFieldsFunctionalities = new Functionality[]
        {
            Functionality.CustomFields,
            Functionality.ImportantFields,
            Functionality.MandatoryFields,
            Functionality.UniqueFields,
            Functionality.ReadOnlyFields
        };

        /// <summary>
        /// An iterator: nothing, including the license and count queries, runs until the result is
        /// enumerated, and each enumeration repeats the work.
        /// </summary>
        public static IEnumerable<FunctionalityRestriction> CheckSpecialFieldsCountRestriction(string folderName, IUserLicenseLocalItemStore itemStore)
        {
            // -1 means not fetched yet; the local function fills all four together so later field
            // functionalities can reuse them.
            int importantFieldsCount = -1;
            int mandatoryFieldsCount = -1;
            int uniqueFieldsCount = -1;
            int readOnlyFieldsCount = -1;

            foreach (Functionality functionality in _specialFieldsFunctionalities)
            {
                // First, check the loaded license restriction
                LicenseRestriction restriction;
                // Functionalities the loaded license does not restrict are skipped without
                // counting their fields.
                if (!itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(functionality, out restriction))
                    continue;

                int count;
                switch (functionality)
                {
                    case Functionality.CustomFields:
                        count = AdditionalFieldsManager.CountAllActiveCustomFields(itemStore);
                        break;

                    // Order is not important (handled at compile time)
                    case Functionality.ImportantFields:
                    case Functionality.MandatoryFields:
                    case Functionality.UniqueFields:
                    case Functionality.ReadOnlyFields:
                        // The first of these four fetches all four counts; later ones read the
                        // saved values.
                        count = GetFunctionalityRestrictedFieldsCount(functionality);
                        break;

                    default:
                        throw new System.NotImplementedException();
                }

                // A non-limiting restriction is treated as forbidding the functionality, so any
                // field in use is reported with its count, e.g. 3 read-only fields formats the
                // ReadOnlyFieldsFunctionRestricted text with 3. A count of 0 reports nothing,
                // since the limiting check below is false too.
                if (!restriction.IsLimiting)
                {
                    if (count > 0)
                    {
                        string text = string.Format(GetSharedResourceString($"{functionality}FunctionRestricted"), count);
                        yield return new FunctionalityRestriction(functionality, restriction, text);
                        continue;    // The functionality restriction was added, continue to next.
                    }
                }

                // Reported only when strictly over the limit: limit 5 with 7 mandatory fields
                // formats MandatoryFieldsLimitExceededTip with 5 and 7, while 5 with 5 yields
                // nothing. A null CurrentLimit makes the lifted comparison false.
                if (restriction.IsLimiting && restriction.CurrentLimit < count)
                {
                    string text = string.Format(GetSharedResourceString($"{functionality}LimitExceededTip"), restriction.CurrentLimit, count);
                    yield return new FunctionalityRestriction(functionality, restriction, text);
                }


                #region Local Methods

                // Declared inside the loop but writes the four counters declared before it, so the
                // single fetch persists across iterations.
                int GetFunctionalityRestrictedFieldsCount(Functionality fieldsFunctionality)
                {
                    // Create a permissions manager to count the fields again, and save the results
                    if (importantFieldsCount == -1 || mandatoryFieldsCount == -1 || uniqueFieldsCount == -1 || readOnlyFieldsCount == -1)
                    {
                        // One call returns all four counts for the folder, which is why they are
                        // saved together.
                        PermissionsManager permissionsManager = PermissionsManager.Create(itemStore);
                        permissionsManager.GetCustomMandatoryAndReadOnlyFieldsCount(itemStore, folderName, out importantFieldsCount, out mandatoryFieldsCount, out uniqueFieldsCount, out readOnlyFieldsCount);
                    }

                    switch (fieldsFunctionality)
                    {
                        case Functionality.ImportantFields:
                            return importantFieldsCount;

                        case Functionality.MandatoryFields:
                            return mandatoryFieldsCount;

                        case Functionality.UniqueFields:
                            return uniqueFieldsCount;

                        case Functionality.ReadOnlyFields:
                            return readOnlyFieldsCount;

                        default:
                            throw new System.NotImplementedException();
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Create a extension of standard tooltip - properly supports the presentation of word wrapped text too (default tooltip does not support multilined text) + lock icon and own margins.
        /// </summary>
        public static SuperToolTip CreateRestrictedFunctionalitySuperToolTip(LicenseRestriction restriction)
        {
            // Restrictions with a numeric limit get the limit wording, others the general
            // restriction wording, both pointing the user to the lock icon.
            string text = restriction.CurrentLimit.HasValue
                ? restriction.GetRestrictionLimitUserFriendlyString(MoreInfoTypeHint.ClickOnLockIcon)
                : restriction.GetRestrictionUserFriendlyString(MoreInfoTypeHint.ClickOnLockIcon);

            return CreateRestrictedFunctionalitySuperToolTip(text);
        }

        /// <summary>
        /// Create a extension of standard tooltip - properly supports the presentation of word wrapped text too (default tooltip does not support multilined text) + lock icon and own margins.
        /// </summary>
        public static SuperToolTip CreateRestrictedFunctionalitySuperToolTip(string text)
        {
            // Null or empty text throws before any tooltip object is created.
            if (string.IsNullOrEmpty(text))
                throw new System.ArgumentException($"'{nameof(text)}' cannot be null or empty.", nameof(text));

            SuperToolTip toolTip = new SuperToolTip();
            SuperToolTipSetupArgs toolTipArgs = new SuperToolTipSetupArgs();
            toolTipArgs.Contents.Text = text;
            // HTML markup in the text is rendered, and the lock image is placed left of it.
            toolTipArgs.Contents.AllowHtmlText = DefaultBoolean.True;
            toolTipArgs.Contents.ImageOptions.Image = _featureLockedImage ?? (_featureLockedImage = GetFeatureLockedImage(32));
            toolTipArgs.Contents.ImageOptions.Alignment = ToolTipImageAlignment.Left;
            toolTip.Setup(toolTipArgs);
            return toolTip;
        }

        /// <summary>
        /// Gets the image of "feature locked" (of the given size in pixels, image is squared).
        /// The image has the <see cref="DpiProvider.Default"/> scale factor applied.
        /// </summary>
        public static Image GetFeatureLockedImage(int imageSize)
        {
            // The size is scaled before rendering: 32 at a DPI factor of 1.5 gives
            // Convert.ToInt32(48.0), a 48 by 48 image.
            return ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").Render(DevExpressGuiHelper.GetDpiScaledSize(imageSize, imageSize));
        }

        /// <summary>
        /// Gets the restriction limit exceeded tip.
        /// </summary>
        /// <param name="functionality">The functionality.</param>
        /// <param name="restriction">The restriction.</param>
        /// <param name="elementsCount">Count of elements.</param>
        /// <returns></returns>
        public static string GetRestrictionLimitExceededTip(Functionality functionality, LicenseRestriction restriction, int elementsCount)
        {
            // Accepts only the field-count functionalities; CurrentLimit.Value throws if the
            // restriction has no numeric limit.
            switch (functionality)
            {
                case Functionality.CustomFields:
                case Functionality.ImportantFields:
                case Functionality.MandatoryFields:
                case Functionality.UniqueFields:
                case Functionality.ReadOnlyFields:
                    // Builds the formatted limit tip (limit as {0}, count as {1}), a blank line,
                    // then the upgrade tip and the functionality's additional tip joined by a
                    // space. Keys come from the enum name, e.g.
                    // UniqueFieldsLimitExceededAdditionalTip.
                    return $"{string.Format(GetSharedResourceString($"{functionality}LimitExceededTip"), restriction.CurrentLimit.Value, elementsCount)}{System.Environment.NewLine}{System.Environment.NewLine}{GetSharedResourceString("LicenseUpgradeToIncreaseLimitTip")} {GetSharedResourceString($"{functionality}LimitExceededAdditionalTip")}";

                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Single point through which every resource key in this class is resolved.
        /// </summary>
        private static string GetSharedResourceString(string translateKey) => StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
    }
}
