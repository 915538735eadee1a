/*
 * Extends workload change data with a project GUID, alongside the user GUID and workload held by
 * the base class.
 */
using System;
using jalsaRen.Core.GUI.Grid.ViewPlan;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class ProjectWorkloadChangeEventArgs : WorkloadChangeEventArgs
	{
		public Guid ProjectItemGuid { get; private set; }

		public ProjectWorkloadChangeEventArgs(Guid userItemGuid, Guid projectItemGuid, Workload workload)
			: base(userItemGuid, workload)
		{
			ProjectItemGuid = projectItemGuid;
		}
	}
}
