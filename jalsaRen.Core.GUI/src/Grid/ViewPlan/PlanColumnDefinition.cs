/*
 * Builds and holds the columns of a planning grid. They come from a loaded table view, then from
 * whatever a subclass adds, then one column per week starting at the current week.
 * LoadColumnDefinition rebuilds the whole set, so it can be called again when the view or the week
 * count changes. Columns are keyed by name and can be looked up through the indexer or enumerated.
 */
namespace jalsaRen.Core.GUI.Grid.ViewPlan
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Helpers;
    using Xml.TableDefinition;

    public abstract class PlanColumnDefinition : IEnumerable<TableColumn>
    {
        /// <summary>
        /// Keyed by column name; a duplicate name from the view, the subclass or the week columns
        /// makes Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<string, TableColumn> columns = new Dictionary<string, TableColumn>();

        protected abstract void AddAdditionalColumns();

        public abstract bool IsAdditionalColumn(string columnName);

        public void LoadColumnDefinition(TableView tableView, int numberOfWeeks)
        {
            // Clearing first makes a reload replace the previous definition instead of adding to
            // it.
            this.columns.Clear();

            // Reload columns from loaded view structure
            foreach (string dataBaseColumn in tableView.DatabaseColumns)
            {
                this.AddColumn(tableView.GetColumn(dataBaseColumn));
            }

            // Subclass columns are added after the view columns and before the week columns.
            this.AddAdditionalColumns();

            // Create week/year columns for this settings
            this.CreateWeekYearColumns(numberOfWeeks).ForEach(x => this.AddColumn(x));
        }

        protected void AddColumn(TableColumn column)
        {
            this.columns.Add(column.ColumnName, column);
        }

        protected List<TableColumn> CreateWeekYearColumns(int numberOfWeeks)
        {
            var columns = new List<TableColumn>(numberOfWeeks);

            jalsaRen.Core.GUI.Helpers.WeekYearHelper helper = new jalsaRen.Core.GUI.Helpers.WeekYearHelper();
            int week = helper.GetCurrentWeek();
            int weekIndex = week;
            int yearIndex = DateTime.Now.Year;
            int totalWeeks = helper.GetTotalNumberWeekInYear(yearIndex);
            
            for (int index = week; index < week + numberOfWeeks; index++)
            {
                // The week wraps to week 1 of the next year once it passes that year's total. For
                // example, current week 51 in a 52-week year with 4 weeks requested gives weeks 51
                // and 52, then weeks 1 and 2 of the next year.
                if (weekIndex > totalWeeks)
                {
                    weekIndex = 1;
                    yearIndex += 1;
                    totalWeeks = helper.GetTotalNumberWeekInYear(yearIndex);
                }

                columns.Add(new WeekColumn(weekIndex, yearIndex, helper.GetFirstDayOfWeekInYear(weekIndex, yearIndex)));

                weekIndex += 1;
            }

            return columns;
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown name; data sources then treat that
        /// column as neither a user nor a week column.
        /// </summary>
        public TableColumn this[string columnName]
        {
            get
            {
                TableColumn column;
                if (this.columns.TryGetValue(columnName, out column))
                {
                    return column;
                }

                return null;
            }
        }

        public IEnumerator<TableColumn> GetEnumerator()
        {
            return this.columns.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
