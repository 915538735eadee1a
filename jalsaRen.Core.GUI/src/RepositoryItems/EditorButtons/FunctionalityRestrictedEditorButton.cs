/*
 * Provides a DevExpress editor button with a lock image. Each click raises
 * RestrictedFunctionalityClick when a handler is subscribed, and otherwise opens the upgrade
 * dialog for the restriction given at construction.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.RepositoryItems.EditorButtons
{
    /// <summary>
    /// Editor button that shows a lock glyph for a feature the licence does not cover.
    /// </summary>
    public class FunctionalityRestrictedEditorButton : EditorButton
    {
        /// <summary>
        /// Kept only for the upgrade dialog. The constructor check means it is never null.
        /// </summary>
        readonly LicenseRestriction restriction;
        public FunctionalityRestrictedEditorButton(LicenseRestriction restriction) : base(ButtonPredefines.Glyph)
        {
            if (restriction == null)
            {
                throw new ArgumentNullException(nameof(restriction));
            }

            this.restriction = restriction;
            ImageOptions.SvgImage = ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").SvgImage;
            ImageOptions.SvgImageSize = DevExpressGuiHelper.GetEditorButtonImageSize();
            // Subscribed once per button. OnClick makes the event-or-dialog choice again on every
            // click, so handlers added later still take effect.
            this.Click += OnClick;
        }

        public event EventHandler RestrictedFunctionalityClick;

        void OnClick(object sender, System.EventArgs e)
        {
            // A subscribed handler replaces the default upgrade dialog entirely.
            if (RestrictedFunctionalityClick != null)
            {
                RestrictedFunctionalityClick?.Invoke(this, System.EventArgs.Empty);
                return;
            }

            // Reached only when no handler is subscribed to RestrictedFunctionalityClick.
            UpgradeUserLicenseDialog.Show(restriction, null);
        }
    }
}
