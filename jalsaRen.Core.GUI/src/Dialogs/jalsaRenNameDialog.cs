/*
 * Shows a modal name editor for a prefix, a first, middle and last name, and a suffix, tied to the
 * jalsaRenNameBox that opened it. The constructor points each editor at that box's field names. On
 * Load, each editor is set up against the item store, the data item and the parent detail form,
 * then filled from the box's current values. OK closes with DialogResult.OK only after every
 * control validates. The caller then reads the public properties, which give null for any editor
 * whose permission is Disabled. Container state such as new-item, locked and loading comes
 * straight from the parent detail form.
 */
#region Headers

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;

#endregion

namespace jalsaRen.Core.GUI.Dialogs
{
  /// <summary>
  /// Modal dialog editing the name parts bound to a jalsaRenNameBox. The caller reads the results
  /// from the public properties after an OK result.
  /// </summary>
  [ToolboxItem(false)]
  public class jalsaRenNameDialog : OutlookDialog, IOutlookItemContainer, IDataItemContainer, IOutlookDialog, IIndexableDataItem, IItemIdentificator, ISkipChildControls
  {
    #region Constructor

    /// <summary>
    /// All five arguments are required. The Field assignments below replace the designer's field
    /// names ("PrefixEn", "FirstName" and so on) with the ones the related name box uses.
    /// </summary>
    public jalsaRenNameDialog(IUserLicenseLocalItemStore itemStore, IFormManager formManager, IDataItemDetailForm parentOutlookForm, jalsaRenNameBox relatedNameBox, OutlookItem outlookItem)
      : base(itemStore, formManager)
    {
      if (itemStore == null)
        throw new ArgumentNullException("itemStore");
      if (formManager == null)
        throw new ArgumentNullException("formManager");
      if (parentOutlookForm == null)
        throw new ArgumentNullException("parentOutlookForm");
      if (relatedNameBox == null)
        throw new ArgumentNullException("relatedNameBox");
      if (outlookItem == null)
        throw new ArgumentNullException("outlookItem");

      // This must come first, because the editors used below are only created here.
      InitializeComponent();

      this.relatedNameBox = relatedNameBox;
      DataItem = outlookItem;
      ParentItemDetailForm = parentOutlookForm;

      //Set control fields
      cboePrefixEn.Field = relatedNameBox.FieldPrefix;
      cboeSuffixEn.Field = relatedNameBox.FieldSuffix;
      tbxFirstName.Field = relatedNameBox.FieldFirstName;
      tbxMiddleName.Field = relatedNameBox.FieldMiddleName;
      tbxLastName.Field = relatedNameBox.FieldLastName;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Yields null when the prefix combo is Disabled, so the caller can tell "not editable" apart
    /// from "no prefix chosen".
    /// </summary>
    public Guid? PrefixGuid
    {
      get
      {
        if (cboePrefixEn.Permission == ControlPermissionType.Disabled)
          return null;
        // The as-cast yields null for a null key or for any key that is not a Guid, instead of
        // throwing.
        return cboePrefixEn.SelectedKey as Guid?;
      }
    }

    public Guid? SuffixGuid
    {
      get
      {
        if (cboeSuffixEn.Permission == ControlPermissionType.Disabled)
          return null;
        return cboeSuffixEn.SelectedKey as Guid?;
      }
    }


    /// <summary>
    /// Like the other name properties, this gives null when the editor is Disabled and its string
    /// value otherwise.
    /// </summary>
    public string FirstName
    {
      get { return GetControlTextByPermission(tbxFirstName); }
    }

    public string MiddleName
    {
      get { return GetControlTextByPermission(tbxMiddleName); }
    }

    public string LastName
    {
      get { return GetControlTextByPermission(tbxLastName); }
    }

    /// <summary>
    /// Gives the combo's text, while PrefixGuid gives its selected key.
    /// </summary>
    public string PrefixName
    {
      get { return GetControlTextByPermission(cboePrefixEn); }
    }

    public string SuffixName
    {
      get { return GetControlTextByPermission(cboeSuffixEn); }
    }

    #endregion

    #region IDataItemContainer

    /// <summary>
    /// The dialog has no relations control, so this member always throws.
    /// </summary>
    public IRelationsControl RelationsControl
    {
      get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// ItemGuid and FolderName come from the OutlookItem passed to the constructor.
    /// </summary>
    public Guid ItemGuid
    {
      get { return DataItem.ItemGuid; }
    }


    public string FolderName
    {
      get { return DataItem.FolderName; }
    }

    public OutlookItem DataItem { get; }

    public IDataItemDetailForm ParentItemDetailForm { get; }

    /// <summary>
    /// These flags are read from the parent form, so the dialog's controls behave as that form's
    /// own controls do.
    /// </summary>
    public bool IsNewItem
    {
      get { return ParentItemDetailForm.IsNewItem; }
    }

    public bool DataItemCreated
    {
      get { return ParentItemDetailForm.DataItemCreated; }
    }

    public bool IsLoadingControls
    {
      get { return ParentItemDetailForm.IsLoadingControls; }
    }

    public bool IsFormLocked
    {
      get { return ParentItemDetailForm.IsFormLocked; }
    }

    #endregion

    #region Overriding Methods

    #region Dialog Events

    /// <summary>
    /// If validation fails, the dialog stays open with no result set. An exception is shown through
    /// ErrorForm, and the dialog also stays open.
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e)
    {
      try
      {
        //Validate dialog controls
        if (!ValidateDialog())
          return;

        DialogResult = DialogResult.OK;
        Close();
      }
      catch (Exception ex)
      {
        ErrorForm.DumpException(this, "Cannot save items in jalsaRenNameDialog.", ex);
      }
    }

    //Dialog loaded event
    private void OnLoad(object sender, System.EventArgs e)
    {
      // Focus goes to the first name after the try block, so it is set even when loading failed.
      try
      {
        Text = GetFormResourceString("FullName"); /*It's a resource file string key*/

        //Load items
        LoadItem();
      }
      catch (Exception ex)
      {
        ErrorForm.DumpException(
          this,
          "Cannot load item in jalsaRenNameDialog.",
          ex);
      }

      //Set focus
      tbxFirstName.Focus();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Controls load one after another. An exception in any one skips the rest and is reported by
    /// OnLoad.
    /// </summary>
    private void LoadItem()
    {
      LoadControl(tbxFirstName, relatedNameBox.FirstName);
      LoadControl(tbxLastName, relatedNameBox.LastName);
      LoadControl(tbxMiddleName, relatedNameBox.MiddleName);

      // The combos receive Guid keys, the same kind of value that PrefixGuid and SuffixGuid read
      // back.
      LoadControl(cboePrefixEn, relatedNameBox.PrefixGuid);
      LoadControl(cboeSuffixEn, relatedNameBox.SuffixGuid);
    }

    /// <summary>
    ///   Inits control and sets the value of the control
    /// </summary>
    /// <param name="control">Control to fill with the value</param>
    /// <param name="value">Value to set</param>
    private void LoadControl(IOutlookControl control, object value)
    {
      if (control == null) return;
      // The control is bound to this dialog and the parent form before LoadControl applies fields
      // and formulas.
      control.InitializeOutlookControl(ItemStore, this, ParentItemDetailForm);

      //Initialize control's properties, fields and formulas
      control.LoadControl(ItemStore, DataItem, ParentItemDetailForm.IsNewItem, false);

      //If parent form is locked, lock this control as well
      if (ParentItemDetailForm.IsFormLocked)
      {
        // On a locked parent every control must derive from BaseEdit. Otherwise the exception ends
        // loading for this and all later controls.
        var baseEditControl = control as BaseEdit;
        if (baseEditControl == null)
          throw new InvalidOperationException("Control is expected to be BaseEdit descendant");
        baseEditControl.ReadOnly = true;
      }

      //Set initial value to control
      if (value == null && ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty)
        return;
      // For a new item a null value is skipped, so the initial or default value set by LoadControl
      // stays. For an existing item null is written, which clears the control.
      control.SetControlValue(value);
    }

    /// <summary>
    ///   Validates dialog controls
    /// </summary>
    /// <returns></returns>
    private bool ValidateDialog()
    {
      return OnValidateControls();
    }

    /// <summary>
    ///   Validates controls
    /// </summary>
    private bool OnValidateControls()
    {
      // All of the dialog's controls are checked against the item store. The result decides
      // whether OK closes the dialog.
      return ControlValidationHelper.ValidateControls(this, ItemStore, true);
    }

    #endregion

    //ICON
    #region Protected Methods

    protected override Icon GetWindowIcon()
    {
      // The window is given no icon.
      return null;
    }

    #endregion

    #endregion

    /// <summary>
    /// The source of the field names and starting values. The dialog only reads it; writing the
    /// results back is left to the caller.
    /// </summary>
    private readonly jalsaRenNameBox relatedNameBox;

    /// <summary>
    ///   Gets string value of  Control if his permission is different as NotUsed
    /// </summary>
    /// <param name="control"></param>
    /// <returns></returns>
    private string GetControlTextByPermission(IOutlookControl control)
    {
      // Disabled yields null rather than an empty string, so "not editable" is kept apart from
      // "left blank".
      if (control.Permission == ControlPermissionType.Disabled)
        return null;

      return control.GetStringValue();
    }

    /// <summary>
    /// Field-based value access is not supported. Callers read the typed properties instead.
    /// </summary>
    public void SetControlValue(string field, object value, bool preventValueChanged)
    {
      throw new NotSupportedException();
    }

    public object GetControlValue(string field)
    {
      throw new NotSupportedException();
    }

    public object this[string fieldName]
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    public AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator
    {
      get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// The container interface sees the form's own top-level Controls collection.
    /// </summary>
    Control.ControlCollection IDataItemContainer.Controls
    {
      get
      {
        return Controls;
      }
    }

    /// <summary>
    /// Always true.
    /// </summary>
    public bool SkipChildControls
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Matches the parent's IsNewItem. LoadControl uses it to keep defaults when the starting value
    /// is null.
    /// </summary>
    public bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty
    {
      get
      {
        return ParentItemDetailForm.IsNewItem; ;
      }
    }

    #region Designer

    private PrintableLangButton btnCancel;
    private jalsaRenEnumComboBox cboeSuffixEn;
    private jalsaRenEnumComboBox cboePrefixEn;
    private jalsaRenTextBox tbxLastName;
    private jalsaRenTextBox tbxMiddleName;
    private jalsaRenTextBox tbxFirstName;
    private LayoutControl layoutControl;
    private PrintableLangLayoutControlGroup layoutControlGroup1;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem cboeSuffixEnitem;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem cboePrefixEnitem;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem tbxLastNameitem;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem tbxMiddleNameitem;
    private jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem tbxFirstNameitem;
    private EmptySpaceItem emptySpaceItem1;
    private EmptySpaceItem emptySpaceItem2;
    private EmptySpaceItem emptySpaceItem4;
    private LayoutControlItem layoutControlItem6;
    private EmptySpaceItem emptySpaceItem5;
    private LayoutControlItem layoutControlItem7;
    private PrintableLangButton btnOK;

    /// <summary>
    /// Designer layout. Every BeginInit and SuspendLayout here is paired with an EndInit or
    /// ResumeLayout at the end. Only OK has a Click handler. Cancel closes through its
    /// DialogResult, and AcceptButton and CancelButton map Enter and Esc to these two buttons. Tab
    /// order runs prefix, first, middle, last, suffix.
    /// </summary>
    private void InitializeComponent()
    {
      btnCancel = new PrintableLangButton();
      layoutControl = new LayoutControl();
      btnOK = new PrintableLangButton();
      cboeSuffixEn = new jalsaRenEnumComboBox();
      cboePrefixEn = new jalsaRenEnumComboBox();
      tbxLastName = new jalsaRenTextBox();
      tbxMiddleName = new jalsaRenTextBox();
      tbxFirstName = new jalsaRenTextBox();
      layoutControlGroup1 = new PrintableLangLayoutControlGroup();
      cboeSuffixEnitem = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
      cboePrefixEnitem = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
      tbxLastNameitem = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
      tbxMiddleNameitem = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
      tbxFirstNameitem = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
      emptySpaceItem1 = new EmptySpaceItem();
      emptySpaceItem2 = new EmptySpaceItem();
      emptySpaceItem4 = new EmptySpaceItem();
      layoutControlItem6 = new LayoutControlItem();
      emptySpaceItem5 = new EmptySpaceItem();
      layoutControlItem7 = new LayoutControlItem();
      ((ISupportInitialize)(layoutControl)).BeginInit();
      layoutControl.SuspendLayout();
      ((ISupportInitialize)(tbxLastName.Properties)).BeginInit();
      ((ISupportInitialize)(tbxMiddleName.Properties)).BeginInit();
      ((ISupportInitialize)(tbxFirstName.Properties)).BeginInit();
      ((ISupportInitialize)(layoutControlGroup1)).BeginInit();
      ((ISupportInitialize)(cboeSuffixEnitem)).BeginInit();
      ((ISupportInitialize)(cboePrefixEnitem)).BeginInit();
      ((ISupportInitialize)(tbxLastNameitem)).BeginInit();
      ((ISupportInitialize)(tbxMiddleNameitem)).BeginInit();
      ((ISupportInitialize)(tbxFirstNameitem)).BeginInit();
      ((ISupportInitialize)(emptySpaceItem1)).BeginInit();
      ((ISupportInitialize)(emptySpaceItem2)).BeginInit();
      ((ISupportInitialize)(emptySpaceItem4)).BeginInit();
      ((ISupportInitialize)(layoutControlItem6)).BeginInit();
      ((ISupportInitialize)(emptySpaceItem5)).BeginInit();
      ((ISupportInitialize)(layoutControlItem7)).BeginInit();
      SuspendLayout();
      //
      // btnCancel
      //
      btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Location = new Point(304, 146);
      btnCancel.MinimumSize = new Size(0, 23);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new Size(75, 23);
      btnCancel.StyleController = layoutControl;
      btnCancel.TabIndex = 2;
      btnCancel.Text = "Cancel";
      btnCancel.Translate = "Cancel";
      //
      // layoutControl
      //
      layoutControl.AllowCustomization = false;
      layoutControl.AutoSize = true;
      layoutControl.AutoSizeMode = AutoSizeMode.GrowOnly;
      layoutControl.Controls.Add(btnOK);
      layoutControl.Controls.Add(btnCancel);
      layoutControl.Controls.Add(cboeSuffixEn);
      layoutControl.Controls.Add(cboePrefixEn);
      layoutControl.Controls.Add(tbxLastName);
      layoutControl.Controls.Add(tbxMiddleName);
      layoutControl.Controls.Add(tbxFirstName);
      layoutControl.Dock = DockStyle.Fill;
      layoutControl.Location = new Point(0, 0);
      layoutControl.Name = "layoutControl";
      layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(877, 192, 250, 350);
      layoutControl.OptionsView.UseParentAutoScaleFactor = true;
      layoutControl.Root = layoutControlGroup1;
      layoutControl.Size = new Size(393, 183);
      layoutControl.TabIndex = 0;
      //
      // btnOK
      //
      btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnOK.Location = new Point(225, 146);
      btnOK.MinimumSize = new Size(0, 23);
      btnOK.Name = "btnOK";
      btnOK.Size = new Size(75, 23);
      btnOK.StyleController = layoutControl;
      btnOK.TabIndex = 1;
      btnOK.Text = "OK";
      btnOK.Translate = "OK";
      btnOK.Click += new EventHandler(btnOK_Click);
      //
      // cboeSuffixEn
      //
      cboeSuffixEn.EnumType = "SuffixType";
      cboeSuffixEn.Field = "SuffixEn";
      cboeSuffixEn.Location = new Point(83, 110);
      cboeSuffixEn.MinimumSize = new Size(60, 20);
      cboeSuffixEn.Name = "cboeSuffixEn";
      cboeSuffixEn.Size = new Size(111, 20);
      cboeSuffixEn.StyleController = layoutControl;
      cboeSuffixEn.TabIndex = 4;
      //
      // cboePrefixEn
      //
      cboePrefixEn.EnumType = "PrefixType";
      cboePrefixEn.Field = "PrefixEn";
      cboePrefixEn.Location = new Point(83, 14);
      cboePrefixEn.MinimumSize = new Size(60, 20);
      cboePrefixEn.Name = "cboePrefixEn";
      cboePrefixEn.Size = new Size(111, 20);
      cboePrefixEn.StyleController = layoutControl;
      cboePrefixEn.TabIndex = 0;
      //
      // tbxLastName
      //
      tbxLastName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbxLastName.EditValue = "";
      tbxLastName.Field = "LastName";
      tbxLastName.Location = new Point(83, 86);
      tbxLastName.MinimumSize = new Size(60, 20);
      tbxLastName.Name = "tbxLastName";
      tbxLastName.Properties.MaxLength = 256;
      tbxLastName.Size = new Size(296, 20);
      tbxLastName.StyleController = layoutControl;
      tbxLastName.TabIndex = 3;
      //
      // tbxMiddleName
      //
      tbxMiddleName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbxMiddleName.EditValue = "";
      tbxMiddleName.Field = "MiddleName";
      tbxMiddleName.Location = new Point(83, 62);
      tbxMiddleName.MinimumSize = new Size(60, 20);
      tbxMiddleName.Name = "tbxMiddleName";
      tbxMiddleName.Properties.MaxLength = 256;
      tbxMiddleName.Size = new Size(296, 20);
      tbxMiddleName.StyleController = layoutControl;
      tbxMiddleName.TabIndex = 2;
      //
      // tbxFirstName
      //
      tbxFirstName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tbxFirstName.EditValue = "";
      tbxFirstName.Field = "FirstName";
      tbxFirstName.Location = new Point(83, 38);
      tbxFirstName.MinimumSize = new Size(60, 20);
      tbxFirstName.Name = "tbxFirstName";
      tbxFirstName.Properties.MaxLength = 256;
      tbxFirstName.Size = new Size(296, 20);
      tbxFirstName.StyleController = layoutControl;
      tbxFirstName.TabIndex = 1;
      //
      // layoutControlGroup1
      //
      layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      layoutControlGroup1.GroupBordersVisible = false;
      layoutControlGroup1.Items.AddRange(new BaseLayoutItem[]
      {
        cboeSuffixEnitem,
        cboePrefixEnitem,
        tbxLastNameitem,
        tbxMiddleNameitem,
        tbxFirstNameitem,
        emptySpaceItem1,
        emptySpaceItem2,
        emptySpaceItem4,
        layoutControlItem6,
        emptySpaceItem5,
        layoutControlItem7
      });
      layoutControlGroup1.Name = "Root";
      layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 12, 12, 12);
      layoutControlGroup1.Size = new Size(393, 183);
      layoutControlGroup1.Text = "Root";
      layoutControlGroup1.TextVisible = false;
      //
      // cboeSuffixEnitem
      //
      cboeSuffixEnitem.Control = cboeSuffixEn;
      cboeSuffixEnitem.Location = new Point(0, 96);
      cboeSuffixEnitem.Name = "cboeSuffixEnitem";
      cboeSuffixEnitem.Size = new Size(184, 24);
      cboeSuffixEnitem.Text = "Suffix";
      cboeSuffixEnitem.TextLocation = DevExpress.Utils.Locations.Left;
      cboeSuffixEnitem.TextSize = new Size(57, 13);
      cboeSuffixEnitem.Translate = "Suffix";
      //
      // cboePrefixEnitem
      //
      cboePrefixEnitem.Control = cboePrefixEn;
      cboePrefixEnitem.Location = new Point(0, 0);
      cboePrefixEnitem.Name = "cboePrefixEnitem";
      cboePrefixEnitem.Size = new Size(184, 24);
      cboePrefixEnitem.Text = "Title";
      cboePrefixEnitem.TextLocation = DevExpress.Utils.Locations.Left;
      cboePrefixEnitem.TextSize = new Size(57, 13);
      cboePrefixEnitem.Translate = "Title";
      //
      // tbxLastNameitem
      //
      tbxLastNameitem.Control = tbxLastName;
      tbxLastNameitem.Location = new Point(0, 72);
      tbxLastNameitem.Name = "tbxLastNameitem";
      tbxLastNameitem.Size = new Size(369, 24);
      tbxLastNameitem.Text = "LastName";
      tbxLastNameitem.TextLocation = DevExpress.Utils.Locations.Left;
      tbxLastNameitem.TextSize = new Size(57, 13);
      tbxLastNameitem.Translate = "LastName";
      //
      // tbxMiddleNameitem
      //
      tbxMiddleNameitem.Control = tbxMiddleName;
      tbxMiddleNameitem.Location = new Point(0, 48);
      tbxMiddleNameitem.Name = "tbxMiddleNameitem";
      tbxMiddleNameitem.Size = new Size(369, 24);
      tbxMiddleNameitem.Text = "MiddleName";
      tbxMiddleNameitem.TextLocation = DevExpress.Utils.Locations.Left;
      tbxMiddleNameitem.TextSize = new Size(57, 13);
      tbxMiddleNameitem.Translate = "MiddleName";
      //
      // tbxFirstNameitem
      //
      tbxFirstNameitem.Control = tbxFirstName;
      tbxFirstNameitem.Location = new Point(0, 24);
      tbxFirstNameitem.Name = "tbxFirstNameitem";
      tbxFirstNameitem.Size = new Size(369, 24);
      tbxFirstNameitem.Text = "FirstName";
      tbxFirstNameitem.TextLocation = DevExpress.Utils.Locations.Left;
      tbxFirstNameitem.TextSize = new Size(57, 13);
      tbxFirstNameitem.Translate = "FirstName";
      //
      // emptySpaceItem1
      //
      emptySpaceItem1.AllowHotTrack = false;
      emptySpaceItem1.Location = new Point(184, 0);
      emptySpaceItem1.Name = "emptySpaceItem1";
      emptySpaceItem1.Size = new Size(185, 24);
      emptySpaceItem1.TextSize = new Size(0, 0);
      //
      // emptySpaceItem2
      //
      emptySpaceItem2.AllowHotTrack = false;
      emptySpaceItem2.Location = new Point(184, 96);
      emptySpaceItem2.Name = "emptySpaceItem2";
      emptySpaceItem2.Size = new Size(185, 24);
      emptySpaceItem2.TextSize = new Size(0, 0);
      //
      // emptySpaceItem4
      //
      emptySpaceItem4.AllowHotTrack = false;
      emptySpaceItem4.Location = new Point(0, 120);
      emptySpaceItem4.Name = "emptySpaceItem4";
      emptySpaceItem4.Size = new Size(369, 12);
      emptySpaceItem4.TextSize = new Size(0, 0);
      //
      // layoutControlItem6
      //
      layoutControlItem6.Control = btnCancel;
      layoutControlItem6.Location = new Point(290, 132);
      layoutControlItem6.Name = "layoutControlItem6";
      layoutControlItem6.Size = new Size(79, 27);
      layoutControlItem6.TextSize = new Size(0, 0);
      layoutControlItem6.TextVisible = false;
      //
      // emptySpaceItem5
      //
      emptySpaceItem5.AllowHotTrack = false;
      emptySpaceItem5.Location = new Point(0, 132);
      emptySpaceItem5.Name = "emptySpaceItem5";
      emptySpaceItem5.Size = new Size(211, 27);
      emptySpaceItem5.TextSize = new Size(0, 0);
      //
      // layoutControlItem7
      //
      layoutControlItem7.Control = btnOK;
      layoutControlItem7.Location = new Point(211, 132);
      layoutControlItem7.Name = "layoutControlItem7";
      layoutControlItem7.Size = new Size(79, 27);
      layoutControlItem7.TextSize = new Size(0, 0);
      layoutControlItem7.TextVisible = false;
      //
      // jalsaRenNameDialog
      //
      AcceptButton = btnOK;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      AutoSize = true;
      CancelButton = btnCancel;
      ClientSize = new Size(393, 183);
      Controls.Add(layoutControl);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new Size(395, 215);
      Name = "jalsaRenNameDialog";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      Load += new EventHandler(OnLoad);
      ((ISupportInitialize)(layoutControl)).EndInit();
      layoutControl.ResumeLayout(false);
      ((ISupportInitialize)(tbxLastName.Properties)).EndInit();
      ((ISupportInitialize)(tbxMiddleName.Properties)).EndInit();
      ((ISupportInitialize)(tbxFirstName.Properties)).EndInit();
      ((ISupportInitialize)(layoutControlGroup1)).EndInit();
      ((ISupportInitialize)(cboeSuffixEnitem)).EndInit();
      ((ISupportInitialize)(cboePrefixEnitem)).EndInit();
      ((ISupportInitialize)(tbxLastNameitem)).EndInit();
      ((ISupportInitialize)(tbxMiddleNameitem)).EndInit();
      ((ISupportInitialize)(tbxFirstNameitem)).EndInit();
      ((ISupportInitialize)(emptySpaceItem1)).EndInit();
      ((ISupportInitialize)(emptySpaceItem2)).EndInit();
      ((ISupportInitialize)(emptySpaceItem4)).EndInit();
      ((ISupportInitialize)(layoutControlItem6)).EndInit();
      ((ISupportInitialize)(emptySpaceItem5)).EndInit();
      ((ISupportInitialize)(layoutControlItem7)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
