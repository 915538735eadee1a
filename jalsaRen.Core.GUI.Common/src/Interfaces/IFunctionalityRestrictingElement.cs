/*
 * A read-only licence restriction flag plus a parameterless refresh method for implementers.
 */
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data;

namespace jalsaRen.Core.GUI.Common.Interfaces
{
	public interface IFunctionalityRestrictingElement
	{
		bool IsFunctionalityRestrictedByLicence { get; }

		void RefreshLicenceFunctionalityRestriction();
	}
}
