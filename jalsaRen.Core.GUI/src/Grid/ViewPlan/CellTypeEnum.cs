/*
 * Bit flags for a view-plan cell that combine, e.g. ProjectTime | HasAllocatedProject = 18.
 */
using System;

namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    [Flags]
    public enum CellTypeEnum
    {
        Overtime = 1,
        ProjectTime = 2,
        Absence = 4,
        Other = 8,
        HasAllocatedProject = 16
    }
}
