/*
 * Creates or edits one user record (an OutlookItem) through a web-service connection, together
 * with the user's group memberships. The constructor stores the connection and the item. Load
 * copies item columns into controls that carry a ColumnName, builds extra-field controls on the
 * Other tab, and fills the group grid from the server. OK runs a licence check, then SaveItem
 * validates the input, writes the controls back into the item, saves it, and reconciles
 * Users–Groups relations against the grid's Checked flags. Throughout, a null UserItem means a new
 * user, and SaveItem replaces it with the created item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using jalsaRen.Core.WSDataInterface;
using jalsaRen.Core.DataInterface;
using AdministrationPage;
using jalsaRen.Core.GUI.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace UsersPage
{
    public class UserDetail : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the rows bound to grdGroups. The Space-key toggle and the relation sync in
        /// SaveItem both index this list directly, so its order must match the grid's data-source
        /// indices.
        /// </summary>
        List<UserGroupItem> userGroups = new List<UserGroupItem>();
        private FieldTextBox txtFirstName;
        private FieldTextBox txtFamilyName;
        private FieldTextBox txtTitle;
        private Label label7;
        private DividingLine dividingLine6;
        private Button btnAddGroup;
        private FieldMemoBox txtNote;
        private DividingLine dividingLine9;
        private FieldTextBox txtUserName;
        private DividingLine dividingLine1;

        private UserPageSetting settings;
        /// <summary>
        /// Relation helper for the Users–Groups pair, built in the constructor. LoadGroups queries
        /// it, and SaveItem creates and deletes relations through it.
        /// </summary>
        private ItemRelations itemRelations;
        private jalsaRenWSManagementStore connection;


        /// <summary>
        /// Active state as loaded. OKClicked uses it so the licence limit applies only when a user
        /// goes from inactive to active. It stays false for a new user.
        /// </summary>
        private bool _wasEnabled;
        /// <summary>
        /// True while the note memo has focus, set by its Enter and Leave handlers. It lets Return
        /// insert a line in the note instead of submitting the form.
        /// </summary>
        private bool _inNote = false;

        private DevExpress.XtraTab.XtraTabControl tabMain;
        private DevExpress.XtraTab.XtraTabPage tabPageGeneral;
        private DevExpress.XtraTab.XtraTabPage tabPageUserGroups;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.LabelControl lblUserName1;
        private DevExpress.XtraEditors.CheckEdit chkActive;
        private DevExpress.XtraEditors.LabelControl lblLastName;
        private DevExpress.XtraEditors.LabelControl lblFirstName;
        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnSetPassword;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.LabelControl lblUserName;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private PanelControl pnlMain;
        private LabelControl lblUserName4;
        private PictureEdit pictureEdit2;
        private LabelControl lblGroups;
        private XtraTabPage tabPageOther;
        private LabelControl lblUserName3;
        private PictureEdit pictureEdit4;
        private DividingLine dividingLine3;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private PictureEdit pictureEdit3;
        private Button button1;
        private CheckedListBox checkedListBox1;
        private DividingLine dividingLine2;
        private DevExpress.XtraGrid.GridControl grdGroups;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private XtraTabPage tabPageAdvanced;
        private LabelControl labelControl4;
        private PictureEdit pictureEdit5;
        private DividingLine dividingLine4;
        private DateEdit dtPhoneListStart;
        private LabelControl lblDate;
        private LabelControl lblUserName2;
        private PictureEdit pictureEdit6;
        private DividingLine dividingLine5; 
        
        /// <summary>
        /// InitializeComponent must run first because the fields below refer to designer controls.
        /// Passing a null userItem opens the form for a new user.
        /// </summary>
        public UserDetail(jalsaRenWSManagementStore connection, OutlookItem userItem)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.connection = connection;
            this.itemRelations = new ItemRelations(connection, "Users", "Groups");

            UserItem = userItem;
        }

        private OutlookItem _UserItem;
        /// <summary>
        /// A null value marks a new user. Load and SaveItem branch on it, and a successful SaveItem
        /// of a new user leaves the created item here.
        /// </summary>
        public OutlookItem UserItem
        {
            get { return _UserItem; }
            set { this._UserItem = value; }
        }

        /// <summary>
        /// Reports whether the item has a column with exactly this name, using case-sensitive
        /// CompareTo on each entry. With no item, it returns false.
        /// </summary>
        private bool ColumnExists(string columnName)
        {
            if (UserItem == null) return false;

            string[] columnNames = UserItem.ColumnNames;
            foreach (string s in columnNames)
            {
                if (s.CompareTo(columnName) == 0) return true;
            }

            return false;
        }

        /// <summary>
        /// Adds one label and one editor per configured additional field to the Other tab. Rows
        /// start at (8,64) and step down 24 pixels each, so the third field sits at y=112. Labels
        /// are 88 wide at x=8, and editors are 252 wide at x=104.
        /// </summary>
        private void CreateAdditionalFields()
        {
            Point position = new Point(8, 64);

            foreach (AdditionalField field in this.settings.AdditionalFields)
            {
                // For an existing user, a field whose column is absent from the item is skipped
                // with a warning. A new user has no item yet, so every field is built.
                if ((UserItem != null) && (!this.ColumnExists(field.DatabaseField)))
                {
                    MessageBox.Show(this, "Canot load user-specified field '" + field.DatabaseField + "'.", "jalsaRen Administration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }

                // vytvorime popiselek
                Label l = new Label();
                l.Text = field.DisplayName;
                l.Location = position;
                l.Size = new Size(88, 20);
                l.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                tabPageOther.Controls.Add(l);

                // vytvorime dalsi prvek
                Control c = null;
                IAdditionalField adf = null;
                switch (field.FieldType)
                {
                    case AdditionalField.FieldTypeEnum.String:
                        AdditionalTextBox ab = new AdditionalTextBox();
                        adf = ab;
                        c = ab;
                        break;

                    case AdditionalField.FieldTypeEnum.Integer:
                        AdditionalNumericBox an = new AdditionalNumericBox();
                        adf = an;
                        c = an;
                        break;

                    case AdditionalField.FieldTypeEnum.Enum:
                        AdditionalComboBox ac = new AdditionalComboBox();
                        ac.JalsaRenConnection = connection;
                        ac.DropDownStyle = ComboBoxStyle.DropDownList;
                        adf = ac;
                        c = ac;

                        ac.EnumType = field.EnumType;
                        break;

                    case AdditionalField.FieldTypeEnum.Boolean:
                        AdditionalCheckBox ach = new AdditionalCheckBox();
                        c = ach;
                        adf = ach;
                        break;
                }
                // The editor learns its column and item here. Its own Load and Save, called later
                // from UserDetail_Load and SaveItem, move the value.
                adf.ColumnName = field.DatabaseField;
                adf.UserItem = UserItem;

                // pred dalsi prvek dame spravnou velikost a pozici
                c.Size = new Size(252, 20);
                c.Location = new Point(position.X + 96, position.Y);
                tabPageOther.Controls.Add(c);

                // posunem nasledujici pozici
                position.Offset(0, 24);
            }
        }

        /// <summary>
        /// Rebuilds userGroups from the server's group list and binds it to the grid. Any failure
        /// is reported through ErrorForm with no owner window, and the list may then be partly
        /// filled.
        /// </summary>
        private void LoadGroups()
        {
            try
            {
                userGroups.Clear();
                // nactem jmena existujicich skupin
                OutlookItem[] groups = connection.GetGroups();
                
                foreach (OutlookItem group in groups)
                {
                    UserGroupItem item = new UserGroupItem(group);

                    // podivame se, zda tato polozka je vazana na aktualneho uzivatele (jen pokud nejde o nove vytvareneho uzivatele)
                    if ((UserItem != null) && (itemRelations.IsRelation(item.GUID, UserItem.ItemID)))
                    {
                        // nastavime checked policko
                        item.Checked = true;
                    }

                    // nemuzeme pridat skupinu vsichni (muze se ale odebrat)
                    if (item.GUID != "ae01d3bc-fa32-4334-8000-a2257e108cd1")
                        userGroups.Add(item);
                }

                grdGroups.DataSource = userGroups;

            }
            catch (Exception ex)
            {
                jalsaRen.Core.GUI.Forms.ErrorForm.DumpException(null, "Cannot load groups from the webservice", ex);
            }
        }

        /// <summary>
        /// Order matters. The Other tab is removed or populated before controls are read, because
        /// the loop below walks that tab's controls too. LoadGroups runs last, after the
        /// new-versus-existing branch. Any exception is reported, and the form stays open.
        /// </summary>
        private void UserDetail_Load(object sender, System.EventArgs e)
        {
            try
            {
                if ((settings == null) || (settings.AdditionalFields == null) || (settings.AdditionalFields.Length == 0))
                {
                    // skryjeme zalozku "Other"
                    tabMain.TabPages.Remove(tabPageOther);
                    Application.DoEvents();
                }
                else
                {
                    // vytvorime dalsi prvky pro zobrazeni a upravu atributu
                    this.CreateAdditionalFields();
                }

                if (UserItem == null)
                {
                    lblUserName1.Text = lblUserName3.Text = lblUserName4.Text = lblUserName2.Text = "";
                    // For a new user, only the combo boxes are loaded, so that their choice lists
                    // fill. There is no item to read values from.
                    foreach (Control c in tabPageOther.Controls)
                    {
                        var cmb = c as AdditionalComboBox;
                        if (cmb != null)
                        {
                            cmb.Load();
                        }
                    }
                }
                else
                {
                    // Controls are matched by type. IAdditionalField editors load themselves, and
                    // FieldTextBox or FieldMemoBox take the column named by their ColumnName. A
                    // null column leaves the designer text unchanged. Setting the first and last
                    // names fires their TextChanged handlers, which rebuild the header.
                    foreach (XtraTabPage tabPage in new[] { tabPageGeneral, tabPageOther })
                    {
                        foreach (Control c in tabPage.Controls)
                        {
                            if (c is IAdditionalField)
                            {
                                var ctrl = c as IAdditionalField;
                                ctrl.Load();
                            }

                            // userName
                            var textBox = c as FieldTextBox;
                            if (textBox != null)
                            {
                                if (UserItem[textBox.ColumnName] != null)
                                    c.Text = UserItem[textBox.ColumnName].ToString();
                            }

                            // note
                            var memo = c as FieldMemoBox;
                            if (memo != null)
                            {
                                if (UserItem[memo.ColumnName] != null)
                                    c.Text = UserItem[memo.ColumnName].ToString();
                            }
                        }                        
                    }                    

                    // The stored value must render as "True" or "False". A null column throws
                    // here, and the outer catch reports it.
                    chkActive.Checked = bool.Parse(UserItem["Active"].ToString());
                    // Recorded after the checkbox is set, so OKClicked compares against the loaded
                    // state.
                    _wasEnabled = chkActive.Checked;

                    // The item stores the last day of the previous run, and the editor shows the
                    // day after. A stored end on the 10th displays as the 11th. A non-DateTime
                    // value, such as DBNull, leaves the editor empty.
                    if (UserItem["Server_PhoneListAlgorithmEnd"] is DateTime)
                    {
                        dtPhoneListStart.DateTime = ((DateTime)UserItem["Server_PhoneListAlgorithmEnd"]).AddDays(1);
                    }
                    CreateLabel();
                }


                LoadGroups();

                tabMain.TabIndex = 0;
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(this, "Cannot load the user detail", ex);
            }


        }

        /// <summary>
        /// Returns true only when the item and all relation changes went through. Validation
        /// failures show a message and return false. Any exception is reported through ErrorForm
        /// and also returns false, even if the item itself was already saved.
        /// </summary>
        private bool SaveItem()
        {
            try
            {
                // pokud je vse vyplneno

                if (txtUserName.Text.Length == 0)
                {
                    MessageBox.Show(this, "User name can't be empty.", "jalsaRen Administration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                bool isNew = false;

                // pokud je objekt novy, jeste se musim podivat, jeslti jmeno uzivatele jiz neexistuje
                if (UserItem == null)
                {
                    // The duplicate check is case-insensitive across all users, so "anna" collides
                    // with "Anna". Existing users skip it, which lets a rename pass unchecked.
                    OutlookItem[] userItems = connection.GetUsers();

                    foreach (OutlookItem item in userItems)
                    {
                        if (string.Compare(item["UserName"] as string, txtUserName.Text, true) == 0)
                        {
                            MessageBox.Show(this, "Given user name already exists.", "jalsaRen Administrace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }

                    // heslo musi byt vyplneno
                    if (ChangedPassword == null)
                    {
                        MessageBox.Show(this, "Password can't be empty.", "jalsaRen Administrace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // The new item gets its parent folder and creation time here. Other columns
                    // are filled from the controls below.
                    UserItem = new OutlookItem();
                    UserItem.ParentID = "Users";
                    UserItem["ItemCreated"] = DateTime.Now;
                    isNew = true;                    
                }

                foreach (XtraTabPage tabPage in new[] { tabPageGeneral, tabPageOther })
                {
                    foreach (Control ctrl in tabPage.Controls)
                    {
                        if (ctrl is IAdditionalField)
                        {
                            var add = ctrl as IAdditionalField;
                            // Additional editors were given a null item in CreateAdditionalFields
                            // for a new user, so they are pointed at the fresh item before Save.
                            if (isNew)
                            {
                                add.UserItem = UserItem;
                            }
                            add.Save();
                        }

                        var textBox = ctrl as FieldTextBox;
                        if (textBox != null)
                        {
                            UserItem[textBox.ColumnName] = ctrl.Text;
                        }

                        var memo = ctrl as FieldMemoBox;
                        if (memo != null)
                        {
                            UserItem[memo.ColumnName] = ctrl.Text;
                        }
                    }
                }                

                UserItem["Active"] = chkActive.Checked;
                // FileAs takes the header text CreateLabel built, which is "First Last" with empty
                // parts omitted.
                UserItem["FileAs"] = lblUserName1.Text;

                // The version starts at 1 and then increments, so 3 becomes 4. The cast requires
                // the stored value to be a boxed int.
                if (UserItem["ItemVersion"] == null)
                    UserItem["ItemVersion"] = 1;
                else
                    UserItem["ItemVersion"] = (int)UserItem["ItemVersion"] + 1;
                UserItem["ItemChanged"] = DateTime.Now;

                // The password column is written only after a dialog confirmed a new one.
                // Otherwise the stored value is left as it was.
                if (ChangedPassword != null)
                    UserItem["Server_Password"] = ChangedPassword;
                // This is the inverse of the load step: the shown next start minus one day is
                // stored, so the 11th saves as the 10th. An empty editor writes DBNull.Value
                // through AddField with a DateTime type.
                if(dtPhoneListStart.Text != null && dtPhoneListStart.Text.Length > 0)
                {
                    UserItem["Server_PhoneListAlgorithmEnd"] = dtPhoneListStart.DateTime.AddDays(-1);
                }
                else
                {
                    UserItem.AddField("Server_PhoneListAlgorithmEnd", typeof(DateTime), DBNull.Value);
                }

                try
                {
                    connection.SaveItem(UserItem);
                }
                catch
                {
                    // A new item that never reached the server is dropped, so the next OK starts over.
                    if (isNew) UserItem = null;
                    throw;
                }

                // pokud se jedna o dalsiho uzivatele, provedeme kompletace voleb vztahu
                // nejdrive proberem vztah na skupiny
                string UserId = UserItem.ItemID;

                // Reconciles each grid row with the server. A checked row with no relation creates
                // one, and an unchecked row with a relation deletes it. Rows that already match
                // are left unchanged.
                for (int i = 0; i < userGroups.Count; i++)
                {
                    string groupId = userGroups[i].GUID;
                    bool selected = userGroups[i].Checked;

                    bool isRelation = itemRelations.IsRelation(groupId, UserId);

                    if ((selected) && (!isRelation))
                    {
                        // vytvorime vztah
                        itemRelations.CreateRelation(groupId, UserId, "GROUP", "Groups", "Users");
                    }

                    if (!selected)
                    {
                        if (isRelation)
                        {
                            itemRelations.DeleteRelation(groupId, UserId);
                        }
                    }
                }

                // A new user also gets a GENERAL relation to itself and a GROUP relation to the
                // hard-coded group excluded from the grid.
                if (isNew)
                {
                    // musime vytvorit vztah pro schranku uzivatele
                    itemRelations.CreateRelation(UserId, UserId, "GENERAL", "Users", "Users");

                    // vazba na skupinu "Vsichni"
                    itemRelations.CreateRelation("ae01d3bc-fa32-4334-8000-a2257e108cd1", UserId, "GROUP", "Groups", "Users");
                }


                return true;
            }
            catch (Exception ex)
            {
                ErrorForm.DumpException(this, "Cannot save the item.", ex);
                return false;
            }

        }

        /// <summary>
        /// The wait cursor is reset by OKClicked only when saving fails.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            OKClicked();
        }

        /// <summary>
        /// Shared by the OK button and the Return key. Activating a user who was not active is
        /// refused when the active count has already reached the licence count: 10 active users
        /// with 10 licences blocks it. A new user counts as activating while Active is checked.
        /// </summary>
        private void OKClicked()
        {
            if (chkActive.Checked && !_wasEnabled && (connection.GetNumberOfActiveUsers() >= connection.GetNumberLicences()))
            {
                MessageBox.Show("Number of active users exceeds number of licences", "jalsaRen Administration Application", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;

            }

            if (SaveItem())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Null until the password dialog is confirmed. SaveItem requires it for new users and
        /// otherwise writes it only when it is set.
        /// </summary>
        string ChangedPassword = null;
        private void btnSetPassword_Click(object sender, System.EventArgs e)
        {
            PasswordDialog pd = new PasswordDialog();

            // A cancelled dialog keeps any password chosen earlier.
            if (pd.ShowDialog(this) == DialogResult.OK)
            {
                ChangedPassword = pd.Password;
            }
        }

        /// <summary>
        /// Builds "First Last" from whichever parts are non-empty. Only "Anna" gives "Anna", and
        /// both empty gives an empty header and the title "jalsaRen Administration - ".
        /// </summary>
        private void CreateLabel()
        {
            string s = "";
            if ((txtFirstName != null) && (txtFirstName.Text.Length > 0))
                s = txtFirstName.Text;
            if ((txtFamilyName != null) && (txtFamilyName.Text.Length > 0))
            {
                if (s != "") s += " ";
                s += txtFamilyName.Text;
            }
            lblUserName1.Text = lblUserName3.Text = lblUserName4.Text = lblUserName2.Text = s;

            this.Text = "jalsaRen Administration - " + s;
        }

        private void txtFirstName_TextChanged(object sender, System.EventArgs e)
        {
            CreateLabel();
        }

        private void txtFamilyName_TextChanged(object sender, System.EventArgs e)
        {
            CreateLabel();
        }

        private void btnAddGroup_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Focuses a control chosen from tabMain.TabIndex: 0 gives the title, 1 the user name and 2
        /// the group grid. Any other value leaves focus where it is.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabMain.TabIndex)
            {
                case 0:
                    txtTitle.Focus();
                    break;
                case 1:
                    txtUserName.Focus();
                    break;
                case 2:
                    // groups

                    grdGroups.Focus();
                    break;
            }
        }

        /// <summary>
        /// Space toggles Checked on every selected row. Selected row handles are first mapped to
        /// data-source indices, because the view is sorted by group name and the handles differ
        /// from positions in userGroups. RefreshData then redraws the toggled checkboxes.
        /// </summary>
        private void grdGroups_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                List<int> selectedItems = new List<int>(gridView1.GetSelectedRows());
                List<int> checkedItems = new List<int>();
                if(selectedItems.Count > 0)
                {
                    foreach(int n in selectedItems)
                    {
                        checkedItems.Add(gridView1.GetDataSourceRowIndex(n));
                    }
                }

                if ((gridView1.GetSelectedRows() != null) && (gridView1.GetSelectedRows().Length > 0))
                {
                    for (int i = 0; i < userGroups.Count; i++)
                    {
                        if (checkedItems.Contains(i))
                            userGroups[i].Checked = !userGroups[i].Checked;
                    }
                }
                gridView1.RefreshData();
            }
        }

        private void chkActive_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void txtNote_Enter(object sender, EventArgs e)
        {
            _inNote = true;
        }

        private void txtNote_Leave(object sender, EventArgs e)
        {
            _inNote = false;
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before the focused control. Return submits
        /// unless the note has focus. Escape sets the Cancel result, which closes the form when it
        /// is shown modally.
        /// </summary>
        private void UserDetail_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                if (_inNote)
                    return;

                OKClicked();
            }
            else if(e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Shown fires once the form is visible, after Load has filled the controls, so the focus
        /// request takes effect.
        /// </summary>
        private void UserDetail_Shown(object sender, EventArgs e)
        {
            txtFirstName.Focus();
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDetail));
            this.txtUserName = new AdministrationPage.FieldTextBox();
            this.dividingLine9 = new AdministrationPage.DividingLine();
            this.txtNote = new AdministrationPage.FieldMemoBox();
            this.txtTitle = new AdministrationPage.FieldTextBox();
            this.txtFamilyName = new AdministrationPage.FieldTextBox();
            this.txtFirstName = new AdministrationPage.FieldTextBox();
            this.dividingLine1 = new AdministrationPage.DividingLine();
            this.btnAddGroup = new System.Windows.Forms.Button();
            this.dividingLine6 = new AdministrationPage.DividingLine();
            this.label7 = new System.Windows.Forms.Label();
            this.tabMain = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageGeneral = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnSetPassword = new DevExpress.XtraEditors.SimpleButton();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblUserName = new DevExpress.XtraEditors.LabelControl();
            this.lblLastName = new DevExpress.XtraEditors.LabelControl();
            this.lblFirstName = new DevExpress.XtraEditors.LabelControl();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.chkActive = new DevExpress.XtraEditors.CheckEdit();
            this.lblUserName1 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.tabPageUserGroups = new DevExpress.XtraTab.XtraTabPage();
            this.grdGroups = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblGroups = new DevExpress.XtraEditors.LabelControl();
            this.lblUserName4 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.tabPageOther = new DevExpress.XtraTab.XtraTabPage();
            this.lblUserName3 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit4 = new DevExpress.XtraEditors.PictureEdit();
            this.dividingLine3 = new AdministrationPage.DividingLine();
            this.tabPageAdvanced = new DevExpress.XtraTab.XtraTabPage();
            this.dtPhoneListStart = new DevExpress.XtraEditors.DateEdit();
            this.lblDate = new DevExpress.XtraEditors.LabelControl();
            this.lblUserName2 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit6 = new DevExpress.XtraEditors.PictureEdit();
            this.dividingLine5 = new AdministrationPage.DividingLine();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlMain = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit3 = new DevExpress.XtraEditors.PictureEdit();
            this.button1 = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.dividingLine2 = new AdministrationPage.DividingLine();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit5 = new DevExpress.XtraEditors.PictureEdit();
            this.dividingLine4 = new AdministrationPage.DividingLine();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFamilyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkActive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.tabPageUserGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            this.tabPageOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit4.Properties)).BeginInit();
            this.tabPageAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtPhoneListStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit5.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUserName
            // 
            this.txtUserName.ColumnName = "UserName";
            this.txtUserName.Location = new System.Drawing.Point(89, 193);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(264, 20);
            this.txtUserName.TabIndex = 4;
            // 
            // dividingLine9
            // 
            this.dividingLine9.Location = new System.Drawing.Point(7, 176);
            this.dividingLine9.Name = "dividingLine9";
            this.dividingLine9.Size = new System.Drawing.Size(466, 10);
            this.dividingLine9.TabIndex = 25;
            this.dividingLine9.TabStop = false;
            // 
            // txtNote
            // 
            this.txtNote.ColumnName = "Note";
            this.txtNote.Location = new System.Drawing.Point(3, 276);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(470, 122);
            this.txtNote.TabIndex = 6;
            this.txtNote.Leave += new System.EventHandler(this.txtNote_Leave);
            this.txtNote.Enter += new System.EventHandler(this.txtNote_Enter);
            // 
            // txtTitle
            // 
            this.txtTitle.ColumnName = "Prefix";
            this.txtTitle.Location = new System.Drawing.Point(89, 80);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(104, 20);
            this.txtTitle.TabIndex = 1;
            // 
            // txtFamilyName
            // 
            this.txtFamilyName.ColumnName = "LastName";
            this.txtFamilyName.Location = new System.Drawing.Point(89, 136);
            this.txtFamilyName.Name = "txtFamilyName";
            this.txtFamilyName.Size = new System.Drawing.Size(328, 20);
            this.txtFamilyName.TabIndex = 3;
            this.txtFamilyName.TextChanged += new System.EventHandler(this.txtFamilyName_TextChanged);
            // 
            // txtFirstName
            // 
            this.txtFirstName.ColumnName = "FirstName";
            this.txtFirstName.Location = new System.Drawing.Point(89, 108);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(328, 20);
            this.txtFirstName.TabIndex = 2;
            this.txtFirstName.TextChanged += new System.EventHandler(this.txtFirstName_TextChanged);
            // 
            // dividingLine1
            // 
            this.dividingLine1.Location = new System.Drawing.Point(7, 62);
            this.dividingLine1.Name = "dividingLine1";
            this.dividingLine1.Size = new System.Drawing.Size(466, 11);
            this.dividingLine1.TabIndex = 13;
            this.dividingLine1.TabStop = false;
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Location = new System.Drawing.Point(-2, 156);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(64, 25);
            this.btnAddGroup.TabIndex = 11;
            this.btnAddGroup.Text = "add";
            this.btnAddGroup.Visible = false;
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // dividingLine6
            // 
            this.dividingLine6.Location = new System.Drawing.Point(7, 62);
            this.dividingLine6.Name = "dividingLine6";
            this.dividingLine6.Size = new System.Drawing.Size(472, 11);
            this.dividingLine6.TabIndex = 14;
            this.dividingLine6.TabStop = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 23);
            this.label7.TabIndex = 0;
            // 
            // tabMain
            // 
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(5, 5);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedTabPage = this.tabPageGeneral;
            this.tabMain.Size = new System.Drawing.Size(482, 430);
            this.tabMain.TabIndex = 0;
            this.tabMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageGeneral,
            this.tabPageUserGroups,
            this.tabPageOther,
            this.tabPageAdvanced});
            this.tabMain.Text = "xtraTabControl1";
            this.tabMain.TabIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.labelControl1);
            this.tabPageGeneral.Controls.Add(this.txtNote);
            this.tabPageGeneral.Controls.Add(this.btnSetPassword);
            this.tabPageGeneral.Controls.Add(this.lblPassword);
            this.tabPageGeneral.Controls.Add(this.txtUserName);
            this.tabPageGeneral.Controls.Add(this.lblUserName);
            this.tabPageGeneral.Controls.Add(this.lblLastName);
            this.tabPageGeneral.Controls.Add(this.lblFirstName);
            this.tabPageGeneral.Controls.Add(this.lblTitle);
            this.tabPageGeneral.Controls.Add(this.chkActive);
            this.tabPageGeneral.Controls.Add(this.dividingLine9);
            this.tabPageGeneral.Controls.Add(this.lblUserName1);
            this.tabPageGeneral.Controls.Add(this.pictureEdit1);
            this.tabPageGeneral.Controls.Add(this.dividingLine1);
            this.tabPageGeneral.Controls.Add(this.txtTitle);
            this.tabPageGeneral.Controls.Add(this.txtFirstName);
            this.tabPageGeneral.Controls.Add(this.txtFamilyName);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(473, 399);
            this.tabPageGeneral.Text = "General";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 255);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(23, 13);
            this.labelControl1.TabIndex = 29;
            this.labelControl1.Text = "Note";
            // 
            // btnSetPassword
            // 
            this.btnSetPassword.Location = new System.Drawing.Point(89, 220);
            this.btnSetPassword.Name = "btnSetPassword";
            this.btnSetPassword.Size = new System.Drawing.Size(104, 24);
            this.btnSetPassword.TabIndex = 5;
            this.btnSetPassword.Text = "&Edit";
            this.btnSetPassword.Click += new System.EventHandler(this.btnSetPassword_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(6, 224);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(46, 13);
            this.lblPassword.TabIndex = 27;
            this.lblPassword.Text = "Password";
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(6, 193);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(51, 13);
            this.lblUserName.TabIndex = 26;
            this.lblUserName.Text = "User name";
            // 
            // lblLastName
            // 
            this.lblLastName.Location = new System.Drawing.Point(6, 138);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(49, 13);
            this.lblLastName.TabIndex = 16;
            this.lblLastName.Text = "Last name";
            // 
            // lblFirstName
            // 
            this.lblFirstName.Location = new System.Drawing.Point(6, 110);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(50, 13);
            this.lblFirstName.TabIndex = 15;
            this.lblFirstName.Text = "First name";
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(6, 80);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(20, 13);
            this.lblTitle.TabIndex = 14;
            this.lblTitle.Text = "Title";
            // 
            // chkActive
            // 
            this.chkActive.EditValue = true;
            this.chkActive.Location = new System.Drawing.Point(311, 20);
            this.chkActive.Name = "chkActive";
            this.chkActive.Properties.Appearance.Options.UseTextOptions = true;
            this.chkActive.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkActive.Properties.Caption = "Active";
            this.chkActive.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkActive.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkActive.Size = new System.Drawing.Size(106, 19);
            this.chkActive.TabIndex = 0;
            this.chkActive.CheckedChanged += new System.EventHandler(this.chkActive_CheckedChanged);
            // 
            // lblUserName1
            // 
            this.lblUserName1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblUserName1.Appearance.Options.UseFont = true;
            this.lblUserName1.Location = new System.Drawing.Point(89, 23);
            this.lblUserName1.Name = "lblUserName1";
            this.lblUserName1.Size = new System.Drawing.Size(78, 16);
            this.lblUserName1.TabIndex = 1;
            this.lblUserName1.Text = "lblUserName";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = resources.GetObject("pictureEdit1.EditValue");
            this.pictureEdit1.Location = new System.Drawing.Point(7, 15);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Size = new System.Drawing.Size(46, 41);
            this.pictureEdit1.TabIndex = 0;
            // 
            // tabPageUserGroups
            // 
            this.tabPageUserGroups.Controls.Add(this.grdGroups);
            this.tabPageUserGroups.Controls.Add(this.lblGroups);
            this.tabPageUserGroups.Controls.Add(this.lblUserName4);
            this.tabPageUserGroups.Controls.Add(this.pictureEdit2);
            this.tabPageUserGroups.Controls.Add(this.btnAddGroup);
            this.tabPageUserGroups.Controls.Add(this.dividingLine6);
            this.tabPageUserGroups.Name = "tabPageUserGroups";
            this.tabPageUserGroups.Size = new System.Drawing.Size(473, 399);
            this.tabPageUserGroups.Text = "User groups";
            // 
            // grdGroups
            // 
            this.grdGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdGroups.EmbeddedNavigator.Name = "";
            this.grdGroups.Location = new System.Drawing.Point(59, 82);
            this.grdGroups.MainView = this.gridView1;
            this.grdGroups.Name = "grdGroups";
            this.grdGroups.Size = new System.Drawing.Size(411, 314);
            this.grdGroups.TabIndex = 19;
            this.grdGroups.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdGroups.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdGroups_KeyUp);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3});
            this.gridView1.GridControl = this.grdGroups;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsNavigation.UseTabKey = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowColumnHeaders = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowVertLines = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn2, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Is in group";
            this.gridColumn1.FieldName = "Checked";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 20;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Group name";
            this.gridColumn2.FieldName = "GroupName";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 380;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "gridColumn3";
            this.gridColumn3.FieldName = "GUID";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // lblGroups
            // 
            this.lblGroups.Location = new System.Drawing.Point(5, 83);
            this.lblGroups.Name = "lblGroups";
            this.lblGroups.Size = new System.Drawing.Size(34, 13);
            this.lblGroups.TabIndex = 18;
            this.lblGroups.Text = "Groups";
            // 
            // lblUserName4
            // 
            this.lblUserName4.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblUserName4.Appearance.Options.UseFont = true;
            this.lblUserName4.Location = new System.Drawing.Point(89, 23);
            this.lblUserName4.Name = "lblUserName4";
            this.lblUserName4.Size = new System.Drawing.Size(85, 16);
            this.lblUserName4.TabIndex = 17;
            this.lblUserName4.Text = "labelControl2";
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.EditValue = resources.GetObject("pictureEdit2.EditValue");
            this.pictureEdit2.Location = new System.Drawing.Point(7, 15);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Size = new System.Drawing.Size(46, 41);
            this.pictureEdit2.TabIndex = 16;
            // 
            // tabPageOther
            // 
            this.tabPageOther.Controls.Add(this.lblUserName3);
            this.tabPageOther.Controls.Add(this.pictureEdit4);
            this.tabPageOther.Controls.Add(this.dividingLine3);
            this.tabPageOther.Name = "tabPageOther";
            this.tabPageOther.Size = new System.Drawing.Size(473, 399);
            this.tabPageOther.Text = "Other";
            // 
            // lblUserName3
            // 
            this.lblUserName3.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblUserName3.Appearance.Options.UseFont = true;
            this.lblUserName3.Location = new System.Drawing.Point(89, 23);
            this.lblUserName3.Name = "lblUserName3";
            this.lblUserName3.Size = new System.Drawing.Size(85, 16);
            this.lblUserName3.TabIndex = 20;
            this.lblUserName3.Text = "labelControl2";
            // 
            // pictureEdit4
            // 
            this.pictureEdit4.EditValue = resources.GetObject("pictureEdit4.EditValue");
            this.pictureEdit4.Location = new System.Drawing.Point(7, 15);
            this.pictureEdit4.Name = "pictureEdit4";
            this.pictureEdit4.Size = new System.Drawing.Size(46, 41);
            this.pictureEdit4.TabIndex = 19;
            // 
            // dividingLine3
            // 
            this.dividingLine3.Location = new System.Drawing.Point(7, 62);
            this.dividingLine3.Name = "dividingLine3";
            this.dividingLine3.Size = new System.Drawing.Size(472, 11);
            this.dividingLine3.TabIndex = 18;
            this.dividingLine3.TabStop = false;
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.Controls.Add(this.dtPhoneListStart);
            this.tabPageAdvanced.Controls.Add(this.lblDate);
            this.tabPageAdvanced.Controls.Add(this.lblUserName2);
            this.tabPageAdvanced.Controls.Add(this.pictureEdit6);
            this.tabPageAdvanced.Controls.Add(this.dividingLine5);
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.Size = new System.Drawing.Size(473, 399);
            this.tabPageAdvanced.Text = "Advanced";
            // 
            // dtPhoneListStart
            // 
            this.dtPhoneListStart.EditValue = null;
            this.dtPhoneListStart.Location = new System.Drawing.Point(131, 77);
            this.dtPhoneListStart.Name = "dtPhoneListStart";
            this.dtPhoneListStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtPhoneListStart.Size = new System.Drawing.Size(139, 20);
            this.dtPhoneListStart.TabIndex = 25;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(6, 80);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(97, 13);
            this.lblDate.TabIndex = 24;
            this.lblDate.Text = "PhoneList next start";
            // 
            // lblUserName2
            // 
            this.lblUserName2.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblUserName2.Appearance.Options.UseFont = true;
            this.lblUserName2.Location = new System.Drawing.Point(89, 23);
            this.lblUserName2.Name = "lblUserName2";
            this.lblUserName2.Size = new System.Drawing.Size(85, 16);
            this.lblUserName2.TabIndex = 23;
            this.lblUserName2.Text = "labelControl2";
            // 
            // pictureEdit6
            // 
            this.pictureEdit6.EditValue = resources.GetObject("pictureEdit6.EditValue");
            this.pictureEdit6.Location = new System.Drawing.Point(7, 15);
            this.pictureEdit6.Name = "pictureEdit6";
            this.pictureEdit6.Size = new System.Drawing.Size(46, 41);
            this.pictureEdit6.TabIndex = 22;
            // 
            // dividingLine5
            // 
            this.dividingLine5.Location = new System.Drawing.Point(7, 62);
            this.dividingLine5.Name = "dividingLine5";
            this.dividingLine5.Size = new System.Drawing.Size(472, 11);
            this.dividingLine5.TabIndex = 21;
            this.dividingLine5.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(324, 447);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(405, 447);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMain.Controls.Add(this.tabMain);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(5);
            this.pnlMain.Size = new System.Drawing.Size(492, 440);
            this.pnlMain.TabIndex = 13;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 77);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(34, 13);
            this.labelControl2.TabIndex = 18;
            this.labelControl2.Text = "Groups";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(89, 21);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(85, 16);
            this.labelControl3.TabIndex = 17;
            this.labelControl3.Text = "labelControl2";
            // 
            // pictureEdit3
            // 
            this.pictureEdit3.EditValue = resources.GetObject("pictureEdit3.EditValue");
            this.pictureEdit3.Location = new System.Drawing.Point(7, 14);
            this.pictureEdit3.Name = "pictureEdit3";
            this.pictureEdit3.Size = new System.Drawing.Size(46, 38);
            this.pictureEdit3.TabIndex = 16;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(-2, 145);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "add";
            this.button1.Visible = false;
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Location = new System.Drawing.Point(54, 75);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(419, 289);
            this.checkedListBox1.Sorted = true;
            this.checkedListBox1.TabIndex = 1;
            // 
            // dividingLine2
            // 
            this.dividingLine2.Location = new System.Drawing.Point(7, 58);
            this.dividingLine2.Name = "dividingLine2";
            this.dividingLine2.Size = new System.Drawing.Size(472, 10);
            this.dividingLine2.TabIndex = 14;
            this.dividingLine2.TabStop = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Location = new System.Drawing.Point(89, 23);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(85, 16);
            this.labelControl4.TabIndex = 20;
            this.labelControl4.Text = "labelControl2";
            // 
            // pictureEdit5
            // 
            this.pictureEdit5.EditValue = resources.GetObject("pictureEdit5.EditValue");
            this.pictureEdit5.Location = new System.Drawing.Point(7, 15);
            this.pictureEdit5.Name = "pictureEdit5";
            this.pictureEdit5.Size = new System.Drawing.Size(46, 41);
            this.pictureEdit5.TabIndex = 19;
            // 
            // dividingLine4
            // 
            this.dividingLine4.Location = new System.Drawing.Point(7, 62);
            this.dividingLine4.Name = "dividingLine4";
            this.dividingLine4.Size = new System.Drawing.Size(472, 11);
            this.dividingLine4.TabIndex = 18;
            this.dividingLine4.TabStop = false;
            // 
            // UserDetail
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(492, 481);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserDetail";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User";
            this.Load += new System.EventHandler(this.UserDetail_Load);
            this.Shown += new System.EventHandler(this.UserDetail_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserDetail_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNote.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFamilyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkActive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.tabPageUserGroups.ResumeLayout(false);
            this.tabPageUserGroups.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            this.tabPageOther.ResumeLayout(false);
            this.tabPageOther.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit4.Properties)).EndInit();
            this.tabPageAdvanced.ResumeLayout(false);
            this.tabPageAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtPhoneListStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit5.Properties)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
