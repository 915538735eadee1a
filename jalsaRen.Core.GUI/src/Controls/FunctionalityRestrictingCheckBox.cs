/*
 * Check box tied to one licensed Functionality. When the loaded license restricts it, edits are
 * cancelled after the upgrade prompt, the tooltip is swapped for a restriction tooltip, and a lock
 * image is painted to the right of the caption. The license state is read again on every edit
 * attempt, tooltip request and paint, but the tooltip, the image and its position are each built
 * once and kept in the fields at the end.
 */
namespace jalsaRen.Core.GUI.Controls
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.Licence;
    using jalsaRen.Core.Licence.Enumerations;
    using jalsaRen.Core.Licence.Restrictions;

    internal class FunctionalityRestrictingCheckBox : LangCheckBox
    {
        public Functionality RestrictedByFunctionality { get; set; }

        /// <summary>
        /// On attempts to change its edit value, cancels the event and displays information 
        /// about restrictions and the need to update the license
        /// </summary>
        protected override void OnEditValueChanging(ChangingEventArgs e)
        {
            // The helper's boolean result decides cancellation; a false result lets the change go
            // ahead.
            if (UserLicenseLocalHelper.Instance.ShowUpgradeLicenceWhenFunctionalityIsRestricted(RestrictedByFunctionality))
            {
                e.Cancel = true;
            }

            // The base handler still runs after cancelling, so EditValueChanging subscribers see
            // Cancel already set to true.
            base.OnEditValueChanging(e);
        }

        public override SuperToolTip SuperTip
        {
            get
            {
                LicenseRestriction restriction;

                if (IsFunctionalityRestrictedByLoadedLicense(out restriction))
                {
                    // Built from the restriction returned by the first restricted call and reused
                    // afterwards, even if a later call reports a different restriction.
                    return functionalityRestrictedSuperTip ??
                        (functionalityRestrictedSuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restriction));
                }
                else
                {
                    return base.SuperTip;
                }
            }
            set { base.SuperTip = value; }
        }

        /// <summary>
        /// Method that is responsible for drawing the "closed padlock" if the functionality is blocked.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // X sits 8 DPI-scaled pixels past the right edge of the text; Y centres the image
            // vertically, e.g. control height 24 and image height 16 give (24 - 16) / 2 = 4.
            Point GetImagePoint()
            {
                Rectangle textBounds = ViewInfo.GetTextBounds();

                return new Point(textBounds.X + textBounds.Width + 8.GetDpiScaledSize(), (Size.Height - lockImage.Height) / 2);
            }

            // Drawn first so the lock image lands on top of the standard check box.
            base.OnPaint(e);

            LicenseRestriction restriction;

            if (!IsFunctionalityRestrictedByLoadedLicense(out restriction))
            {
                return;
            }

            // The point is computed only on the first restricted paint, so later changes to the
            // caption or size don't move the image.
            e.Graphics.DrawImage(lockImage ?? (lockImage = LicenseRestrictionsHelper.GetFeatureLockedImage(16)), imagePoint ?? (imagePoint = GetImagePoint()).Value);
        }

        /// <summary>
        /// Whether the functionality is restricted by the current license. Wrapper usages.
        /// </summary>
        private bool IsFunctionalityRestrictedByLoadedLicense(out LicenseRestriction restriction)
        {
            return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictedByFunctionality, out restriction);
        }

        private Image lockImage;
        private Point? imagePoint;
        private SuperToolTip functionalityRestrictedSuperTip;
    }
}
