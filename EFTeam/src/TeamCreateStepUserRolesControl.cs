/*
 * Lets the user assign roles to each team member as one step of a wizard. ShowStep loads the role
 * groups from the parent form's item store into the check list and binds the grid to the team's
 * members. Focusing a grid row copies that member's roles into the check states, and each user
 * check goes through ItemChecking to the member's AddRole, which can cancel it. Moving forward
 * requires exactly one non-deleted project manager, unless the licence restricts the list or the
 * TeamRoles module is unavailable. The focused row is kept in currentFocusedRowHandle between
 * ChangingStepControl and the next ShowStep.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Modules;

using EFTeam.Controls;

namespace EFTeam
{
	/// <summary>
	/// Control s roli pro tvorbu a modifikaci týmu
	/// </summary>
	public class TeamCreateStepUserRolesControl : DevExpress.XtraEditors.XtraUserControl, IWizardStepControl
	{
		
		#region Private Members

		/// <summary>
		/// Aktuální tým
		/// </summary>
		private readonly Team team;
		
		/// <summary>
		/// Rodičovský formulář
		/// </summary>
		private readonly EFTeamForm parentForm;
		
		/// <summary>
		/// Aktuální pozice v Gridu
		/// </summary>
		private int currentFocusedRowHandle;

		private IContainer components;
		private TeamBannerControl banner;
		private UserRolesCheckListBox clbRoles;
		private NextUserTeamLayoutButton btnNextUser;
		private TeamLayoutButton btnDeselectAll;
		private TeamLayoutButton btnSelectAll;
		private jalsaRen.Core.GUI.Common.DataGrid.GridControl jalsaRenDataGrid;
		private jalsaRen.Core.GUI.Common.DataGrid.Views.GridView gridView;
		/// <summary>
		/// Bound to the members' UserName field; the designer caption is replaced in the
		/// constructor by a resource string.
		/// </summary>
		private GridColumn FullName;
		private RepositoryItemCheckEdit repositoryItemCheckEditSelected;
		private GridColumn UserId;
		private Panel panBlackLine;
		private LayoutControl layoutControl;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlGroup layoutControlGroup1;
		private BannerLayoutControlItem layoutControlItem4;
		private LayoutControlItem layoutControlItem5;
		private LayoutControlItem layoutControlItem6;
		private EmptySpaceItem emptySpaceItem1;
		private LayoutControlItem layoutControlItem7;
		private EmptySpaceItem emptySpaceItem2;
		private LayoutControlItem layoutControlItem8;

		#endregion

		#region Constructor

		/// <summary>
		/// Vytvoří instanci TeamCreateStepUserRolesControl
		/// </summary>
		/// <param name="team">aktualní týmem</param>
		/// <param name="parentForm">rodičovksý formulář</param>
		/// <exception cref="ArgumentNullException">Pokud je omezení porušeno</exception>
		public TeamCreateStepUserRolesControl(Team team, EFTeamForm parentForm)
		{
			// Both arguments are checked before InitializeComponent, so no controls are built for
			// invalid input.
			if (team == null)
			{
				throw new ArgumentNullException("team");
			}

			if (parentForm == null)
			{
				throw new ArgumentNullException("parentForm");
			}

			// This call is required by the Windows Form Designer.
			InitializeComponent();

			this.team = team;
			this.parentForm = parentForm;
			
			// události pro zjištění vedoucích členů
			this.team.AddMemberRoleError += _team_AddMemberRoleError;
			
		    // Overrides the fixed designer caption with the form's localized text.
		    FullName.Caption = parentForm.GetFormResourceString("GC_USERS");
		}

		#endregion

		#region Event Handling
		
		/// <summary>
		/// Zachytí událost o chybě při přidávání uživatele do týmu
		/// </summary>
		/// <param name="error">typ chyby</param>
		/// <returns>false pokud je operace zrušena uživatelem</returns>
		private bool _team_AddMemberRoleError(TeamChangeErrorType error)
		{
			// Only the existing-project-manager case asks the user; every other error type falls
			// through and returns true.
			if (error == TeamChangeErrorType.AlreadyHasProjectManager)
			{
				string message = parentForm.GetFormResourceString("WARN_PM_ALREADY_IN_TEAM");
				// The resource text gets the current project manager's user name as its {0}
				// argument.
				message = string.Format(message, team.ProjectManager.UserName);
				
				// True only when the user answers Yes; any other answer returns false to the team.
				return MessageBoxHelper.Ask(parentForm, message, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
			}

			// default
			return true;
		}

		#endregion

		#region View Methods
		
		/// <summary>
		/// Zobrazí StepControl 
		/// </summary>
		public void ShowStep()
		{
			// naplní role
			DataSet resultRoles = parentForm.ItemStore.SearchItemsIntoDataSet("[IsRole] = 1", "Groups");
			// Not null with a default of true, so every fetched role row gets a value in the added
			// column.
			DataColumn isSelectedColumn = new DataColumn("Selected", typeof(bool));
			isSelectedColumn.AllowDBNull = false;
			isSelectedColumn.DefaultValue = true;
			isSelectedColumn.ReadOnly = false;
			resultRoles.Tables[0].Columns.Add(isSelectedColumn);
			
			clbRoles.DisplayMember = "FileAs";
			// The check list shows FileAs and takes the new Selected column as its value, while
			// the real check states are set per member in gridView_FocusedRowChanged.
			clbRoles.ValueMember = "Selected";
			DataTable dataTable = resultRoles.Tables[0];
			// Sorting the default view by FileAs orders the roles by the same text the list
			// displays.
			dataTable.DefaultView.Sort = "FileAs";
			clbRoles.DataSource = dataTable;

			// data grid
			jalsaRenDataGrid.DataSource = team.MembersAsDataSource;
            
            // role budou defaultně vybrané, pokud je to povoleno
            if (!clbRoles.IsFunctionalityRestrictedByLoadedLicense() && IsTeamRolesModuleAccessible())
            {
                // Uses the same licence and module test that CheckConstraints inverts to skip
                // validation.
                team.AddDefaultRolesFromGroups(parentForm.ItemStore);
            }

			// zjištění pozice focusu
			if (gridView.RowCount <= 0)
			{
				// With no members there is no row to focus, so the check list is left as it is.
				return;
			}

			// Handle 0 is both the field's initial value and the first row, so the handler is
			// called directly with 0 as the focused row to fill the role checks.
			if (currentFocusedRowHandle == 0)
			{
				// bugfix
				gridView_FocusedRowChanged(null, new FocusedRowChangedEventArgs(-1, 0));
			}
			else
			{
				// pokud se tým načítá z existujícího (a ne těsně po vytvoření) tak se
				// první v řadě (handle = 0) fokusne než se zajistí načtení členů
				// z databáze (viz. množina) ... hlavička a pozadí existuje, ale
				// chybí data ... a nastavením FocusedRowHandle = 0 na hodnotu
				// kterou má (tj. viz výše) se znovu data načtou ... není to
				// pěkné, ale funguje to... má to hoooodně nedětekovatelný
				// bug, doporučuji každou změnu v této podmínce důkladně testovat
				// na existujících z databáze načtených týmech ... běžná
				// malenkost způsobí totálně nečekané výsledky
				gridView.FocusedRowHandle = 0;
				// Setting 0 first and then the remembered handle makes the view refocus that row;
				// see the comment above before changing this.
				gridView.FocusedRowHandle = currentFocusedRowHandle;
			}
		}
		
		#endregion
		
		#region IWizardStepControl Members
		
		/// <summary>
		/// Indikuje zda StepControl lze opustit
		/// </summary>
		/// <param name="forward">směr požadovaného přejítí</param>
		/// <returns>Indikuje zda lze StepControl opustit (při neplatných omezeních NELZE změnit krok)</returns>
		public bool ChangingStepControl(bool forward)
		{
			// zapamatování pozice focusu
			currentFocusedRowHandle = gridView.FocusedRowHandle;
			
			// Going back is always allowed; only a forward move is validated. The focus is saved
			// in both cases.
			return forward ? CheckConstraints() : true;
		}

		/// <summary>
		/// Ověří omezení týkajících se tohoto kroku
		/// </summary>
		/// <returns>Indikuje jestli jsou omezení splněna (při neplatných omezeních NENÍ možné opustit StepControl)</returns>
		protected bool CheckConstraints()
		{
			// bez licence nekontrolovat
			if (clbRoles.IsFunctionalityRestrictedByLoadedLicense() || !IsTeamRolesModuleAccessible())
			{
				// Without the licence or the module no roles are managed, so there is nothing to
				// check.
				return true;
			}

			// Set when the first project manager is found; a second one fails the check. For
			// example, A (PM), B (PM, deleted), C (PM): A sets the flag, B is skipped and C shows
			// the warning and returns false.
			bool exceedOnePM = false;
			foreach (Team.TeamMember member in team.Members.Values)
			{
				// Members marked DeleteInStore are ignored, so a deleted project manager does not
				// count.
				if (!member.DeleteInStore && member.IsProjectManager)
				{
					if (exceedOnePM)
					{
						MessageBoxHelper.Inform(parentForm, parentForm.GetFormResourceString("WARN_PM_WAR"), MessageBoxButtons.OK);
						return false;
					}

					exceedOnePM = true;
				}
			}

			// No project manager was found among the remaining members.
			if (!exceedOnePM)
			{
				MessageBoxHelper.Warn(parentForm, parentForm.GetFormResourceString("WARN_PM_NOTSELECTED"));
				return false;
			}

			return true;
		}

		#endregion
		
		#region Private Methods
		
		/// <summary>
		/// zjistí, zda je přístupný modul TeamRoles
		/// </summary>
		/// <returns>True, pokud je modul přístupný</returns>
		private bool IsTeamRolesModuleAccessible()
		{
			// The settings check runs first, so the permission manager is only created when the
			// module is enabled.
			if (!ModulesSettings.Instance.IsEnabled("TeamRoles"))
			{
				return false;
			}
			if (!PermissionsManager.Create(parentForm.ItemStore).IsModuleAccessible("TeamRoles", false))
			{
				return false;
			}
			return true;
		}
		
		#endregion
		
		#region Event Handling
		
		/// <summary>
		/// Handler - Změna řádku v gridu
		/// </summary>
		/// <param name="sender">object sender</param>
		/// <param name="e">FocusedRowChangedEventArgs e</param>
		private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// bez licence nekontrolovat
			if (clbRoles.IsFunctionalityRestrictedByLoadedLicense())
			{
				// A restricted licence leaves the list untouched, and its Enabled state is not
				// changed.
				return;
			}
			
			if (!IsTeamRolesModuleAccessible())
			{
				// Without the module the roles stay visible but cannot be changed.
				clbRoles.Enabled = false;
				return;
			}
			
			// Detached so the SetItemChecked calls below only show the member's roles and are not
			// sent to AddRole. The finally block reattaches it even if the loop throws.
			clbRoles.ItemChecking -= clbRoles_ItemChecking;
			
			try
			{
				object row = gridView.GetRow(e.FocusedRowHandle);
				
				// A missing row, such as handle -1, disables the list and the loop unchecks every
				// role.
				clbRoles.Enabled = (row != null);
				
				// The cast of a null row yields null; focusedMember is only used when row is not
				// null.
				Team.TeamMember focusedMember = (Team.TeamMember)row;
				for (int i = 0; i < ((DataTable)clbRoles.DataSource).Rows.Count; i++)
				{
					DataRowView drv = (DataRowView)clbRoles.GetItem(i);
					if (row != null)
					{
						// A role is checked when the member is in the role whose ItemID this list
						// item holds.
						clbRoles.SetItemChecked(i, focusedMember.IsInRole((Guid)drv["ItemID"]));
					}
					else
					{
						clbRoles.SetItemChecked(i, false);
					}
				}
			}
			finally
			{
				clbRoles.ItemChecking += clbRoles_ItemChecking;
			}
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			SelectAllRoles(true);
		}

		private void btnDeselectAll_Click(object sender, EventArgs e)
		{
			SelectAllRoles(false);
		}
		
		/// <summary>
        /// Posune fokus na dalšího uživatele v Grid Control 
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void btnNextUser_Click(object sender, EventArgs e)
        {
            // From the last row the focus wraps to the first one.
            if (gridView.IsLastRow)
            {
                // na konec se fokus posouvá cyklicky z posledního na první
                gridView.MoveFirst();
            }
            else
            {
                gridView.MoveNext();
            }
        }

		/// <summary>
		/// Vybrat / nevybrat všechny role
		/// </summary>
		/// <param name="add">přidávat nebo odebírat</param>
		private void SelectAllRoles(bool add)
		{
			// A disabled list means no member or no module access, so nothing is changed.
			if (!clbRoles.Enabled)
			{
				return;
			}

			for (int i = 0; i < ((DataTable)clbRoles.DataSource).Rows.Count; i++ )
			{
				// The ItemChecking handler is attached here, so each role goes through AddRole and
				// may be cancelled on its own.
				clbRoles.SetItemChecked(i, add);
			}
		}

		/// <summary>
		/// Kontola jestli se může kliknout na roli, pokud se může tak se přidá/odstraní ze členských rolí v týmu
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">události</param>
		private void clbRoles_ItemChecking(object sender, ItemCheckingEventArgs e)
		{
            // zjištění spravovaného člene týmu, kterému měním roli
			int[] rowHandles = gridView.GetSelectedRows();
			// When the view returns null the check goes ahead without changing any member.
			if (rowHandles != null)
			{
				// Only one selected member can be edited at a time; more than one throws.
				if (rowHandles.Length > 1)
				{
					throw new System.InvalidOperationException();
				}

				// With no selected row there is no member to change, so the check is cancelled.
				if (rowHandles.Length == 0)
				{
					e.Cancel = true;
					return;
				}

				Team.TeamMember teamMember = (Team.TeamMember)gridView.GetRow(rowHandles[0]);
				DataRow row = ((DataRowView)clbRoles.GetItem(e.Index)).Row;
				// The new state is passed as the add flag; if AddRole returns false the check is
				// cancelled and the box keeps its old state.
				e.Cancel = !teamMember.AddRole((Guid)row["ItemID"], e.NewValue == CheckState.Checked);
			}
        }

        #endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is only disposed when it is set and Dispose comes from code, not from the
			// finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.banner = new TeamBannerControl();
			this.jalsaRenDataGrid = new jalsaRen.Core.GUI.Common.DataGrid.GridControl();
			this.gridView = new jalsaRen.Core.GUI.Common.DataGrid.Views.GridView();
			this.UserId = new GridColumn();
			this.FullName = new GridColumn();
			this.repositoryItemCheckEditSelected = new RepositoryItemCheckEdit();
			this.clbRoles = new UserRolesCheckListBox();
			this.layoutControl = new LayoutControl();
			this.btnNextUser = new NextUserTeamLayoutButton();
			this.btnDeselectAll = new TeamLayoutButton();
			this.btnSelectAll = new TeamLayoutButton();
			this.panBlackLine = new Panel();
			this.layoutControlGroup1 = new LayoutControlGroup();
			this.layoutControlItem1 = new LayoutControlItem();
			this.layoutControlItem2 = new LayoutControlItem();
			this.layoutControlItem4 = new BannerLayoutControlItem();
			this.layoutControlItem5 = new LayoutControlItem();
			this.layoutControlItem6 = new LayoutControlItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.layoutControlItem7 = new LayoutControlItem();
			this.emptySpaceItem2 = new EmptySpaceItem();
			this.layoutControlItem8 = new LayoutControlItem();
			((ISupportInitialize)(this.jalsaRenDataGrid)).BeginInit();
			((ISupportInitialize)(this.gridView)).BeginInit();
			((ISupportInitialize)(this.repositoryItemCheckEditSelected)).BeginInit();
			((ISupportInitialize)(this.clbRoles)).BeginInit();
			((ISupportInitialize)(this.layoutControl)).BeginInit();
			this.layoutControl.SuspendLayout();
			((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			this.SuspendLayout();
			// 
			// banner
			// 
			this.banner.Appearance.BackColor = Color.White;
			this.banner.Appearance.Options.UseBackColor = true;
			this.banner.DescriptionTranslateKey = "ITEM_OUTLOOK_DESCRITION_STEP2";
			this.banner.ImageResourceName = "TeamSelectRoles";
			this.banner.Location = new Point(0, 0);
			this.banner.LookAndFeel.Style = LookAndFeelStyle.Flat;
			this.banner.LookAndFeel.UseDefaultLookAndFeel = false;
			this.banner.MinimumSize = new Size(0, 80);
			this.banner.Name = "banner";
			this.banner.Size = new Size(243, 80);
			this.banner.TabIndex = 3;
			this.banner.TitleTranslateKey = "ITEM_OUTLOOK_TITLE_STEP2";
			// 
			// jalsaRenDataGrid
			// 
			this.jalsaRenDataGrid.Location = new Point(10, 91);
			this.jalsaRenDataGrid.MainView = this.gridView;
			this.jalsaRenDataGrid.Name = "jalsaRenDataGrid";
			this.jalsaRenDataGrid.RepositoryItems.AddRange(new RepositoryItem[] {
			this.repositoryItemCheckEditSelected});
			this.jalsaRenDataGrid.Size = new Size(148, 438);
			this.jalsaRenDataGrid.TabIndex = 2;
			this.jalsaRenDataGrid.ViewCollection.AddRange(new BaseView[] {
			this.gridView});
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new GridColumn[] {
			this.UserId,
			this.FullName});
			this.gridView.GridControl = this.jalsaRenDataGrid;
			this.gridView.Name = "gridView";
			this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.OptionsView.ShowVerticalLines = DefaultBoolean.False;
			this.gridView.SortInfo.AddRange(new GridColumnSortInfo[] {
			new GridColumnSortInfo(this.FullName, ColumnSortOrder.Ascending)});
			this.gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
			// 
			// UserId
			// 
			this.UserId.Caption = "UserId";
			this.UserId.FieldName = "UserId";
			this.UserId.Name = "UserId";
			this.UserId.OptionsColumn.AllowEdit = false;
			this.UserId.OptionsColumn.AllowSort = DefaultBoolean.False;
			// 
			// FullName
			// 
			this.FullName.Caption = "Uživatelé";
			this.FullName.FieldName = "UserName";
			this.FullName.Name = "FullName";
			this.FullName.OptionsColumn.AllowEdit = false;
			this.FullName.OptionsColumn.AllowGroup = DefaultBoolean.False;
			this.FullName.OptionsColumn.AllowMerge = DefaultBoolean.False;
			this.FullName.OptionsColumn.AllowMove = false;
			this.FullName.OptionsColumn.AllowSize = false;
			this.FullName.OptionsFilter.AllowAutoFilter = false;
			this.FullName.SortMode = ColumnSortMode.DisplayText;
			this.FullName.Visible = true;
			this.FullName.VisibleIndex = 0;
			// 
			// repositoryItemCheckEditSelected
			// 
			this.repositoryItemCheckEditSelected.AutoHeight = false;
			this.repositoryItemCheckEditSelected.Name = "repositoryItemCheckEditSelected";
			// 
			// clbRoles
			// 
			this.clbRoles.CheckOnClick = true;
			this.clbRoles.Cursor = Cursors.Default;
			this.clbRoles.Location = new Point(168, 91);
			this.clbRoles.Name = "clbRoles";
			this.clbRoles.Size = new Size(686, 410);
			this.clbRoles.SortOrder = SortOrder.Ascending;
			this.clbRoles.StyleController = this.layoutControl;
			this.clbRoles.TabIndex = 0;
			this.clbRoles.ItemChecking += new ItemCheckingEventHandler(this.clbRoles_ItemChecking);
			// 
			// layoutControl
			// 
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.Controls.Add(this.btnNextUser);
			this.layoutControl.Controls.Add(this.btnDeselectAll);
			this.layoutControl.Controls.Add(this.btnSelectAll);
			this.layoutControl.Controls.Add(this.panBlackLine);
			this.layoutControl.Controls.Add(this.banner);
			this.layoutControl.Controls.Add(this.clbRoles);
			this.layoutControl.Controls.Add(this.jalsaRenDataGrid);
			this.layoutControl.Dock = DockStyle.Fill;
			this.layoutControl.Location = new Point(0, 0);
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.Root = this.layoutControlGroup1;
			this.layoutControl.Size = new Size(866, 539);
			this.layoutControl.TabIndex = 32;
			this.layoutControl.Text = "layoutControl1";
			// 
			// btnNextUser
			// 
			this.btnNextUser.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnNextUser.Location = new Point(692, 506);
			this.btnNextUser.Name = "btnNextUser";
			this.btnNextUser.Size = new Size(162, 23);
			this.btnNextUser.StyleController = this.layoutControl;
			this.btnNextUser.TabIndex = 3;
			this.btnNextUser.Text = "BUTTON_SELECTNEXTUSER";
			this.btnNextUser.Translate = "BUTTON_SELECTNEXTUSER";
			this.btnNextUser.Click += new EventHandler(this.btnNextUser_Click);
			// 
			// btnDeselectAll
			// 
			this.btnDeselectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnDeselectAll.Location = new Point(278, 506);
			this.btnDeselectAll.Name = "btnDeselectAll";
			this.btnDeselectAll.Size = new Size(100, 23);
			this.btnDeselectAll.StyleController = this.layoutControl;
			this.btnDeselectAll.TabIndex = 2;
			this.btnDeselectAll.Text = "BUTTON_SELECT_NONE";
			this.btnDeselectAll.Translate = "BUTTON_SELECT_NONE";
			this.btnDeselectAll.Click += new EventHandler(this.btnDeselectAll_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnSelectAll.Location = new Point(168, 506);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new Size(100, 23);
			this.btnSelectAll.StyleController = this.layoutControl;
			this.btnSelectAll.TabIndex = 1;
			this.btnSelectAll.Text = "BUTTON_SELECT_ALL";
			this.btnSelectAll.Translate = "BUTTON_SELECT_ALL";
			this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
			// 
			// panBlackLine
			// 
			this.panBlackLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panBlackLine.BorderStyle = BorderStyle.FixedSingle;
			this.panBlackLine.Location = new Point(0, 80);
			this.panBlackLine.Name = "panBlackLine";
			this.panBlackLine.Size = new Size(866, 1);
			this.panBlackLine.TabIndex = 31;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.layoutControlItem4,
			this.layoutControlItem5,
			this.layoutControlItem6,
			this.emptySpaceItem1,
			this.layoutControlItem7,
			this.emptySpaceItem2,
			this.layoutControlItem8});
			this.layoutControlGroup1.Location = new Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(866, 539);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.jalsaRenDataGrid;
			this.layoutControlItem1.Location = new Point(0, 81);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 10, 10);
			this.layoutControlItem1.Size = new Size(168, 458);
			this.layoutControlItem1.TextSize = new Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.clbRoles;
			this.layoutControlItem2.Location = new Point(168, 81);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 12, 10, 0);
			this.layoutControlItem2.Size = new Size(698, 420);
			this.layoutControlItem2.TextSize = new Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.banner;
			this.layoutControlItem4.Location = new Point(0, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem4.Size = new Size(866, 80);
			this.layoutControlItem4.TextSize = new Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.panBlackLine;
			this.layoutControlItem5.Location = new Point(0, 80);
			this.layoutControlItem5.MaxSize = new Size(0, 1);
			this.layoutControlItem5.MinSize = new Size(104, 1);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem5.Size = new Size(866, 1);
			this.layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.btnSelectAll;
			this.layoutControlItem6.Location = new Point(168, 501);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 10);
			this.layoutControlItem6.Size = new Size(100, 38);
			this.layoutControlItem6.TextSize = new Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(378, 501);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(314, 38);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.btnDeselectAll;
			this.layoutControlItem7.Location = new Point(278, 501);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 10);
			this.layoutControlItem7.Size = new Size(100, 38);
			this.layoutControlItem7.TextSize = new Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new Point(268, 501);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new Size(10, 38);
			this.emptySpaceItem2.TextSize = new Size(0, 0);
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.btnNextUser;
			this.layoutControlItem8.Location = new Point(692, 501);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 12, 5, 10);
			this.layoutControlItem8.Size = new Size(174, 38);
			this.layoutControlItem8.TextSize = new Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// TeamCreateStepUserRolesControl
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Controls.Add(this.layoutControl);
			this.Name = "TeamCreateStepUserRolesControl";
			this.Size = new Size(866, 539);
			((ISupportInitialize)(this.jalsaRenDataGrid)).EndInit();
			((ISupportInitialize)(this.gridView)).EndInit();
			((ISupportInitialize)(this.repositoryItemCheckEditSelected)).EndInit();
			((ISupportInitialize)(this.clbRoles)).EndInit();
			((ISupportInitialize)(this.layoutControl)).EndInit();
			this.layoutControl.ResumeLayout(false);
			((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((ISupportInitialize)(this.layoutControlItem8)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
