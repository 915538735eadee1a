/*
 * Shows a fixed text in place of a cell value and blocks editing, with a lock glyph button that
 * explains the license restriction. The private constructor stores the text, sets read-only mode
 * and hides the text box. Each public constructor then attaches a tooltip to the lock button,
 * which CreateDefaultButton must already have created. The grid display text and the in-place
 * LockedEditor both return the stored text, and the editor reuses the lock button's tooltip.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.RepositoryItems
{
    /// <summary>
    /// Actually show the content - but cannot be changed.
    /// </summary>
    public class FunctionalityLockedRepositoryItem : RepositoryItemButtonEdit
    {
        /// <summary>
        /// An editor that always shows the locked display value.
        /// </summary>
        private class LockedEditor : ButtonEdit
        {
            private readonly string displayValue;

            public LockedEditor(string displayValue, SuperToolTip superTip)
            {
                this.displayValue = displayValue;
                SuperTip = superTip;
            }

            /// <summary>
            /// The getter ignores whatever was assigned and returns the stored text, so the control
            /// keeps showing it. The setter still passes the value to the base editor.
            /// </summary>
            public override object EditValue
            {
                get => displayValue;
                set => base.EditValue = value;
            }
        }

        private readonly string displayValue;

        private EditorButton lockButton;

        /// <summary>
        /// For count limits the tip is built from the functionality, the restriction and the item
        /// count, unless restrictionTip is given. Clicking the lock opens the upgrade dialog for
        /// that restriction.
        /// </summary>
        public FunctionalityLockedRepositoryItem(Functionality restrictingFunctionality, LicenseRestriction restriction, int itemsCount, string displayValue, string restrictionTip = null)
            : this(displayValue)
        {
            if (restriction == null)
            {
                throw new ArgumentNullException(nameof(restriction));
            }

            lockButton.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(
                restrictionTip ?? GetRestrictionTip(restrictingFunctionality, restriction, itemsCount));
            lockButton.Click += (sender, e) =>
            {
                Dialogs.UpgradeUserLicenseDialog.Show(restriction, null);
            };
        }

        /// <summary>
        /// For cases with only a message, the lock button shows the tip but is disabled, so no
        /// upgrade dialog is offered.
        /// </summary>
        public FunctionalityLockedRepositoryItem(string displayValue, string restrictionTip)
            : this(displayValue)
        {
            if (string.IsNullOrEmpty(restrictionTip))
            {
                throw new ArgumentException($"'{nameof(restrictionTip)}' cannot be null or empty.", nameof(restrictionTip));
            }

            lockButton.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restrictionTip);
            lockButton.Enabled = false;
        }

        private FunctionalityLockedRepositoryItem(string displayValue)
        {
            this.displayValue = displayValue;
            ReadOnly = true;
            // With the text editor hidden, only the display text and the buttons remain, so the
            // user cannot type a value.
            TextEditStyle = TextEditStyles.HideTextEditor;
        }

        public override void CreateDefaultButton()
        {
            // Only the lock button is added here. The public constructors set its tooltip and
            // click behavior afterwards.
            lockButton = new EditorButton(ButtonPredefines.Glyph)
            {
                ImageOptions =
                {
                    SvgImage = ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").SvgImage,
                    SvgImageSize = DevExpressGuiHelper.GetEditorButtonImageSize(),
                },
            };
            Buttons.Add(lockButton);
        }

        public override BaseEdit CreateEditor()
        {
            // lockButton.SuperTip is read here, so the editor gets the tooltip that the
            // constructor assigned.
            return new LockedEditor(displayValue, lockButton.SuperTip);
        }

        /// <summary>
        /// Grid cells show the stored text whatever the underlying value is.
        /// </summary>
        public override string GetDisplayText(object editValue)
        {
            return displayValue;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            return displayValue;
        }

        private static string GetRestrictionTip(Functionality restrictingFunctionality, LicenseRestriction restriction, int itemsCount)
        {
            // A limiting restriction gets a tip built from the item count compared against the
            // limit.
            if (restriction.IsLimiting)
            {
                return LicenseRestrictionsHelper.GetRestrictionLimitExceededTip(restrictingFunctionality, restriction, itemsCount);
            }

            throw new NotImplementedException();
        }
    }
}
