/*
 * Describes a clickable link shown with a notification: a caption plus an action that either opens
 * a URL through HyperlinkHelper or runs a supplied callback. Command wraps that action for WPF
 * binding, and CreateUpgradePlanHyperlink builds a link whose localized caption opens the upgrade
 * dialog for a license restriction.
 */
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.WPF;
using jalsaRen.Core.Licence.Restrictions;
using System;
using System.Windows.Input;
using Command = jalsaRen.Core.GUI.WPF.Command;

namespace jalsaRen.Core.GUI.Data
{
    public class NotificationHyperlink
    {
        private const string UPGRADE_PLAN_TRANSLATE_KEY = "UpgradePlan";

        public NotificationHyperlink(string caption, string url)
        {
            if (string.IsNullOrEmpty(caption))
                throw new ArgumentException("'caption' cannot be null or empty.", nameof(caption));
            if (string.IsNullOrEmpty(url))
                throw new ArgumentException("'url' cannot be null or empty.", nameof(url));

            Caption = caption;
            Url = url;
            // The lambda reads Url when clicked, opening the address given to this constructor.
            OnClickCallback = () => HyperlinkHelper.Open(Url);
        }

        /// <summary>
        /// Links made with a callback leave Url null.
        /// </summary>
        public NotificationHyperlink(string caption, Action onClickCallback)
        {
            if (string.IsNullOrEmpty(caption))
                throw new ArgumentException("'caption' cannot be null or empty.", nameof(caption));
            if (onClickCallback == null)
                throw new ArgumentNullException(nameof(onClickCallback));

            Caption = caption;
            OnClickCallback = onClickCallback;
        }

        public string Caption { get; }
        /// <summary>
        /// Each read creates a new Command around the same callback.
        /// </summary>
        public ICommand Command => new Command(OnClickCallback);
        public Action OnClickCallback { get; }
        public string Url { get; }

        /// <summary>
        /// The restriction is captured now but reaches the dialog only when the link is clicked.
        /// </summary>
        public static NotificationHyperlink CreateUpgradePlanHyperlink(LicenseRestriction restriction)
        {
            return new NotificationHyperlink(ResourceManager.GetResourceString(UPGRADE_PLAN_TRANSLATE_KEY), () => ShowUpgradeUserLicenseDialog(restriction));
        }

        internal static void ShowUpgradeUserLicenseDialog(LicenseRestriction restriction)
        {
            UpgradeUserLicenseDialog.Show(restriction, null);
        }
    }
}
