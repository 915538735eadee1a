using System;
using System.Linq;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
	public class BasicTaskItemHelper
	{
		/// <summary>
		/// Checks the user control permissions, whether he can set dates (StartDate/DueDate) from back-end side or is task Completed keeps permission to change it
		/// </summary>
		/// <remarks>Use only when user can read or set fields, becouse does not check permission to open record</remarks>
		/// <param name="controlPermissions">User control permissions</param>
		/// <param name="isTaskCompleted">Is task already completed</param>
		/// <since>7.3.2</since>
		public static bool CanSetFollowUpFields(IItemStore itemStore, ControlPermissions controlPermissions, bool isTaskCompleted, Guid ownerGuid)
		{
			// A completed task also requires edit rights on every completion-related field.
			if (isTaskCompleted && !CanSetTaskCompletedRelatedFields(controlPermissions, ownerGuid))
			{
				return false;
			}

			string[] dataFields = new[] { "StartDate", "DueDate" };
			// True only when both StartDate and DueDate are editable for this owner.
			return !dataFields.Any(fieldName => !controlPermissions.IsFieldEditable("Tasks", fieldName, ownerGuid));
		}

		/// <summary>
		/// Checks the user read/write permissions, whether he can set fields by flow 
		/// </summary>
		/// <remarks>Use only when user can read or set fields, becouse does not check permission to open record</remarks>
		/// <param name="controlPermissions">User control permissions</param>
		public static bool CanSetTaskCompletedRelatedFields(ControlPermissions controlPermissions, Guid ownerGuid)
		{
			string[] dataFields = new[] { "Complete", "CompletedDate", "PercentCompleteDecimal", "StateEn", "PrevStateEn", "Reminder" };
			// Every listed field must be editable; one denied field returns false.
			return !dataFields.Any(fieldName => !controlPermissions.IsFieldEditable("Tasks", fieldName, ownerGuid));
		}
	}
}
