using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Linq;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.GUI.Workflow
{
	/// <summary>
	/// Class for managing workflow and in general: business processes in jalsaRen-CRM application. This class manages available actions,
	/// available statuses and their changes.
	/// </summary>
	public class WorkflowManager : BasicWorkflowManager
	{
		/// <summary>
		/// Determines whether workflow status on item can be changed to new value.
		/// </summary>
		/// <param name="businessObject">The business object</param>
		/// <param name="newStatusGuid">The new status unique identifier.</param>
		/// <returns></returns>
		public static bool CanChangeStatusOnItem(WorkflowBusinessObject businessObject, Guid newStatusGuid)
		{
			// An item without its own identifier has no workflow history to check against, so any
			// status is allowed.
			var businessObjectGuid = businessObject.GetGuid(businessObject.GetItemTypeFieldName());
			if (businessObjectGuid == null)
				return true;

			var oldStatusGuid = businessObject.GetGuid("StateEn");
			// Keeping the same status is always permitted, even on a read-only field.
			if (Equals(oldStatusGuid, newStatusGuid))
				return true;

			// The checks run from cheapest to most expensive; satisfying the actions comes last
			// because it is the heaviest.
			if (businessObject.IsFieldReadOnly("StateEn"))
				return false;

			if (!businessObject.GetAvailableWorkflowStatusesIdentifiers().Contains(newStatusGuid))
				return false;

			// The list of unsatisfied actions is discarded; only the yes/no answer matters here.
			return businessObject.CanSatisfyActions(oldStatusGuid, newStatusGuid, out _);
		}

		/// <summary>
		/// Gets the SetFieldValue action field value.
		/// </summary>
		/// <param name="action">The SetFieldValue action</param>
		/// <param name="currentItem">The item for which the field value should be retrieved.</param>
		/// <param name="itemStore">The local item store.</param>
		/// <param name="systemVariables">Identification of items accessible for FreeFormula columns.</param>
		/// <returns>Retrieved column value.</returns>
		public static object GetSetFieldValueActionFieldValue(Action action, OutlookItem currentItem,
			IUserLicenseLocalItemStore itemStore, Dictionary<string, OutlookItem> systemVariables = null)
		{
			// Looks up the table definition from the item's folder and passes it on to the
			// overload that takes one.
			var td = ModuleManager.GetTableDefinition(itemStore, currentItem.FolderName);
			return GetSetFieldValueActionFieldValue(action, currentItem, itemStore, td, systemVariables);
		}
	}
}
