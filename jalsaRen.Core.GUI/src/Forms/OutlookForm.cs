/*
 * Provides the detail window for one business object of a folder, built on a ribbon form with a
 * detail container, relations, custom fields and rich-text ribbon tools. The public constructor
 * checks its dependencies, resolves or creates the data item, loads the folder's table definition
 * and prepares images and ribbon items. The caller must then call InitializeControls. It finds the
 * required layout control, splitter and detail container, wires layout and relation events, builds
 * the menus and the designer page, loads the data and sets the ribbon button states. The indexer
 * routes field reads and writes to the detail container and keeps the Private and GDPR buttons and
 * the status bar in step with the values written.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit.UI;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Controls;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.RichEdit;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Action = jalsaRen.Core.Xml.Actions.Action;
using Control = System.Windows.Forms.Control;
using FunctionalityRestrictingBarButtonItem = jalsaRen.Core.GUI.Bars.FunctionalityRestrictingBarButtonItem;
using PanelControl = jalsaRen.Core.GUI.Common.Editors.PanelControl;
using PopupMenu = jalsaRen.Core.GUI.Bars.PopupMenu;
using RibbonControl = jalsaRen.Core.GUI.Bars.Ribbon.RibbonControl;
using TouchUIPanelControl = jalsaRen.Core.GUI.Common.Editors.TouchUIPanelControl;
using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;
using RelationItems = jalsaRen.Core.Xml.Base.RelationItems;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;

namespace jalsaRen.Core.GUI.Forms;

public partial class OutlookForm : RibbonFormBase, IDataItemDetailForm, IResourcesProvider, ILinkableDataItemContainer, IDataItemContainer, IOutlookDialog, IWin32Window, IIndexableDataItem, IItemIdentificator, ILinkWithItemContainer, ILinkWithNewDataProvider, IRelationGridParent, ILayoutCustomizableForm, IPrintableForm, IOutlookItemContainer, ISkipChildControls, IDisposable, IProgressBarInterface, IPersistStateWindowWithLayout, IPersistStateWindow
{
	public const string USER_SETTING_DEFAULT_VIEW_TYPE = "DefaultViewType";

	/// <summary>
	/// Assigned once, in the public constructor, after a null check; it supplies the table
	/// definition for the folder.
	/// </summary>
	protected readonly IFormManager formManager;

	/// <summary>
	/// Checked for null in the public constructor and shared with the permissions manager, the
	/// settings and control-permission helpers, and the relations control.
	/// </summary>
	protected readonly IUserLicenseLocalItemStore itemStore;

	/// <summary>
	/// Created in the public constructor from the item store with a null second argument.
	/// </summary>
	protected readonly GlobalSettingsManager globalSettingsManager;

	protected readonly ControlPermissions controlPermissions;

	/// <summary>
	/// Lazy cache behind RelationItems; it stays null until that property is first read.
	/// </summary>
	private RelationItems relationItems;

	protected ProgressDialog progressDialog;

	/// <summary>
	/// Lazy cache behind ItemDetailContainer, filled by searching the control tree on first access.
	/// </summary>
	private ItemDetailContainerBase itemDetailContainer;

	private bool wasFormAlreadyActivated;

	/// <summary>
	/// Backing field for DataItemCreated; write it through the property so the change hook and
	/// event run.
	/// </summary>
	private bool dataItemCreated;

	private bool isZoomChanging;

	private ViewType currentView;

	/// <summary>
	/// Produced by InitializeDataItem in the public constructor; the parameterless constructor
	/// leaves it unset, so ItemGuid and DataItem depend on the public one.
	/// </summary>
	protected readonly BusinessObject diItem;

	private BarButtonItem barButtonItemSaveAndNew;

	private ItemHistoryDataGrid historyDataGrid;

	private ItemHistoryGridView historyGridView;

	private IContainer components;

	private RibbonControl RibbonControl;

	private ImageCollection ImageCollection;

	private RibbonPage ModuleRibbonPage;

	private RibbonPageGroup ActionsRibbonGroup;

	private BarButtonItem barButtonSave;

	private BarButtonItem barButtonItemSaveAndClose;

	private BarButtonItem barButtonDelete;

	private RibbonPageGroup RelationsRibbonGroup;

	private BarButtonItem barButtonItemAddExistRelation;

	private BarButtonItem barButtonItemAddNewRelation;

	private BarButtonItem barButtonGeneral;

	private RibbonPageGroup ShowRibbonGroup;

	private BarButtonItem barButtonCustomFields;

	private RibbonPageGroup OtherRibbonGroup;

	private PrivateItemBarButtonItem barButtonPrivateItem;

	private BarButtonItem barButtonItemRefresh;

	private RibbonPageGroup ExportRibbonGroup;

	private BarButtonItem barButtonItemExportToWord;

	private BarButtonItem barButtonItemReports;

	private BarButtonItem barButtonItemPrint;

	private RibbonStatusBar RibbonStatusBar;

	private PopupMenu popupMenuAddExistRelation;

	private PopupMenu popupMenuAddNewRelation;

	private PopupMenu popupMenuExportToWord;

	private PopupMenu popupMenuReports;

	private TouchUIPanelControl pnlCustomFields;

	private jalsaRenAdditionalFieldsControl customFieldsControl;

	private BarButtonItem barButtonClose;

	private ApplicationMenu ApplicationMenu;

	private ImageCollection LargeImageCollection;

	private ToolTipController toolTipController;

	private RibbonPage FormDesigner;

	private RibbonPageGroup DesignPageGroup;

	private BarButtonItem barButtonLayoutSave;

	private BarButtonItem barButtonDesignForm;

	private PopupMenu popupMenuDesignForm;

	private BarButtonItem barButtonLayoutSetAsActive;

	private BarButtonItem barButtonQuitDesign;

	private BarButtonItem barButtonLayoutModifyList;

	private BarButtonItem barButtonLayoutDefault;

	private BarButtonItem barButtonLayoutResetToDefault;

	private BarButtonItem barButtonLayoutUndo;

	private BarButtonItem barButtonLayoutRedo;

	protected BarAndDockingController barAndDockingController;

	private RibbonPageGroup GdprRibbonGroup;

	private BarButtonItem barButtonItemGdpr;

	private FunctionalityRestrictingBarButtonItem barButtonHistory;

	private PanelControl pnlHistory;

	private PrintableLangButton btnExport;

	private BarButtonItem barButtonCategorize;

	private PopupMenu popupMenuCategorize;

	private PasteItem pasteItem1;

	private CutItem cutItem1;

	private CopyItem copyItem1;

	private BarButtonGroup barButtonGroup2;

	private ToggleFontBoldItem toggleFontBoldItem1;

	private ToggleFontItalicItem toggleFontItalicItem1;

	private ToggleFontStrikeoutItem toggleFontStrikeoutItem1;

	private BarButtonGroup barButtonGroup3;

	private ChangeTextCaseItem changeTextCaseItem1;

	private MakeTextUpperCaseItem makeTextUpperCaseItem1;

	private MakeTextLowerCaseItem makeTextLowerCaseItem1;

	private CapitalizeEachWordCaseItem capitalizeEachWordCaseItem1;

	private ToggleTextCaseItem toggleTextCaseItem1;

	private ClearFormattingItem clearFormattingItem1;

	private BarButtonGroup barButtonGroup4;

	private ToggleBulletedListItem toggleBulletedListItem1;

	private ToggleNumberingListItem toggleNumberingListItem1;

	private ToggleMultiLevelListItem toggleMultiLevelListItem1;

	private BarButtonGroup barButtonGroup5;

	private DecreaseIndentItem decreaseIndentItem1;

	private IncreaseIndentItem increaseIndentItem1;

	private ToggleShowWhitespaceItem toggleShowWhitespaceItem1;

	private EWGalleryChangeStyleItem galleryChangeStyleItem1;

	private FindItem findItem1;

	private ReplaceItem replaceItem1;

	private ClipboardRibbonPageGroup clipboardRibbonPageGroup1;

	private EWFontRibbonPageGroup fontRibbonPageGroup1;

	private EWParagraphRibbonPageGroup paragraphRibbonPageGroup1;

	private EWStylesRibbonPageGroup stylesRibbonPageGroup1;

	private EditingRibbonPageGroup editingRibbonPageGroup1;

	private RichEditBarController richEditBarController;

	private RibbonPageCategory ribbonPageCategoryEdit;

	private InsertHyperlinkItem insertHyperlinkItem1;

	private InsertSymbolItem insertSymbolItem1;

	private EWInsertRibbonPageGroup insertRibbonPageGroup1;

	private ZoomOutItem zoomOutItem1;

	private ZoomInItem zoomInItem1;

	private ZoomRibbonPageGroup zoomRibbonPageGroup1;

	private BarEditItem barEditItemZoom;

	private RepositoryItemZoomTrackBar repositoryItemZoomTrackBar1;

	private RibbonPageGroup ShareRibbonGroup;

	private BarButtonItem barButtonItemSendAsPdf;

	private PopupMenu popupMenuSendAsPdf;

	private UndoItem undoItem1;

	private RedoItem redoItem1;

	private PrintItem printItem1;

	private PrintPreviewItem printPreviewItem1;

	private EWCommonRibbonPageGroup commonRibbonPageGroup1;

	private EWPrintNoteRibbonPageGroup ribbonPageGroup1;

	private HomeRibbonPage richEditRibbonPage;

	private InfoPanel infoPanel;

	private LabelControl lblInfo;

	private CloseButton btnCloseInfo;

	private BarEditItem barToggleSwitchApplicationVisualStyle;

	private FluentUIToggleSwitchRepositoryItem repositoryItemToggleSwitch;

	/// <summary>
	/// Shared resource manager instance, taken once when the form is constructed.
	/// </summary>
	protected readonly jalsaRen.Resources.ResourceManager resourceManager = ResourceManager.Instance;

	public IFormManager FormManager => formManager;

	public PermissionsManager PermissionsManager { get; }

	public IUserLicenseLocalItemStore ItemStore => itemStore;

	public List<LayoutControl> LayoutControls { get; } = new List<LayoutControl>();

	public Dictionary<string, List<Action>> ValueChangedCustomActions { get; } = new Dictionary<string, List<Action>>();

	/// <summary>
	/// The ribbon control doubles as the menu manager handed to editors that show menus.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IDXMenuManager MenuManager => RibbonControl;

	public SplitContainerControl GridTabControlSplitter { get; private set; }

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	IWorkflowView IDataItemDetailForm.WorkflowView => WorkflowView;

	protected jalsaRenWorkflowView WorkflowView { get; set; }

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	protected jalsaRenGridTabControl GridTabControl { get; set; }

	/// <summary>
	/// Constant true, so code that honours ISkipChildControls does not walk into this form's
	/// children.
	/// </summary>
	public bool SkipChildControls => true;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Hashtable InitialValuesParameters { get; }

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool FormLoaded { get; private set; }

	public TableDefinition TableDefinition { get; private set; }

	public bool IsFormLocked { get; private set; }

	public bool IsValueChangedCustomActionsInvokingSuspended { get; set; }

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool IsLoadingControls => ItemDetailContainer.IsLoadingControls;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	protected RibbonPage MainRibbonPage => ModuleRibbonPage;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool IsNewItem { get; private set; }

	public bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty => ItemDetailContainer.ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Guid ItemGuid => ((ItemIdentificator)diItem).ItemGuid;

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string FolderName { get; }

	/// <summary>
	/// The setter raises notifications on every assignment, even when the value is unchanged. It
	/// runs the virtual OnDataItemCreatedChanged hook first and then the DataItemCreatedChanged
	/// event.
	/// </summary>
	public bool DataItemCreated
	{
		get
		{
			return dataItemCreated;
		}
		private set
		{
			dataItemCreated = value;
			OnDataItemCreatedChanged();
			this.DataItemCreatedChanged?.Invoke(this, System.EventArgs.Empty);
		}
	}

	public BusinessObject DataItem => diItem;

	/// <summary>
	/// Explicit interface view of the same business object, typed as OutlookItem.
	/// </summary>
	OutlookItem IDataItemContainer.DataItem => diItem;

	/// <summary>
	/// The form acts as its own parent detail form, so child controls asking for a parent reach
	/// this instance.
	/// </summary>
	public IDataItemDetailForm ParentItemDetailForm => this;

	/// <summary>
	/// Searches all nested controls for exactly one ItemDetailContainerBase. SingleOrDefault throws
	/// if two are found. If none is found the result is null and nothing is cached, so the search
	/// repeats on the next read.
	/// </summary>
	public ItemDetailContainerBase ItemDetailContainer => itemDetailContainer ?? (itemDetailContainer = base.Controls.All((Control x) => x is ItemDetailContainerBase, true, true).SingleOrDefault() as ItemDetailContainerBase);

	public AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator => ItemDetailContainer.AdditionalFieldsValueSynchronizator;

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IRelationsControl RelationsControl { get; private set; }

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public RelationItems RelationItems => relationItems ?? (relationItems = this.GetRelationItems());

	/// <summary>
	/// Exposes the status bar's item links as a plain list, so items added through it appear on the
	/// bar.
	/// </summary>
	public IList StatusBarItems => StatusBar.ItemLinks;

	protected jalsaRenAdditionalFieldsControl CustomFieldsControl => customFieldsControl;

	protected sealed override string HelpUrl => this.GetHelpUrl();

	/// <summary>
	/// Reads go through GetControlValue; writes are described on the setter.
	/// </summary>
	public object this[string fieldName]
	{
		get
		{
			return GetControlValue(fieldName);
		}
		set
		{
			// Writes go to the detail container first. When it accepts the field, certain names
			// also update the matching ribbon state, so this["Private"] = true leaves
			// barButtonPrivateItem pressed.
			if (ItemDetailContainer.TrySetControlValue(fieldName, value))
			{
				switch (fieldName)
				{
				case "Private":
					// Convert.ToBoolean turns a null value into false and throws FormatException
					// for a string that is neither true nor false.
					barButtonPrivateItem.Down = System.Convert.ToBoolean(value);
					break;
				case "GDPR":
					barButtonItemGdpr.Down = System.Convert.ToBoolean(value);
					break;
				case "OwnerGUID":
					// The owner appears in the status bar, so its fields are rebuilt after the
					// owner changes.
					CreateStatusBarFields();
					break;
				}
			}
			else
			{
				// Fields the detail container rejects fall back to the SetControlValue extension
				// on the form.
				this.SetControlValue(fieldName, value);
			}
		}
	}

	[Description("Occurs before item is saved to database.")]
	[Browsable(true)]
	public event CancelEventHandler BeforeSaved;

	[Description("Occurs after item is saved to database.")]
	[Browsable(true)]
	public event SaveItemEventHandler AfterSaved;

	[Description("Occurs after item is removed from database.")]
	[Browsable(true)]
	public event System.EventHandler<jalsaRen.Core.GUI.EventArgs.FormEventArgs> AfterRemoved;

	[Description("Occurs after the form is loaded.")]
	[Browsable(true)]
	public event System.EventHandler<jalsaRen.Core.GUI.EventArgs.FormEventArgs> AfterLoaded;

	[Description("Occurs after the form is refreshed.")]
	[Browsable(true)]
	public event System.EventHandler<RefreshFormEventArgs> AfterRefreshed;

	[Description("Occurs when form with changes is closing.")]
	[Browsable(true)]
	public event System.EventHandler<jalsaRen.Core.GUI.EventArgs.HandledCancelEventArgs> FormWithChangesClosing;

	[Description("Occurs when a relation to new item should be added to the current item.")]
	[Browsable(true)]
	public event LinkEvent AfterLinkWithNew;

	[Description("Occurs when a relation with item was finished.")]
	[Browsable(true)]
	public event LinkEvent LinkWithFinished;

	[Description("Occurs when a form is created to be linked with another item.")]
	[Browsable(true)]
	public event TableEvent NewRelatedItemCreated;

	public event System.EventHandler DataItemCreatedChanged;

	public event System.EventHandler<ControlsValidationEventArgs> ValidateControls;

	public event System.EventHandler<OutlookFormValidationEventArgs> ValidateItem;

	public event System.EventHandler LayoutFinalizating;

	public event System.EventHandler LayoutFinalized;

	/// <summary>
	/// Only builds the designer components; none of the readonly services or the data item are set
	/// by this path.
	/// </summary>
	protected OutlookForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Throws ArgumentNullException for a null item store, folder name or form manager before any
	/// state is assigned.
	/// </summary>
	public OutlookForm(IUserLicenseLocalItemStore itemStore, string folderName, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
		: this()
	{
		if (itemStore == null)
		{
			throw new ArgumentNullException("itemStore");
		}
		if (folderName == null)
		{
			throw new ArgumentNullException("folderName");
		}
		if (formManager == null)
		{
			throw new ArgumentNullException("formManager");
		}
		this.itemStore = itemStore;
		FolderName = folderName;
		this.formManager = formManager;
		IsPrintOnly = isPrintOnly;
		InitialValuesParameters = parameters;
		PermissionsManager = PermissionsManager.Create(itemStore);
		// The data item and the new-item flag come from one call; an existing item is loaded when
		// itemGuid points to one, otherwise a new one is made.
		this.InitializeDataItem(itemGuid, out diItem, out bool isNewItem);
		IsNewItem = isNewItem;
		// A notification appears only when both InfoMessage and InfoMessageTitle are present; both
		// values are cast to string, so a value of another type throws InvalidCastException.
		if (parameters != null && parameters.ContainsKey("InfoMessage") && parameters != null && parameters.ContainsKey("InfoMessageTitle"))
		{
			ShowWindowNotification((string)parameters["InfoMessageTitle"], (string)parameters["InfoMessage"], NotificationType.Info, true, true);
		}
		globalSettingsManager = new GlobalSettingsManager(itemStore, null);
		controlPermissions = new ControlPermissions(itemStore);
		// Needs the PermissionsManager created above, so this line must stay after that
		// assignment.
		TableDefinition = formManager.GetTableDefinition(itemStore, PermissionsManager, itemStore.UserLicenseHelper, folderName);
		InitializeImagesCollection();
		InitializeRibbonItems();
	}

	/// <summary>
	/// Must run once after construction and before the form is shown. It sets DataItemCreated from
	/// IsNewItem first, so an existing item counts as created and listeners hear about it before
	/// any control loads.
	/// </summary>
	public void InitializeControls()
	{
		DataItemCreated = !IsNewItem;
		InitializeControl(this);
		// These checks run after InitializeControl(this) and throw InvalidOperationException when
		// a required part is still null, so a form missing one fails here rather than later.
		if (LayoutControl == null)
		{
			throw new InvalidOperationException("Form has to contain jalsaRenOutlookFormLayoutControl");
		}
		if (GridTabControlSplitter == null)
		{
			throw new InvalidOperationException("Form has to contain SplitContainerControl");
		}
		if (ItemDetailContainer == null)
		{
			throw new InvalidOperationException("Form has to contain ItemDetailContainerBase");
		}
		if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
		{
			// Layout controls are rescaled only when a higher DPI scaling is in use.
			LayoutControl.RescaleControls(null);
		}
		// The container's layout events are re-raised from this form, with the original sender
		// passed through, to whoever listens (a classic form may have no listener).
		ItemDetailContainer.LayoutControl.LayoutFinalizating += delegate(object sender, System.EventArgs e)
		{
			this.LayoutFinalizating?.Invoke(sender, e);
		};
		ItemDetailContainer.LayoutControl.LayoutFinalized += delegate(object sender, System.EventArgs e)
		{
			this.LayoutFinalized?.Invoke(sender, e);
		};
		// Status bar fields are built before the relations control is initialised and before the
		// data loads.
		CreateStatusBarFields();
		// The relations control is optional; without one, no folder-change handler is attached and
		// the relation captions keep their defaults.
		if (RelationsControl != null)
		{
			RelationsControl.FolderNameChanged += RelationsControl_FolderNameChanged;
			RelationsControl.Initialize(itemStore, this);
		}
		// A style chosen to apply after restart takes precedence over the current one. The handler
		// is attached after this assignment, so setting the initial value does not trigger it.
		barToggleSwitchApplicationVisualStyle.EditValue = (ApplicationSettings.ApplicationVisualStyleAfterRestart ?? ApplicationSettings.ApplicationVisualStyle) == ApplicationVisualStyle.Modern;
		barToggleSwitchApplicationVisualStyle.EditValueChanged += OnApplicationVisualStyleToggleCheckedChanged;
		InitializeRelationsMenu();
		InitializeExportToWordMenu();
		InitializeSendAsPdfMenu();
		InitializeReportsMenu();
		InitializeFormDesignerPage();
		// Menus and the designer page are prepared before the data loads. Ribbon button states are
		// set last, after the license checks, so they reflect the loaded item.
		LoadData();
		this.CheckSpecialFieldsCountRestriction();
		this.CheckLicenseExpiration();
		SetRibbonButtonsState();
	}

	/// <summary>
	/// Updates the two relation button captions when the relations control switches folders. Each
	/// caption names the related table only when a current relation exists and CanAddRelationsWith
	/// allows it with checkParentItemIsSaved set; otherwise the generic MI_AddNewLink or
	/// MI_AddExistLink text is used.
	/// </summary>
	private void RelationsControl_FolderNameChanged(object sender, System.EventArgs e)
	{
		RelationItem relationItem = RelationsControl.CurrentRelationInfo;
		barButtonItemAddNewRelation.Caption = ((relationItem == null || !CanAddRelationsWith(relationItem, targetIsNewItem: true, checkParentItemIsSaved: true)) ? ResourceManager.GetResourceString("MI_AddNewLink") : ResourceManager.GetAddNewRelationText(relationItem.TableName));
		barButtonItemAddExistRelation.Caption = ((relationItem == null || !CanAddRelationsWith(relationItem, targetIsNewItem: false, checkParentItemIsSaved: true)) ? ResourceManager.GetResourceString("MI_AddExistLink") : ResourceManager.GetAddExistingRelationText(relationItem.TableName));
	}

	/// <summary>
	/// Does nothing when layout customization is disabled, so FormDesigner.Visible is not set to
	/// true and none of the designer handlers are attached.
	/// </summary>
	private void InitializeFormDesignerPage()
	{
		if (!ItemDetailContainer.IsLayoutCustomizationEnabled)
		{
			return;
		}
		// Hidden for folders whose types IsTypesSupportedByFolder reports as supported, shown for
		// every other folder.
		barButtonLayoutSetAsActive.Visibility = (jalsaRen.Core.Constants.EnumTypes.IsTypesSupportedByFolder(FolderName) ? BarItemVisibility.Never : BarItemVisibility.Always);
		ItemDetailContainer.LayoutChanged += delegate
		{
			OnUndoRedoUpdated(this, System.EventArgs.Empty);
		};
		// Only the three properties that govern reset, undo and redo availability refresh the
		// designer buttons; other property changes are ignored.
		ItemDetailContainer.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
		{
			string propertyName = e.PropertyName;
			if (propertyName == "IsResetLayoutToDefaultEnabled" || propertyName == "IsUndoLayoutChangeEnabled" || propertyName == "IsRedoLayoutChangeEnabled")
			{
				OnUndoRedoUpdated(this, System.EventArgs.Empty);
			}
		};
		// Ctrl+S is moved between layout save and item save each time the ribbon page changes.
		// Only one button holds the shortcut at a time, so on the designer page it saves the
		// layout rather than the item.
		base.Ribbon.SelectedPageChanged += delegate
		{
			BarShortcut barShortcut = new BarShortcut(Keys.S | Keys.Control);
			if (base.Ribbon.SelectedPage == FormDesigner)
			{
				barButtonLayoutSave.ItemShortcut = barShortcut;
				barButtonSave.ItemShortcut = null;
			}
			else
			{
				barButtonSave.ItemShortcut = barShortcut;
				barButtonLayoutSave.ItemShortcut = null;
			}
		};
		CreateDesignFormMenuLayoutItemsLinks();
		FormDesigner.Visible = true;
	}

	/// <summary>
	/// Layout is suspended while custom actions and controls load. FormLoaded is set before the
	/// item's OnAfterLoad and the AfterLoaded event, so handlers see a loaded form.
	/// </summary>
	private void LoadData()
	{
		base.SuspendLayout();
		try
		{
			this.InitializeCustomActions();
			this.LoadFormControls();
			FormLoaded = true;
			diItem.OnAfterLoad();
			this.AfterLoaded?.Invoke(this, new jalsaRen.Core.GUI.EventArgs.FormEventArgs(diItem));
		}
		finally
		{
			// Runs in finally, so the window size is restored and layout resumed even when loading
			// throws; PersistState may be null, in which case no size is restored.
			PersistState?.RestoreWindowSize();
			base.ResumeLayout();
		}
	}

	/// <summary>
	/// The icon comes from the module of the form's folder, not from the item.
	/// </summary>
	protected sealed override Icon GetWindowIcon()
	{
		return ResourceManager.GetModuleIcon(FolderName);
	}

	public sealed override string GetWindowTitle()
	{
		return this.GetFormCaption();
	}

	/// <summary>
	/// Recomputes the caption through GetWindowTitle, for use after fields shown in the title
	/// change.
	/// </summary>
	public void RefreshWindowTitle()
	{
		SetWindowTitle();
	}

	/// <summary>
	/// Restores only the stored location, passing null for both arguments.
	/// </summary>
	protected sealed override void OnRestoreWindowLocationAndSize()
	{
		PersistState.RestoreWindowLocation(null, null);
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool IsPrintOnly { get; set; }

	/// <summary>
	/// When PersistState reports the size as restored from the registry, the stored default size is
	/// returned and the width and height passed in are ignored. A null PersistState counts as not
	/// restored and defers to the base class.
	/// </summary>
	protected sealed override Size PatchFormSizeInRestoreWindowBoundsIfNecessary(int width, int height)
	{
		if (PersistState?.IsWindowSizeRestoredFromRegistry == true)
		{
			return PersistState.DefaultWindowSize;
		}
		return base.PatchFormSizeInRestoreWindowBoundsIfNecessary(width, height);
	}

	/// <summary>
	/// At run time the custom-fields panel is raised above its siblings before the base creation
	/// logic runs; the designer keeps the stored order.
	/// </summary>
	protected sealed override void OnCreateControl()
	{
		if (!base.DesignMode)
		{
			pnlCustomFields.BringToFront();
		}
		base.OnCreateControl();
	}
}
