/*
 * A singleton whose Manager always reads the static LicenseKeyLocalStorage.Manager and whose
 * LicenseChanged re-raises storage changes with the helper as sender.
 */
using System;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.Licence
{
	public class UserLicenseLocalHelper : UserLicenseHelper
	{

		public event EventHandler LicenseChanged;
		public override UserLicenseKeyManager Manager => LicenseKeyLocalStorage.Manager;

		public static readonly UserLicenseLocalHelper Instance = new UserLicenseLocalHelper();

		/// <summary>
		/// Instance is a static field, so this throw surfaces as a type initialization failure.
		/// </summary>
		private UserLicenseLocalHelper()
		{
			if (Utility.IsInsideTimer() || Utility.IsInsideWebService())
				throw new InvalidOperationException($"{nameof(UserLicenseLocalHelper)} cannot be used outside Outlook client environment.");
			// On the storage event the manager is the sender; subscribers here receive the helper
			// instead.
			LicenseKeyLocalStorage.LicenseChanged += (sender, e) => LicenseChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
