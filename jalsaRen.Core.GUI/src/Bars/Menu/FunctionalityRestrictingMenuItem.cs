/*
 * A menu item bound to a licence Functionality; it reports itself as restricted whenever the
 * loaded licence restricts that functionality.
 */
using DevExpress.Utils.Menu;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.GUI.Extensions;

namespace jalsaRen.Core.GUI.Bars.Menu
{
	public class FunctionalityRestrictingMenuItem : DXMenuItem, IFunctionalityRestrictingElement
	{
		public FunctionalityRestrictingMenuItem(Functionality functionality)
		{
			RestrictedByFunctionality = functionality;
		}

		public FunctionalityRestrictingMenuItem(Functionality functionality, string caption)
			: base(caption)
		{
			RestrictedByFunctionality = functionality;
		}

		public Functionality RestrictedByFunctionality { get; }

		public bool IsFunctionalityRestrictedByLicence => UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictedByFunctionality);

		public void RefreshLicenceFunctionalityRestriction() {}

		protected override void OnClick()
		{
			// When the helper returns true, the click ends here and the base click handling never
			// runs.
			if (UserLicenseLocalHelper.Instance.ShowUpgradeLicenceWhenFunctionalityIsRestricted(RestrictedByFunctionality))
				return;

			base.OnClick();
		}
	}
}
