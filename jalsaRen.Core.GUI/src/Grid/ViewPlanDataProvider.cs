/*
 * Loads DataTables for a weekly resource-planning view: project assignments, projects, users, user
 * absences, work commitments and project team links. Most loaders build raw SQL for the local item
 * store. These queries join entity tables to Relations by fixed relation type ids and leave out
 * rows whose ItemState equals Deleted. The week period comes from the WeekColumn entries of the
 * column definitions passed to the constructor, encoded as Year * 100 + WeekNumber. The order of
 * those columns decides the first and last week. The TableView overloads go through
 * GridDataProvider instead of SQL.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Grid.ViewPlan;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.GUI.Grid
{
    public class ViewPlanDataProvider
    {
        private readonly ILocalItemStore itemStore;
        /// <summary>
        /// Only the WeekColumn entries are read, and only the first and last of them set the
        /// period.
        /// </summary>
        private readonly TableColumn[] columnsDefinition;

        public ViewPlanDataProvider(ILocalItemStore itemStore, TableColumn[] columnsDefinition)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (columnsDefinition == null)
            {
                throw new ArgumentNullException(nameof(columnsDefinition));
            }

            this.itemStore = itemStore;
            this.columnsDefinition = columnsDefinition;
        }

        public DataTable LoadProjectAssignment(ProjectsResourcesPlanningType projectsResourcesPlanningType)
        {
            switch (projectsResourcesPlanningType)
            {
                case ProjectsResourcesPlanningType.ManuallyEntered:
                    {
                        // String.Format fills {0} with the week filter and {1} with the Deleted
                        // state value. Relations is joined twice, and each join is restricted by
                        // its own relation type id, so ItemGUID2 gives the user on REL1 and the
                        // project on REL2.
                        string query = @"
                    SELECT PA.ItemID, REL1.ItemGUID2 AS UserID, REL2.ItemGUID2 AS ProjectID, WeekNumber, [Year], 
                       AssignmentHours, PA.OwnerGUID
	                FROM ProjectAssignments PA
	                INNER JOIN Relations REL1 ON PA.ItemID = REL1.ItemGUID1
	                INNER JOIN Relations REL2 ON PA.ItemID = REL2.ItemGUID1
	                    WHERE REL1.RelationTypeID = @ProjectAssignmentUserRelationTypeID AND
		                      REL2.RelationTypeID = @ProjectAssignmentProjectRelationTypeID AND
                              ( {0} ) AND
                              PA.ItemState <> {1} AND REL1.ItemState <> {1} AND REL2.ItemState <> {1}
	                ORDER BY [Year], WeekNumber";
                        var queryParameters = new List<DbQueryParameter>
                        {
                            new DbQueryParameter("@ProjectAssignmentUserRelationTypeID", 24),
                            new DbQueryParameter("@ProjectAssignmentProjectRelationTypeID", 23)
                        };
                        // Adds @PeriodStart and @PeriodEnd to the fixed relation-type parameters.
                        var mainFilter = CreateWeekYearColumnFilter(out IEnumerable<DbQueryParameter> usedQueryParameters);
                        if (usedQueryParameters != null && !usedQueryParameters.IsEmpty())
                        {
                            queryParameters.AddRange(usedQueryParameters);
                        }
                        return this.itemStore.SearchItemsIntoDataSet(String.Format(query, mainFilter, (int)ItemState.Deleted), queryParameters).GetDataTable();
                    }
                case ProjectsResourcesPlanningType.UsingCalendar:
                    {
                        // The stored procedure gets the first and last column periods in column
                        // order, not their minimum and maximum. Example: 2023 week 52 gives 202352
                        // and 2024 week 1 gives 202401, and these compare correctly as integers.
                        var calendarPeriods = this.columnsDefinition.OfType<WeekColumn>().Select(x => x.WeekYear.Year * 100 + x.WeekYear.WeekNumber).ToArray();

                        return this.itemStore.ExecuteProcedure("jalsaRenSPLocal_GetProjectAssignmentsUsingCalendar", calendarPeriods.First(), calendarPeriods.Last()).GetDataTable();
                    }
                default:
                    // Any other enum value throws instead of returning an empty table.
                    throw new InvalidOperationException($"{projectsResourcesPlanningType} is unknown {nameof(ProjectsResourcesPlanningType)}");
            }
        }

        public DataTable LoadAllProjects()
        {
            // The query uses no parameters; the deleted-state value is written into the SQL text.
            IEnumerable<DbQueryParameter> queryParameters = new DbQueryParameter[] { };
            string query = this.CreateLoadAllProjectsQuery();
            return this.SearchItemsAndGetDataTable(query, queryParameters);
        }

        public DataTable LoadAllProjects(TableView tableView)
        {
            var provider = new GridDataProvider(this.itemStore, tableView, false);
            return provider.ListFolder("Projects").GetDataTable();
        }

        public DataTable LoadAllUsers()
        {
            // Unlike the TableView overload, this returns only ItemID and FileAs of non-deleted
            // users.
            var query = $"SELECT ItemID, FileAs FROM Users WHERE ItemState <> {(int)ItemState.Deleted}";
            var dbParams = new DbQueryParameter[] { };
            return this.SearchItemsAndGetDataTable(query, dbParams);
        }

        public DataTable LoadAllUsers(TableView tableView)
        {
            var provider = new GridDataProvider(this.itemStore, tableView, false);
            return provider.ListFolder("Users").GetDataTable();
        }

        public DataTable LoadFreeResources(Tuple<WeekYear, WeekYear> weekYearBoundaries)
        {
            // Passing boundaries makes the work-commitment query add a year/week range filter on
            // top of the column period.
            string query = this.CreateLoadWorkCommitmentQuery(out var parameters, weekYearBoundaries);
            return this.SearchItemsAndGetDataTable(query, parameters);
        }

        public DataTable LoadProjectTeamRelations()
        {
            string query = this.CreateLoadProjectTeamRelations(out var queryParameters);
            return this.SearchItemsAndGetDataTable(query, queryParameters);
        }

        public DataTable LoadWorkCommitments()
        {
            string query = this.CreateLoadWorkCommitmentQuery(out var queryParameters);
            return this.SearchItemsAndGetDataTable(query, queryParameters);
        }

        public DataTable LoadUserAbsences(Tuple<WeekYear, WeekYear> weekYearBoundaries)
        {
            string query = this.CreateLoadUserAbsenceQuery(weekYearBoundaries, out var queryParameters);
            return this.SearchItemsAndGetDataTable(query, queryParameters);
        }

        private DataTable SearchItemsAndGetDataTable(string query, IEnumerable<DbQueryParameter> parameters)
        {
            return this.itemStore.SearchItemsIntoDataSet(query, parameters).GetDataTable();
        }

        /// <summary>
        /// Creates a query for absences of users that lie within the given week boundaries.
        /// </summary>
        private string CreateLoadUserAbsenceQuery(Tuple<WeekYear, WeekYear> weekYearBoundaries, out IEnumerable<DbQueryParameter> parameters)
        {
            // StartDate must be on or after the start of the first week and EndDate on or before
            // the end of the last week, so an absence that only overlaps the range is left out;
            // rows with a null date are excluded too.
            var query = $@"SELECT R.ItemGUID2 AS UserID, StartDate, EndDate, TypeEn, StateEn
                                      FROM Vacation V
                                      INNER JOIN Relations R ON R.ItemGUID1 = V.ItemID
                                      WHERE RelationTypeID = @RelationTypeID AND
                                            V.ItemState <> {(int)ItemState.Deleted} AND R.ItemState <> {(int)ItemState.Deleted} AND
		                                    V.StartDate IS NOT NULL AND V.EndDate IS NOT NULL AND
		                                    V.StartDate >= @StartDate AND V.EndDate <= @EndDate";

            // The dates are passed as SQL date-time strings, not as DateTime values.
            parameters = new[]
            {
                new DbQueryParameter("@RelationTypeID", 43),
                new DbQueryParameter("@StartDate", weekYearBoundaries.Item1.WeekStart.ToSqlDateTimeString()),
                new DbQueryParameter("@EndDate", weekYearBoundaries.Item2.WeekEnd.ToSqlDateTimeString())
            };
            return query;
        }

        private string CreateLoadWorkCommitmentQuery(out List<DbQueryParameter> parameters, Tuple<WeekYear, WeekYear> weekYearBoundaries = null)
        {
            string mainFilter = this.CreateWeekYearColumnFilter(out IEnumerable<DbQueryParameter> usedQueryParameters);

            parameters = new List<DbQueryParameter>();
            // The column-period parameters are always included, because mainFilter is always in
            // the WHERE clause.
            parameters.AddRange(usedQueryParameters);
            parameters.Add(new DbQueryParameter("@RelationTypeID", 44));

            string additionalFilter = null;
            if (weekYearBoundaries != null)
            {
                // Years are compared first and weeks only within the boundary year. Example: a
                // start of (2024, 10) admits 2025 week 1 through Year > @YearStart and rejects
                // 2024 week 9. The result must also pass mainFilter, so both ranges apply.
                additionalFilter = @"AND ([Year] > @YearStart OR ([Year] = @YearStart AND WeekNumber >= @WeekNumberStart)) 
                     AND([Year] < @YearEnd OR([Year] = @YearEnd AND WeekNumber <= @WeekNumberEnd))";

                parameters.Add(new DbQueryParameter("@YearStart", weekYearBoundaries.Item1.Year));
                parameters.Add(new DbQueryParameter("@WeekNumberStart", weekYearBoundaries.Item1.WeekNumber));
                parameters.Add(new DbQueryParameter("@YearEnd", weekYearBoundaries.Item2.Year));
                parameters.Add(new DbQueryParameter("@WeekNumberEnd", weekYearBoundaries.Item2.WeekNumber));
            }

            // additionalFilter is either null, which interpolates as nothing, or text that starts
            // with AND, so it can follow the deleted-state conditions directly.
            return $@"SELECT WC.ItemID, U.ItemID AS UserID, WC.WeekNumber, WC.[Year], WC.WorkCommitment, WC.OwnerGUID
                FROM WorkCommitments WC
	                INNER JOIN Relations REL ON REL.ItemGUID1 = WC.ItemID
	                INNER JOIN Users U ON REL.ItemGUID2 = U.ItemID
                WHERE REL.RelationTypeID = @RelationTypeID AND 
                     ({mainFilter}) AND
                     WC.ItemState <> {(int)ItemState.Deleted} AND REL.ItemState <> {(int)ItemState.Deleted} AND U.ItemState <> {(int)ItemState.Deleted}
                     {additionalFilter}
                ORDER BY Username, [Year], WeekNumber";
        }

        private string CreateWeekYearColumnFilter(out IEnumerable<DbQueryParameter> usedQueryParameters)
        {
            // Example: columns for 2023 week 52 and 2024 week 2 give 202352 and 202402, and the
            // filter then includes 202401. First and Last throw InvalidOperationException when
            // there is no WeekColumn.
            int[] weekPeriodsAsYyyyWw = this.columnsDefinition.OfType<WeekColumn>().Select(x => x.WeekYear.Year * 100 + x.WeekYear.WeekNumber).ToArray();
            usedQueryParameters = new DbQueryParameter[] { new DbQueryParameter("@PeriodStart", weekPeriodsAsYyyyWw.First()), new DbQueryParameter("@PeriodEnd", weekPeriodsAsYyyyWw.Last()) };
            return "[Year] * 100 + [WeekNumber] >= @PeriodStart AND [Year] * 100 + [WeekNumber] <= @PeriodEnd";
        }

        private string CreateLoadProjectTeamRelations(out IEnumerable<DbQueryParameter> parameters)
        {
            // Links each non-deleted project to the users related to it through the relation type
            // in @RelationTypeID; ItemGUID2 is the user.
            var query = $@"
                SELECT P.ItemID AS ProjectID, REL.ItemGUID2 AS UserID
	                FROM Projects P
	                INNER JOIN Relations REL ON REL.ItemGUID1 = P.ItemID
	                WHERE REL.RelationTypeID = @RelationTypeID AND 
                          P.ItemState <> {(int)ItemState.Deleted} AND 
                          REL.ItemState <> {(int)ItemState.Deleted}";

            parameters = new[]
            {
                new DbQueryParameter("@RelationTypeID", 40),
            };
            return query;
        }

        private string CreateLoadAllProjectsQuery()
        {
            // Returns non-deleted projects without parameters, aliasing the customer column as
            // CustomerName.
            return $@"
                SELECT ItemID, OwnerGUID, ProjectName, _Companies_CUSTOMER AS CustomerName
	                FROM PROJECTS
	                WHERE ItemState <> {(int)ItemState.Deleted}";
        }
    }
}
