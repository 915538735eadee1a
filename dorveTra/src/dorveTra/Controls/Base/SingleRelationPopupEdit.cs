/*
 * A user control for choosing one other item to link to the current item through a single unique
 * relation. It appears as a popup edit whose dropdown holds an OutlookGridTabControl that shows
 * SimpleRelationDataGrid pages. Initialize must run first: it stores the item store and parent
 * control, hooks up the grid's selection event and the parent's ItemChanged event, sets the texts
 * and looks up any existing relation. Choosing an item or pressing the remove button goes through
 * OnRelatedItemChanging, which builds the relation and reports it to the parent through
 * OnLinkWithChange. OnRelatedItemChanged then updates _currentRelation and the text shown.
 * _currentRelation is shared by all these paths, and once it is set, LoadCurrentRelation stops
 * searching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.ProxyInterface;
using jalsaRen.Core;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Remoting;
using System.Runtime.InteropServices;
using dorveTra.Utils;
using dorveTra.jalsaRenImplementation.Data;

namespace dorveTra.Controls.Base
{
  [ComVisible(false)]
  public class SingleRelationPopupEdit : DevExpress.XtraEditors.XtraUserControl
  {
    #region Attributes

    /// <summary>
    /// Set to true only at the end of Initialize. UpdateData returns early until then, so
    /// LoadCurrentRelation never runs before the store and parent control are assigned.
    /// </summary>
    private bool _init = false;
    /// <summary>
    /// Only Initialize copies this onto the popup container, so changing PopupEditorSize afterwards
    /// does not resize the dropdown.
    /// </summary>
    private Size _popupEditorSize = new Size(470, 200);

    /// <summary>
    /// These fields of the related item are read in this order and joined with single spaces to
    /// make the editor text. By default only "FileAs" is shown.
    /// </summary>
    private List<string> _relatedItemDisplayFields = new List<string>(new string[] { "FileAs" });

    /// <summary>
    /// Related items gui and actions.
    /// </summary>
    protected IItemParentControl _itemParentControl;

    /// <summary>
    /// Item store.
    /// </summary>
    protected ILocalItemStore _itemStore;

    /// <summary>
    /// Current relation.
    /// </summary>
    protected UniqueRelation _currentRelation;

    /// <summary>
    /// Flag that indicade whether the editor is active.
    /// </summary>
    private bool _enabled;

    /// <summary>
    /// Type of relation.
    /// </summary>
    private string _relationType;

    //// Settings of resource translation.

    private bool _differRelationDirection;
    /// <summary>
    /// Passed to RelationsManager.SearchUniqueRelation, together with DifferRelationDirection, when
    /// looking up an existing relation.
    /// </summary>
    private string _relationDirection;
    /// <summary>
    /// Resource name for the label text. When it is null, SetTexts leaves the label text unchanged.
    /// </summary>
    private string _translate;
    /// <summary>
    /// Resource name for the text shown while no related item is displayed. When it is null,
    /// SetEmptyParentText leaves EditValue unchanged.
    /// </summary>
    private string _translateEmptyParent;

    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.PopupContainerEdit _pceEdit;
    private DevExpress.XtraEditors.PopupContainerControl _pccContainer;
    private OutlookGridTabControl _ogtcEditor;
    private jalsaRen.Core.GUI.Lang.LangLabel lblLabel;
    private DevExpress.XtraEditors.PanelControl pnlLabel;
    private DevExpress.XtraEditors.PanelControl pnlEdit;
    /// <summary>
    /// Close-style button with the tag "remove_current", handled in pceEdit_ButtonPressed.
    /// CanRemove reads and sets its visibility.
    /// </summary>
    private DevExpress.XtraEditors.Controls.EditorButton _removeBtn;
    /// <summary>
    /// Ellipsis button with the tag "show_current". It opens the related item, and it is enabled
    /// once a relation is displayed.
    /// </summary>
    private DevExpress.XtraEditors.Controls.EditorButton _showCurrentRelatedItemBtn;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public SingleRelationPopupEdit()
    {
      InitializeComponent();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initialize popup control.
    /// </summary>
    /// <param name="itemStore"></param>
    /// <param name="itemParentControl"></param>
    /// <param name="parentFoldersDefinitionFileName">The name of file that contains folder definitions.</param>
    public void Initialize(jalsaRen.Core.DataInterface.ILocalItemStore itemStore, IItemParentControl itemParentControl, string parentFoldersDefinitionFileName)
    {
      // Both references are stored before the grid is initialized and before LoadCurrentRelation
      // runs, because both of them read these references.
      this._itemParentControl = itemParentControl;
      this._itemStore = itemStore;

      // The grid type tells the tab control to build SimpleRelationDataGrid pages, which raise the
      // selection event handled below.
      this._ogtcEditor.Initialize(itemStore, itemParentControl, typeof(SimpleRelationDataGrid), parentFoldersDefinitionFileName);
      this._ogtcEditor.JalsarenItemSelected += new JalsarenItemSelectedEventHandler(ogtcEditor_JalsarenItemSelected);
      this._pccContainer.Size = this.PopupEditorSize;

      // Each time the parent item changes, editing is switched on or off according to its
      // CanAddRelation.
      this._itemParentControl.ItemChanged += new EventHandler(itemParentControl_ItemChanged);

      // SetTexts writes the empty-parent text first. LoadCurrentRelation then replaces it with the
      // related item's fields if a relation is found, so swapping these two calls would hide a
      // found relation.
      this.SetTexts();
      this.LoadCurrentRelation();

      this._init = true;
    }

    #endregion

    #region Properties

    //// DESIGN TIME PUBLIC PROPERTIES.

    [Description("Size of popup control")]
    [Category("Layout")]
    public Size PopupEditorSize
    {
      get { return _popupEditorSize; }
      set { _popupEditorSize = value; }
    }

    /// <summary>
    /// Copied onto relations created in OnRelatedItemChanging and used as the search key in
    /// LoadCurrentRelation. It must be set before Initialize.
    /// </summary>
    [Description("Type of relation")]
    [Category("jalsaRen")]
    public string RelationType
    {
      get { return this._relationType; }
      set { this._relationType = value; }
    }

    /// <summary>
    /// Gets/Sets if saved/searched relation should differ dirrection.
    /// </summary>
    [Description("Gets/Sets if saved/searched relation should differ dirrection")]
    [Category("jalsaRen")]
    public bool DifferRelationDirection
    {
      get { return this._differRelationDirection; }
      set { this._differRelationDirection = value; }
    }

    /// <summary>
    /// Gets/Sets searched relation direction.
    /// </summary>
    [Category("jalsaRen")]
    [Description("Gets/Sets searched relation direction")]
    public string RelationDirection
    {
      get { return this._relationDirection; }
      set { this._relationDirection = value; }
    }

    /// <summary>
    /// The Editor attribute lets the designer edit the list as a collection of strings.
    /// </summary>
    [Description("List of fields of related item to display")]
    [Category("jalsaRen")]
    [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    public List<string> RelatedItemDisplayFields
    {
      get { return this._relatedItemDisplayFields; }
      set { this._relatedItemDisplayFields = value; }
    }

    /// <summary>
    /// Label width.
    /// </summary>
    [Category("jalsaRen")]
    [Description("Label width.")]
    public int LabelWidth
    {
      // Stored directly in the label panel's width, which is docked on the left of the editor.
      get { return this.pnlLabel.Width; }
      set { this.pnlLabel.Width = value; }
    }

    /// <summary>
    /// Label text translate.
    /// </summary>
    [Category("jalsaRen")]
    [Description("Resource string name.")]
    public string Translate
    {
      get { return this._translate; }
      set { this._translate = value; }
    }

    /// <summary>
    /// Empty editor text translate.
    /// </summary>
    [Category("jalsaRen")]
    [Description("Resource string name.")]
    public string EmptyParentTranslate
    {
      get { return this._translateEmptyParent; }
      set { this._translateEmptyParent = value; }
    }

    /// <summary>
    /// Indicates whether remove button is displayed.
    /// </summary>
    [Description("Shows/hides remove button")]
    [Category("jalsaRen")]
    public bool CanRemove
    {
      get { return this._removeBtn.Visible; }
      set { this._removeBtn.Visible = value; }
    }

    //// DATA PUBLIC PROPERTIES

    /// <summary>
    /// Gets/Sets if editor is enabled.
    /// </summary>
    [Description("Enables/disables editing")]
    public bool Enabled
    {
      // Declared without override, so it hides Control.Enabled. Setting it does not disable the
      // control itself; it only switches the dropdown button and the show button.
      get { return this._enabled; }
      set
      {
        this._enabled = value;

        // The show button follows whether a relation is held, not the value passed in. A locked
        // editor can therefore still open its related item.
        this._showCurrentRelatedItemBtn.Enabled = this._currentRelation != null;
        
        ((RepositoryItemPopupContainerEdit)_pceEdit.Properties).Buttons[0].Enabled = value;
      }
    }

    #endregion

    #region Event Handling.

    private void ogtcEditor_JalsarenItemSelected(object sender, JalsarenItemSelectedEventArgs e)
    {
      if (e.InputType == UserInputType.MouseDoubleClick ||
        (e.InputType == UserInputType.KeyPress && e.KeyChar == '\r'))
      {
        this.OnRelatedItemChanging(e.JalsaRenItem);
        this._pceEdit.ClosePopup();
      }
    }

    private void pceEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
      // Opens the related item through the agent's Open command. ParentId is the object type name
      // resolved from ObjectTypeId2, and ItemId is ItemId2.
      if ((string)e.Button.Tag == "show_current" && this._currentRelation != null)
      {
        Hashtable args = new Hashtable(2);
        args.Add("ParentId", ObjectTypeItem.ObjectTypeName(
          this._itemStore, this._currentRelation.ObjectTypeId2));
        args.Add("ItemId", this._currentRelation.ItemId2);

        jalsaRenCoreUtils.Instance.ExecuteAgentFormCommand(RemoteCommands.Open, args);
      }
      else if ((string)e.Button.Tag == "remove_current")
      {
        // Passing null reports the current relation as Removed and puts back the empty-parent
        // text.
        this.OnRelatedItemChanging(null);
      }
    }

    /// <summary>
    /// Cancel PopupControl opening if editor isn't active.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void pceEdit_QueryPopUp(object sender, CancelEventArgs e)
    {
      // The dropdown cannot open while Enabled is false, for example after LoadCurrentRelation has
      // found a relation.
      e.Cancel = !this.Enabled;
    }

    /// <summary>
    /// Item parent control events handling.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void itemParentControl_ItemChanged(object sender, EventArgs e)
    {
      this.Enabled = this._itemParentControl.CanAddRelation;
    }
    #endregion

    #region After/Before actions

    /// <summary>
    /// Method is called for changing current related item.
    /// Parameter can be null!!!
    /// </summary>
    protected void OnRelatedItemChanging(jalsaRenItem newParent)
    {
      // With a current relation, it is cloned and only its second end (ItemId2, ObjectTypeId2) is
      // moved to the chosen item, so the first end and the relation type stay as they were. With
      // no current relation, a new one is built from the parent item and folder to the chosen
      // item. A null newParent reports the existing relation, which may itself be null, as
      // Removed.
      UniqueRelation relation = null;
      ItemChangeType change = ItemChangeType.Created;
      if (newParent != null)
      {
        if (this._currentRelation != null)
        {
          relation = this._currentRelation.Clone();
          relation.ItemId2 = newParent.ItemId;
          relation.ObjectTypeId2 = ObjectTypeItem.ObjectTypeId(this._itemStore, newParent.ParentId);
        }
        else
        {
          relation = new UniqueRelation(
            this._itemStore,
            this._itemParentControl.ItemId,
            newParent.ItemId,
            this._itemParentControl.Folder,
            newParent.ParentId);
          relation.RelationType = this.RelationType;

        }
        relation.UniqueRelation1 = true;
        relation.UserId = ApplicationSettings.GetUserId(this._itemStore);
      }
      else
      {
        relation = this._currentRelation;
        change = ItemChangeType.Removed;
      }

      // The parent is told before the display changes. A re-targeted existing relation is still
      // reported as Created.
      this._itemParentControl.OnLinkWithChange(this, new RelationChangedEventArgs(relation, change, this.DifferRelationDirection));
      this.OnRelatedItemChanged(change == ItemChangeType.Removed ? null : relation);
    }

    /// <summary>
    /// Method that must be called when related item was selected.
    /// Parameter can be null!!!
    /// </summary>
    private void OnRelatedItemChanged(UniqueRelation relation)
    {
      // Loads the related item by ItemId2 and its type name, then joins the display fields. For
      // example, with the fields {"FileAs","Email"} and the values "Smith" and null, the text
      // builds as " Smith" and then " Smith ", and TrimStart leaves "Smith " with the trailing
      // space kept.
      if (relation != null)
      {
        this._currentRelation = relation;

        jalsaRen.Core.DataInterface.OutlookItem relatedItem = this._itemStore.LoadItem(
          relation.ItemId2, ObjectTypeItem.ObjectTypeName(this._itemStore, relation.ObjectTypeId2));

        string displayedRelation = string.Empty;
        foreach (string fieldName in RelatedItemDisplayFields)
        {
          displayedRelation += " " + (relatedItem[fieldName] != null ? relatedItem[fieldName].ToString() : string.Empty);
        }
        this._pceEdit.EditValue = displayedRelation.TrimStart(' ');
          
        this._showCurrentRelatedItemBtn.Enabled = true;
      }
      else
      {
        // For null, only the empty-parent text is set. _currentRelation and the show button are
        // left as they are.
        this.SetEmptyParentText();
      }
    }

    /// <summary>
    /// Inicializes editor with existing relation.
    /// This method doesn't try to find relation in database.
    /// </summary>
    /// <param name="relation"></param>
    public void LoadInitialRelation(UniqueRelation relation)
    {
      // Sets the relation without searching and reports it to the parent as Created. Because
      // _currentRelation is then non-null, later LoadCurrentRelation calls do nothing. Initialize
      // must have run, since this reads the store and the parent control.
      this._currentRelation = relation;
      this.OnRelatedItemChanged(this._currentRelation);
      this._itemParentControl.OnLinkWithChange(this, new RelationChangedEventArgs(this._currentRelation, ItemChangeType.Created, this.DifferRelationDirection));
    }

    /// <summary>
    /// Loads relation.
    /// </summary>
    protected void LoadCurrentRelation()
    {
      // Searches only while no relation is held, so once one is loaded, repeated UpdateData calls
      // cost nothing.
      if (this._currentRelation == null)
      {
        this._currentRelation = jalsaRen.Core.RelationsManager.SearchUniqueRelation(
          this._itemStore, this._itemParentControl.ItemId, this.RelationType, this.DifferRelationDirection, this.RelationDirection);
        if (this._currentRelation != null)
        {
          this.OnRelatedItemChanged(this._currentRelation);
          // A relation found in storage locks the editor. OnSaved is the path in this file that
          // unlocks it, and only when no relation is held.
          this.Enabled = false;
        }
      }
    }

    #endregion

    #region Public metody

    /// <summary>
    /// Updates editor's display field.
    /// </summary>
    public void UpdateData()
    {
      if (!this._init)
      {
        return;
      }

      this.LoadCurrentRelation();
    }

    /// <summary>
    /// Called on JalsarenObject Save.
    /// </summary>
    public void OnSaved()
    {
      this.UpdateData();
      // After a save, UpdateData may first find the newly stored relation, which leaves editing
      // disabled. Editing stays enabled only while no relation is held.
      this.Enabled = this._currentRelation == null;
    }

    /// <summary>
    /// Sets texts in GUI.
    /// </summary>
    private void SetTexts()
    {
      if (this._translate != null)
      {
        this.lblLabel.Text = jalsaRenResources.LocalTranslate(this._translate);
      }

      this.SetEmptyParentText();
    }

    private void SetEmptyParentText()
    {
      if (this._translateEmptyParent != null)
      {
        this._pceEdit.EditValue = jalsaRenResources.LocalTranslate(this._translateEmptyParent);
      }
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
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
      this._removeBtn = new DevExpress.XtraEditors.Controls.EditorButton("remove_current", DevExpress.XtraEditors.Controls.ButtonPredefines.Close);
      this._showCurrentRelatedItemBtn = new DevExpress.XtraEditors.Controls.EditorButton("show_current", DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis);
      this._pceEdit = new DevExpress.XtraEditors.PopupContainerEdit();
      this._pccContainer = new DevExpress.XtraEditors.PopupContainerControl();
      this._ogtcEditor = new OutlookGridTabControl();
      this.lblLabel = new jalsaRen.Core.GUI.Lang.LangLabel();
      this.pnlLabel = new DevExpress.XtraEditors.PanelControl();
      this.pnlEdit = new DevExpress.XtraEditors.PanelControl();
      ((System.ComponentModel.ISupportInitialize)(this._pceEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._pccContainer)).BeginInit();
      this._pccContainer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._ogtcEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlLabel)).BeginInit();
      this.pnlLabel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pnlEdit)).BeginInit();
      this.pnlEdit.SuspendLayout();
      this.SuspendLayout();
      // 
      // _pceEdit
      // 
      this._pceEdit.Dock = System.Windows.Forms.DockStyle.Fill;
      this._pceEdit.Location = new System.Drawing.Point(0, 0);
      this._pceEdit.Name = "_pceEdit";
      this._pceEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            this._showCurrentRelatedItemBtn,
            this._removeBtn});
      this._pceEdit.Properties.PopupControl = this._pccContainer;
      this._pceEdit.Properties.AllowFocused = false;
      this._pceEdit.Size = new System.Drawing.Size(231, 20);
      this._pceEdit.TabIndex = 0;
      this._pceEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.pceEdit_ButtonPressed);
      this._pceEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.pceEdit_QueryPopUp);
      // 
      // _pccContainer
      // 
      this._pccContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      this._pccContainer.Controls.Add(this._ogtcEditor);
      this._pccContainer.Location = new System.Drawing.Point(3, 29);
      this._pccContainer.Name = "_pccContainer";
      this._pccContainer.Size = new System.Drawing.Size(381, 119);
      this._pccContainer.TabIndex = 1;
      this._pccContainer.Text = "popupContainerControl1";
      // 
      // _ogtcEditor
      // 
      this._ogtcEditor.Dock = System.Windows.Forms.DockStyle.Fill;
      this._ogtcEditor.Location = new System.Drawing.Point(2, 2);
      this._ogtcEditor.Name = "_ogtcEditor";
      this._ogtcEditor.Size = new System.Drawing.Size(377, 115);
      this._ogtcEditor.TabIndex = 0;
      this._ogtcEditor.Text = "outlookGridTabControl1";
      // 
      // lblLabel
      // 
      this.lblLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.lblLabel.Location = new System.Drawing.Point(3, 3);
      this.lblLabel.Name = "lblLabel";
      this.lblLabel.Size = new System.Drawing.Size(136, 12);
      this.lblLabel.TabIndex = 2;
      this.lblLabel.Translate = null;
      // 
      // pnlLabel
      // 
      this.pnlLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnlLabel.Controls.Add(this.lblLabel);
      this.pnlLabel.Dock = System.Windows.Forms.DockStyle.Left;
      this.pnlLabel.Location = new System.Drawing.Point(0, 0);
      this.pnlLabel.Name = "pnlLabel";
      this.pnlLabel.Size = new System.Drawing.Size(142, 20);
      this.pnlLabel.TabIndex = 3;
      // 
      // pnlEdit
      // 
      this.pnlEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pnlEdit.Controls.Add(this._pceEdit);
      this.pnlEdit.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlEdit.Location = new System.Drawing.Point(142, 0);
      this.pnlEdit.Name = "pnlEdit";
      this.pnlEdit.Size = new System.Drawing.Size(231, 20);
      this.pnlEdit.TabIndex = 4;
      // 
      // SingleRelationPopupEdit
      // 
      this.Controls.Add(this.pnlEdit);
      this.Controls.Add(this._pccContainer);
      this.Controls.Add(this.pnlLabel);
      this.Name = "SingleRelationPopupEdit";
      this.Size = new System.Drawing.Size(373, 20);
      ((System.ComponentModel.ISupportInitialize)(this._pceEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._pccContainer)).EndInit();
      this._pccContainer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._ogtcEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlLabel)).EndInit();
      this.pnlLabel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pnlEdit)).EndInit();
      this.pnlEdit.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
