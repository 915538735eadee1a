/*
 * Shows each user's weekly hour balance as a read-only grid. On each data request,
 * dataGrid_ProvideData loads users, absences, free resources, projects and project assignments
 * into a UserAvailableResourcesVirtualList, which becomes the grid's DataSource.
 * gridView_RowCellStyle then colours each non-zero week cell, scaling green or red against the
 * hour boundary that Initialize reads from the global settings. Cells flagged with an absence or
 * an allocated project get a tooltip that lists the absences and then the project workloads.
 * Initialize must run before cells are styled, because until then the boundary is zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid.Data;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Grid.ViewPlan;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Grid
{
    /// <summary>
    /// Weekly availability grid. Cells hold each user's hour balance, green when hours are free and
    /// red when overbooked.
    /// </summary>
    public class UsersViewAvailablePlanOutlookGrid : UsersViewPlanOutlookGrid
    {
        /// <summary>
        /// Hours at which a balance reaches full colour. While it is zero, every non-zero balance
        /// takes plain green or plain red.
        /// </summary>
        private int hoursBoundaryRangeRepresentingColor;
        private IContainer components;

        public override FolderViewType FolderViewType
        {
            get { return FolderViewType.AvailableResources; }
        }

        /// <summary>
        /// Base colours for overbooked and free hours. Balances inside the boundary are passed to
        /// ColorHelper with a brightness factor rather than shown as these colours directly.
        /// </summary>
        private readonly Color RED_COLOR = Color.FromArgb(0xD9, 0x88, 0x89);
        private readonly Color GREEN_COLOR = Color.FromArgb(0x7C, 0xCE, 0x6E);

        public UsersViewAvailablePlanOutlookGrid()
        {
            InitializeComponent();
        }

        public override void Initialize(IUserLicenseLocalItemStore itemStore, string tableName)
        {
            base.Initialize(itemStore, tableName);

            // Read once at initialisation. Setting changes apply on the next Initialize.
            hoursBoundaryRangeRepresentingColor = new GlobalSettingsManager(ItemStore, null).HoursBoundaryRangeRepresentingColorInUserAvailableResourcesView;
        }

        public override bool CanShowToolTip(int rowHandle, GridColumn column)
        {
            // View row handles differ from data source indexes once the view is sorted or
            // filtered, so every lookup into DataSource goes through this conversion.
            int dataSourceRowHandle = gridView.GetDataSourceRowIndex(rowHandle);
            CellTypeEnum ct = DataSource.GetCellType(dataSourceRowHandle, column.ColumnHandle);
            // The cell type is a flag set, so one cell can have both an absence and an allocated
            // project. Either flag alone is enough for a tooltip.
            bool hasAbsence = (ct & CellTypeEnum.Absence) == CellTypeEnum.Absence;
            bool hasAllocatedProject = (ct & CellTypeEnum.HasAllocatedProject) == CellTypeEnum.HasAllocatedProject;

            return hasAbsence || hasAllocatedProject;
        }

        public override string GetToolTipString(int rowHandle, GridColumn column)
        {
            int dataSourceRowHandle = gridView.GetDataSourceRowIndex(rowHandle);
            // Assumes DataSource is the virtual list built in dataGrid_ProvideData. Any other type
            // throws InvalidCastException here.
            UserAvailableResourcesVirtualList virtualList = (UserAvailableResourcesVirtualList)DataSource;

            // Absences are looked up by the column's field name and workloads by its column
            // handle.
            var absences = virtualList.GetCellAbsences(dataSourceRowHandle, column.FieldName);
            var projectWorkloads = virtualList.GetProjectWorkloads(dataSourceRowHandle, column.ColumnHandle);

            return CreateTooltip(absences, projectWorkloads);
        }

        private string CreateTooltip(IEnumerable<Absence> absences, IEnumerable<ProjectWorkload> projectWorkloads)
        {
            string toolTipAbsences = CreateToolTipAbsences(absences);

            // With no workloads the tooltip shows absences only, and no blank line is added.
            if (projectWorkloads == null)
            {
                return toolTipAbsences;
            }

            // The absence text is the start of the result. A line break is added after it only if
            // there is absence text.
            StringBuilder sb = new StringBuilder(toolTipAbsences);

            if (sb.Length != 0)
            {
                sb.AppendLine();
            }

            foreach (ProjectWorkload projectWorkload in projectWorkloads)
            {
                // With customer C, project P and 6 hours, the line reads "C, P, 6 " followed by
                // the HOURS resource text. An empty customer drops the leading "C, ".
                string customer = Convert.ToString(projectWorkload.Project["CustomerName"]);
                if (!string.IsNullOrEmpty(customer))
                {
                    sb.AppendFormat("{0}, ", customer);
                }

                sb.AppendFormat("{0}, {1} {2}",
                                projectWorkload.Project["ProjectName"],
                                projectWorkload.Workload.Hours,
                                ResourceManager.GetResourceString("HOURS"));
                // Every workload line ends with a line break, so the tooltip ends with one.
                sb.AppendLine();
            }

            return sb.ToString();
        }

        #region Protected Methods

        protected override void dataGrid_ProvideData(object sender, DataLoadEventArgs e)
        {
            // A new provider and all tables are loaded on every call. Only absences and free
            // resources are limited to the visible week range.
            var provider = new ViewPlanDataProvider(ItemStore, GetColumnsDefinition());

            Tuple<WeekYear, WeekYear> weekYearBoundaries = GetWeekYearBoundaries();
            var usersTable = provider.LoadAllUsers(MainTableView);
            var absencesTable = provider.LoadUserAbsences(weekYearBoundaries);
            var freeResourcesTable = provider.LoadFreeResources(weekYearBoundaries);
            var projectTable = provider.LoadAllProjects();
            var projectAssignmentsTable = provider.LoadProjectAssignment(projectsResourcesPlanningType);

            // The list is built for the current user's guid and this grid's column definition.
            var userResourceGapsList = new UserAvailableResourcesVirtualList(columnDefinition, PermissionsManager.UserGuid);

            userResourceGapsList.LoadData(globalSettingsManager.ProjectsResourcesPlanningType, usersTable, freeResourcesTable, absencesTable,
                projectTable, projectAssignmentsTable);

            e.DataSource = userResourceGapsList;
        }

        protected override void gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Negative handles are group rows or non-data columns, and they keep the default
            // style.
            if (e.Column.ColumnHandle < 0 || e.RowHandle < 0)
            {
                return;
            }

            // Only week-year columns hold balances. User columns keep the default style.
            if (!DataSource.IsWeekYearColumn(e.Column.FieldName))
            {
                return;
            }

            int dataSourceRowHandle = gridView.GetDataSourceRowIndex(e.RowHandle);
            object value = DataSource.GetRowValue(dataSourceRowHandle, e.Column.ColumnHandle);

            if (value == null)
            {
                return;
            }

            // The unboxing cast requires the list to store balances as decimal.
            decimal balance = (decimal)value;
            // A zero balance keeps the default background.
            if (balance == decimal.Zero)
            {
                return;
            }

            // The colour is worked out again each time a cell is styled. Nothing is cached, so a
            // changed balance shows on the next repaint.
            Color cellColor = CreateCellColor(balance);
            e.Appearance.BackColor = cellColor;
        }

        private Color CreateCellColor(decimal cellValue)
        {
            // At or past the boundary the colour is fully saturated. With boundary 8, a balance of
            // +10 is plain green and -8 is plain red.
            if (cellValue >= hoursBoundaryRangeRepresentingColor)
            {
                return GREEN_COLOR;
            }

            if (cellValue <= (-hoursBoundaryRangeRepresentingColor))
            {
                return RED_COLOR;
            }

            // Only reached when the boundary is non-zero, since a zero boundary with a non-zero
            // balance returns above. Balance -4 with boundary 8 gives fraction -0.5 and brightness
            // 0.5. Balance +2 gives 0.25 and brightness 0.75.
            float fraction = (float)((float)cellValue / hoursBoundaryRangeRepresentingColor);

            // Smaller balances on either side give a brightness factor further from zero.
            if (cellValue < decimal.Zero)
            {
                return ColorHelper.ChangeColorBrightness(RED_COLOR, 1f + fraction);
            }

            return ColorHelper.ChangeColorBrightness(GREEN_COLOR, 1f - fraction);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only with single selection. The focused cell, focused row and
        /// hidden-selection appearances are switched off, so the rows are drawn without focus or
        /// selection styling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;

            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsSelection.MultiSelect = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridView.OptionsSelection.EnableAppearanceHideSelection = false;
        }
    }
}
