/*
 * A dialog that creates a new workflow from a name, a module (Projects, Documents or Other) and,
 * for the first two modules, an enum value used as its type. On load it collects the existing enum
 * type names and fills the type combo with project types; changing the module reloads or clears
 * that combo. OK runs the checks, saves a new enum type under "EnumTypes", then a model under
 * "Models" that points to it. When the model saves, it is exposed through CreatedWorkFlowItem and
 * ModelGUID, and the dialog always closes with OK once the enum type is written. The constructor
 * must supply the connection, because every load and save goes through it.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using jalsaRen.Core.DataInterface;
using AdministrationPage;


namespace WorkflowPage {
  public class NewWorkflow : DevExpress.XtraEditors.XtraForm {

    // Constants
    private const string PROJECT_TYPE_ENUM_NAME = "ProjectType";
    private const string DOCUMENT_TYPE_ENUM_NAME = "DocumentType";

    // Public Members
    public jalsaRenWSManagementStore Connection;

    // Private Members
    private OutlookItem _createdWorkflowItem;
    /// <summary>
    /// Only the keys matter here (values stay null); StringDictionary lowercases keys, so "Review"
    /// and "review" count as the same existing name.
    /// </summary>
    private StringDictionary _enumNames = new StringDictionary();
    /// <summary>
    /// Set in SaveNewStates from the new model's ItemID right after the model object is built.
    /// </summary>
    private string _modelGUID;
    #region UI Stuff
    private DevExpress.XtraEditors.SimpleButton btnOk;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private System.ComponentModel.Container components = null;
    private Office.Windows.Controls.Editors.GroupControl gbxDetails;
    private DevExpress.XtraEditors.ComboBoxEdit cboModule;
    private DevExpress.XtraEditors.LabelControl lblModule;
    private DevExpress.XtraEditors.TextEdit txtName;
    private DevExpress.XtraEditors.LabelControl lblName;
    private DevExpress.XtraEditors.ComboBoxEdit cboType;
    private DevExpress.XtraEditors.LabelControl lblType;
    #endregion

    public string ModelGUID {
      get {return _modelGUID;}
      set {_modelGUID = value;}
    }

    public NewWorkflow(jalsaRenWSManagementStore connection) {
      // This call is required by the Windows Form Designer.
      InitializeComponent();
      // Kept public so every later query and save in this dialog uses this store.
      Connection = connection;
    }

    /// <summary>
    /// Holds the saved model; stays null if the dialog is cancelled or the model save returns
    /// false.
    /// </summary>
    public OutlookItem CreatedWorkFlowItem {
      get {
        return _createdWorkflowItem;
      }
      set {
        _createdWorkflowItem = value;
      }
    }

    /// <summary>
    /// Reads every EnumTypes row once; null names are skipped, and the duplicate check is needed
    /// because StringDictionary.Add throws on a key it already holds.
    /// </summary>
    private void LoadAvailableStates() {
      OutlookItem[] nameItems;
      nameItems = Connection.SearchItems(new string[] {"ItemGUID", "EnumName"}, null, "EnumTypes");

      string name = null;
      foreach (OutlookItem nameItem in nameItems) {
        name = nameItem["EnumName"] as string;
        if (name != null && !_enumNames.ContainsKey(name)) {
          _enumNames.Add(name, null);
        }
      }
    }
    
    /// <summary>
    /// Checks run in order (name present, type free or required, name unique); each failure shows a
    /// message and returns, leaving the dialog open for correction.
    /// </summary>
    private void SaveNewStates() {
      // check to see if they entered a name
      if (txtName.Text.Length < 1) {
        MessageBox.Show("Please enter workflow name", "jalsaRen Administration", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }

      // if selected type, check if it's used already
      if (IsTypeSelected) {
          // The combo listed only unused values when it was filled, so this repeats the check at
          // save time; a value can back only one workflow.
          if (Connection.IsEnumValueUsedInWorkflow(((EnumValueItem)cboType.SelectedItem).ItemID)) {
            MessageBox.Show("This type is already used on workflow. This item cannot be saved", 
              AdministrationPage.AdministrationPage.APPLICATION_TITLE,
              MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
          }
      } else {
        // Reached when no type is chosen: Projects and Documents require one, Other does not.
        if (cboModule.SelectedItem.ToString() == "Projects"
          || cboModule.SelectedItem.ToString() == "Documents") {
          if (cboType.SelectedItem == null) {
            MessageBox.Show("You have to select enum type for this module. This item cannot be saved",
              AdministrationPage.AdministrationPage.APPLICATION_TITLE,
              MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
          }
        }
      }
      
      string name = txtName.Text;
      // Case-insensitive because of the StringDictionary keys.
      if (_enumNames.ContainsKey(name)) {
        MessageBox.Show(String.Format("Enumeration with name {0} already exists, please choose another name!", name), 
          "jalsaRen Administration", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }

      // The enum type is saved first because the model stores its ItemID in EnumTypeGUID; if this
      // save fails nothing else is written.
      OutlookItem enumType;
      enumType = new OutlookItem();
      enumType["EnumName"] = name;
      enumType["ItemVersion"] = 1;
      enumType.ParentID = "EnumTypes";
      if (!Connection.SaveItem(enumType)) {
        MessageBox.Show("Enumeration could not be saved. This item cannot be saved",
          AdministrationPage.AdministrationPage.APPLICATION_TITLE,
          MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }

      // create model
      OutlookItem model;
      model = new OutlookItem();
      model["EnumTypeGUID"] = enumType.ItemID;
      model["ItemVersion"] = 1;
      model.ParentID = "Models";
      ModelGUID = model.ItemID;

      // set FileAs for describing type
      if (IsTypeSelected) {
        model["ParentType"] = ((EnumValueItem)cboType.SelectedItem).ItemID;  
        model["FileAs"] = string.Format("ET-{0}, PT-{1}", name, ((EnumValueItem)cboType.SelectedItem).Name);
      }
      if(Connection.SaveItem(model)) {
        CreatedWorkFlowItem = model;
      }
      this.Cursor = Cursors.WaitCursor;
      // Callers read CreatedWorkFlowItem and ModelGUID after ShowDialog returns OK.
      DialogResult = DialogResult.OK;
      Close();
    }
    
    #region UI Stuff
    /// <summary>
    /// Names load first; the combo starts with project types because cboModule's initial value is
    /// "Projects".
    /// </summary>
    private void NewWorkflow_Load(object sender, System.EventArgs e) {
      LoadAvailableStates();
      LoadTypeCombo(PROJECT_TYPE_ENUM_NAME);
    }
    
    private void btnOk_Click(object sender, System.EventArgs e) {
      SaveNewStates();
    }

    private void cboModule_SelectedIndexChanged(object sender, System.EventArgs e) {
      try {
        this.Cursor = Cursors.WaitCursor;
        // The type row is hidden only for Other, whose branch below also empties the combo.
        cboType.Visible = lblType.Visible = cboModule.SelectedItem.ToString() != "Other";
        if (cboModule.SelectedItem.ToString() == "Projects") {
          LoadTypeCombo(PROJECT_TYPE_ENUM_NAME);
        } else if (cboModule.SelectedItem.ToString() == "Documents") {
          LoadTypeCombo(DOCUMENT_TYPE_ENUM_NAME);
        } else {
          cboType.Text = string.Empty;
          cboType.Properties.Items.Clear();
        }
      } finally {
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Clears the combo, then adds an EnumValueItem for each value of the named enum type not yet
    /// used in a workflow, one server check per value; an unknown type or one with no values leaves
    /// it empty.
    /// </summary>
    private void LoadTypeCombo(string enumTypeName) {            
      cboType.Text = string.Empty;
      cboType.Properties.Items.Clear();

      OutlookItem enumTypeItem;
      enumTypeItem = Connection.GetEnumTypeItemByName(enumTypeName);
      
      if (enumTypeItem != null) {
        OutlookItem[] enumValueItems;
        enumValueItems = Connection.GetEnumValuesByEnumType(enumTypeItem);
        if (enumValueItems != null && enumValueItems.Length > 0) {
          foreach (OutlookItem enumItem in enumValueItems) {
            if (!Connection.IsEnumValueUsedInWorkflow(enumItem.ItemID)) {
              cboType.Properties.Items.Add(new EnumValueItem(enumItem));
            }
          }
        }
      }
    }

    private bool IsTypeSelected {
      get {
        // A selected item whose text is empty counts as no type.
        return cboType.SelectedItem != null 
          && !string.IsNullOrEmpty(cboType.SelectedItem.ToString());
      }
    }

    #region Dispose
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion
    #region Windows Form Designer generated code
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewWorkflow));
      this.btnOk = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.gbxDetails = new Office.Windows.Controls.Editors.GroupControl();
      this.cboType = new DevExpress.XtraEditors.ComboBoxEdit();
      this.lblType = new DevExpress.XtraEditors.LabelControl();
      this.cboModule = new DevExpress.XtraEditors.ComboBoxEdit();
      this.lblModule = new DevExpress.XtraEditors.LabelControl();
      this.txtName = new DevExpress.XtraEditors.TextEdit();
      this.lblName = new DevExpress.XtraEditors.LabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.gbxDetails)).BeginInit();
      this.gbxDetails.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cboType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cboModule.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Location = new System.Drawing.Point(240, 127);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(80, 25);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "OK";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(326, 127);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(80, 25);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "Cancel";
      // 
      // gbxDetails
      // 
      this.gbxDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.gbxDetails.Controls.Add(this.cboType);
      this.gbxDetails.Controls.Add(this.lblType);
      this.gbxDetails.Controls.Add(this.cboModule);
      this.gbxDetails.Controls.Add(this.lblModule);
      this.gbxDetails.Controls.Add(this.txtName);
      this.gbxDetails.Controls.Add(this.lblName);
      this.gbxDetails.Location = new System.Drawing.Point(12, 12);
      this.gbxDetails.Name = "gbxDetails";
      this.gbxDetails.Size = new System.Drawing.Size(394, 109);
      this.gbxDetails.TabIndex = 14;
      this.gbxDetails.Text = "Workflow details";
      // 
      // cboType
      // 
      this.cboType.Location = new System.Drawing.Point(99, 75);
      this.cboType.Name = "cboType";
      this.cboType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cboType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cboType.Size = new System.Drawing.Size(123, 20);
      this.cboType.TabIndex = 6;
      // 
      // lblType
      // 
      this.lblType.Location = new System.Drawing.Point(10, 78);
      this.lblType.Name = "lblType";
      this.lblType.Size = new System.Drawing.Size(24, 13);
      this.lblType.TabIndex = 5;
      this.lblType.Text = "Type";
      // 
      // cboModule
      // 
      this.cboModule.EditValue = "Projects";
      this.cboModule.Location = new System.Drawing.Point(99, 49);
      this.cboModule.Name = "cboModule";
      this.cboModule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cboModule.Properties.Items.AddRange(new object[] {
            "Projects",
            "Documents",
            "Other"});
      this.cboModule.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cboModule.Size = new System.Drawing.Size(123, 20);
      this.cboModule.TabIndex = 4;
      this.cboModule.SelectedIndexChanged += new System.EventHandler(this.cboModule_SelectedIndexChanged);
      // 
      // lblModule
      // 
      this.lblModule.Location = new System.Drawing.Point(10, 52);
      this.lblModule.Name = "lblModule";
      this.lblModule.Size = new System.Drawing.Size(34, 13);
      this.lblModule.TabIndex = 3;
      this.lblModule.Text = "Module";
      // 
      // txtName
      // 
      this.txtName.EditValue = "";
      this.txtName.Location = new System.Drawing.Point(99, 23);
      this.txtName.Name = "txtName";
      this.txtName.Size = new System.Drawing.Size(292, 20);
      this.txtName.TabIndex = 2;
      // 
      // lblName
      // 
      this.lblName.Location = new System.Drawing.Point(10, 26);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(74, 13);
      this.lblName.TabIndex = 1;
      this.lblName.Text = "Workflow name";
      // 
      // NewWorkflow
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(418, 164);
      this.Controls.Add(this.gbxDetails);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "NewWorkflow";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Create new workflow";
      this.Load += new System.EventHandler(this.NewWorkflow_Load);
      ((System.ComponentModel.ISupportInitialize)(this.gbxDetails)).EndInit();
      this.gbxDetails.ResumeLayout(false);
      this.gbxDetails.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cboType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cboModule.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
  /// <summary>
  /// Wraps an item so a combo shows its EnumName; ToString gives null when that field is missing or
  /// not a string.
  /// </summary>
  public class ComboEnumItem {
    public OutlookItem Item;
    public ComboEnumItem(OutlookItem item) {
      Item = item;
    }
    public override string ToString() {
      return Item["EnumName"] as string;
    }
  }
} 
