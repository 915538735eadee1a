/*
 * A dialog that edits or creates one group record, its type and characteristic flags, and which
 * users belong to it. On Load, LoadGroup restores the saved window placement from the registry,
 * fills the fields from GroupItem, and builds one GroupUserItem per user, with Checked marking
 * existing membership. The grid binds to that list. OK or Enter runs SaveGroup, which validates
 * the name, writes the fields, saves the group, then adds or removes user relations to match the
 * Checked flags and applies any chosen permission template. Closing the form writes the placement
 * back to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.WSDataInterface;
using AdministrationPage;
using jalsaRen.Core.GUI.Forms;

namespace GroupsPage
{
  public class GroupDetail : XtraForm
  {
    /// <summary>
    /// True while the note memo has focus, so GroupDetail_KeyDown lets Enter stay inside the note
    /// instead of saving the dialog.
    /// </summary>
    private bool _inNote;
    private OutlookItem _GroupItem;
    private ItemRelations itemRelations = null;
    /// <summary>
    /// Set only when the template dialog returns OK, and applied only after the group has been
    /// saved.
    /// </summary>
    PermissionTemplateItem _changedPermissionTemplate = null;
    private jalsaRenWSManagementStore connection;

    private FieldTextBox txtName;
    private FieldTextBox txtDescription;
    private FieldMemoBox txtNote;
    private LabelControl lblGroupName;
    private LabelControl lblResponsibilityDescription;
    private LabelControl lblNote;
    private LabelControl lblUsers;
    private SimpleButton btnOK;
    private SimpleButton btnCancel;
    private DevExpress.XtraGrid.GridControl grdUsers;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private GridColumn gridColumn1;
    private GridColumn gridColumn2;
    private GridColumn gridColumn3;
    private CheckEdit chkAdmin;
    private PanelControl pnlMain;
    private CheckEdit chkPM;
    private LabelControl lblType;
    private LabelControl lblCharacteristic;
    private CheckEdit cbIsCategory;
    private CheckEdit cbIsRole;

    /// <summary>
    /// One entry per user returned by GetUsers, in that order; the grid binds to it, and the Space
    /// handler indexes it by data-source row index.
    /// </summary>
    List<GroupUserItem> userItems = new List<GroupUserItem>();

    /// <summary>
    /// Null means SaveGroup creates a new item and assigns it here, so after OK the caller can read
    /// the saved item.
    /// </summary>
    public OutlookItem GroupItem
    {
      get { return _GroupItem; }
      set { _GroupItem = value; }
    }

    public GroupDetail(jalsaRenWSManagementStore connection)
    {
      InitializeComponent();
      this.connection = connection;
      this.itemRelations = new ItemRelations(this.connection, "Users", "Groups");
    }

    private void LoadGroup()
    {
      try
      {
        // set dialog position and size
        object windowLocation = RegistryUtility.ReadRegistryValue("GroupDetailLocation");
        // The value is "x;y" as written by FormClosing, e.g. "120;80" gives Location (120,80); any
        // other part count keeps the default position, and a non-numeric part throws into the
        // catch below, which also skips the size.
        if (windowLocation != null)
        {
          string[] splittedLocation = windowLocation.ToString().Split(';');
          if (splittedLocation != null && splittedLocation.Length == 2)
            Location = new Point(int.Parse(splittedLocation[0]), int.Parse(splittedLocation[1]));
        }
        object windowSize = RegistryUtility.ReadRegistryValue("GroupDetailSize");
        if (windowSize != null)
        {
          string[] splittedSize = windowSize.ToString().Split(';');
          if (splittedSize != null && splittedSize.Length == 2)
          {
            Width = int.Parse(splittedSize[0]);
            Height = int.Parse(splittedSize[1]);
          }
        }
      }
      catch (Exception exc)
      {
        ErrorForm.DumpException(this, "Cannot load group detail settings", exc);
      }

      try
      {
        if (GroupItem != null)
        {
          Text = string.Format("{0} - {1}", AdministrationPage.AdministrationPage.APPLICATION_TITLE, GroupItem["FileAs"] as string);
          txtName.Text = GroupItem["FileAs"] as string;
          txtDescription.Text = GroupItem["ResponsibilityDescription"] as string;
          txtNote.Text = GroupItem["Note"] as string;
          // A missing flag reads as unchecked.
          cbIsCategory.Checked = (GroupItem["IsCategory"] != null) && ((bool) GroupItem["IsCategory"]);
          cbIsRole.Checked = (GroupItem["IsRole"] != null) && ((bool) GroupItem["IsRole"]);
          chkAdmin.Checked = (GroupItem["IsAdmin"] != null) ? (bool) GroupItem["IsAdmin"] : false;
          chkPM.Checked = (GroupItem["IsPM"] != null) && ((bool) GroupItem["IsPM"]);
        }

        // load users
        userItems.Clear();
        OutlookItem[] userHolders = connection.GetUsers();
        if (userHolders != null && userHolders.Length > 0)
        {
          foreach (OutlookItem userHolder in userHolders)
          {
            GroupUserItem userItem = new GroupUserItem(userHolder);
            // For a new group (GroupItem null) every user starts unchecked.
            if (GroupItem != null && itemRelations.IsRelation(userItem.GUID, GroupItem.ItemID))
              userItem.Checked = true;

            userItems.Add(userItem);
          }
        }
        // Binding the list itself means ticking the checkbox column writes straight to each item's
        // Checked.
        grdUsers.DataSource = userItems;

      }
      catch (Exception exc)
      {
        ErrorForm.DumpException(this, "Cannot load group detail", exc);
      }
    }

    private bool SaveGroup()
    {
      try
      {
        // Only a zero-length name is rejected; a name of spaces passes.
        if (txtName.Text.Length == 0)
        {
          MessageBox.Show(this, "Group name can't be empty.", "jalsaRen Administrace", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return false;
        }

        // check whether given group alredy exist
        if (GroupItem == null)
        {
          // create new group holder
          OutlookItem[] groupsHolders = connection.GetGroups();
          // The duplicate check runs only when creating, and ignores case, so "Sales" is refused
          // if "sales" exists; renaming an existing group is not checked.
          foreach (OutlookItem holder in groupsHolders)
          {
            if (string.Compare(holder["FileAs"] as string, txtName.Text, true) == 0)
            {
              MessageBox.Show(this, "Given group already exists.",
                              AdministrationPage.AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.OK,
                              MessageBoxIcon.Exclamation);
              return false;
            }
          }

          GroupItem = new OutlookItem();
          GroupItem.ParentID = "Groups";
          GroupItem["ItemCreated"] = DateTime.Now;
        }

        // The name goes to both GroupName and FileAs; FileAs is the one LoadGroup and the
        // duplicate check read.
        GroupItem["GroupName"] = txtName.Text;
        GroupItem["ResponsibilityDescription"] = txtDescription.Text;
        GroupItem["Note"] = txtNote.Text;
        GroupItem["FileAs"] = txtName.Text;
        GroupItem["IsCategory"] = cbIsCategory.Checked;
        GroupItem["IsRole"] = cbIsRole.Checked;
        GroupItem["IsAdmin"] = chkAdmin.Checked;
        GroupItem["IsPM"] = chkPM.Checked;
        // The version starts at 1 and rises by one per save, e.g. 3 becomes 4.
        if (GroupItem["ItemVersion"] == null)
          GroupItem["ItemVersion"] = 1;
        else
          GroupItem["ItemVersion"] = (int) GroupItem["ItemVersion"] + 1;
        GroupItem["ItemChanged"] = DateTime.Now;

        // The group is saved before the relation loop, which keys every relation on its ItemID.
        connection.SaveGroup(GroupItem);
          string groupItemId = GroupItem.ItemID;

          // Relations are reconciled: created when checked and absent, deleted when unchecked and
          // present, otherwise left alone, so saving twice adds no duplicates.
          for (int i = 0; i < userItems.Count; i++)
          {
            string userGuid = userItems[i].GUID;

            bool mustRelation = userItems[i].Checked;
            bool isRelation = itemRelations.IsRelation(groupItemId, userGuid);

            if (mustRelation && !isRelation)
                itemRelations.CreateRelation(groupItemId, userGuid, "GROUP", "Groups", "Users");
            if (!mustRelation)
                if (isRelation)
                    itemRelations.DeleteRelation(groupItemId, userGuid);
          }

          // ItemID is parsed as a Guid; if that throws, the catch returns false even though the
          // group and relations are already stored.
          if (_changedPermissionTemplate != null)
              connection.SetPermissionsByTemplate(new Guid(this.GroupItem.ItemID),
                                                  _changedPermissionTemplate.Name);

          return true;
      }
      catch (Exception exc)
      {
        // Returning false keeps the dialog open with the user's input intact.
        ErrorForm.DumpException(this, "Cannot save the item.", exc);
        return false;
      }
    }

      private void GroupDetail_Load(object sender, EventArgs e)
      {
          LoadGroup();
          // Puts the caret in the name field once the data is loaded.
          txtName.Select();
      }

      private void btnOK_Click(object sender, EventArgs e)
      {
          // SaveGroupClick restores the cursor on failure; on success the form closes.
          Cursor = Cursors.WaitCursor;

          SaveGroupClick();
      }

        /// <summary>
        /// Shared by the OK button and the Enter key; the dialog closes with OK only when the save
        /// succeeded.
        /// </summary>
        private void SaveGroupClick()
        {
            if (SaveGroup())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                Cursor = Cursors.Default;
        }
      private void btnPermissionTemplates_Click(object sender, EventArgs e)
      {
        // The chosen template is kept only on OK; cancelling leaves any earlier choice.
        var dlg = new PermissionTemplatesDialog(null);
        if(dlg.ShowDialog(this)==DialogResult.OK)
          _changedPermissionTemplate = dlg.SelectedPermissionTemplate;
      }

      private void GroupDetail_FormClosing(object sender, FormClosingEventArgs e)
      {
          // Invariant culture keeps the "x;y" format that LoadGroup's int.Parse reads back; this
          // runs on every close, including Cancel and Escape.
          RegistryUtility.CreateRegistryValue("GroupDetailLocation",
                                              string.Format(CultureInfo.InvariantCulture, "{0};{1}", Location.X,
                                                            Location.Y));
          RegistryUtility.CreateRegistryValue("GroupDetailSize",
                                              string.Format(CultureInfo.InvariantCulture, "{0};{1}", Width, Height));
      }

      /// <summary>
      /// Space toggles Checked on every selected row. GetSelectedRows returns view row handles,
      /// which differ from list positions because the view sorts by user name and can be filtered
      /// by the auto-filter row. GetDataSourceRowIndex maps each handle back, e.g. selected handle
      /// 0 showing the user at list index 5 toggles userItems[5]. RefreshData then redraws the
      /// checkboxes.
      /// </summary>
      private void gridView1_KeyUp(object sender, KeyEventArgs e)
      {
          if (e.KeyCode == Keys.Space)
          {
              // new ten co je oznacene
              List<int> indexSelected = new List<int>(gridView1.GetSelectedRows());
              List<int> indexSelected2 = new List<int>();

              //new pocet oznacenych
              if (indexSelected.Count > 0)
              {
                  foreach (int i in indexSelected)
                  {
                      indexSelected2.Add(gridView1.GetDataSourceRowIndex(i));
                  }
              }

              //zjisteni pokud je neco oznaceno
              if (gridView1.GetSelectedRows() != null && gridView1.GetSelectedRows().Length > 0)
              {
                  for (int i = 0; i < userItems.Count; i++)
                  {
                      if (indexSelected2.Contains(i))
                          userItems[i].Checked = !userItems[i].Checked;
                  }
              }
              gridView1.RefreshData();
          }
      }

      private void txtNote_Enter(object sender, EventArgs e)
      {
          _inNote = true;
      }

      private void txtNote_Leave(object sender, EventArgs e)
      {
          _inNote = false;
      }

      private void GroupDetail_KeyDown(object sender, KeyEventArgs e)
      {
          // KeyPreview makes the form see Enter from any child control; it saves unless focus is
          // in the note memo.
          if (e.KeyCode == Keys.Return)
          {
              if (_inNote)
              {
                  return;
              }
              btnOK.Focus();
              SaveGroupClick();
          }
          if (e.KeyCode == Keys.Escape)
          {
              // Setting DialogResult on a modal form closes it without saving.
              DialogResult = DialogResult.Cancel;
          }
      }

      /// <summary>
      /// Builds the layout and wires the Load, FormClosing and KeyDown handlers, the note Enter and
      /// Leave handlers, grid KeyUp and the OK click. Cancel closes through its DialogResult alone.
      /// </summary>
      private void InitializeComponent()
      {
          ComponentResourceManager resources = new ComponentResourceManager(typeof(GroupDetail));
          this.txtName = new FieldTextBox();
          this.txtDescription = new FieldTextBox();
          this.txtNote = new FieldMemoBox();
          this.lblGroupName = new LabelControl();
          this.lblResponsibilityDescription = new LabelControl();
          this.lblNote = new LabelControl();
          this.lblUsers = new LabelControl();
          this.btnOK = new SimpleButton();
          this.btnCancel = new SimpleButton();
          this.grdUsers = new DevExpress.XtraGrid.GridControl();
          this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
          this.gridColumn1 = new GridColumn();
          this.gridColumn2 = new GridColumn();
          this.gridColumn3 = new GridColumn();
          this.chkAdmin = new CheckEdit();
          this.pnlMain = new PanelControl();
          this.cbIsCategory = new CheckEdit();
          this.cbIsRole = new CheckEdit();
          this.lblType = new LabelControl();
          this.lblCharacteristic = new LabelControl();
          this.chkPM = new CheckEdit();
          ((ISupportInitialize)(this.txtName.Properties)).BeginInit();
          ((ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
          ((ISupportInitialize)(this.txtNote.Properties)).BeginInit();
          ((ISupportInitialize)(this.grdUsers)).BeginInit();
          ((ISupportInitialize)(this.gridView1)).BeginInit();
          ((ISupportInitialize)(this.chkAdmin.Properties)).BeginInit();
          ((ISupportInitialize)(this.pnlMain)).BeginInit();
          this.pnlMain.SuspendLayout();
          ((ISupportInitialize)(this.cbIsCategory.Properties)).BeginInit();
          ((ISupportInitialize)(this.cbIsRole.Properties)).BeginInit();
          ((ISupportInitialize)(this.chkPM.Properties)).BeginInit();
          this.SuspendLayout();
          // 
          // txtName
          // 
          this.txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
          this.txtName.ColumnName = "Title";
          this.txtName.EditValue = "";
          this.txtName.EnterMoveNextControl = true;
          this.txtName.Location = new Point(147, 11);
          this.txtName.Name = "txtName";
          this.txtName.Size = new Size(444, 20);
          this.txtName.TabIndex = 0;
          // 
          // txtDescription
          // 
          this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
          this.txtDescription.ColumnName = "ResponsibilityDescription";
          this.txtDescription.EditValue = "";
          this.txtDescription.Location = new Point(147, 87);
          this.txtDescription.Name = "txtDescription";
          this.txtDescription.Size = new Size(444, 20);
          this.txtDescription.TabIndex = 4;
          // 
          // txtNote
          // 
          this.txtNote.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
          this.txtNote.ColumnName = "Note";
          this.txtNote.EditValue = "";
          this.txtNote.Location = new Point(147, 113);
          this.txtNote.Name = "txtNote";
          this.txtNote.Size = new Size(444, 52);
          this.txtNote.TabIndex = 5;
          this.txtNote.Leave += new EventHandler(this.txtNote_Leave);
          this.txtNote.Enter += new EventHandler(this.txtNote_Enter);
          // 
          // lblGroupName
          // 
          this.lblGroupName.Location = new Point(5, 14);
          this.lblGroupName.Name = "lblGroupName";
          this.lblGroupName.Size = new Size(58, 13);
          this.lblGroupName.TabIndex = 28;
          this.lblGroupName.Text = "Group name";
          // 
          // lblResponsibilityDescription
          // 
          this.lblResponsibilityDescription.Location = new Point(5, 90);
          this.lblResponsibilityDescription.Name = "lblResponsibilityDescription";
          this.lblResponsibilityDescription.Size = new Size(120, 13);
          this.lblResponsibilityDescription.TabIndex = 29;
          this.lblResponsibilityDescription.Text = "Responsibility description";
          // 
          // lblNote
          // 
          this.lblNote.Location = new Point(5, 115);
          this.lblNote.Name = "lblNote";
          this.lblNote.Size = new Size(23, 13);
          this.lblNote.TabIndex = 30;
          this.lblNote.Text = "Note";
          // 
          // lblUsers
          // 
          this.lblUsers.Location = new Point(5, 171);
          this.lblUsers.Name = "lblUsers";
          this.lblUsers.Size = new Size(27, 13);
          this.lblUsers.TabIndex = 31;
          this.lblUsers.Text = "Users";
          // 
          // btnOK
          // 
          this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.btnOK.Location = new Point(432, 513);
          this.btnOK.Name = "btnOK";
          this.btnOK.Size = new Size(75, 24);
          this.btnOK.TabIndex = 0;
          this.btnOK.Text = "OK";
          this.btnOK.Click += new EventHandler(this.btnOK_Click);
          // 
          // btnCancel
          // 
          this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.btnCancel.DialogResult = DialogResult.Cancel;
          this.btnCancel.Location = new Point(513, 513);
          this.btnCancel.Name = "btnCancel";
          this.btnCancel.Size = new Size(75, 24);
          this.btnCancel.TabIndex = 1;
          this.btnCancel.Text = "Cancel";
          // 
          // grdUsers
          // 
          this.grdUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
          this.grdUsers.EmbeddedNavigator.Name = "";
          this.grdUsers.Location = new Point(147, 171);
          this.grdUsers.MainView = this.gridView1;
          this.grdUsers.Name = "grdUsers";
          this.grdUsers.Size = new Size(444, 308);
          this.grdUsers.TabIndex = 6;
          this.grdUsers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
              this.gridView1});
          // 
          // gridView1
          // 
          this.gridView1.Columns.AddRange(new GridColumn[] {
              this.gridColumn1,
              this.gridColumn2,
              this.gridColumn3});
          this.gridView1.GridControl = this.grdUsers;
          this.gridView1.Name = "gridView1";
          this.gridView1.OptionsMenu.EnableColumnMenu = false;
          this.gridView1.OptionsMenu.EnableFooterMenu = false;
          this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
          this.gridView1.OptionsNavigation.UseTabKey = false;
          this.gridView1.OptionsSelection.InvertSelection = true;
          this.gridView1.OptionsSelection.MultiSelect = true;
          this.gridView1.OptionsView.ShowAutoFilterRow = true;
          this.gridView1.OptionsView.ShowColumnHeaders = false;
          this.gridView1.OptionsView.ShowGroupPanel = false;
          this.gridView1.OptionsView.ShowIndicator = false;
          this.gridView1.OptionsView.ShowVertLines = false;
          this.gridView1.SortInfo.AddRange(new GridColumnSortInfo[] {
              new GridColumnSortInfo(this.gridColumn2, ColumnSortOrder.Ascending)});
          this.gridView1.KeyUp += new KeyEventHandler(this.gridView1_KeyUp);
          // 
          // gridColumn1
          // 
          this.gridColumn1.Caption = "Is in group";
          this.gridColumn1.FieldName = "Checked";
          this.gridColumn1.Name = "gridColumn1";
          this.gridColumn1.UnboundType = UnboundColumnType.Boolean;
          this.gridColumn1.Visible = true;
          this.gridColumn1.VisibleIndex = 0;
          this.gridColumn1.Width = 20;
          // 
          // gridColumn2
          // 
          this.gridColumn2.Caption = "User name";
          this.gridColumn2.FieldName = "UserName";
          this.gridColumn2.Name = "gridColumn2";
          this.gridColumn2.OptionsColumn.AllowEdit = false;
          this.gridColumn2.OptionsColumn.ReadOnly = true;
          this.gridColumn2.Visible = true;
          this.gridColumn2.VisibleIndex = 1;
          this.gridColumn2.Width = 410;
          // 
          // gridColumn3
          // 
          this.gridColumn3.Caption = "gridColumn3";
          this.gridColumn3.FieldName = "GUID";
          this.gridColumn3.Name = "gridColumn3";
          // 
          // chkAdmin
          // 
          this.chkAdmin.Location = new Point(145, 62);
          this.chkAdmin.Name = "chkAdmin";
          this.chkAdmin.Properties.Appearance.Options.UseTextOptions = true;
          this.chkAdmin.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          this.chkAdmin.Properties.Caption = "Admin";
          this.chkAdmin.Size = new Size(70, 19);
          this.chkAdmin.TabIndex = 2;
          // 
          // pnlMain
          // 
          this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
          this.pnlMain.Controls.Add(this.cbIsCategory);
          this.pnlMain.Controls.Add(this.cbIsRole);
          this.pnlMain.Controls.Add(this.lblType);
          this.pnlMain.Controls.Add(this.lblCharacteristic);
          this.pnlMain.Controls.Add(this.chkAdmin);
          this.pnlMain.Controls.Add(this.chkPM);
          this.pnlMain.Controls.Add(this.grdUsers);
          this.pnlMain.Controls.Add(this.lblUsers);
          this.pnlMain.Controls.Add(this.lblNote);
          this.pnlMain.Controls.Add(this.lblResponsibilityDescription);
          this.pnlMain.Controls.Add(this.lblGroupName);
          this.pnlMain.Controls.Add(this.txtNote);
          this.pnlMain.Controls.Add(this.txtDescription);
          this.pnlMain.Controls.Add(this.txtName);
          this.pnlMain.Location = new Point(0, 1);
          this.pnlMain.Name = "pnlMain";
          this.pnlMain.Size = new Size(596, 503);
          this.pnlMain.TabIndex = 36;
          this.pnlMain.Text = "panelControl1";
          // 
          // cbIsCategory
          // 
          this.cbIsCategory.Location = new Point(221, 37);
          this.cbIsCategory.Name = "cbIsCategory";
          this.cbIsCategory.Properties.Appearance.Options.UseTextOptions = true;
          this.cbIsCategory.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          this.cbIsCategory.Properties.Caption = "Is category";
          this.cbIsCategory.Size = new Size(91, 19);
          this.cbIsCategory.TabIndex = 35;
          // 
          // cbIsRole
          // 
          this.cbIsRole.Location = new Point(145, 37);
          this.cbIsRole.Name = "cbIsRole";
          this.cbIsRole.Properties.Appearance.Options.UseTextOptions = true;
          this.cbIsRole.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          this.cbIsRole.Properties.Caption = "Is role";
          this.cbIsRole.Size = new Size(70, 19);
          this.cbIsRole.TabIndex = 34;
          // 
          // lblType
          // 
          this.lblType.Location = new Point(5, 39);
          this.lblType.Name = "lblType";
          this.lblType.Size = new Size(24, 13);
          this.lblType.TabIndex = 33;
          this.lblType.Text = "Type";
          // 
          // lblCharacteristic
          // 
          this.lblCharacteristic.Location = new Point(5, 64);
          this.lblCharacteristic.Name = "lblCharacteristic";
          this.lblCharacteristic.Size = new Size(66, 13);
          this.lblCharacteristic.TabIndex = 32;
          this.lblCharacteristic.Text = "Characteristic";
          // 
          // chkPM
          // 
          this.chkPM.Location = new Point(221, 62);
          this.chkPM.Name = "chkPM";
          this.chkPM.Properties.Appearance.Options.UseTextOptions = true;
          this.chkPM.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
          this.chkPM.Properties.Caption = "Project manager";
          this.chkPM.Size = new Size(112, 19);
          this.chkPM.TabIndex = 3;
          // 
          // GroupDetail
          // 
          this.AutoScaleBaseSize = new Size(5, 14);
          this.ClientSize = new Size(596, 550);
          this.Controls.Add(this.pnlMain);
          this.Controls.Add(this.btnCancel);
          this.Controls.Add(this.btnOK);
          this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
          this.KeyPreview = true;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.MinimumSize = new Size(350, 355);
          this.Name = "GroupDetail";
          this.ShowInTaskbar = false;
          this.StartPosition = FormStartPosition.CenterParent;
          this.Text = "jalsaRen Administration Application";
          this.Load += new EventHandler(this.GroupDetail_Load);
          this.FormClosing += new FormClosingEventHandler(this.GroupDetail_FormClosing);
          this.KeyDown += new KeyEventHandler(this.GroupDetail_KeyDown);
          ((ISupportInitialize)(this.txtName.Properties)).EndInit();
          ((ISupportInitialize)(this.txtDescription.Properties)).EndInit();
          ((ISupportInitialize)(this.txtNote.Properties)).EndInit();
          ((ISupportInitialize)(this.grdUsers)).EndInit();
          ((ISupportInitialize)(this.gridView1)).EndInit();
          ((ISupportInitialize)(this.chkAdmin.Properties)).EndInit();
          ((ISupportInitialize)(this.pnlMain)).EndInit();
          this.pnlMain.ResumeLayout(false);
          this.pnlMain.PerformLayout();
          ((ISupportInitialize)(this.cbIsCategory.Properties)).EndInit();
          ((ISupportInitialize)(this.cbIsRole.Properties)).EndInit();
          ((ISupportInitialize)(this.chkPM.Properties)).EndInit();
          this.ResumeLayout(false);
      }

  }
}
