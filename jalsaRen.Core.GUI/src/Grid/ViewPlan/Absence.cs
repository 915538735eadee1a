/*
 * Immutable record of one absence period of a user: start and end dates plus optional type and
 * state identifiers, all fixed at construction.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;

    public class Absence
    {
        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }

        public Guid? TypeGuid { get; private set; }

        public Guid? StateGuid { get; private set; }

        public Absence(DateTime startDate, DateTime endDate, Guid? typeGuid, Guid? stateGuid)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.TypeGuid = typeGuid;
            this.StateGuid = stateGuid;
        }
    }
}
