/*
 * Carries the user GUID and the new workload of a change, both set once at construction.
 */
using System;
using jalsaRen.Core.GUI.Grid.ViewPlan;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class WorkloadChangeEventArgs : System.EventArgs
	{
		public Guid UserItemGuid { get; private set; }
		public Workload Workload { get; private set; }

		public WorkloadChangeEventArgs(Guid userItemGuid, Workload workload)
		{
			UserItemGuid = userItemGuid;
			Workload = workload;
		}
	}
}
