using jalsaRen.Core.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Class provides additional common methods for work with project assignments
	/// </summary>
	public class ProjectAssignmentHelper
	{
		#region Fields
		/// <summary>
		/// Local itemstore manager
		/// </summary>
		private readonly ILocalItemStore itemStore;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="itemStore">Local itemstore manager</param>
		public ProjectAssignmentHelper(ILocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.itemStore = itemStore;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Gets ItemGuids of ProjectAssignment which are related to current project and optionally to certain user
		/// </summary>
		/// <param name="projectGuid">Project guid to which ProjectAssignment is related to</param>
		/// <param name="userGuid">Filter which allows to get ProjectAssignment, which are created for given user</param>
		/// <returns>Array of ProjectAssignment ItemGuid</returns>
		private const string GET_PROJECT_ASSIGNMENTS_PROCEDURE = "jalsaRenSP_GetProjectAssignments";

		public Guid[] GetProjectAssignments(Guid projectGuid, Guid? userGuid)
		{
			var vParams = new object[]
			{
				projectGuid,
				//if we provide null as userGuid then all ProjectAssignment for desired project will be taken
				userGuid != null ? (object)userGuid.Value : DBNull.Value
			};
			var ds = itemStore.ExecuteProcedure(GET_PROJECT_ASSIGNMENTS_PROCEDURE, vParams);
			if (!ds.DataSetHasData())
			{
				// No data gives null, not an empty array, so callers must check for null.
				return null;
			}
			var projectAssignments = new List<Guid>();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				// Every row is expected to carry an item guid; a null one makes Value throw.
				var projectAssignmentGuid = row.GetGuid(Constants.CommonSystemFields.ItemGuid).Value;
				projectAssignments.Add(projectAssignmentGuid);
			}
			return projectAssignments.ToArray();
		}

		/// <summary>
		/// Returns true if the project has project assignments
		/// </summary>
		/// <param name="projectGuid">Project guid to which project assignments are related to</param>
		/// <returns>True if project has project assignments, otherwise false</returns>
		public bool HaveProjectAssignments(Guid projectGuid)
		{
			var args = new[] {
				new DbQueryParameter("@ItemGUID", projectGuid)
			};

			// The outer Format with "{0}" only copies the inner string. The state and type ids are
			// inserted as numbers, and only the project guid is passed as a parameter.
			var query = string.Format(@"{0}", string.Format("ItemGUID1 = @ItemGUID AND {0} <> {1} AND RelationTypeID = {2}", Constants.CommonSystemFields.ItemState, (int)ItemState.isRemoved,
				(int)RelationType.PROJECT_ASSIGNMENT_PROJECT));

			// Deleted relations are left out, so a project whose assignments were all deleted
			// counts as having none.
			var projectAssignmentsCount = itemStore.CountItems(query, Constants.Tables.Relations, args);
			return projectAssignmentsCount > 0;
		}
		#endregion
	}
}
