/*
 * Pairs a flow's GUID with the GUID of the state that flow leads to; the workflow diagram files
 * these under the parent state.
 */
using System;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    internal class RelationItem
    {
        public Guid FlowGuid { get; private set; }
        public Guid StateGuid { get; private set; }

        public RelationItem(Guid flowGuid, Guid stateGuid)
        {
            FlowGuid = flowGuid;
            StateGuid = stateGuid;
        }
    }
}
