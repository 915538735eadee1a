/*
 * Row model of a project built from a row of the Projects table, exposing its name, its start date
 * and an effective close date.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;
    using System.Data;
    using jalsaRen.Core.Data;

    public class Project : RowItem
    {
        public string FileAs { get; private set; }

        public DateTime? ProjectStart { get; private set; }

        /// <summary>
        /// Effective end of the project: the real end when set, otherwise the planned end,
        /// otherwise null.
        /// </summary>
        public DateTime? ProjectClose
        {
            get
            {
                if (ProjectRealEnd.HasValue)
                {
                    return ProjectRealEnd;
                }

                if (ProjectEnd.HasValue)
                {
                    return ProjectEnd;
                }

                return null;
            }
        }

        private DateTime? ProjectEnd { get; set; }

        private DateTime? ProjectRealEnd { get; set; }

        public Project(DataRow row)
            : base(row, "Projects")
        {
            // A null project name is replaced by an empty string, so sorting rows by FileAs never
            // calls CompareTo on null.
            this.FileAs = (string)this["ProjectName"] ?? string.Empty;
            this.ProjectStart = (DateTime?)this["ProjectStart"];
            this.ProjectEnd = (DateTime?)this["ProjectEnd"];
            this.ProjectRealEnd = (DateTime?)this["ProjectRealEnd"];
        }
    }
}
