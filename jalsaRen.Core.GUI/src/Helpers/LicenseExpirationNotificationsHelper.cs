/*
 * Decides which license and billing warnings the current user should see and passes each one to a
 * caller-supplied delegate. CheckLicenseExpiration picks a path from the business type reported by
 * UserLicenseKeyManager. Premium licenses are checked for unpaid invoices and for a coming or past
 * system lock; trial and free licenses are checked only against their expiration date. Premium
 * notifications carry an identificator, either the invoice name or a negated expiration-reason
 * number. ShowNotification skips identificators suppressed in ApplicationSettings, and closing a
 * notification suppresses it. Hyperlinks open billing pages of the administration portal through
 * AdminAppHelper.
 */
using System;
using System.Linq;

using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.Licence;

namespace jalsaRen.Core.GUI.Helpers
{
    /// <summary>
    /// The only state is the manager and the delegate, so every CheckLicenseExpiration call reads
    /// the manager again. It can show the same notifications again unless they were suppressed in
    /// between.
    /// </summary>
    public class LicenseExpirationNotificationsHelper
    {
        private readonly UserLicenseKeyManager licensesManager;
        private readonly ShowNotificationDelegate showNotificationDelegate;

        /// <summary>
        /// The Action argument is run when the user dismisses the notification; this class always
        /// passes a closure that suppresses the matching identificator.
        /// </summary>
        public delegate void ShowNotificationDelegate(NotificationType notificationType, string notificationMessage, Action onIgnoreNotificationCallback, NotificationHyperlink link = null);

        /// <summary>
        /// Both dependencies are required; a null for either throws ArgumentNullException before
        /// any field is set.
        /// </summary>
        public LicenseExpirationNotificationsHelper(UserLicenseKeyManager licensesManager, ShowNotificationDelegate showNotificationDelegate)
        {
            if (licensesManager == null)
            {
                throw new ArgumentNullException(nameof(licensesManager));
            }

            if (showNotificationDelegate == null)
            {
                throw new ArgumentNullException(nameof(showNotificationDelegate));
            }

            this.licensesManager = licensesManager;

            this.showNotificationDelegate = showNotificationDelegate;
        }

        public void CheckLicenseExpiration()
        {
            BusinessType businessType = this.licensesManager.BusinessType;

            switch (businessType)
            {
                case BusinessType.Premium:
                    CheckPremiumVersionLicesnseExpiration();
                    break;
                case BusinessType.Trial:
                case BusinessType.Free:
                    CheckTrialVersionLicesnseExpiration(businessType);
                    break;
                // Any business type other than premium, trial or free throws, so a new license
                // type needs its own case here.
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Runs two independent passes over the same data: per-invoice notifications first, then
        /// one lock or expiry notification, which is skipped if a license invoice is badly overdue.
        /// </summary>
        private void CheckPremiumVersionLicesnseExpiration()
        {
            bool isExpired = this.licensesManager.IsLicenseKeyExpiredAndSystemLocked;
            int? daysToSystemLock = this.licensesManager.NumberOfDaysToLockSystem;
            // Only admin or billing recipients get first and second level invoice notices; third
            // level notices reach every user, but the pay link only goes to these two roles.
            bool isAdmin = this.licensesManager.CurrentUserInfo.ReceivesAdminLicenseNotifications;
            bool isLicenceBilling = this.licensesManager.CurrentUserInfo.ReceivesBillingLicenseNotifications;

            // Only invoices the invoice itself flags for notification are considered; the same
            // filtered sequence is reused by the lock check below.
            var unpaidInvoices = this.licensesManager.UnpaidInvoices?.Where(x => x.ShouldNotifyAboutExpiration());

            if (!unpaidInvoices.IsEmpty())
            {
                // Most severe invoices are shown first, and within a severity the latest due date
                // comes first.
                var prioritiezInvoices = unpaidInvoices.OrderByDescending(x => x.Severity).ThenByDescending(x => x.DueDate);
                foreach (var invoice in prioritiezInvoices)
                {
                    DateTime dueDate = invoice.DueDate;
                    // Both sides are midnight dates, so the difference is a whole number of days.
                    // Example: due in three days gives 3; due five days ago gives -5.
                    int daysToDueLeft = Convert.ToInt32((dueDate.Date - DateTime.Today).TotalDays);

                    // First level: not yet due, including due today, shown as info.
                    if (daysToDueLeft >= 0)
                    {
                        if (isAdmin || isLicenceBilling)
                        {
                            var messageText = string.Format(this.GetResourceString("InvoiceOverdueFirstLevelNotificationText"), GetInvoiceTypeFriendlyName(invoice), GetRemainingDaysString(daysToDueLeft));

                            ShowNotification(
                                NotificationType.Info,
                                messageText,
                                invoice.Name,
                                new NotificationHyperlink(
                                    this.GetResourceString("ShowInvoice"),
                                    invoice.Url));
                        }
                    }
                    else if (daysToDueLeft >= -10 || (invoice.Severity == LicenseKeyInvoiceSeverity.LicenseOverdue && !isExpired))
                    {
                        // Second level applies from 1 to 10 days overdue. A license invoice also
                        // stays here past 10 days as long as the license is not yet expired and
                        // locked.
                        if (isAdmin || isLicenceBilling)
                        {
                            string notificationText;
                            if (invoice.Severity == LicenseKeyInvoiceSeverity.LicenseOverdue)
                            {
                                // The lock warning is added only when the lock is 1 to 10 days
                                // away; otherwise the text's slot is filled with null.
                                string additionalMessage = (daysToSystemLock <= 10 && daysToSystemLock > 0)
                                    ? string.Format(this.GetResourceString("SystemWillBeLocked"), GetRemainingDaysString(daysToSystemLock.Value))
                                    : null;

                                notificationText = string.Format(
                                    this.GetResourceString("LicenseInvoiceOverdueSecondLevelNotificationText"),
                                    GetInvoiceTypeFriendlyName(invoice),
                                    additionalMessage);
                            }
                            else if (invoice.Severity == LicenseKeyInvoiceSeverity.AddonOverdue || invoice.Severity == LicenseKeyInvoiceSeverity.OtherPaymentOverdue)
                            {

                                // Counts down to the end of the ten-day window: 4 days overdue
                                // gives 11 - 4 = 7, and 10 days overdue gives 1, which reads as
                                // tomorrow.
                                notificationText = string.Format(
                                    this.GetResourceString($"{invoice.Severity}InvoiceOverdueSecondLevelNotificationText"),
                                    GetInvoiceTypeFriendlyName(invoice),
                                    GetRemainingDaysString(11 + daysToDueLeft));
                            }
                            else
                            {
                                // Second-level invoices of any other severity produce nothing and
                                // the loop moves on.
                                continue;
                            }

                            ShowNotification(
                                NotificationType.Error,
                                notificationText,
                                invoice.Name,
                                new NotificationHyperlink(this.GetResourceString("ShowInvoice"), invoice.Url));
                        }
                    }
                    else if (invoice.Severity == LicenseKeyInvoiceSeverity.LicenseOverdue || invoice.Severity == LicenseKeyInvoiceSeverity.AddonOverdue || invoice.Severity == LicenseKeyInvoiceSeverity.OtherPaymentOverdue)
                    {
                        // Third level: more than 10 days overdue and not caught by the license
                        // rule above. The text gets the absolute days overdue, for example 15 for
                        // -15.
                        ShowNotification(
                            NotificationType.Error,
                            string.Format(
                                this.GetResourceString($"{invoice.Severity}InvoiceOverdueThirdLevelNotificationText"), Math.Abs(daysToDueLeft)),
                            invoice.Name,
                            isAdmin || isLicenceBilling ? new NotificationHyperlink(this.GetResourceString("PayInvoice"), invoice.Url) : null);
                    }
                }
            }


            // Unless an important invoice is overdue, notify user when the system gets locked within 3 days
            var isAnyImportantInvoiceUnpaid = !unpaidInvoices.IsEmpty() && unpaidInvoices.Any(x => x.IsLicenseInvoice() && (int)(x.DueDate.Date - DateTime.Today).TotalDays < (isExpired ? -10 : 0));
            // An expired license counts a license invoice as important only beyond 10 days
            // overdue; a license that is not expired counts any overdue license invoice.
            if (!isAnyImportantInvoiceUnpaid)
            {
                const int daysWhenStartToNofify = 3;
                // If NumberOfDaysToLockSystem is null, the lifted comparison is false, so then
                // only the expired case for admin or billing users can pass.
                if (daysToSystemLock <= daysWhenStartToNofify || (isExpired && (isAdmin || isLicenceBilling)))
                {
                    // Each reason has an expired text and an expiring text with the days left.
                    // Payment-related reasons also switch the link between adding a card when
                    // expired and checking the payment method before then.
                    switch (this.licensesManager.ExpirationReason)
                    {
                        case ExpirationReason.StandardSubscriptionPeriod:
                            string message = isExpired
                                    ? this.GetResourceString("LicenseKeyExpiredNotificationText")
                                    : string.Format(this.GetResourceString("LicenseKeyExpiringNotificationText"), GetRemainingDaysString(daysToSystemLock.Value));

                            this.ShowNotification(
                                NotificationType.Error,
                                message,
                                GetNotificationIdentificator(this.licensesManager.ExpirationReason),
                                new NotificationHyperlink(this.GetResourceString("ContactUsLink"),
                                    () =>
                                    {
                                        OutlookItemHelper.CreateOutlookEmail("mailto: info@vendor.example; subject=" + this.GetResourceString("MyLicenseKeyExpiredMailSubject") + ";", null, true);
                                    }));
                            break;
                        case ExpirationReason.UncollectableSubscriptionPaymentWithExpiredCard:
                            message = isExpired
                                    ? this.GetResourceString("LicenseKeyExpiredCardExpiredNotificationText")
                                    : string.Format(this.GetResourceString("LicenseKeyExpiringCardExpiredNotificationText"), GetRemainingDaysString(daysToSystemLock.Value));

                            this.ShowNotification(
                                NotificationType.Error,
                                message,
                                GetNotificationIdentificator(this.licensesManager.ExpirationReason),
                                new NotificationHyperlink(
                                    this.GetResourceString("AddNewCardLink"),
                                    this.OnAddNewCardClick));
                            break;
                        case ExpirationReason.UncollectableSubscriptionPayment:
                            message = isExpired
                                ? this.GetResourceString("LicenseKeyExpiredUncollectableSubscriptionPaymentNotificationText")
                                : string.Format(this.GetResourceString("LicenseKeyExpiringUncollectableSubscriptionPaymentNotificationText"), GetRemainingDaysString(daysToSystemLock.Value));

                            this.ShowNotification(
                                NotificationType.Error,
                                message,
                                GetNotificationIdentificator(this.licensesManager.ExpirationReason),
                                isExpired
                                    ? new NotificationHyperlink(
                                        this.GetResourceString("AddNewCardLink"),
                                        this.OnAddNewCardClick)
                                    : new NotificationHyperlink(
                                        this.GetResourceString("CheckPaymentMethodLink"),
                                        this.OnCheckPaymentMethodClick));
                            break;
                        case ExpirationReason.UnpaidImportantInvoices:
                            message = isExpired
                                ? this.GetResourceString("LicenseKeyExpiredUnpaidImportantInvoicesNotificationText")
                                : string.Format(this.GetResourceString("LicenseKeyExpiringUnpaidImportantInvoicesNotificationText"), GetRemainingDaysString(daysToSystemLock.Value));

                            this.ShowNotification(
                                NotificationType.Error,
                                message,
                                GetNotificationIdentificator(this.licensesManager.ExpirationReason),
                                isExpired
                                    ? new NotificationHyperlink(
                                        this.GetResourceString("AddNewCardLink"),
                                        this.OnAddNewCardClick)
                                    : new NotificationHyperlink(
                                        this.GetResourceString("CheckPaymentMethodLink"),
                                        this.OnCheckPaymentMethodClick));
                            break;
                        default:
                            // An expiration reason without a case here throws rather than showing
                            // nothing.
                            throw new NotImplementedException();
                    }
                }
                else 
                {
                    // Reached when no lock is near: a license key generated 30 or more days ago
                    // gets its own notification under the null-reason identificator.
                    if ((DateTime.Today - this.licensesManager.GeneratedDate.Date).TotalDays >= 30)
                    {
                        this.ShowNotification(
                            NotificationType.Error,
                            this.GetResourceString("LicenseKeyGeneratedDateObsoleted"),
                            GetNotificationIdentificator(null));
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is shown while more than three days remain, or when there is no expiration date.
        /// The expiring text key is built from the business type name, for example the Trial or
        /// Free prefix.
        /// </summary>
        private void CheckTrialVersionLicesnseExpiration(BusinessType businessType)
        {
            if (!this.licensesManager.ExpirationDate.HasValue)
            {
                return;
            }

            // Compares the full expiration timestamp with today's midnight, so a date-only value
            // that equals today is not yet expired.
            bool isExpired = this.licensesManager.ExpirationDate.Value < DateTime.Today;

            // Example: expiring in two days gives 2, which passes the three-day check below and
            // produces a warning.
            int? totalDaysUntilExpire = (int)(this.licensesManager.ExpirationDate.Value.Date - DateTime.Today).TotalDays;

            if ((totalDaysUntilExpire > 3 || totalDaysUntilExpire == null) && !isExpired)
            {
                return;
            }

            string notificationMessage =
                isExpired ? this.GetResourceString("FreeOrTrialVersionLicenseKeyExpiredNotificationText") :
                string.Format(this.GetResourceString($"{businessType}VersionLicenseKeyExpiringNotificationText"), GetRemainingDaysString(totalDaysUntilExpire.Value));


            // Only the expiring text is capitalized, since a lowercase first letter is not changed
            // by string.Format.
            if (!isExpired && !char.IsUpper(notificationMessage, 0))
            {
                notificationMessage = char.ToUpper(notificationMessage[0]) + notificationMessage.Substring(1);
            }

            // Unlike invoice notifications, this one skips the suppression check. Closing it still
            // suppresses the null-reason identificator.
            this.showNotificationDelegate.Invoke(
                isExpired ? NotificationType.Error : NotificationType.Warning, notificationMessage,
                () => { this.OnNotificationClose(GetNotificationIdentificator(null)); },
                new NotificationHyperlink(this.GetResourceString("PurchaseJalsarenLink"), this.OnBuyClick));
        }

        /// <summary>
        /// Suppression is checked per identificator, so dismissing one invoice's notice leaves
        /// other invoices and the lock notice visible.
        /// </summary>
        private void ShowNotification(NotificationType notificationType, string notificationMessage, string notificationIdentificator, NotificationHyperlink link = null)
        {
            if (ApplicationSettings.IsUnpaidInvoiceNotificationSuppressed(notificationIdentificator))
            {
                return;
            }

            this.showNotificationDelegate.Invoke(notificationType, notificationMessage, () => this.OnNotificationClose(notificationIdentificator), link);
        }

        /// <summary>
        /// With a reason, the manager's current ExpirationReason is negated; for example, the value
        /// 2 gives "-2". Without one, the count of ExpirationReason members is negated.
        /// </summary>
        private string GetNotificationIdentificator(ExpirationReason? expirationReason)
        {
            return ((expirationReason.HasValue ? (int)this.licensesManager.ExpirationReason.Value : Enum.GetValues(typeof(ExpirationReason)).Length) * -1).ToString();
        }

        private void OnBuyClick()
        {
            AdminAppHelper.StartAdministrationPortal("billing/subscriptions");
        }

        /// <summary>
        /// Both card links open the same payment-methods page.
        /// </summary>
        private void OnAddNewCardClick()
        {
            AdminAppHelper.StartAdministrationPortal("billing/paymentmethods");
        }

        private void OnCheckPaymentMethodClick()
        {
            AdminAppHelper.StartAdministrationPortal("billing/paymentmethods");
        }

        /// <summary>
        /// Passes no date, so how long the suppression lasts is left to ApplicationSettings.
        /// </summary>
        private void OnNotificationClose(string notificationIdentificator)
        {
            ApplicationSettings.SuppressUnpaidInvoicesNotificationTillDate(notificationIdentificator, null);
        }

        /// <summary>
        /// The resource key combines the severity name with a fixed suffix, so each severity needs
        /// its own entry.
        /// </summary>
        private string GetInvoiceTypeFriendlyName(LicenseKeyInvoice invoice)
        {
            return this.GetResourceString($"{invoice.Severity}InvoiceFriendlyName");
        }

        /// <summary>
        /// The sign is dropped, so overdue and remaining days read alike. Example: 0 gives Today, 1
        /// Tomorrow, 3 the 2-to-4 text with 3, and -7 the more-than-4 text with 7.
        /// </summary>
        private string GetRemainingDaysString(int daysToDueLeft)
        {
            int daysNumber = Math.Abs(daysToDueLeft);

            string remainingDays;
            if (daysNumber < 5)
            {
                switch (daysNumber)
                {
                    case 0:
                        remainingDays = this.GetResourceString("Today");
                        break;
                    case 1:
                        remainingDays = this.GetResourceString("Tomorrow");
                        break;
                    default:
                        remainingDays = string.Format(this.GetResourceString("In2To4Days"), daysNumber);
                        break;
                }
            }
            else
            {
                remainingDays = string.Format(this.GetResourceString("InMoreThen4Days"), daysNumber);
            }

            return remainingDays;
        }

        private string GetResourceString(string translateKey)
        {
            return ResourceManager.GetResourceString(translateKey);
        }
    }
}
