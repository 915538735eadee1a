/*
 * A grid lookup repository item tied to one licensed Functionality. It counts its enumeration
 * values in a way chosen by that functionality and checks the count against the loaded license's
 * limit.
 */
using System;
using System.Data;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.GUI.RepositoryItems
{
	internal class FunctionalityRestrictedGridLookUpEdit : AutoSaveRepositoryItemGridLookUpEdit
	{
		public FunctionalityRestrictedGridLookUpEdit(Functionality functionality)
		{
			RestrictedByFunctionality = functionality;
		}

		public Functionality RestrictedByFunctionality { get; }

		/// <summary>
		/// DataSource must be a DataView. For the view-all functionality the count is the view's
		/// rows. For the creation functionality it is the table rows with Visible = 1 and IsSystem
		/// = 0, ignoring the view's filter. Any other functionality throws.
		/// </summary>
		public int ActiveEnumerationValuesCount {
			get {
				DataView enumerationDataView = this.DataSource as DataView;
				if (enumerationDataView == null)
					throw new InvalidOperationException("Enumeration control data source is of unexpected type.");

				switch (RestrictedByFunctionality)
				{
					case Functionality.ViewAllSystemActiveInactiveEnumerationValue:
						return enumerationDataView.Count;
					case Functionality.AllowCreationOfAdditionalActiveNotSystemEnumerationValues:
						return enumerationDataView.Table.Select("Visible = 1 AND IsSystem = 0").Length;
					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Returns true only when the license restricts this functionality, the restriction is
		/// limiting and the active count exceeds CurrentLimit. With a limit of 5, six values give
		/// true and five give false.
		/// </summary>
		public bool CheckEnumItemsLicenseLimit(out LicenseRestriction restriction) {
			if(!UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictedByFunctionality, out restriction)) {
				return false;
			}
			if(restriction.IsLimiting && !(ActiveEnumerationValuesCount <= restriction.CurrentLimit)) {
				return true;
			}
			return false;
		}
	}
}
