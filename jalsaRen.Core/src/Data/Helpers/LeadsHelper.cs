using System;
using System.Linq;
using jalsaRen.Core.Interfaces;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>
    /// Helper for basic operation on Leads.
    /// </summary>
	public class LeadsHelper : ItemWithSuperiorItemRelationsHelperBase
	{
		#region Constructor

		public LeadsHelper(IItemStore itemStore) : base(itemStore, "Leads")
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the project origin guid from a lead origin guid.
		/// The project origin enum item must have the same value attribute as the lead origin item.
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="leadOriginGuid">The lead origin guid.</param>
		/// <returns>the project origin guid or null if not found.</returns>
		public static Guid? GetProjectOriginEnFromLeadOriginGuid(ILocalItemStore itemStore, Guid leadOriginGuid)
		{
			EnumerationsManager manager = new EnumerationsManager(itemStore, true);
			string leadOriginValue = manager.GetEnumValue(leadOriginGuid, "LeadOrigin");
			// The two enumerations are matched through their shared value. If no ProjectOrigin has
			// that value, the result is null.
			EnumValueItem projectOrigin = manager.GetEnumValueItemByValue(leadOriginValue, "ProjectOrigin", false);
			return projectOrigin == null ? null : new Guid?(projectOrigin.ItemGuid);
		}

		/// <summary>
		/// Gets the GUID of related customer of the specified lead.
		/// </summary>
		/// <param name="leadGuid">The lead GUID.</param>
		/// <returns>The customer GUID or null.</returns>
		public Guid? GetCustomerGuid(Guid leadGuid)
		{
			return new RelationsManager(itemStore).GetSingleRelatedItemGuid(leadGuid, "CUSTOMER", "Companies");
		}

		/// <summary>
		/// Gets the GUID of related contact personof the specified lead.
		/// </summary>
		/// <param name="leadGuid">The lead GUID.</param>
		/// <returns>The contact person GUID or null.</returns>
		public Guid? GetContactPersonGuid(Guid leadGuid)
		{
			return new RelationsManager(itemStore).GetSingleRelatedItemGuid(leadGuid, "CONTACTPERSON", "Contacts");
		}

		/// <summary>
		/// Determines whether the specified lead state is completed state.
		/// </summary>
		/// <param name="typeGuid">The type of worklow status of lead in global settings.</param>
		/// <param name="stateGuid">The lead state Guid.</param>
		/// <returns>bool True - is last state, False - is not</returns>
		public bool IsLeadsCompletedState(Guid typeGuid, Guid stateGuid)
		{
			GlobalSettingsManager manager = new GlobalSettingsManager(itemStore);
			// When no completed state is configured, no lead state counts as completed.
			if (string.IsNullOrEmpty(manager.LeadsCompletedState))
			{
				return false;
			}
			// The completed state is resolved for each workflow type, so the same setting can map
			// to a different GUID for each type.
			Guid? leadStateCompletedGuid = (Guid?)itemStore.ExecuteScalarValuedFunction("GetWorkflowStateGuid", manager.LeadsCompletedState, typeGuid);
			if (leadStateCompletedGuid == null)
			{
				return false;
			}
			return leadStateCompletedGuid.GetValueOrDefault().Equals(stateGuid);
		}

		public string GetLeadEmail(Guid leadGuid)
		{
			var leadItem = itemStore.LoadItem(leadGuid, "Leads");
			return leadItem?.GetString("Email");
		}

		/// <summary>
		/// Gets the GUID of the project the specified lead was converted to.
		/// </summary>
		/// <param name="leadGuid">The lead GUID.</param>
		/// <returns>The project GUID or null.</returns>
		public Guid? GetConvertedProject(Guid leadGuid)
		{
			RelationsManager manager = new RelationsManager(itemStore);
			Guid[] projectGuidArray = manager.GetRelatedItemIdentifiers(leadGuid, "PROJECT_ORIGIN", "Projects", null);
			// Only the first converted project is returned. If no project is related, the result
			// is null.
			return projectGuidArray?.FirstOrDefault();
		}
		#endregion
	}
}
