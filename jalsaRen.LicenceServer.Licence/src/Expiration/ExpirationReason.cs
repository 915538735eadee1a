/*
 * Reasons a licence key expires; the zero value is UnpaidImportantInvoices.
 */
namespace jalsaRen.LicenceServer.Licence.Expiration
{
	public enum ExpirationReason
	{
		UnpaidImportantInvoices = 0,
		UncollectableSubscriptionPayment = 1,
		UncollectableSubscriptionPaymentWithExpiredCard = 2,
		StandardSubscriptionPeriod = 3
	}
}
