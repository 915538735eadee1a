/*
 * Wizard step that lets the user choose team members from a grid of active, non-system users.
 * ShowStep loads the users once and binds them with a local Selected flag, ticked for current
 * members. The check editor's changing event refuses to untick users the team says cannot leave.
 * ChangingStepControl writes the ticks back to the shared Team and blocks the step change when
 * none are ticked, so ShowStep must run first. The designer half builds the grid, banner,
 * separator line and layout.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using EFTeam;
using EFTeam.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

#endregion

namespace EFTeam
{
    /// <summary>
    /// Control pro první krok průvodce pro definici členů a garantů projektu pro
    /// typ ITEM.
    /// </summary>
    public partial class TeamCreateStepSelectUsersControl : DevExpress.XtraEditors.XtraUserControl, IWizardStepControl
    {
        #region -- Private Fields --

        /// <summary>
        /// Team whose membership ShowStep reads and ChangingStepControl writes; it is set once in
        /// the constructor and never replaced.
        /// </summary>
        private readonly Team team;
        /// <summary>
        /// Hosting dialog, typed as OutlookDialog although the constructor receives an EFTeamForm;
        /// it supplies resource strings and the ItemStore used both to load users and to check
        /// removals.
        /// </summary>
        private readonly OutlookDialog parent;

        #endregion

        #region -- Constructor & Destructor --

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TeamCreateStepSelectUsersControl(Team team, EFTeamForm parentForm)
        {
            // Both arguments are checked before InitializeComponent, so a null throws before any
            // designer controls are created.
            if (team == null)
                throw new ArgumentNullException(nameof(team));
            if (parentForm == null)
                throw new ArgumentNullException(nameof(parentForm));

            InitializeComponent();
            this.team = team;
            parent = parentForm;

            // These resource strings replace the Czech captions set in InitializeComponent, so
            // they must run after it.
            colFirstName.Caption = parentForm.GetFormResourceString("GC_NAME_FIRST");
            colLastName.Caption = parentForm.GetFormResourceString("GC_NAME_LAST");
            colUserName.Caption = parentForm.GetFormResourceString("GC_NAME_USER");
            colBussinesPhoneNumber.Caption = parentForm.GetFormResourceString("GC_PHONE_BUSSINES");
            colMobilePhoneNumber.Caption = parentForm.GetFormResourceString("GC_PHONE_MOBILE");
            colEmail1Address.Caption = parentForm.GetFormResourceString("GC_EMAIL");
        }

        #endregion

        #region -- Public Methods --

        /// <summary>
        /// Prezentace v kroku (pri prvnim kroku, predchozim nebo dalsim)
        /// </summary>
        public void ShowStep()
        {
            Guid projectGuid = team.ProjectGuid;

            // The user table is loaded only on the first visit. Later visits keep the ticks the
            // user has already made, rather than reloading them from the team.
            if (jalsaRenDataGrid.DataSource == null)
            {
                // The filter keeps rows with IsSystem 0 and Active 1 from the Users item type;
                // only the first table of the returned DataSet is used below.
                DataSet userDataSet = parent.ItemStore.SearchItemsIntoDataSet(
                    "[IsSystem] = 0 AND [Active] = 1",
                    "Users");

                // "Selected" is added locally and does not come from the store. AllowDBNull is
                // false and the default is false, so existing rows get false. This lets the (bool)
                // cast in ChangingStepControl work without a DBNull check.
                DataColumn selectedColumn = new DataColumn("Selected", typeof(bool));
                selectedColumn.AllowDBNull = false;
                selectedColumn.DefaultValue = false;
                selectedColumn.ReadOnly = false;
                // The column is added before the loop below, which writes to it.
                userDataSet.Tables[0].Columns.Add(selectedColumn);

                foreach (DataRow dataRow in userDataSet.Tables[0].Rows)
                {
                    // Users already in the team start ticked, so the grid mirrors the current
                    // membership.
                    if (team.IsMember((Guid)dataRow["ItemID"]))
                        dataRow["Selected"] = true;
                }

                // Binding the table makes DataSource non-null, which is the first-visit test
                // above. The Selected column and its ticks are in place before this, so the grid
                // never shows the table without them.
                jalsaRenDataGrid.DataSource = userDataSet.Tables[0];
            }
        }

        /// <summary>
        /// Provadi se zmena kroku pruvodce (dopredu/dozadu).
        /// </summary>
        /// <param name="forward">true = zmena dopredu, false = zmena dozadu</param>
        /// <returns>true = zmena kroku povolena, false = zmena kroku nepovolena</returns>
        public bool ChangingStepControl(bool forward)
        {
            // This assumes ShowStep has already bound a DataTable to the grid.
            DataTable dTable = (DataTable)jalsaRenDataGrid.DataSource;

            // Set only by ticked rows, so it stays false when the table has no rows or every row
            // is unticked.
            bool atLeastOneSelected = false;
            // The team is synced with the grid on every step change, forward or back. Ticked rows
            // are added and unticked former members are removed.
            foreach (DataRow dRow in dTable.Rows)
                if ((bool)dRow["Selected"])
                {
                    // AddMember is also called for users who are already members, so the team must
                    // accept repeated adds.
                    team.AddMember((Guid)dRow["ItemID"], dRow.GetString("FileAs"), true);
                    atLeastOneSelected = true;
                }
                else if (team.IsMember((Guid)dRow["ItemID"]))
                {
                    // Reached only for unticked rows that are current members; unticked rows that
                    // were never members cause no call.
                    team.RemoveMember((Guid)dRow["ItemID"]);
                }

            // An empty team blocks the step change in both directions. The membership changes
            // above have already been applied by this point.
            if (!atLeastOneSelected)
            {
                // Returning false after the message keeps the wizard on this step so the user can
                // tick someone.
                MessageBoxHelper.Inform(parent.GetFormResourceString("WARN_ATLEAST_ONE_USER_IN_TEAM"),
                    MessageBoxButtons.OK);

                return false;
            }

            return true;
        }

        #endregion

        #region -- EventHandlers --

        /// <summary>
        /// Wired in InitializeComponent to the Selected column's check editor; it runs before the
        /// new value is committed, so setting Cancel keeps the old value.
        /// </summary>
        private void repositoryItemCheckEditSelected_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Only unticking is checked. Ticking a user is always allowed.
            if (e.NewValue is bool && (bool)e.NewValue == false)
            {
                // Clear any earlier cancel first, so an untick goes through unless the check below
                // refuses it.
                e.Cancel = false;

                object row = gridView.GetRow(gridView.FocusedRowHandle);
                // When GetRow returns null for the focused handle, Cancel stays false and the
                // untick is allowed.
                if (row!=null)
                {
                    // The row is a DataRowView because ShowStep binds a DataTable as the grid's
                    // DataSource.
                    Guid userID = (Guid)((DataRowView)row)["ItemID"];
                    // Unticking is cancelled when the team reports this user cannot leave the
                    // project, so the box stays ticked. The row is read from the focused row,
                    // which is taken to be the one whose check box is being edited.
                    e.Cancel = !Team.CanRemoveUserFromTeam(parent.ItemStore, team.ProjectGuid, userID);
                }
            }
        }
        #endregion

        #region -- Disposing --

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer pattern: components are disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
    #region Designed

    partial class TeamCreateStepSelectUsersControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Component Designers

        #region [DesignerGenerated()]

        /// <summary>
        /// Grid whose DataSource doubles as the flag that the user list is already loaded.
        /// </summary>
        private jalsaRen.Core.GUI.Common.DataGrid.GridControl jalsaRenDataGrid;
        private jalsaRen.Core.GUI.Common.DataGrid.Views.GridView gridView;
        /// <summary>
        /// Check-box column whose FieldName matches the Selected column that ShowStep adds to the
        /// table; it has no caption and sits at visible index 0.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn Selected;
        /// <summary>
        /// Editor for the Selected column; its NullStyle shows a null value as unticked, and its
        /// EditValueChanging handler guards unticking.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditSelected;
        private DevExpress.XtraGrid.Columns.GridColumn colFirstName;
        private DevExpress.XtraGrid.Columns.GridColumn colLastName;
        private DevExpress.XtraGrid.Columns.GridColumn colUserName;
        private DevExpress.XtraGrid.Columns.GridColumn colBussinesPhoneNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colMobilePhoneNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colEmail1Address;
        #endregion
        #endregion
        #region DevExpress.XtraEditors.XtraUserControl Members
        #region [DesignerGenerated()]

        /// <summary>
        /// Header whose title and description come from the step-one translate keys and image
        /// resource set in InitializeComponent.
        /// </summary>
        private EFTeam.Controls.TeamBannerControl banner;
        /// <summary>
        /// One-pixel bordered panel between the banner and the grid; layoutControlItem3 holds its
        /// height at exactly 1.
        /// </summary>
        private System.Windows.Forms.Panel panBlackLine;
        private DevExpress.XtraLayout.LayoutControl LayoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        /// <summary>
        /// Layout item that holds the banner at the top of the root group, 80 pixels high with no
        /// padding.
        /// </summary>
        private Controls.BannerLayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            jalsaRenDataGrid = new jalsaRen.Core.GUI.Common.DataGrid.GridControl();
            gridView = new jalsaRen.Core.GUI.Common.DataGrid.Views.GridView();
            Selected = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemCheckEditSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            colFirstName = new DevExpress.XtraGrid.Columns.GridColumn();
            colLastName = new DevExpress.XtraGrid.Columns.GridColumn();
            colUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            colBussinesPhoneNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            colMobilePhoneNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            colEmail1Address = new DevExpress.XtraGrid.Columns.GridColumn();
            banner = new EFTeam.Controls.TeamBannerControl();
            panBlackLine = new System.Windows.Forms.Panel();
            LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new Controls.BannerLayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)jalsaRenDataGrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditSelected).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControl).BeginInit();
            LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            SuspendLayout();
            // 
            // jalsaRenDataGrid
            // 
            jalsaRenDataGrid.Location = new System.Drawing.Point(12, 91);
            jalsaRenDataGrid.MainView = gridView;
            jalsaRenDataGrid.Name = "jalsaRenDataGrid";
            jalsaRenDataGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEditSelected });
            jalsaRenDataGrid.Size = new System.Drawing.Size(842, 438);
            jalsaRenDataGrid.TabIndex = 1;
            jalsaRenDataGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
            // 
            // gridView
            // 
            gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { Selected, colFirstName, colLastName, colUserName, colBussinesPhoneNumber, colMobilePhoneNumber, colEmail1Address });
            gridView.GridControl = jalsaRenDataGrid;
            gridView.Name = "gridView";
            gridView.OptionsView.ShowAutoFilterRow = true;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowIndicator = false;
            gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colLastName, DevExpress.Data.ColumnSortOrder.Ascending) });
            // 
            // Selected
            // 
            Selected.ColumnEdit = repositoryItemCheckEditSelected;
            Selected.FieldName = "Selected";
            Selected.Name = "Selected";
            Selected.OptionsColumn.ShowCaption = false;
            Selected.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            Selected.Visible = true;
            Selected.VisibleIndex = 0;
            Selected.Width = 20;
            // 
            // repositoryItemCheckEditSelected
            // 
            repositoryItemCheckEditSelected.AutoHeight = false;
            repositoryItemCheckEditSelected.Name = "repositoryItemCheckEditSelected";
            repositoryItemCheckEditSelected.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            repositoryItemCheckEditSelected.EditValueChanging += new ChangingEventHandler(repositoryItemCheckEditSelected_EditValueChanging);
            // 
            // colFirstName
            // 
            colFirstName.Caption = "Jméno";
            colFirstName.FieldName = "FirstName";
            colFirstName.Name = "colFirstName";
            colFirstName.OptionsColumn.AllowEdit = false;
            colFirstName.OptionsColumn.AllowFocus = false;
            colFirstName.Visible = true;
            colFirstName.VisibleIndex = 1;
            colFirstName.Width = 88;
            // 
            // colLastName
            // 
            colLastName.Caption = "Příjmení";
            colLastName.FieldName = "LastName";
            colLastName.Name = "colLastName";
            colLastName.OptionsColumn.AllowEdit = false;
            colLastName.OptionsColumn.AllowFocus = false;
            colLastName.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            colLastName.Visible = true;
            colLastName.VisibleIndex = 2;
            colLastName.Width = 88;
            // 
            // colUserName
            // 
            colUserName.Caption = "Uživatelské jm.";
            colUserName.FieldName = "UserName";
            colUserName.Name = "colUserName";
            colUserName.OptionsColumn.AllowEdit = false;
            colUserName.OptionsColumn.AllowFocus = false;
            colUserName.Visible = true;
            colUserName.VisibleIndex = 3;
            colUserName.Width = 88;
            // 
            // colBussinesPhoneNumber
            // 
            colBussinesPhoneNumber.Caption = "Telefon";
            colBussinesPhoneNumber.FieldName = "BussinesPhoneNumber";
            colBussinesPhoneNumber.Name = "colBussinesPhoneNumber";
            colBussinesPhoneNumber.OptionsColumn.AllowEdit = false;
            colBussinesPhoneNumber.OptionsColumn.AllowFocus = false;
            colBussinesPhoneNumber.Visible = true;
            colBussinesPhoneNumber.VisibleIndex = 4;
            colBussinesPhoneNumber.Width = 88;
            // 
            // colMobilePhoneNumber
            // 
            colMobilePhoneNumber.Caption = "Mobil";
            colMobilePhoneNumber.FieldName = "MobilePhoneNumber";
            colMobilePhoneNumber.Name = "colMobilePhoneNumber";
            colMobilePhoneNumber.OptionsColumn.AllowEdit = false;
            colMobilePhoneNumber.OptionsColumn.AllowFocus = false;
            colMobilePhoneNumber.Visible = true;
            colMobilePhoneNumber.VisibleIndex = 5;
            colMobilePhoneNumber.Width = 88;
            // 
            // colEmail1Address
            // 
            colEmail1Address.Caption = "E-mail";
            colEmail1Address.FieldName = "Email1Address";
            colEmail1Address.Name = "colEmail1Address";
            colEmail1Address.OptionsColumn.AllowEdit = false;
            colEmail1Address.OptionsColumn.AllowFocus = false;
            colEmail1Address.Visible = true;
            colEmail1Address.VisibleIndex = 6;
            colEmail1Address.Width = 130;
            // 
            // banner
            // 
            banner.Appearance.BackColor = System.Drawing.Color.White;
            banner.Appearance.Options.UseBackColor = true;
            banner.DescriptionTranslateKey = "ITEM_OUTLOOK_DESCRITION_STEP1";
            banner.ImageResourceName = "TeamPeople";
            banner.Location = new System.Drawing.Point(0, 0);
            banner.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            banner.LookAndFeel.UseDefaultLookAndFeel = false;
            banner.MinimumSize = new System.Drawing.Size(0, 80);
            banner.Name = "banner";
            banner.Size = new System.Drawing.Size(866, 80);
            banner.TabIndex = 2;
            banner.TitleTranslateKey = "ITEM_OUTLOOK_TITLE_STEP1";
            // 
            // panBlackLine
            // 
            panBlackLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panBlackLine.BorderStyle = BorderStyle.FixedSingle;
            panBlackLine.Location = new System.Drawing.Point(0, 80);
            panBlackLine.Name = "panBlackLine";
            panBlackLine.Size = new System.Drawing.Size(866, 1);
            panBlackLine.TabIndex = 31;
            // 
            // LayoutControl
            // 
            LayoutControl.AllowCustomization = false;
            LayoutControl.Controls.Add(panBlackLine);
            LayoutControl.Controls.Add(banner);
            LayoutControl.Controls.Add(jalsaRenDataGrid);
            LayoutControl.Dock = DockStyle.Fill;
            LayoutControl.Location = new System.Drawing.Point(0, 0);
            LayoutControl.Name = "LayoutControl";
            LayoutControl.Root = layoutControlGroup1;
            LayoutControl.Size = new System.Drawing.Size(866, 539);
            LayoutControl.TabIndex = 32;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup3, layoutControlItem2, layoutControlItem3 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(866, 539);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1 });
            layoutControlGroup3.Location = new System.Drawing.Point(0, 81);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Size = new System.Drawing.Size(866, 458);
            layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = jalsaRenDataGrid;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "jalsaRenDataGriditem";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 10, 10);
            layoutControlItem1.Size = new System.Drawing.Size(866, 458);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = banner;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlItem2.Size = new System.Drawing.Size(866, 80);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = panBlackLine;
            layoutControlItem3.Location = new System.Drawing.Point(0, 80);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 1);
            layoutControlItem3.MinSize = new System.Drawing.Size(100, 1);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlItem3.Size = new System.Drawing.Size(866, 1);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // TeamCreateStepSelectUsersControl
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(LayoutControl);
            Name = "TeamCreateStepSelectUsersControl";
            Size = new System.Drawing.Size(866, 539);
            ((System.ComponentModel.ISupportInitialize)jalsaRenDataGrid).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEditSelected).EndInit();
            ((System.ComponentModel.ISupportInitialize)LayoutControl).EndInit();
            LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ResumeLayout(false);
        }
        #endregion
        #endregion

    }
    #endregion

}
