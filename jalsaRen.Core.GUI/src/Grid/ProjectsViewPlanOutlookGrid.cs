/*
 * Shows a DevExpress grid whose rows pair a project with a user, with one column per week holding
 * planned assignment hours. On each data request it loads users, projects, teams, assignments,
 * work commitments and absences into a new ProjectVirtualList. The list raises create, remove and
 * update events, which this grid saves as ProjectAssignments items and relations in the ItemStore,
 * then re-runs a stored procedure that recalculates the project's estimated hours. Rows with the
 * same ItemID are merged in the fixed columns, and a custom paint draws separator lines between
 * projects. With the UsingCalendar planning type, merging and editing are off, and the context
 * menu opens an Outlook appointment instead of spreading hours over the project's remaining weeks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Grid.ViewPlan;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.GUI.EventArgs;
using DevExpress.Utils.Menu;
using Project = jalsaRen.Core.GUI.Grid.ViewPlan.Project;

namespace jalsaRen.Core.GUI.Grid
{
	public class ProjectsViewPlanOutlookGrid : ViewPlanGridBase
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Column layout for the week-plan columns, exposed through ColumnDefinition and also
		/// handed to every ProjectVirtualList built in dataGrid_ProvideData.
		/// </summary>
		private readonly ProjectPlanColumnDefinition columnDefinition = new ProjectPlanColumnDefinition();

		#region Properties

		protected internal override PlanColumnDefinition ColumnDefinition
		{
			get { return columnDefinition; }
		}

		/// <summary>
		/// Null whenever the grid's data source is not a ProjectVirtualList, such as before
		/// dataGrid_ProvideData has run; the members below dereference it without checking.
		/// </summary>
		protected ProjectVirtualList DataSource
		{
			get { return dataGrid.DataSource as ProjectVirtualList; }
		}

		public override FolderViewType FolderViewType
		{
			get { return FolderViewType.WorkCommitment; }
		}

		#endregion

		#region Ctors and dtors
		public ProjectsViewPlanOutlookGrid()
		{
			InitializeComponent();
		}
		#endregion

		#region Event -> OnUpdateMainTableView
		/// <summary>
		/// Cuts the main table down to ItemID, ProjectName and Customer as both visible and
		/// database columns, and drops Users. Each remaining column is pinned to the left and may
		/// merge. ItemID also declares the project start, end and real-end columns as required
		/// columns. ProjectName cannot be moved, hidden or offered in the customization form.
		/// </summary>
		protected override void OnUpdateMainTableView(TableView tableView)
		{
			tableView.RemoveColumn("Users");
			tableView.VisibleColumns = tableView.DatabaseColumns = new[] { "ItemID", "ProjectName", "Customer" };

			foreach (var columnName in tableView.GetAllColumnNames())
			{
				var column = tableView.GetColumn(columnName);
				column.Fixed = "Left";
				column.AllowMerge = true;
				switch (column.ColumnName)
				{
					case "ItemID":
						column.RequiredColumns.Add(new RequiredColumn("ProjectStart"));
						column.RequiredColumns.Add(new RequiredColumn("ProjectEnd"));
						column.RequiredColumns.Add(new RequiredColumn("ProjectRealEnd"));
						break;
					case "ProjectName":
						column.AllowMove = column.AllowShowHide = false;
						column.ShowInCustomizationForm = false;
						break;
				}
			}
		}

		/// <summary>
		/// Only UserColumn definitions are built by the columns builder here; for any other table
		/// column this override returns null.
		/// </summary>
		protected override GridColumn CreateGridColumn(TableColumn columnDefinition, GridViewColumnsBuilder columnsBuilder, int lastVisibleColumnIndex)
		{
			if (!(columnDefinition is UserColumn))
				return null;

			return columnsBuilder.CreateGridColumn(columnDefinition, lastVisibleColumnIndex);
		}
		#endregion


		#region dataGrid.ProvideData
		/// <summary>
		/// A new provider and a new ProjectVirtualList are built on every load. The three change
		/// handlers are attached before LoadData, and absences are limited to the week range
		/// returned by GetWeekYearBoundaries.
		/// </summary>
		protected override void dataGrid_ProvideData(object sender, DataLoadEventArgs e)
		{
			var dataProvider = new ViewPlanDataProvider(ItemStore, GetColumnsDefinition());
			var allUsers = dataProvider.LoadAllUsers();
			var allProjects = dataProvider.LoadAllProjects(MainTableView);
			var projectTeams = dataProvider.LoadProjectTeamRelations();
			var projectsAssignments = dataProvider.LoadProjectAssignment(projectsResourcesPlanningType);
			var workCommitments = dataProvider.LoadWorkCommitments();
			var userAbsences = dataProvider.LoadUserAbsences(GetWeekYearBoundaries());
			var dataSource = new ProjectVirtualList(columnDefinition, PermissionsManager.UserGuid);
			dataSource.OnProjectAssignmentCreated += dataSource_OnProjectAssignmentCreated;
			dataSource.OnProjectAssignmentRemoved += dataSource_OnProjectAssignmentRemoved;
			dataSource.OnProjectAssignmentUpdated += dataSource_OnProjectAssignmentUpdated;
			dataSource.LoadData(projectsResourcesPlanningType, allUsers, allProjects, projectTeams, projectsAssignments, workCommitments, userAbsences);
			e.DataSource = dataSource;
		}

		/// <summary>
		/// Setting e.Handled replaces the grid's own value comparison, so adjacent cells merge only
		/// when both rows carry the same ItemID, whatever the cell contents are. A row without an
		/// ItemID throws instead of falling back to no merge.
		/// </summary>
		private void gridView_CellMerge(object sender, CellMergeEventArgs e)
		{
			if (projectsResourcesPlanningType == ProjectsResourcesPlanningType.UsingCalendar)
				return;	// No merging, with OutlookCalendar type of calculation

			var view = (ColumnView)dataGrid.GridView;

			var itemId1 = (Guid?)view.GetRowCellValue(e.RowHandle1, "ItemID");
			var itemId2 = (Guid?)view.GetRowCellValue(e.RowHandle2, "ItemID");
			if (!itemId1.HasValue || !itemId2.HasValue)
				throw new InvalidOperationException("ItemID cannot be empty");

			e.Merge = Equals(itemId1, itemId2);
			e.Handled = true;
		}

		/// <summary>
		/// The edited hours are written to the stored assignment first, so the recalculation that
		/// follows reads the new value.
		/// </summary>
		void dataSource_OnProjectAssignmentUpdated(GUI.EventArgs.ProjectWorkloadChangeEventArgs e)
		{
			UpdateProjectAssignment(e.Workload.ItemGuid, e.Workload.Hours);
			CalculateProjectEstimatedWorkHours(e.ProjectItemGuid);
		}

		/// <summary>
		/// Loads the assignment by GUID from the ProjectAssignments folder, overwrites only
		/// AssignmentHours and saves it. A missing item raises StoreException. Both the edit event
		/// and the bulk allocation use this method.
		/// </summary>
		void UpdateProjectAssignment(Guid projectAssignmentGuid, decimal assignmentHours)
		{
			var upWorkload = ItemStore.LoadItem(projectAssignmentGuid, "ProjectAssignments");
			if (upWorkload == null)
				throw new StoreException(string.Format("WorkCommitment with ItemId '{0}' doesn't exist", projectAssignmentGuid));
			upWorkload["AssignmentHours"] = assignmentHours;
			ItemStore.SaveItem(upWorkload);
		}

		/// <summary>
		/// Deletes the assignment together with its relations, then recalculates the project it
		/// belonged to.
		/// </summary>
		void dataSource_OnProjectAssignmentRemoved(GUI.EventArgs.ProjectWorkloadChangeEventArgs e)
		{
			ItemStore.DeleteItemWithRelations(e.Workload.ItemGuid, "ProjectAssignments");
			CalculateProjectEstimatedWorkHours(e.ProjectItemGuid);
		}

		void dataSource_OnProjectAssignmentCreated(GUI.EventArgs.ProjectWorkloadChangeEventArgs e)
		{
			CreateProjectAssignment(e.Workload, e.UserItemGuid, e.ProjectItemGuid);
			CalculateProjectEstimatedWorkHours(e.ProjectItemGuid);
		}

		/// <summary>
		/// Saves the assignment item under the workload's own GUID with week, year and hours. It
		/// then adds two typed relations, owned by workload.OwnerGuid, that link it to the user and
		/// to the project. GetProjectAssignmentsToProjectUser later finds assignments through
		/// exactly these two relation types.
		/// </summary>
		void CreateProjectAssignment(Workload workload, Guid userGuid, Guid projectGuid)
		{
			var assignment = new OutlookItem(workload.ItemGuid, "ProjectAssignments");
			assignment["WeekNumber"] = workload.Week.WeekNumber;
			assignment["Year"] = workload.Week.Year;
			assignment["AssignmentHours"] = workload.Hours;
			ItemStore.SaveItem(assignment);


			new UniqueRelation(workload.ItemGuid, userGuid, "ProjectAssignments", "Users", workload.OwnerGuid, "PROJECT_ASSIGNMENT_USER")
				.SaveRelation(ItemStore);

			new UniqueRelation(workload.ItemGuid, projectGuid, "ProjectAssignments", "Projects", workload.OwnerGuid, "PROJECT_ASSIGNMENT_PROJECT")
				.SaveRelation(ItemStore);
		}



		/// <summary>
		/// The scalar result is ignored; the call exists so the project's stored estimate follows
		/// every create, remove, update or bulk allocation.
		/// </summary>
		private void CalculateProjectEstimatedWorkHours(Guid projectGuid)
		{
			ItemStore.ExecuteScalar("jalsaRenSPLocal_CalculateProjectEstimatedWorkHours", projectGuid);
		}

		/// <summary>
		/// Styles week cells only: overtime turns the text red, and absence takes the background
		/// ahead of project time. A cell flagged Overtime|Absence therefore gets red text on the
		/// absence color.
		/// </summary>
		void GridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			if (e.Column.ColumnHandle < 0 || e.RowHandle < 0)
				return;

			if (!DataSource.IsWeekYearColumn(e.Column.FieldName))
				return;

			// The virtual list is indexed by data-source rows, not by visible row handles, so the
			// handle is converted before the cell type is looked up.
			var rowHandle = gridView.GetDataSourceRowIndex(e.RowHandle);
			var cellType = DataSource.GetCellType(rowHandle, e.Column.ColumnHandle);
			
			var cellTypeOvertime = (cellType & CellTypeEnum.Overtime) == CellTypeEnum.Overtime;
			var cellTypeAbsence = (cellType & CellTypeEnum.Absence) == CellTypeEnum.Absence;
			var cellTypeProjectTime = (cellType & CellTypeEnum.ProjectTime) == CellTypeEnum.ProjectTime;
			if (cellTypeOvertime)
				e.Appearance.ForeColor = Color.Red;
			if (cellTypeAbsence)
				e.Appearance.BackColor = userAbsenceColor;
			else if (cellTypeProjectTime)
				e.Appearance.BackColor = Color.FromArgb(225, 229, 233);
		}
		/// <summary>
		/// Draws a line in the fixed-line color across the full width at the top of the ProjectName
		/// cell of each row from startRowHandle on. A merged cell is replaced by the first cell of
		/// its block, so the line sits at the block's top. The scan starts after the block that
		/// holds row info 1: if that cell is merged over 3 rows, startRowHandle becomes 4,
		/// otherwise it is 2.
		/// </summary>
		private void GridControl_Paint(object sender, PaintEventArgs e)
		{
			var column = gridView.Columns["ProjectName"];
			if (column == null)
				return;

			var viewInfo = dataGrid.GridView.GetViewInfo() as GridViewInfo;
			// With fewer than two row infos there is nothing to separate.
			if (viewInfo.RowsInfo.Count < 2)
				return;

			var rowInfo = viewInfo.RowsInfo[1] as GridDataRowInfo;
			if (rowInfo == null)
				return;

			var cellInfo = rowInfo.Cells[column];
			var startRowHandle = 2;
			if (cellInfo.IsMerged)
				startRowHandle = cellInfo.MergedCell.MergedCells.Count + 1;

			using (var pen = new Pen(viewInfo.PaintAppearance.FixedLine.BackColor))
				for (var i = startRowHandle; i < viewInfo.RowsInfo.Count; i++)
				{
					rowInfo = viewInfo.RowsInfo[i] as GridDataRowInfo;
					if (rowInfo == null)
						continue;

					cellInfo = rowInfo.Cells[column];
					if (cellInfo.IsMerged)
						cellInfo = cellInfo.MergedCell.FirstCell;

					var start = new Point(0, cellInfo.Bounds.Y - 1);
					var end = new Point(viewInfo.Bounds.Width, cellInfo.Bounds.Y - 1);
					e.Graphics.DrawLine(pen, start, end);
				}
		}

		/// <summary>
		/// Editing is refused for every cell when planning uses the calendar. Otherwise the
		/// assignment under the focused cell must pass CheckWorkloadPermission for the
		/// ProjectAssignments folder.
		/// </summary>
		protected override void OnShowingEditor(CancelEventArgs e)
		{
			if (projectsResourcesPlanningType == ProjectsResourcesPlanningType.UsingCalendar)
			{
				e.Cancel = true;
				return;
			}

			var rowHandle = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
			var columnName = gridView.FocusedColumn.FieldName;
			var workload = DataSource.GetProjectAssignment(rowHandle, columnName);
			if (!CheckWorkloadPermission(workload, "ProjectAssignments"))
				e.Cancel = true;
		}
		#endregion

		#region GridView.CanShowToolTip, GridView.GetToolTipString
		/// <summary>
		/// Tooltips exist only for week columns, matching the cells that GetToolTipString can
		/// resolve.
		/// </summary>
		public override bool CanShowToolTip(int rowHandle, GridColumn column)
		{
			return DataSource.IsWeekYearColumn(column.FieldName);
		}

		/// <summary>
		/// The visible row handle is mapped to the data-source index before the absences, available
		/// workload and the user's total workload for that week are read.
		/// </summary>
		public override string GetToolTipString(int rowHandle, GridColumn column)
		{
			var rowIndex = gridView.GetDataSourceRowIndex(rowHandle);
			var absences = DataSource.GetCellAbsences(rowIndex, column.FieldName);
			var availableOverload = DataSource.GetCellAvailableWorkload(rowIndex, column.FieldName);
			var totalProjectsOverload = DataSource.GetTotalWorkloadOfUser(rowIndex, column.FieldName);

			return CreateToolTipString(availableOverload, totalProjectsOverload, absences);
		}

		
		/// <summary>
		/// The first line shows the committed hours and the second shows what is left, available
		/// minus total. For example, 40 available and 32 assigned give 8. When the absences text is
		/// not empty, it follows after a blank line.
		/// </summary>
		private string CreateToolTipString(decimal availableOverload, decimal totalProjectsOverload, IEnumerable<Absence> absences)
		{
			var absencesString = CreateToolTipAbsences(absences);
			var firstPart = string.Format(GetCaption("Week_WorkCommitment"),	availableOverload);
			var secondPart = string.Format(GetCaption("Week_AvailableHours"), availableOverload - totalProjectsOverload);

			return string.IsNullOrEmpty(absencesString) ? string.Format("{0}{2}{1}", firstPart, secondPart, Environment.NewLine) : string.Format("{0}{3}{1}{3}{3}{2}", firstPart, secondPart, absencesString, Environment.NewLine);
		}
		#endregion

		#region gridView.PopupMenuShowing:  Create PopUp menu and allocate workload on selected row
		/// <summary>
		/// Reacts only to a right-click on a data row over a week column. The menu is built once on
		/// first use, with the planning type current at that moment, and then reused. An empty menu
		/// is not shown. The row is focused first so the click handlers read the clicked cell.
		/// </summary>
		private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			var hitInfo = gridView.CalcHitInfo(e.Point);
			if (!hitInfo.InRow || hitInfo.RowHandle < 0 || hitInfo.Column == null)
				return;

			if (!DataSource.IsWeekYearColumn(hitInfo.Column.FieldName))
				return;

			if (contextMenu == null)
				CreateContextMenu();
			if (contextMenu.Items.Count == 0)
				return;

			gridView.FocusedRowHandle = hitInfo.RowHandle;
			contextMenu.Show(e.Point);
		}
		
		private GridViewMenu contextMenu;

		/// <summary>
		/// Adds a single item chosen by planning type. For UsingCalendar without access to the
		/// Calendar module, it returns before adding anything, so the menu stays empty and never
		/// pops up. An unknown planning type throws.
		/// </summary>
		private void CreateContextMenu()
		{
			contextMenu = new GridViewMenu(gridView);
			contextMenu.BeforePopup += contextMenu_BeforePopup;

			DXMenuItem menuItem;
			switch (projectsResourcesPlanningType)
			{
				case ProjectsResourcesPlanningType.ManuallyEntered:
					menuItem = new DXMenuItem(GetCaption("AllocateWorkloadRestDurationOfProject"), AllocateWorkloadDurationOfProject_Click);
					break;
				case ProjectsResourcesPlanningType.UsingCalendar:
					if (!PermissionsManager.IsModuleAccessible("Calendar", false))
						return;

					menuItem = new DXMenuItem(GetCaption("CreateProjectWorkloadCalendar"), CreateCalendar_Click);
					break;
				default:
					throw new InvalidOperationException(string.Format("{0} is unknown ProjectsResourcesPlanningType", projectsResourcesPlanningType));
			}

			contextMenu.Items.Add(menuItem);
		}
		#endregion
		#region contextMenu.ShowCalendarForUser
		/// <summary>
		/// Opens an Outlook appointment for the focused project and user in the focused week. The
		/// project is set as the superior item, project data is prefilled when the filler allows
		/// it, and the user is invited unless they are the store's own user. The appointment is
		/// displayed but not saved here.
		/// </summary>
		void CreateCalendar_Click(object sender, System.EventArgs e)
		{
			var projectUser = DataSource.GetProjectUserByRowIndex(gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle));
			var weekYear = DataSource.GetWeekYearFromColumn(gridView.FocusedColumn.FieldName);

			var projectItem = ItemStore.LoadItem(projectUser.Project.ItemGuid, projectUser.Project.FolderName);
			var userItem = ItemStore.LoadItem(projectUser.User.ItemGuid, projectUser.User.FolderName);
			var userEmail = UsersHelper.GetMailFromUser(userItem);
			var userWorksDayStartTime = UsersHelper.GetWorkdayStartTime(userItem);
			var userWorksDayEndTime = UsersHelper.GetWorkdayEndTime(ItemStore, userItem.ItemGuid);

			using (var appointmentItem = (AppointmentItem)OutlookApplicationManager.Instance.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem))
			{
				if (!appointmentItem.ItemGuid.HasValue)
					appointmentItem.ItemGuid = OutlookItem.CreateNewGuid();
				appointmentItem.SuperiorItemGuid = projectItem.ItemGuid;
				appointmentItem.SuperiorFolderName = projectItem.FolderName;

				var calendarInformationFiller = new CalendarInformationFiller(ItemStore);
				if (calendarInformationFiller.CanPrefillDataOnItem(appointmentItem, projectItem))
					calendarInformationFiller.UpdateItemParameters(appointmentItem, projectItem, null);

				if (ItemStore.UserGuid != userItem.ItemGuid)
					appointmentItem.InviteUser(userEmail);

				// Start and End use the same date, so the appointment spans one workday from the
				// user's workday start time to end time.
				var begin = GetFirstBusinessDayOfWeek(weekYear.WeekStart.Date);
				appointmentItem["Start"] = begin.Add(userWorksDayStartTime);
				appointmentItem["End"] = begin.Add(userWorksDayEndTime);
				appointmentItem.AddCalendarCategory("ProjectAssignments", "FOLDER_OUTLOOK_CAPTION");

				appointmentItem.Display();
			}

		}

		/// <summary>
		/// Steps forward past Saturday and Sunday; a Saturday or Sunday becomes the following
		/// Monday, and any weekday is returned unchanged.
		/// </summary>
		private DateTime GetFirstBusinessDayOfWeek(DateTime date)
		{
			while (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
				date = date.AddDays(1);
			return date;
		}
		#endregion
		#region  contextMenu.AllocateWorkloadDurationOfProject
		/// <summary>
		/// Runs the allocation under a wait cursor, since it may write one item per remaining week.
		/// </summary>
		void AllocateWorkloadDurationOfProject_Click(object sender, System.EventArgs e)
		{
			GUI.Common.Design.DisplayWaitCursor(AllocateWorkloadDurationOfProject);
		}

		/// <summary>
		/// Copies the focused cell's hours into every following week while IsWeekPartOfProject
		/// holds. Missing weeks get a new assignment, weeks with different hours are updated, and
		/// equal ones are left alone. For example, 8 hours in week 10 of a project that runs to
		/// week 13 gives weeks 11 to 13 eight hours each. These writes bypass the data source
		/// events, so the grid is refilled explicitly and the project is recalculated once at the
		/// end.
		/// </summary>
		void AllocateWorkloadDurationOfProject()
		{
			var workload = GetCurrentFocusedCellWorkload();
			if (workload == null)
				return;

			var clickWeekYear = DataSource.GetWeekYearFromColumn(gridView.FocusedColumn.FieldName);
			var projectUser = DataSource.GetProjectUserByRowIndex(gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle));
			var weekYear = clickWeekYear.GetNextWeek();
			// The user's existing assignments after the clicked week are fetched in one query. A
			// null result means every week in the loop gets a new assignment.
			var assignments = GetProjectAssignmentsToProjectUser(projectUser, clickWeekYear);
			while (DataSource.IsWeekPartOfProject(projectUser.Project, weekYear))
			{
				Workload assignment = null;
				if (assignments != null)
					assignment = assignments.Where(x => x.Week.WeekNumber == weekYear.WeekNumber && x.Week.Year == weekYear.Year).FirstOrDefault();
				if (assignment == null)
				{
					var newWorkload = new Workload(OutlookItem.CreateNewGuid(), "ProjectAssignments", PermissionsManager.UserGuid, weekYear, workload.Hours);
					CreateProjectAssignment(newWorkload, projectUser.User.ItemGuid, projectUser.Project.ItemGuid);
				}
				else if (assignment.Hours != workload.Hours)
					UpdateProjectAssignment(assignment.ItemGuid, workload.Hours);

				weekYear = weekYear.GetNextWeek();
			}

			dataGrid.FillGrid(false, true);
			CalculateProjectEstimatedWorkHours(projectUser.Project.ItemGuid);
		}
		private Workload[] GetProjectAssignmentsToProjectUser(ProjectUser pu, WeekYear weekYearStart)
		{
			// Selects the assignments linked to both this project and this user through the two
			// assignment relation types, strictly after the start week: a later year, or the same
			// year with a higher week number. Deleted assignments and deleted relations are
			// excluded. Only the deleted-state number is formatted into the text; all other values
			// are passed as parameters.
			var query =
				string.Format(@"SELECT PA.ItemID, PA.OwnerGUID, PA.WeekNumber, PA.[Year], PA.AssignmentHours
	                                    FROM ProjectAssignments PA
	                                    INNER JOIN Relations RelProject ON RelProject.ItemGUID1 = PA.ItemID
	                                    INNER JOIN Relations RelUsers ON RelUsers.ItemGUID1 = PA.ItemID
	                                    WHERE RelProject.ItemGUID2 = @ProjectItemGUID AND
		                                        RelUsers.ItemGUID2 = @UserItemGUID AND
		                                        RelProject.RelationTypeID = @ProjectAssignmentProjectRelationTypeID AND
		                                        RelUsers.RelationTypeID = @ProjectAssignmentUserRelationTypeID AND
                                                ( (PA.[Year] > @WeekYearStartYear) OR (PA.[Year] = @WeekYearStartYear AND PA.WeekNumber > @WeekYearStartWeekNumber) ) AND
		                                        PA.ItemState <> {0} AND RelProject.ItemState <> {0} AND RelUsers.ItemState <> {0}", (int)ItemState.Deleted);

			var parameters = new[]
			                 	{
			                 		new DbQueryParameter("@ProjectAssignmentProjectRelationTypeID", (int) RelationType.PROJECT_ASSIGNMENT_PROJECT),
			                 		new DbQueryParameter("@ProjectAssignmentUserRelationTypeID", (int) RelationType.PROJECT_ASSIGNMENT_USER),
			                 		new DbQueryParameter("@ProjectItemGUID", pu.Project.ItemGuid),
			                 		new DbQueryParameter("@UserItemGUID", pu.User.ItemGuid),
									new DbQueryParameter("@WeekYearStartYear", weekYearStart.Year),
									new DbQueryParameter("@WeekYearStartWeekNumber", weekYearStart.WeekNumber)
			                 	};

			var workloadsDs = ItemStore.SearchItemsIntoDataSet(query, parameters);
			// Returns null rather than an empty array when nothing matches; the only caller checks
			// for null.
			if (!workloadsDs.DataSetHasData())
				return null;

			var rows = workloadsDs.Tables[0].Rows;
			var result = new Workload[rows.Count];
			for (var i = 0; i < rows.Count; i++)
				result[i] = new Workload(projectsResourcesPlanningType, rows[i], "ProjectAssignments");
			return result;
		}
		#endregion

		#region contextMenu.BeforePopup
		/// <summary>
		/// Only the first item is toggled, since CreateContextMenu adds at most one. In calendar
		/// mode it depends on create rights in the Calendar module; in manual mode it depends on
		/// the allocation check.
		/// </summary>
		private void contextMenu_BeforePopup(object sender, System.EventArgs e)
		{
			contextMenu.Items[0].Enabled = projectsResourcesPlanningType == ProjectsResourcesPlanningType.UsingCalendar ? PermissionsManager.CanCreateItemsInModule("Calendar") : GetAllocateWorkloadRestDurationOfProjectMenuItemState();
		}

		/// <summary>
		/// Allows allocation only when the focused cell has a non-zero assignment and the project
		/// has both start and close dates. The clicked week must also end before the project close;
		/// a week ending on or after the close leaves no later week to fill.
		/// </summary>
		private bool GetAllocateWorkloadRestDurationOfProjectMenuItemState()
		{
			var workload = GetCurrentFocusedCellWorkload();
			if (workload == null || workload.Hours == decimal.Zero)
				return false;
			
			var project = DataSource.GetProjectByRowIndex(gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle));
			if (!project.ProjectStart.HasValue || !project.ProjectClose.HasValue)
				return false;

			var weekYearEnd = DataSource.GetWeekYearFromColumn(gridView.FocusedColumn.FieldName).WeekEnd;
			return !(weekYearEnd >= project.ProjectClose);
		}
		#endregion

		/// <summary>
		/// Returns null when no row or column is focused; otherwise it returns what the data source
		/// gives for the focused cell.
		/// </summary>
		private Workload GetCurrentFocusedCellWorkload()
		{
			if (gridView.FocusedRowHandle < 0 || gridView.FocusedColumn == null)
				return null;
			var rowHandle = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
			var columnName = gridView.FocusedColumn.FieldName;
			return DataSource.GetProjectAssignment(rowHandle, columnName);
		}

		/// <summary>
		/// Releases the designer container before the base class disposes the grid.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Turns on cell merging, without which the CellMerge handler has no effect, and wires the
		/// paint, cell style, merge and popup handlers that the rest of the class depends on.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			gridView.OptionsView.AllowCellMerge = true;

			gridView.GridControl.Paint += GridControl_Paint;
			gridView.RowCellStyle += GridView_RowCellStyle;
			gridView.CellMerge += gridView_CellMerge;
			gridView.PopupMenuShowing += gridView_PopupMenuShowing;
		}
		#endregion
	}
}
