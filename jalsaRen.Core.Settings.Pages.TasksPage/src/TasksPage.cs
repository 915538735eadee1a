/*
 * Presents the task settings page: which Outlook task folders are tracked, which one is the
 * default, which categories are applied to saved tasks, and the automatic synchronization flags.
 * Initialize reads folders from Outlook and categories from the category manager. It then either
 * copies the stored ApplicationSettings values into the controls or disables them. SaveChanges
 * writes them back. The default-folder lookup drives the folder list through its EditValueChanged
 * handler, and defaultTaskFolderIdentificator is the fallback tracked set when none is stored.
 * RestartRequired compares the controls with stored settings, so it reflects edits only if read
 * before SaveChanges, after which the stored values already equal the controls.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Settings.UserSettingsPage;
using jalsaRen.Core.Settings.UserSettingsPage.Controls;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Settings.Pages.TasksPage
{
  /// <summary>
  /// Implements IUserSettingsPage on top of BasePage. The host calls Initialize first, because
  /// every other member reads controls or fields that Initialize fills.
  /// </summary>
  public class TasksPage : BasePage, IUserSettingsPage
  {
    /// <summary>
    /// Entry ID of the default task folder. Initialize sets it from Outlook and SaveChanges
    /// replaces it with the chosen lookup value. GetTrackedTaskIdentifiers uses it as a one-item
    /// fallback.
    /// </summary>
    private string defaultTaskFolderIdentificator;
    private System.ComponentModel.IContainer components;
    private CheckedListBoxControl cblTaskBoxes;
    private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chkCategorizeSavedTasks;
    private CheckedComboBoxEdit cbCategoryBox;
    private LookUpEdit lukDefaultFolder;
    private LayoutControl TasksPageLayoutControl;
    private LangLayoutControlGroup layoutControlGroup1;
    private FunctionalityRestrictedLayoutControlGroup lcgTasksSynchronization;
    private LangLayoutControlItem layoutControlItem1;
    private LangLayoutControlItem layoutControlItem3;
    private LangLayoutControlItem layoutControlItem4;
    private LangLayoutControlItem layoutControlItem5;
    private PrintableLangCheckBox chkFullAutomaticSynchronization;
    private LayoutControlItem lciFullAutomaticSynchronization;
    private PrintableLangCheckBox chbRemoveOutlookTasks;
    private PrintableLangCheckBox chbRemoveeWayTasks;
    private LayoutControlItem lciRemoveOutlookTasks;
    private LayoutControlItem lciRemoveeWayTasks;
    private EmptySpaceItem emptySpaceItem1;

    public TasksPage()
    {
      this.InitializeComponent();
    }

    public int PageOrder
    {
      get
      {
        return 4;
      }
    }

    public bool RestartRequired
    {
      get
      {
        // A restart is asked for only when the sync group is usable and either automatic sync is
        // being switched on for the first time or the tracked folder set differs from what is
        // stored.
        return !this.lcgTasksSynchronization.IsFunctionalityRestricted && (this.FirstSynchronizationNeeded || this.IsPickedTaskMailboxesChanged());
      }
    }

    /// <summary>
    /// Set by Initialize before LoadTaskCategories runs, because the category and permission
    /// managers are built from it.
    /// </summary>
    public IUserLicenseLocalItemStore ItemStore { get; private set; }

    protected override Assembly PageAssembly
    {
      get
      {
        return typeof (TasksPage).Assembly;
      }
    }

    private bool FirstSynchronizationNeeded
    {
      get
      {
        // True only on the transition from off to on: the stored setting is false and the box is
        // now checked. Once saved, the stored value becomes true and this turns false again.
        return !ApplicationSettings.AutomaticTaskSynchronization && this.chkFullAutomaticSynchronization.Checked;
      }
    }

    string IUserSettingsPage.PageName
    {
      get
      {
        return base.PageName;
      }
    }

    /// <summary>
    /// The page is offered only when the permissions for this item store allow access to the Tasks
    /// module.
    /// </summary>
    public override bool IsVisible(IUserLicenseLocalItemStore itemStore)
    {
      return PermissionsManager.Create(itemStore).IsModuleAccessible("Tasks", false);
    }

    /// <summary>
    /// Steps run in a fixed order: store the item store, read the default folder, fill both lists,
    /// then set the check boxes and their enabled state.
    /// </summary>
    public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow)
    {
      this.ItemStore = itemStore;
      this.TasksPageLayoutControl.AutoScroll = isSizableWindow;
      // Null when Outlook has no default task folder. GetTrackedTaskIdentifiers then returns null
      // instead of a one-item list.
      this.defaultTaskFolderIdentificator = OutlookApplicationManager.Instance.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderTasks)?.EntryID;
      // Must run after defaultTaskFolderIdentificator is set, since both the preselected list
      // items and the lookup's value come from it.
      this.LoadTaskMailboxes();
      this.LoadTaskCategories();
      // In this mode every sync control is disabled and all folders are unchecked. The stored
      // values are not loaded into the check boxes.
      if (this.IsDefaultStoreInExchangeOnlineMode())
      {
        this.chkFullAutomaticSynchronization.Enabled = false;
        this.chbRemoveeWayTasks.Enabled = false;
        this.chbRemoveOutlookTasks.Enabled = false;
        this.lukDefaultFolder.Enabled = false;
        this.cblTaskBoxes.Enabled = false;
        ((IEnumerable<CheckedListBoxItem>) this.cblTaskBoxes.Items).ForEach<CheckedListBoxItem>(x => x.CheckState = CheckState.Unchecked);
        this.cbCategoryBox.Enabled = this.chkCategorizeSavedTasks.Enabled = false;
      }
      else
      {
        this.chkFullAutomaticSynchronization.Checked = ApplicationSettings.AutomaticTaskSynchronization;
        this.chbRemoveeWayTasks.Checked = ApplicationSettings.RemoveeWayTasks;
        this.chbRemoveOutlookTasks.Checked = ApplicationSettings.RemoveOutlookTasks;
        // The category picker is enabled exactly when the stored categorize flag is true, matching
        // chkCategorizeSavedTasks_CheckedChanged.
        this.cbCategoryBox.Enabled = this.chkCategorizeSavedTasks.Checked = ApplicationSettings.CategorizeSavedTasksAutomatically;
        // Both checks must pass. For example, export allowed but import into Outlook refused gives
        // false, which locks the automatic sync box.
        bool exportAndImportPermitted = new ControlPermissions(this.ItemStore).IsExportEnabled("Tasks") && Library.IsImportItemToOutlookPermitted(this.ItemStore, "Tasks");
        // Automatic sync can only be turned on when the database is ready and tasks may be both
        // exported and imported into Outlook.
        if (!ApplicationSettings.IsDatabaseReady || !exportAndImportPermitted)
          this.chkFullAutomaticSynchronization.Enabled = false;
        // Hiding these items does not clear them: the check boxes still hold the stored values and
        // SaveChanges writes those same values back.
        if (!new GlobalSettingsManager(itemStore, null).EnableExtendedTasksFunctionality)
        {
          this.lciFullAutomaticSynchronization.Visibility = LayoutVisibility.Never;
          this.lciRemoveeWayTasks.Visibility = LayoutVisibility.Never;
          this.lciRemoveOutlookTasks.Visibility = LayoutVisibility.Never;
        }
      }
    }

    /// <summary>
    /// No input is rejected, so this page never blocks the dialog from closing.
    /// </summary>
    public bool ValidatePage()
    {
      return true;
    }

    /// <summary>
    /// Writes folders and categories first, then the default folder and the flags.
    /// </summary>
    public void SaveChanges()
    {
      // When the group is restricted, nothing is saved, so the stored settings keep their previous
      // values.
      if (this.lcgTasksSynchronization.IsFunctionalityRestricted)
        return;
      this.SavePickedMailBoxes();
      this.SaveCategorizedTaskCategories();
      // EditValue is null when no default folder was found, so null is stored and cached.
      string lukfolder = (string) this.lukDefaultFolder.EditValue;
      ApplicationSettings.DefaultTaskFolder = lukfolder;
      // Keeps the cached default in line with what was just saved, since GetTrackedTaskIdentifiers
      // falls back to it.
      this.defaultTaskFolderIdentificator = lukfolder;
      ApplicationSettings.CategorizeSavedTasksAutomatically = this.chkCategorizeSavedTasks.Checked;
      // Must be written before AutomaticTaskSynchronization below, because
      // FirstSynchronizationNeeded reads the stored value that the next line overwrites.
      ApplicationSettings.SynchronizeTasksOnStart = this.FirstSynchronizationNeeded;
      ApplicationSettings.AutomaticTaskSynchronization = this.chkFullAutomaticSynchronization.Checked;
      ApplicationSettings.RemoveeWayTasks = this.chbRemoveeWayTasks.Checked;
      ApplicationSettings.RemoveOutlookTasks = this.chbRemoveOutlookTasks.Checked;
    }

    /// <summary>
    /// Fills the folder list keyed by folder identifier, with the folder name shown as text.
    /// Folders in the stored tracked set, or only the default folder when none is stored, start out
    /// checked.
    /// </summary>
    private void LoadTaskMailboxes()
    {
      // Keys are folder entry IDs and values are display names, matching the lookup's ValueMember
      // and DisplayMember.
      Dictionary<string, string> taskFolders = OutlookApplicationManager.Instance.GetTaskFolders();
      string[] identifiers = this.GetTrackedTaskIdentifiers();
      foreach (KeyValuePair<string, string> keyValuePair in taskFolders)
      {
        KeyValuePair<string, string> taskFolder = keyValuePair;
        bool enabled = true;
        CheckState state = CheckState.Unchecked;
        // Matching is exact, case-sensitive string equality on entry IDs; stored IDs with no
        // matching folder are silently ignored.
        if (identifiers != null && Array.Exists<string>(identifiers, x => x == taskFolder.Key))
          state = CheckState.Checked;
        // Every item starts editable; SelectDefaultFolder later locks the default one.
        this.cblTaskBoxes.Items.Add((object) taskFolder.Key, taskFolder.Value, state, enabled);
      }
      // The lookup shares the same dictionary, showing only the Value column sorted ascending, as
      // set in InitializeComponent.
      this.lukDefaultFolder.Properties.DataSource = taskFolders;
      // Setting EditValue raises EditValueChanged, which locks the default folder in the list as
      // checked.
      this.lukDefaultFolder.EditValue = this.defaultTaskFolderIdentificator;
    }

    /// <summary>
    /// The chosen default folder is always tracked: it is forced to checked and cannot be
    /// unchecked, while every other item stays editable.
    /// </summary>
    private void SelectDefaultFolder()
    {
      // When this is null no item matches, since dictionary keys are never null, so every item
      // ends up editable.
      string defaultFolder = (string) this.lukDefaultFolder.EditValue;
      foreach (CheckedListBoxItem checkedListBoxItem in this.cblTaskBoxes.Items)
      {
        if ((string) checkedListBoxItem.Value == defaultFolder)
        {
          // Overrides whatever state the item had. Moving the default from A to B leaves A checked
          // but unlocked, and B checked and locked.
          checkedListBoxItem.CheckState = CheckState.Checked;
          checkedListBoxItem.Enabled = false;
        }
        else
          checkedListBoxItem.Enabled = true;
      }
    }

    private void SavePickedMailBoxes()
    {
      // Always stores an array, never null, so after a save the default-folder fallback no longer
      // applies.
      ApplicationSettings.TrackedTaskFolders = this.GetSelectedTaskMailboxes();
    }

    private bool IsPickedTaskMailboxesChanged()
    {
      // Compares against the stored set, or against the default folder when nothing is stored yet.
      // For example, a stored set of null with default "A" and only "A" checked counts as
      // unchanged.
      return !this.GetSelectedTaskMailboxes().ContentEqual<string>((IEnumerable<string>) this.GetTrackedTaskIdentifiers());
    }

    private void LoadTaskCategories()
    {
      // Keys are category Guids and CategoryName is the text shown in the picker.
      ReadOnlyDictionary<Guid, CategoryItem> categoriesList = new CategoriesManager(this.ItemStore, PermissionsManager.Create(this.ItemStore), true).GetCategoriesList(new bool?());
      Guid[] savedTaskCategories = ApplicationSettings.CategorizedSavedTaskCategories;
      foreach (KeyValuePair<Guid, CategoryItem> keyValuePair in categoriesList)
      {
        KeyValuePair<Guid, CategoryItem> item = keyValuePair;
        // With nothing stored, every category starts unchecked.
        bool isSaved = savedTaskCategories != null && Array.Exists<Guid>(savedTaskCategories, x => x == item.Key);
        this.cbCategoryBox.Properties.Items.Add((object) item.Key, item.Value.CategoryName, isSaved ? CheckState.Checked : CheckState.Unchecked, true);
      }
    }

    private void SaveCategorizedTaskCategories()
    {
      // With no categories loaded, the stored selection is left alone instead of being overwritten
      // with an empty array.
      if (this.cbCategoryBox.Properties.Items.Count == 0)
        return;
      // Stores the checked Guids in picker order; all unchecked stores an empty array.
      ApplicationSettings.CategorizedSavedTaskCategories = this.cbCategoryBox.Properties.Items.OfType<CheckedListBoxItem>().Where<CheckedListBoxItem>(x => x.CheckState == CheckState.Checked).Select<CheckedListBoxItem, Guid>(x => (Guid) x.Value).ToArray<Guid>();
    }

    private string[] GetSelectedTaskMailboxes()
    {
      IEnumerable<CheckedListBoxItem> source = this.cblTaskBoxes.Items.OfType<CheckedListBoxItem>().Where<CheckedListBoxItem>(x => x.CheckState == CheckState.Checked);
      // Never returns null. With no checked items it returns an empty array, which is then saved
      // as an empty tracked set.
      return source.Count<CheckedListBoxItem>() == 0 ? new string[0] : source.Select<CheckedListBoxItem, string>(x => Convert.ToString(x.Value)).ToArray<string>();
    }

    /// <summary>
    /// A stored array, even an empty one, wins over the fallback. Null is returned only when
    /// nothing is stored and there is no default folder.
    /// </summary>
    private string[] GetTrackedTaskIdentifiers()
    {
      string[] trackedTaskFolders = ApplicationSettings.TrackedTaskFolders;
      if (trackedTaskFolders != null)
        return trackedTaskFolders;
      if (this.defaultTaskFolderIdentificator == null)
        return null;
      return new string[1]
      {
        this.defaultTaskFolderIdentificator
      };
    }

    /// <summary>
    /// Asks the Outlook manager whether the default store runs in this mode; Initialize uses the
    /// answer to lock every sync control.
    /// </summary>
    private bool IsDefaultStoreInExchangeOnlineMode()
    {
      return OutlookApplicationManager.Instance.IsDefaultStoreInExchangeOnlineMode();
    }

    /// <summary>
    /// Also fires when Initialize sets Checked from settings, so the picker follows the stored flag
    /// from the start.
    /// </summary>
    private void chkCategorizeSavedTasks_CheckedChanged(object sender, EventArgs e)
    {
      this.cbCategoryBox.Enabled = this.chkCategorizeSavedTasks.Checked;
    }

    /// <summary>
    /// Raised both by the user and by LoadTaskMailboxes setting EditValue, so the lock on the
    /// default item is in place before the page is shown.
    /// </summary>
    private void lukDefaultFolder_EditValueChanged(object sender, EventArgs e)
    {
      this.SelectDefaultFolder();
    }

    /// <summary>
    /// Disposes the component container, if any, only on an explicit dispose, then lets the base
    /// class release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and layout between BeginInit/EndInit and SuspendLayout/ResumeLayout, so
    /// property changes are applied as one batch. It wires the two event handlers and places every
    /// control in lcgTasksSynchronization. That group is tied to
    /// TasksAutomaticSynchronizationWithOutlook, and its restricted state gates RestartRequired and
    /// SaveChanges.
    /// </summary>
    private void InitializeComponent()
    {
      this.lukDefaultFolder = new LookUpEdit();
      this.TasksPageLayoutControl = new LayoutControl();
      this.chkCategorizeSavedTasks = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
      this.cbCategoryBox = new CheckedComboBoxEdit();
      this.cblTaskBoxes = new CheckedListBoxControl();
      this.chkFullAutomaticSynchronization = new PrintableLangCheckBox();
      this.chbRemoveOutlookTasks = new PrintableLangCheckBox();
      this.chbRemoveeWayTasks = new PrintableLangCheckBox();
      this.layoutControlGroup1 = new LangLayoutControlGroup();
      this.lcgTasksSynchronization = new FunctionalityRestrictedLayoutControlGroup();
      this.layoutControlItem1 = new LangLayoutControlItem();
      this.layoutControlItem3 = new LangLayoutControlItem();
      this.layoutControlItem4 = new LangLayoutControlItem();
      this.layoutControlItem5 = new LangLayoutControlItem();
      this.lciFullAutomaticSynchronization = new LayoutControlItem();
      this.lciRemoveOutlookTasks = new LayoutControlItem();
      this.lciRemoveeWayTasks = new LayoutControlItem();
      this.emptySpaceItem1 = new EmptySpaceItem();
      ((System.ComponentModel.ISupportInitialize) this.lukDefaultFolder.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.TasksPageLayoutControl).BeginInit();
      this.TasksPageLayoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.chkCategorizeSavedTasks.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.cbCategoryBox.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.cblTaskBoxes).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.chkFullAutomaticSynchronization.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.chbRemoveOutlookTasks.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.chbRemoveeWayTasks.Properties).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlGroup1).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.lcgTasksSynchronization).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem1).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem3).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem4).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem5).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.lciFullAutomaticSynchronization).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.lciRemoveOutlookTasks).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.lciRemoveeWayTasks).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.emptySpaceItem1).BeginInit();
      this.SuspendLayout();
      // 
      // lukDefaultFolder
      // 
      this.lukDefaultFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.lukDefaultFolder.Location = new System.Drawing.Point(101, 117);
      this.lukDefaultFolder.Name = "lukDefaultFolder";
      this.lukDefaultFolder.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      this.lukDefaultFolder.Properties.Columns.AddRange(new LookUpColumnInfo[] {
        new LookUpColumnInfo("Key", "Key", 81, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
        new LookUpColumnInfo("Value", "Value", 80, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Utils.DefaultBoolean.Default)});
      this.lukDefaultFolder.Properties.DisplayMember = "Value";
      this.lukDefaultFolder.Properties.DropDownRows = 10;
      this.lukDefaultFolder.Properties.NullText = "";
      this.lukDefaultFolder.Properties.ShowFooter = false;
      this.lukDefaultFolder.Properties.ShowHeader = false;
      this.lukDefaultFolder.Properties.ValueMember = "Key";
      this.lukDefaultFolder.Size = new System.Drawing.Size(304, 20);
      this.lukDefaultFolder.StyleController = this.TasksPageLayoutControl;
      this.lukDefaultFolder.TabIndex = 0;
      this.lukDefaultFolder.EditValueChanged += new EventHandler(this.lukDefaultFolder_EditValueChanged);
      // 
      // TasksPageLayoutControl
      // 
      this.TasksPageLayoutControl.AllowCustomization = false;
      this.TasksPageLayoutControl.AutoScroll = false;
      this.TasksPageLayoutControl.Controls.Add(this.lukDefaultFolder);
      this.TasksPageLayoutControl.Controls.Add(this.chkCategorizeSavedTasks);
      this.TasksPageLayoutControl.Controls.Add(this.cbCategoryBox);
      this.TasksPageLayoutControl.Controls.Add(this.cblTaskBoxes);
      this.TasksPageLayoutControl.Controls.Add(this.chkFullAutomaticSynchronization);
      this.TasksPageLayoutControl.Controls.Add(this.chbRemoveOutlookTasks);
      this.TasksPageLayoutControl.Controls.Add(this.chbRemoveeWayTasks);
      this.TasksPageLayoutControl.Dock = DockStyle.Fill;
      this.TasksPageLayoutControl.Location = new System.Drawing.Point(0, 0);
      this.TasksPageLayoutControl.Name = "TasksPageLayoutControl";
      this.TasksPageLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(969, 495, 650, 400);
      this.TasksPageLayoutControl.OptionsFocus.EnableAutoTabOrder = false;
      this.TasksPageLayoutControl.OptionsView.UseParentAutoScaleFactor = true;
      this.TasksPageLayoutControl.Root = this.layoutControlGroup1;
      this.TasksPageLayoutControl.Size = new System.Drawing.Size(429, 375);
      this.TasksPageLayoutControl.TabIndex = 0;
      // 
      // chkCategorizeSavedTasks
      // 
      this.chkCategorizeSavedTasks.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.chkCategorizeSavedTasks.AutoSizeInLayoutControl = true;
      this.chkCategorizeSavedTasks.Location = new System.Drawing.Point(24, 331);
      this.chkCategorizeSavedTasks.Name = "chkCategorizeSavedTasks";
      this.chkCategorizeSavedTasks.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chkCategorizeSavedTasks.Properties.AppearanceDisabled.Options.UseForeColor = true;
      this.chkCategorizeSavedTasks.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chkCategorizeSavedTasks.Properties.AppearanceReadOnly.Options.UseForeColor = true;
      this.chkCategorizeSavedTasks.Properties.Caption = "AutomaticallyCategorizeSavedTasks";
      this.chkCategorizeSavedTasks.Size = new System.Drawing.Size(196, 20);
      this.chkCategorizeSavedTasks.StyleController = this.TasksPageLayoutControl;
      this.chkCategorizeSavedTasks.TabIndex = 2;
      this.chkCategorizeSavedTasks.Translate = "AutomaticallyCategorizeSavedTasks";
      this.chkCategorizeSavedTasks.CheckedChanged += new EventHandler(this.chkCategorizeSavedTasks_CheckedChanged);
      // 
      // cbCategoryBox
      // 
      this.cbCategoryBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.cbCategoryBox.EditValue = "";
      this.cbCategoryBox.Location = new System.Drawing.Point(234, 331);
      this.cbCategoryBox.Name = "cbCategoryBox";
      this.cbCategoryBox.Properties.AllowFocused = false;
      this.cbCategoryBox.Properties.Appearance.Options.UseTextOptions = true;
      this.cbCategoryBox.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
      this.cbCategoryBox.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      this.cbCategoryBox.Size = new System.Drawing.Size(171, 20);
      this.cbCategoryBox.StyleController = this.TasksPageLayoutControl;
      this.cbCategoryBox.TabIndex = 3;
      // 
      // cblTaskBoxes
      // 
      this.cblTaskBoxes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.cblTaskBoxes.CheckOnClick = true;
      this.cblTaskBoxes.Cursor = Cursors.Default;
      this.cblTaskBoxes.Location = new System.Drawing.Point(24, 141);
      this.cblTaskBoxes.Name = "cblTaskBoxes";
      this.cblTaskBoxes.Size = new System.Drawing.Size(381, 186);
      this.cblTaskBoxes.StyleController = this.TasksPageLayoutControl;
      this.cblTaskBoxes.TabIndex = 1;
      // 
      // chkFullAutomaticSynchronization
      // 
      this.chkFullAutomaticSynchronization.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.chkFullAutomaticSynchronization.Location = new System.Drawing.Point(24, 45);
      this.chkFullAutomaticSynchronization.Name = "chkFullAutomaticSynchronization";
      this.chkFullAutomaticSynchronization.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chkFullAutomaticSynchronization.Properties.AppearanceDisabled.Options.UseForeColor = true;
      this.chkFullAutomaticSynchronization.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chkFullAutomaticSynchronization.Properties.AppearanceReadOnly.Options.UseForeColor = true;
      this.chkFullAutomaticSynchronization.Properties.Caption = "AutomaticSynchronization";
      this.chkFullAutomaticSynchronization.Size = new System.Drawing.Size(381, 20);
      this.chkFullAutomaticSynchronization.StyleController = this.TasksPageLayoutControl;
      this.chkFullAutomaticSynchronization.TabIndex = 0;
      this.chkFullAutomaticSynchronization.Translate = "AutomaticSynchronization";
      // 
      // chbRemoveOutlookTasks
      // 
      this.chbRemoveOutlookTasks.Location = new System.Drawing.Point(24, 69);
      this.chbRemoveOutlookTasks.Name = "chbRemoveOutlookTasks";
      this.chbRemoveOutlookTasks.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chbRemoveOutlookTasks.Properties.AppearanceDisabled.Options.UseForeColor = true;
      this.chbRemoveOutlookTasks.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chbRemoveOutlookTasks.Properties.AppearanceReadOnly.Options.UseForeColor = true;
      this.chbRemoveOutlookTasks.Properties.Caption = "RemoveOutlookTasks";
      this.chbRemoveOutlookTasks.Size = new System.Drawing.Size(381, 20);
      this.chbRemoveOutlookTasks.StyleController = this.TasksPageLayoutControl;
      this.chbRemoveOutlookTasks.TabIndex = 4;
      this.chbRemoveOutlookTasks.Translate = "RemoveOutlookTasks";
      // 
      // chbRemoveeWayTasks
      // 
      this.chbRemoveeWayTasks.Location = new System.Drawing.Point(24, 93);
      this.chbRemoveeWayTasks.Name = "chbRemoveeWayTasks";
      this.chbRemoveeWayTasks.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chbRemoveeWayTasks.Properties.AppearanceDisabled.Options.UseForeColor = true;
      this.chbRemoveeWayTasks.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chbRemoveeWayTasks.Properties.AppearanceReadOnly.Options.UseForeColor = true;
      this.chbRemoveeWayTasks.Properties.Caption = "RemoveeWayTasks";
      this.chbRemoveeWayTasks.Size = new System.Drawing.Size(381, 20);
      this.chbRemoveeWayTasks.StyleController = this.TasksPageLayoutControl;
      this.chbRemoveeWayTasks.TabIndex = 5;
      this.chbRemoveeWayTasks.Translate = "RemoveeWayTasks";
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
        this.lcgTasksSynchronization});
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Size = new System.Drawing.Size(429, 375);
      this.layoutControlGroup1.Text = "Root";
      this.layoutControlGroup1.TextVisible = false;
      // 
      // lcgTasksSynchronization
      // 
      this.lcgTasksSynchronization.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
      this.lcgTasksSynchronization.Items.AddRange(new BaseLayoutItem[] {
        this.layoutControlItem1,
        this.layoutControlItem3,
        this.layoutControlItem4,
        this.layoutControlItem5,
        this.lciFullAutomaticSynchronization,
        this.lciRemoveOutlookTasks,
        this.lciRemoveeWayTasks,
        this.emptySpaceItem1});
      this.lcgTasksSynchronization.Location = new System.Drawing.Point(0, 0);
      this.lcgTasksSynchronization.Name = "lcgTasksSynchronization";
      this.lcgTasksSynchronization.RestrictingFunctionality = Functionality.TasksAutomaticSynchronizationWithOutlook;
      this.lcgTasksSynchronization.Size = new System.Drawing.Size(409, 355);
      this.lcgTasksSynchronization.Text = "Synchronization";
      this.lcgTasksSynchronization.Translate = "Synchronization";
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.lukDefaultFolder;
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 72);
      this.layoutControlItem1.Name = "lukDefaultFolderitem";
      this.layoutControlItem1.Size = new System.Drawing.Size(385, 24);
      this.layoutControlItem1.Text = "DefaultFolder";
      this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem1.TextSize = new System.Drawing.Size(65, 13);
      this.layoutControlItem1.Translate = "DefaultFolder";
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.chkCategorizeSavedTasks;
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 286);
      this.layoutControlItem3.Name = "chkCategorizeSavedTasksitem";
      this.layoutControlItem3.Size = new System.Drawing.Size(200, 24);
      this.layoutControlItem3.Text = "chkCategorizeSavedTasksitem";
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.cbCategoryBox;
      this.layoutControlItem4.Location = new System.Drawing.Point(210, 286);
      this.layoutControlItem4.Name = "cbCategoryBoxitem";
      this.layoutControlItem4.Size = new System.Drawing.Size(175, 24);
      this.layoutControlItem4.Text = "cbCategoryBoxitem";
      this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.cblTaskBoxes;
      this.layoutControlItem5.Location = new System.Drawing.Point(0, 96);
      this.layoutControlItem5.Name = "cblTaskBoxesitem";
      this.layoutControlItem5.Size = new System.Drawing.Size(385, 190);
      this.layoutControlItem5.Text = "cblTaskBoxesitem";
      this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem5.TextVisible = false;
      // 
      // lciFullAutomaticSynchronization
      // 
      this.lciFullAutomaticSynchronization.Control = this.chkFullAutomaticSynchronization;
      this.lciFullAutomaticSynchronization.CustomizationFormText = "chkFullAutomaticSynchronizationitem";
      this.lciFullAutomaticSynchronization.Location = new System.Drawing.Point(0, 0);
      this.lciFullAutomaticSynchronization.Name = "lciFullAutomaticSynchronization";
      this.lciFullAutomaticSynchronization.Size = new System.Drawing.Size(385, 24);
      this.lciFullAutomaticSynchronization.TextSize = new System.Drawing.Size(0, 0);
      this.lciFullAutomaticSynchronization.TextVisible = false;
      // 
      // lciRemoveOutlookTasks
      // 
      this.lciRemoveOutlookTasks.Control = this.chbRemoveOutlookTasks;
      this.lciRemoveOutlookTasks.Location = new System.Drawing.Point(0, 24);
      this.lciRemoveOutlookTasks.Name = "lciRemoveOutlookTasks";
      this.lciRemoveOutlookTasks.Size = new System.Drawing.Size(385, 24);
      this.lciRemoveOutlookTasks.TextSize = new System.Drawing.Size(0, 0);
      this.lciRemoveOutlookTasks.TextVisible = false;
      // 
      // lciRemoveeWayTasks
      // 
      this.lciRemoveeWayTasks.Control = this.chbRemoveeWayTasks;
      this.lciRemoveeWayTasks.Location = new System.Drawing.Point(0, 48);
      this.lciRemoveeWayTasks.Name = "lciRemoveeWayTasks";
      this.lciRemoveeWayTasks.Size = new System.Drawing.Size(385, 24);
      this.lciRemoveeWayTasks.TextSize = new System.Drawing.Size(0, 0);
      this.lciRemoveeWayTasks.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(200, 286);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(10, 24);
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // TasksPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.TasksPageLayoutControl);
      this.Name = "TasksPage";
      this.Size = new System.Drawing.Size(429, 375);
      this.UseTransparentBackground = true;
      ((System.ComponentModel.ISupportInitialize) this.lukDefaultFolder.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.TasksPageLayoutControl).EndInit();
      this.TasksPageLayoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize) this.chkCategorizeSavedTasks.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.cbCategoryBox.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.cblTaskBoxes).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.chkFullAutomaticSynchronization.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.chbRemoveOutlookTasks.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.chbRemoveeWayTasks.Properties).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlGroup1).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.lcgTasksSynchronization).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem1).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem3).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem4).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.layoutControlItem5).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.lciFullAutomaticSynchronization).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.lciRemoveOutlookTasks).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.lciRemoveeWayTasks).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.emptySpaceItem1).EndInit();
      this.ResumeLayout(false);
    }
  }
}
