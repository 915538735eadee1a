/*
 * Shows one business item of a folder in a themed WPF window and lets the user edit, save,
 * refresh, delete, print and link it. The item's editors live in a WinForms item detail container
 * hosted through a WindowsFormsHost, and a tab control around them holds related-item grids,
 * history and additional fields. A status bar and an info panel of notifications sit alongside.
 * The full constructor checks its arguments, waits for any background preinitialization, builds
 * the XAML and restores the persisted window state. It then loads or creates the data item and
 * builds the controls; after that, enabled states are refreshed through the
 * RefreshWindowControlsStatus delegate. Key presses from WPF and from the hosted WinForms controls
 * both go through ProcessKeyData. Closing disposes the host, the relations control and the tab
 * descriptors and then raises Disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using jalsaRen.Core.Api.SecuredData;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.GUI.WPF.Forms.Models;
using jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors;
using jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors;
using jalsaRen.Core.GUI.WPF.Forms.Views;
using jalsaRen.Core.GUI.WPF.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using RelationItems = jalsaRen.Core.Xml.Base.RelationItems;
using jalsaRenOutlookFormLayoutControl = jalsaRen.Core.GUI.jalsaRenOutlookFormLayoutControl;
using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;

namespace jalsaRen.Core.GUI.WPF.Forms {
	public partial class ItemDetailWindow : ThemedWindow, IDataItemDetailForm, ISkipChildControls, IDisposable, IProgressBarInterface, INotifyPropertyChanged {
		/// <summary>
		/// Lower bound for MinWidth in SetWindowMinimumSize; a wider container minimum or header
		/// still wins.
		/// </summary>
		private const int DEFAULT_WINDOW_MIN_WIDTH = 750;
		/// <summary>
		/// Height reserved for the item detail container when MinHeight is computed in
		/// SetWindowMinimumSize.
		/// </summary>
		private const int DEFAULT_ITEM_DETAIL_CONTAINER_HEIGHT = 150;
		/// <summary>
		/// Splitter positions at or below this many units count as "detail fields moved into a tab"
		/// in OnWindowSplitterPositionChanged, and saved positions at or below it are ignored on
		/// restore.
		/// </summary>
		private const int SPLITTER_MOVE_THRESHOLD = 16;
		/// <summary>
		/// Set by both constructors; once it is true the parameterless constructor returns at once,
		/// so the warm-up build happens at most once per process and never after a real window was
		/// created.
		/// </summary>
		private static bool _isFirstInitializationDone;
		/// <summary>
		/// Assigned only through the out parameter of InitializeDataItem in the full constructor.
		/// </summary>
		private readonly BusinessObject dataItem;
		private PermissionsManager permissionsManager;
		private TableDefinition tableDefinition;
		private RelationItems relationItems;
		private RelationsControlWrapper relationsControl;
		private System.Windows.Interop.WindowInteropHelper windowInteropHelper;
		/// <summary>
		/// Created lazily by InfoPanelItemsSource, so code that must not create it, such as the
		/// duplicate check in ShowWindowNotification, reads this field with null-conditional
		/// access.
		/// </summary>
		private ObservableCollection<WindowNotificationModel> infoPanelItems;
		/// <summary>
		/// Cached tab descriptors; RestoreTabControlItemsDefaultOrder sets it back to null so the
		/// next read of TabControlItemsSource rebuilds the list.
		/// </summary>
		private IEnumerable<TabDescriptor> tabControlItemsSource;
		/// <summary>
		/// Kept as an array so that RefreshStatusBarItems refreshes the same descriptor instances
		/// the status bar is bound to.
		/// </summary>
		private object[] statusBarItemsSource;
		public delegate void RefreshWindowControls();
		/// <summary>
		/// Multicast callback that InitializeControls fills; the DataItemCreated and IsFormLocked
		/// setters call it, so it must be filled before those setters run.
		/// </summary>
		public RefreshWindowControls RefreshWindowControlsStatus;
		private ProgressDialog progressDialog;
		private bool dataItemCreated;
		private bool isFormLocked;
		private bool isDisposing;
		/// <summary>
		/// Previous WindowState, compared in OnWindowStateChanged to detect a restore from
		/// minimized.
		/// </summary>
		private WindowState lastWindowState;
		/// <summary>
		/// True until StartHandlingWinFormsWindowsMessages runs; OnWindowDeactivated sets it again,
		/// so the next activation repeats the work.
		/// </summary>
		private bool isStartWinFormsWindowsMessagesHandlingNeeded = true;
		/// <summary>
		/// Mouse position of a left press on a tab header; null when no drag can start.
		/// OnTabItemPreviewMouseMove clears it once the drag threshold is passed.
		/// </summary>
		private Point? tabItemMouseDownInitialPosition;

		public Dictionary<string, List<Xml.Actions.Action>> ValueChangedCustomActions { get; } = new Dictionary<string, List<Xml.Actions.Action>>();

		/// <summary>
		/// Starts a multicore JIT profile the first time the type is used. With a profile root set,
		/// methods compiled while windows are built are recorded and can be compiled in the
		/// background on later runs.
		/// </summary>
		static ItemDetailWindow() {
			ProfileOptimization.StartProfile("jalsaRenAddin.ItemDetailWindow.Profile");
		}
		
		/// <summary>
		/// Raised for InfoPanelVisibility when the info panel collection changes and for
		/// TabControlItemsSource after tab reordering or a reset.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Occurs after the form is loaded.
		/// </summary>
		[Description("Occurs after the form is loaded."), Browsable(true)]
		public event EventHandler<FormEventArgs> AfterLoaded;

		/// <summary>
		/// Occurs after the form is refreshed.
		/// </summary>
		[Description("Occurs after the form is refreshed."), Browsable(true)]
		public event EventHandler<RefreshFormEventArgs> AfterRefreshed;

		/// <summary>
		/// Occurs after item is removed from database.
		/// </summary>
		[Description("Occurs after item is removed from database."), Browsable(true)]
		public event EventHandler<FormEventArgs> AfterRemoved;

		/// <summary>
		/// Occurs before item is saved to database.
		/// </summary>
		[Description("Occurs before item is saved to database."), Browsable(true)]
		public event CancelEventHandler BeforeSaved;

		/// <summary>
		/// Occurs after item is saved to database.
		/// </summary>
		[Description("Occurs after item is saved to database."), Browsable(true)]
		public event GUI.Forms.SaveItemEventHandler AfterSaved;

		/// <summary>
		/// Passed to the SaveItem extension together with ValidateItem, BeforeSaved and AfterSaved.
		/// </summary>
		public event EventHandler<ControlsValidationEventArgs> ValidateControls;

		public event EventHandler<OutlookFormValidationEventArgs> ValidateItem;

		/// <summary>
		/// Occurs when a relation with item was finished.
		/// </summary>
		[Description("Occurs when a relation with item was finished."), Browsable(true)]
		public event GUI.Forms.LinkEvent LinkWithFinished;

		/// <summary>
		/// Occurs when a relation to new item should be added to the current item.
		/// </summary>
		[Description("Occurs when a relation to new item should be added to the current item."), Browsable(true)]
		public event GUI.Forms.LinkEvent AfterLinkWithNew;

		/// <summary>
		/// Occurs when a form is created to be linked with another item.
		/// </summary>
		[Description("Occurs when a form is created to be linked with another item."), Browsable(true)]
		public event GUI.Forms.TableEvent NewRelatedItemCreated;

		/// <summary>
		/// Raised from the DataItemCreated setter after the window controls have been refreshed.
		/// </summary>
		public event EventHandler DataItemCreatedChanged;

		/// <summary>
		/// Occurs when form with changes is closing.
		/// </summary>
		[Description("Occurs when form with changes is closing."), Browsable(true)]
		public event EventHandler<GUI.EventArgs.HandledCancelEventArgs> FormWithChangesClosing;
		
		/// <summary>
		/// Occurs before a form is displayed for the first time.
		/// </summary>
		[Description("Occurs before a form is displayed for the first time."), Browsable(true)]
		public event EventHandler Load;

		/// <summary>
		/// Raised from the finally block of OnWindowClosed, so subscribers hear about closing even
		/// if disposing the hosted controls throws.
		/// </summary>
		public event EventHandler Disposed;

		/// <summary>
		/// Relayed from the container's layout control in CreateItemDetailContainer, with the
		/// original sender.
		/// </summary>
		public event EventHandler LayoutFinalizating;

		public event EventHandler LayoutFinalized;

		/// <summary>
		/// Set by CreateItemDetailContainer during InitializeControls; every member that forwards
		/// to it works only after that point of the constructor.
		/// </summary>
		public GUI.Base.ItemDetailContainerBase ItemDetailContainer { get; private set; }

		/// <summary>
		/// Icon of the folder's resource name, tinted with the folder colour for the current
		/// Windows colour mode.
		/// </summary>
		public ImageSource WindowIcon {
			get { return GetWindowIconImageSource(FolderName); }
		}

		public string WindowTitle {
			get { return GetFormResourceString("ITEM_OUTLOOK_CAPTION"); }
		}

		jalsaRen.Core.Data.OutlookItem IDataItemContainer.DataItem => dataItem;

		bool IDataItemDetailForm.IsActive => base.IsActive;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Guid ItemGuid => this.DataItem.ItemGuid;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FolderName { get; }

		public BusinessObject DataItem => dataItem;

		public IUserLicenseLocalItemStore ItemStore { get; }

		public IFormManager FormManager { get; }
		
		public PersistWindowState PersistState { get; }

		/// <summary>
		/// Created on first use from ItemStore and then reused; TableDefinition and
		/// CreateTabControlItemsSource depend on it.
		/// </summary>
		public PermissionsManager PermissionsManager {
			get { return permissionsManager ?? (permissionsManager = PermissionsManager.Create(ItemStore)); }
		}

		/// <summary>
		/// Resolved once through FormManager for this folder with the lazily created
		/// PermissionsManager, then cached.
		/// </summary>
		public TableDefinition TableDefinition {
			get { return tableDefinition ?? (tableDefinition = FormManager.GetTableDefinition(ItemStore, PermissionsManager, ItemStore.UserLicenseHelper, FolderName)); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Hashtable InitialValuesParameters { get; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNewItem { get; private set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsPrintOnly { get; }

		public bool IsDisposed { get; private set; }

		public AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator {
			get { return ItemDetailContainer.AdditionalFieldsValueSynchronizator; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsLoadingControls {
			get { return ItemDetailContainer.IsLoadingControls; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsRendered { get; private set; }

		public bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty {
			get { return ItemDetailContainer.ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataItemDetailForm ParentItemDetailForm {
			get { return this; }
		}

		/// <summary>
		/// Setting it refreshes button states and the status bar, then raises
		/// DataItemCreatedChanged; SaveItem sets it to true through its callback after a successful
		/// save.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DataItemCreated {
			get { return dataItemCreated; }
			private set {
				dataItemCreated = value;
				RefreshWindowControlsStatus();
				DataItemCreatedChanged?.Invoke(this, System.EventArgs.Empty);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FormLoaded { get; private set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsFormLocked {
			get { return isFormLocked; }
			// Every change re-evaluates the save buttons, which stay disabled while the form is
			// locked.
			private set {
				isFormLocked = value;
				RefreshWindowControlsStatus();
			}
		}

		public System.Windows.Forms.Control.ControlCollection Controls {
			get { return ItemDetailContainer.Controls; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRelationsControl RelationsControl {
			// Created on first read; CreateRelationsControl also stores the instance itself, so it
			// is cached whichever path creates it.
			get { return relationsControl ?? (relationsControl = CreateRelationsControl()); }
		}

		public RelationItems RelationItems {
			// Read once through the extension helper and cached; the tab list and hub page are
			// built from it.
			get { return relationItems ?? (relationItems = IDataItemDetailFormExtensions.GetRelationItems(this)); }
		}

		IWorkflowView IDataItemDetailForm.WorkflowView {
			get { return WorkflowView; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public jalsaRenOutlookFormLayoutControl LayoutControl {
			get { return ItemDetailContainer.LayoutControl; }
		}

		public IntPtr Handle {
			// The interop helper is created once; its Handle is IntPtr.Zero until the native
			// window exists.
			get { return (windowInteropHelper ?? (windowInteropHelper = new WindowInteropHelper(this))).Handle; }
		}

		public bool SkipChildControls {
			get { return true; }
		}

		public bool IsValueChangedCustomActionsInvokingSuspended { get; set; }

		public IEnumerable<TabDescriptor> TabControlItemsSource {
			// The cached list is sorted on every read, so changing a descriptor's Index and
			// raising PropertyChanged is enough to reorder the tabs.
			get { return (tabControlItemsSource ?? (tabControlItemsSource = CreateTabControlItemsSource())).OrderBy(x => x.Index); }
		}

		public IEnumerable<object> StatusBarItemsSource {
			// Built once: each status bar item is followed by a separator descriptor.
			get { return statusBarItemsSource ?? (statusBarItemsSource = CreateStatusBarItemsSource().ToArray()); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Point Location {
			// Convert.ToInt32 rounds to the nearest even integer on halves, so a Left of 10.5
			// becomes 10 and 11.5 becomes 12.
			get { return new System.Drawing.Point(Convert.ToInt32(Left), Convert.ToInt32(Top)); }
			set {
				Left = value.X;
				Top = value.Y;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Size Size {
			get { return new System.Drawing.Size(Convert.ToInt32(Width), Convert.ToInt32(Height)); }
			set {
				Width = value.Width;
				Height = value.Height;
			}
		}

		/// <summary>
		/// The upper and lower rows both use star units, so pixel values set here become
		/// proportions. For a 600-high grid with a 5-high splitter row and a value of 200, row 0
		/// gets 200* and row 2 gets 395*, which gives 200 px and 395 px of the 595 available.
		/// </summary>
		public int FormSplitterPosition {
			get { return Convert.ToInt32(DetailFieldsAndTabControlGrid.RowDefinitions[0].Height.Value); }
			set {
				DetailFieldsAndTabControlGrid.RowDefinitions[0].Height = new GridLength(value, GridUnitType.Star);
				DetailFieldsAndTabControlGrid.RowDefinitions[2].Height =
					new GridLength(DetailFieldsAndTabControlGrid.ActualHeight - DetailFieldsAndTabControlGrid.RowDefinitions[1].ActualHeight - value, GridUnitType.Star);
				// Applies the tab move without animation; when the detail editors go back to row 0
				// the detail tab is hidden, so the first visible descriptor is selected in its
				// place.
				OnWindowSplitterPositionChanged(value, false);
				if (ItemDetailTabItem.Visibility != Visibility.Visible) {
					TabControl.SelectedItem = TabControlItemsSource.FirstOrDefault(x => x.Visibility == Visibility.Visible);
				}
			}
		}

		/// <summary>
		/// Collapsed means row 0 has a star height of 0, so the detail editors live in the detail
		/// tab.
		/// </summary>
		public bool IsFormSplitterCollapsed {
			get { return DetailFieldsAndTabControlGrid.RowDefinitions[0].Height.Value == 0; }
			set {
				if (value == IsFormSplitterCollapsed) {
					return;
				}

				// Expanding puts the splitter at half the grid height, for example 300 for a
				// 600-high grid; collapsing sets position 0, which is below the threshold and
				// moves the editors into the tab.
				FormSplitterPosition = value ? 0 : Convert.ToInt32(DetailFieldsAndTabControlGrid.ActualHeight / 2);
			}
		}

		public bool IsLayoutCustomizing {
			get { return ItemDetailContainer.IsLayoutCustomizing; }
		}

		public Visibility SaveAndNewTitleButtonVisibility {
			// Only the "WorkReports" folder shows save-and-new; the same check gates Ctrl+Insert
			// in ProcessKeyData.
			get { return FolderName == "WorkReports" ? Visibility.Visible : Visibility.Collapsed; }
		}

		public Visibility InfoPanelVisibility {
			get { return infoPanelItems.IsEmpty() ? Visibility.Collapsed : Visibility.Visible; }
		}

		public ObservableCollection<WindowNotificationModel> InfoPanelItemsSource {
			get { return infoPanelItems ?? (infoPanelItems = CreateInfoPanelItemsSource()); }
		}

		/// <summary>
		/// Uses the GDPR history icon when history removal is enabled for this folder, rendered at
		/// 16 by 16.
		/// </summary>
		public ImageSource DeleteTitleButtonIcon {
			get {
				var deleteGdprHistory = jalsaRen.Core.Helpers.GeneralDataProtectionRulesHelperBase.IsGdprRemoveHistoryEnabled(ItemStore, FolderName);
				return WpfSvgRenderer.CreateImageSource(ResourceManager.Instance.GetFluentUIScalableBitmap(deleteGdprHistory ? "DeleteGdprHistory" : "Delete").SvgImage, new Size(16, 16));
			}
		}

		/// <summary>
		/// This and the other theme colour properties know only the four Office2019 theme names;
		/// any other theme name throws NotImplementedException from the getter.
		/// </summary>
		public Color MajorColorTint {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
					case "Office2019Colorful":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true);

					case "Office2019DarkGray":
					case "Office2019Black":
						return ModernStyleColorsHelper.GetColorTint(FolderName, false);

					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Light themes get a folder tint with fixed parameters, while the two dark themes use
		/// fixed grays.
		/// </summary>
		public Color HighlightColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.68, 0.955);

					case "Office2019Colorful":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.68, 0.925);

					case "Office2019DarkGray":
						return Color.FromRgb(137, 135, 133);

					case "Office2019Black":
						return Color.FromRgb(106, 106, 106);

					default:
						throw new NotImplementedException();
				}
			}
		}

		public Color PressedColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.69, 0.92);

					case "Office2019Colorful":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.69, 0.85);

					case "Office2019DarkGray":
						return Color.FromRgb(72, 72, 72);

					case "Office2019Black":
						return Color.FromRgb(80, 80, 80);

					default:
						throw new NotImplementedException();
				}
			}
		}

		public Color WindowTitleColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return Colors.White;

					case "Office2019Colorful":
					case "Office2019DarkGray":
					case "Office2019Black":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true);

					default:
						throw new NotImplementedException();
				}
			}
		}

		public Color WindowTitleForegroundColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return Color.FromRgb(68, 68, 68);

					case "Office2019Colorful":
					case "Office2019DarkGray":
					case "Office2019Black":
						return Colors.White;

					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Light theme uses a fixed tint; the other themes shift the folder tint's saturation by
		/// -0.30 and luminance by +0.1.
		/// </summary>
		public Color WindowTitleButtonHighlightColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.72, 0.9);

					case "Office2019Colorful":
					case "Office2019DarkGray":
					case "Office2019Black":
						return ModernStyleColorsHelper.GetColorTintWithAdjustedSaturationAndLuminiscence(FolderName, true, -0.30, 0.1);

					default:
						throw new NotImplementedException();
				}
			}
		}

		public Color WindowTitleButtonPressedColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.56, 0.73);

					case "Office2019Colorful":
					case "Office2019DarkGray":
					case "Office2019Black":
						return ModernStyleColorsHelper.GetColorTintWithAdjustedSaturationAndLuminiscence(FolderName, true, 0.00, -0.05);

					default:
						throw new NotImplementedException();
				}
			}
		}

		public Color HeaderForegroundColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return Color.FromRgb(50, 49, 48);

					case "Office2019Colorful":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true);

					case "Office2019DarkGray":
					case "Office2019Black":
						return ModernStyleColorsHelper.GetColorTint(FolderName, false);

					default:
						throw new NotImplementedException();
				}
			}
		}

		public Color HeaderBackgroundColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
						return Colors.Transparent;

					case "Office2019Colorful":
						return ModernStyleColorsHelper.GetColorTint(FolderName, false);

					case "Office2019DarkGray":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.90, 0.30);

					case "Office2019Black":
						return ModernStyleColorsHelper.GetColorTint(FolderName, true, 0.96, 0.24);

					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// The White, Colorful and Black themes reuse MajorColorTint, so this getter throws for the
		/// same unknown themes.
		/// </summary>
		public Color MenuItemIconColor {
			get {
				switch (ThemeManager.GetThemeName(this)) {
					case "Office2019White":
					case "Office2019Colorful":
					case "Office2019Black":
						return MajorColorTint;

					case "Office2019DarkGray":
						return Color.FromRgb(38, 38, 38);

					default:
						throw new NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Reads go to the container. Writes try the container first and fall back to the
		/// window-level extension only when the container did not take the value; a change of
		/// "OwnerGUID" refreshes the status bar captions.
		/// </summary>
		public object this[string fieldName] {
			get { return GetControlValue(fieldName); }
			set {
				if (ItemDetailContainer.TrySetControlValue(fieldName, value)) {
					if (fieldName == "OwnerGUID") {
						RefreshStatusBarItems();
					}
				} else {
					IOutlookItemContainerExtensions.SetControlValue(this, fieldName, value, false);
				}
			}
		}

		/// <summary>
		/// Runs only when no element has handled the drag already; the relations control decides
		/// whether the payload can be linked, shown as Copy or None.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e) {
			base.OnDragOver(e);

			if (e.Handled) {
				return;
			}

			var data = new DataObjectWrapper(e.Data);
			e.Effects = RelationsControl.CanDropData(data) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>
		/// Dropped data that no child element handled is handed to the relations control to create
		/// links.
		/// </summary>
		protected override void OnDrop(DragEventArgs e) {
			base.OnDrop(e);

			if (e.Handled) {
				return;
			}

			var data = new DataObjectWrapper(e.Data);
			RelationsControl.DropData(data);
		}

		/// <summary>
		/// True while the parameterless constructor preloads theme resources and builds the XAML on
		/// its own STA thread; the full constructor waits for it to fall back to false.
		/// </summary>
		internal static bool IsPreinitializationProceeding { get; private set; }

		/// <summary>
		/// Sets the static flag before checking arguments, so even a failed construction prevents a
		/// later warm-up build.
		/// </summary>
		public ItemDetailWindow(IUserLicenseLocalItemStore itemStore, string folderName, IFormManager formManager, Hashtable parameters, Guid? itemGuid = null, bool isPrintOnly = false) {
			_isFirstInitializationDone = true;

			if (itemStore == null) {
				throw new ArgumentNullException("itemStore");
			}

			if (folderName == null) {
				throw new ArgumentNullException("folderName");
			}

			if (formManager == null) {
				throw new ArgumentNullException("formManager");
			}

			this.ItemStore = itemStore;
			this.FolderName = folderName;
			this.FormManager = formManager;
			this.IsPrintOnly = isPrintOnly;

			SetWindowMinimumSize();
			Dispatcher.UnhandledException += OnDispatcherUnhandledException;

			// A startup notification needs both "InfoMessage" and "InfoMessageTitle";
			// "WindowNotificationType" is optional and defaults to Info. This can run before
			// InitializeComponent because the panel collection is created lazily.
			if (parameters != null && parameters.ContainsKey("InfoMessage") && parameters != null && parameters.ContainsKey("InfoMessageTitle")) {
				ShowWindowNotification(
					(string)parameters["InfoMessageTitle"],
					(string)parameters["InfoMessage"],
					parameters.ContainsKey("WindowNotificationType") ? (NotificationType)parameters["WindowNotificationType"] : NotificationType.Info);
			}

			InitialValuesParameters = parameters;

			// Pumps WinForms idle processing until the warm-up on the other thread clears the
			// flag, so the two builds don't run at the same time.
			while (IsPreinitializationProceeding) {
				System.Windows.Forms.Application.RaiseIdle(System.EventArgs.Empty);
			}

			// DataContext is this window before the XAML loads, so the bindings resolve against
			// the properties above.
			DataContext = this;
			this.InitializeComponent();
			this.ItemDetailTabItem.DataContext = new ItemDetailTabDescriptor(this);

			// Restores the saved or folder default size before the data item and controls are
			// built.
			this.PersistState = InitialzeWindowPersistState();

			this.InitializeDataItem(itemGuid, out dataItem, out bool isNewItem);
			IsNewItem = isNewItem;
			// Assigns the field rather than the property, because the property setter calls
			// RefreshWindowControlsStatus, which has no handlers until InitializeControls runs.
			dataItemCreated = !isNewItem;

			// The workflow view gets the data item before the container is created, and
			// CreateItemDetailContainer may then give it the item type control.
			WorkflowView.Initialize(this.dataItem);
			InitializeControlsAndLoadData();
			IDataItemDetailFormExtensions.CheckSpecialFieldsCountRestriction(this);
			IDataItemDetailFormExtensions.CheckLicenseExpiration(this);
			RefreshWindowControlsStatus();

			// Asks for user feedback through a remote command that carries this item's GUID.
			if (ApplicationSettings.UserFeedbackRequestShow && UserFeedbackHelper.CanShowFeedbackRequestOnModule(FolderName)) {
				RemoteObjectCaller.ExecuteCommand(RemoteCommands.ShowUserSatisfactionIndex, new Hashtable { { "ItemId", ItemGuid } });
			}
		}

		/// <summary>
		/// Warm-up constructor used by PreInitializeAsync: it preloads the application theme and
		/// builds the XAML once, and it does nothing when any window has already been constructed.
		/// </summary>
		public ItemDetailWindow() {
			if (_isFirstInitializationDone) {
				return;
			}

			_isFirstInitializationDone = true;

			try {
				IsPreinitializationProceeding = true;

				// Blocks this thread until the theme resources are loaded.
				ThemeManager.PreloadThemeResourceAsync(ApplicationThemeHelper.ApplicationThemeName).Wait();
				InitializeComponent();
			} finally {
				// Cleared in finally so a failed warm-up can't leave the full constructor spinning
				// in its wait loop.
				IsPreinitializationProceeding = false;
			}
		}

		public static void PreInitializeAsync() {
			// Runs the warm-up on a new STA thread, which WPF requires for creating windows.
			Threading.Thread.RunInNewStaThread(() => new ItemDetailWindow());
		}

		public object GetControlValue(string fieldNameOrPermissionKey) {
			return ItemDetailContainer.GetControlValue(fieldNameOrPermissionKey);
		}

		/// <summary>
		/// Goes straight to the container, unlike the indexer setter, which falls back to the
		/// window-level extension.
		/// </summary>
		public void SetControlValue(string field, object value, bool preventValueChanged) {
			IOutlookItemContainerExtensions.SetControlValue(ItemDetailContainer, field, value, preventValueChanged);
		}

		public string GetSystemResourceString(string resourceKey) {
			return ResourceManager.GetResourceString(resourceKey);
		}

		public string GetFormResourceString(string resourceKey) {
			return FormManager.GetModuleResourceString(FolderName, resourceKey);
		}

		public void ShowHint(string toolTipText, System.Windows.Forms.Control control) {
			ItemDetailContainer.ShowHint(toolTipText, control);
		}

		/// <summary>
		/// A null or empty message throws. A duplicate is dropped only when the panel already
		/// exists. Errors and the first notification go to the top; otherwise the new item goes
		/// before the first item whose NotificationType is not higher, or at the end when every
		/// item is higher. This keeps the panel ordered by descending NotificationType value.
		/// </summary>
		public void ShowWindowNotification(
			string title,
			string message,
			NotificationType notificationType = NotificationType.Info,
			bool hideOnSave = true,
			bool checkDuplicity = true,
			Action notificationCloseCallback = null,
			params GUI.Data.NotificationHyperlink[] links) {
			if (string.IsNullOrEmpty(message)) {
				throw new ArgumentNullException("message");
			}

			var notification = new WindowNotificationModel(notificationType, title, message, hideOnSave, notificationCloseCallback, links);
			if (checkDuplicity && infoPanelItems?.Any(x => x.IsDuplicate(notification)) == true) {
				return;
			}

			var captionElementIndex = -1;
			if (notification.NotificationType == NotificationType.Error
				|| InfoPanelItemsSource.IsEmpty()
				|| (captionElementIndex = InfoPanelItemsSource.IndexOf(x => x.NotificationType <= notification.NotificationType)) != -1) {
				InfoPanelItemsSource.Insert(captionElementIndex == -1 ? 0 : captionElementIndex, notification);
			} else {
				InfoPanelItemsSource.Add(notification);
			}
		}

		public void ShowFeedbackRequest() {
			UserFeedbackPanel.Show();
		}

		/// <summary>
		/// Removes every notification flagged HideOnSave; the filter is copied to an array first
		/// because the loop changes the collection it reads.
		/// </summary>
		public void HideWindowNotification() {
			foreach (var notification in InfoPanelItemsSource.Where(x => x.HideOnSave).ToArray()) {
				this.InfoPanelItemsSource.Remove(notification);
			}
		}

		/// <summary>
		/// A null or empty title throws. By default matching notifications are only marked
		/// invisible so the view can animate out, and OnInfoPanelRecordHidden removes an item once
		/// its view reports it is hidden. With suppressAnimation they are removed at once.
		/// </summary>
		public void HideWindowNotification(string notificationTitle, bool suppressAnimation = false) {
			if (string.IsNullOrEmpty(notificationTitle)) {
				throw new ArgumentNullException("notificationTitle");
			}

			foreach (var notification in InfoPanelItemsSource.Where(x => x.Title == notificationTitle).ToArray()) {
				if (!suppressAnimation) {
					notification.Visible = false;
				} else {
					this.InfoPanelItemsSource.Remove(notification);
				}
			}
		}

		public void HideFeedbackRequest() {
			UserFeedbackPanel.Hide();
		}

		public void RefreshRibbonControlsAndStatusBar() {
			RefreshWindowControlsStatus();
		}

		public void LockForm() {
			ChangeFormLockStatus(true);
		}

		/// <summary>
		/// The flag setter refreshes the buttons, every IOutlookControl found through the nested
		/// children is locked or unlocked, and workflow statuses are recalculated before a final
		/// refresh.
		/// </summary>
		private void ChangeFormLockStatus(bool locked) {
			IsFormLocked = locked;
			foreach (var outlookControl in Controls.All(x => x is IOutlookControl, true, true).Cast<IOutlookControl>()) {
				outlookControl.LockItem(locked);
			}

			this.WorkflowView.WorkflowItem.RefreshWorkflowStatuses();
			RefreshWindowControlsStatus();
		}

		public void OnLinkWithFinished(object sender, LinkEventArgs args) {
			LinkWithFinished?.Invoke(sender, args);
		}

		public void OnNewRelatedItemCreated(ILinkWithNewDataProvider parentItemDataProvider, string relationType) {
			NewRelatedItemCreated?.Invoke(this, new LinkEventArgs(parentItemDataProvider, this.FolderName, this.ItemGuid, relationType));
		}

		/// <summary>
		/// Returns false without doing anything while closing or closed, or when CanRefreshForm
		/// declines, for example over unsaved changes. Otherwise it reloads the item from the
		/// database and redraws title, controls, buttons, status bar, header picture and header
		/// under a wait cursor.
		/// </summary>
		public bool RefreshForm(bool forceRefreshWithoutSave = false, bool isOnSaveRefresh = false, bool isOnShowOpenedFormRefresh = false) {
			if (IsDisposed || isDisposing) {
				return false;
			}

			if (!this.CanRefreshForm(forceRefreshWithoutSave, isOnSaveRefresh)) {
				return false;
			}

			Common.Design.DisplayWaitCursor(() => {
				IsNewItem = false;
				DataItem.LoadFromDatabase();
				RefreshWindowTitle();

				// Layout is suspended while controls reload and resumed in finally, so an
				// exception can't leave the container suspended.
				ItemDetailContainer.SuspendLayout();
				try {
					this.ReloadFormControls();
				} finally {
					ItemDetailContainer.ResumeLayout();
				}

				RefreshRibbonControlsAndStatusBar();
				// The data item is notified before AfterRefreshed subscribers see it.
				DataItem.OnAfterRefresh();
				AfterRefreshed?.Invoke(this, new RefreshFormEventArgs(DataItem, forceRefreshWithoutSave, isOnSaveRefresh, isOnShowOpenedFormRefresh));
				var viewModel = ItemDetailHeaderView.HeaderPicture.DataContext as ProfilePictureViewModel;

				viewModel?.RefreshPicture();
				RefreshHeaderInformation();
			});

			return true;
		}

		/// <summary>
		/// Hides notifications whose hyperlink has the "UpgradePlan" caption and unlocks the form
		/// unless a workflow action or an expired, system-locked license holds the lock. It then
		/// re-evaluates the license limits of relation controls, header buttons, the relations
		/// control and restricted editors.
		/// </summary>
		public void RefreshLicenseRestrictions() {
			var upgradePlanCaption = this.GetResourceString("UpgradePlan");
			foreach (var notification in InfoPanelItemsSource.Where(x => x.Hyperlinks?.Any(link => link.Caption == upgradePlanCaption) == true)) {
				notification.Visible = false;
			}

			if (!WorkflowView.IsFormLockedByAction && !((jalsaRen.Core.Licence.LicenseKeyManager)ItemStore.UserLicenseHelper.Manager).IsLicenseKeyExpiredAndSystemLocked) {
				ChangeFormLockStatus(false);
			}

			foreach (var relationControl in Controls.All(x => x is IRelationControl, true, true).Cast<IRelationControl>()) {
				relationControl.SetControlVisibility(this.ItemStore, this.dataItem);
			}

			foreach (var control in ((ItemDetailHeaderViewModel)ItemDetailHeaderView.DataContext).HeaderButtons) {
				control?.RefreshLicenceFunctionalityRestriction();
			}

			RelationsControl.RefreshLicenseRestrictions();
			foreach (var editControl in Controls.All(x => (x as DevExpress.XtraEditors.BaseEdit)?.Properties is Common.Interfaces.IFunctionalityRestrictingElement, true, false)
				.Cast<DevExpress.XtraEditors.BaseEdit>()) {
				((Common.Interfaces.IFunctionalityRestrictingElement)editControl.Properties).RefreshLicenceFunctionalityRestriction();
			}

			// For workflow items with no status chosen, the first available status is selected,
			// and Single requires exactly one state item with that GUID.
			if ((DataItem as WorkflowBusinessObject) != null) {
				((WorkflowBusinessObject)DataItem).RefreshWorkflowStatuses();
				if (WorkflowView.EditValue == null) {
					var newValue = WorkflowView.GetFirstAvailableStatus();
					if (newValue != null) {
						WorkflowView.EditValue = newValue;
						WorkflowView.WorkflowStateItems.Single(x => x.StateGuid == newValue).IsClicked = true;
					}
				}
			}

			IDataItemDetailFormExtensions.CheckSpecialFieldsCountRestriction(this);
		}

		public void RefreshHeaderInformation() {
			ItemDetailHeaderView.Refresh();
		}

		public void RefreshWindowTitle() {
			this.Title = this.GetWindowTitle();
		}

		/// <summary>
		/// The SaveItem extension validates and saves; its callback marks the item as created. When
		/// closing, or when no refresh is wanted, a successful save returns true at once. Otherwise
		/// the result is that of RefreshForm, forced when the save reported that a refresh is
		/// needed.
		/// </summary>
		public bool SaveItem(bool closing = false, bool refreshAfterSave = true, bool displayOptionalMessages = true) {
			if (!this.SaveItem(BeforeSaved, AfterSaved, ValidateItem, ValidateControls, () => DataItemCreated = true, out bool refreshOnSaveCompletionNeeded, closing, displayOptionalMessages)) {
				return false;
			}

			if (closing || !refreshAfterSave) {
				return true;
			}

			return RefreshForm(refreshOnSaveCompletionNeeded, true);
		}

		public bool ValidateChildren() {
			return ItemDetailContainer.ValidateChildren();
		}

		public string GetWindowTitle() {
			return this.GetFormCaption();
		}

		/// <summary>
		/// Lazy iterator: layout control printables come first, then each grid tab yields a tab
		/// page item and its grid. Enumerating it loads the grid data of tabs not yet shown.
		/// </summary>
		public IEnumerable<IPrintableControl> GetPrintableControls() {
			foreach (var layoutControl in this.Controls.FindLayoutControls()) {
				foreach (var printableControl in layoutControl.GetPrintableControls()) {
					yield return printableControl;
				}
			}

			foreach (var tabDescriptor in TabControlItemsSource) {
				if (tabDescriptor is DataGridTabDescriptorBase gridTabDescriptor) {
					gridTabDescriptor.EnsureContentIsInitialized(() => { gridTabDescriptor.LoadData(true); });
					yield return new GUI.Printing.PrintItems.PrintableTabPageItem(gridTabDescriptor);
					yield return new GUI.Printing.PrintItems.PrintableGridItem(gridTabDescriptor.PrintableGrid);
				}
			}
		}

		/// <summary>
		/// Marks disposing so OnWindowClosing skips the unsaved-changes handling, then closes; the
		/// real cleanup happens in OnWindowClosed. Calls after closing return at once.
		/// </summary>
		public void Dispose() {
			if (IsDisposed) {
				return;
			}

			isDisposing = true;
			this.Close();
		}

		void IDataItemDetailForm.Show() {
			base.Show();
		}

		void IDataItemDetailForm.Close() {
			base.Close();
		}

		/// <summary>
		/// The data item is told first, then AfterLoaded subscribers.
		/// </summary>
		protected void OnAfterLoad() {
			dataItem.OnAfterLoad();
			AfterLoaded?.Invoke(this, new FormEventArgs(DataItem));
		}

		/// <summary>
		/// Hooks LayoutUpdated for the window's whole lifetime. The first passes, while MinWidth or
		/// MinHeight is still 0, compute both limits. After that the only change is to add the
		/// workflow view's height to MinHeight, once, the first time that view is visible.
		/// </summary>
		private void SetWindowMinimumSize() {
			var workflowViewIsVisibleOriginalState = false;
			LayoutUpdated += OnWindowLayoutUpdated;

			void OnWindowLayoutUpdated(object sender, System.EventArgs e) {
				if (MinWidth != 0 && MinHeight != 0) {
					if (!workflowViewIsVisibleOriginalState && workflowViewIsVisibleOriginalState != WorkflowView.IsVisible) {
						workflowViewIsVisibleOriginalState = WorkflowView.IsVisible;
						MinHeight += WorkflowView.ActualHeight;
					}

					return;
				}

				// On high DPI the container's minimum size is divided by the DPI factor so it
				// matches WPF units. Width is the largest of that, 750 and the header's desired
				// width; a 600 container minimum with an 820 header gives 820.
				var itemDetailContainerMinimumSize = DevExpressGuiHelper.IsHigherDpiScaledUsed() ? DeScaleSizeByDPI(ItemDetailContainer.MinimumSize) : ItemDetailContainer.MinimumSize;
				var itemDetailTabHeight = TabControl.Items.Count > 0 && TabControl.Items[0] is DXTabItem tabItem ? tabItem.ActualHeight : 0;
				var size = AdjustWindowSizeToCurrentSreen(
						Math.Max(Math.Max(itemDetailContainerMinimumSize.Width, DEFAULT_WINDOW_MIN_WIDTH), ItemDetailHeaderView.DesiredSize.Width),
						HelpTitleButton.ActualHeight + ItemDetailHeaderView.ActualHeight + itemDetailTabHeight + DEFAULT_ITEM_DETAIL_CONTAINER_HEIGHT + StatusBarControl.ActualHeight);

				MinWidth = size.Width;
				MinHeight = size.Height;
			}
		}

		/// <summary>
		/// The refresh callback enables save buttons only when the form is unlocked and editable,
		/// and enables refresh only once the item exists in the database. It shows layout design to
		/// admins only and refreshes status bar captions.
		/// </summary>
		private void InitializeControls() {
			RefreshWindowControlsStatus += () => {
				SaveAndCloseTitleButton.IsEnabled = SaveAndNewTitleButton.IsEnabled = SaveTitleButton.IsEnabled = !IsFormLocked && this.IsEditable();
				DeleteTitleButton.IsEnabled = this.CanDeleteItem();
				RefreshTitleButton.IsEnabled = DataItemCreated;
				DesignLayout.Visibility = PermissionsManager.IsInAdminGroup ? Visibility.Visible : Visibility.Collapsed;
				RefreshStatusBarItems();
			};

			// The container must exist before the header is initialized, because the header
			// receives it.
			WinFormsLayoutControlHost.Child = CreateItemDetailContainer();
			ItemDetailHeaderView.Initialze(this, ItemDetailContainer);
		}

		/// <summary>
		/// Window state is kept under a per-folder registry key. Default sizes per folder are
		/// clamped to the current screen before restoring, and the splitter wrapper subscribes to
		/// the restore and store events when controls initialize.
		/// </summary>
		private PersistWindowState InitialzeWindowPersistState() {
			var key = string.Concat(@"Software\Memos\jalsaRen Outlook Client\Layouts\Dialog\", FolderName, ".ItemDetailWindow");
			var state = new PersistWindowState(new PersistStateWindowWrapper(this), key);
			var defaultSize = FolderName switch {
				"Leads" or "Projects" => new Size(1100, 805),
				"Marketing" => new Size(1050, 700),
				"Contacts" => new Size(1300, 950),
				"Users" => new Size(1080, 790),
				"Companies" or "Vacation" => new Size(1030, 750),
				"Emails" => new Size(1030, 750),
				_ => new Size(960, 700)
			};

			var windowSize = AdjustWindowSizeToCurrentSreen(defaultSize);
			state.RestoreWindow(new System.Drawing.Size(Convert.ToInt32(windowSize.Width), Convert.ToInt32(windowSize.Height)));
			state.PersistStateControlsInitializing += new WindowSplitterPersistStateWrapper(this).InitPersistState;

			return state;
		}

		/// <summary>
		/// Custom actions are initialized before the controls, and FormLoaded is set before
		/// OnAfterLoad raises AfterLoaded.
		/// </summary>
		private void InitializeControlsAndLoadData() {
			this.InitializeCustomActions();
			InitializeControls();
			this.FormLoaded = true;
			OnAfterLoad();
		}

		/// <summary>
		/// Asks the folder's form module for a modern-layout container and relays its layout events
		/// and command keys. Only IsLayoutCustomizing property changes go on to
		/// OnLayoutCustomizationChanged.
		/// </summary>
		private GUI.Base.ItemDetailContainerBase CreateItemDetailContainer() {
			ItemDetailContainer = ((AssemblyBase<IFormModule>)FormManager.GetAssembly(FolderName)).Module.GetItemDetailContainer(GUI.Enums.LayoutTypes.Modern);
			ItemDetailContainer.LayoutControl.LayoutFinalizating += (sender, e) => LayoutFinalizating.Invoke(sender, e);
			ItemDetailContainer.LayoutControl.LayoutFinalized += (sender, e) => LayoutFinalized.Invoke(sender, e);
			ItemDetailContainer.CommandKeyProcessing += this.OnWindowsFormsHostCommandKeyProcessing;
			ItemDetailContainer.PropertyChanged += (sender, e) => {
				if (e.PropertyName != nameof(IsLayoutCustomizing)) {
					return;
				}

				OnLayoutCustomizationChanged();
			};

			// Folders whose workflow depends on the item type hand the container's item type
			// control to the workflow view before the container is initialized.
			if (jalsaRen.Core.Workflow.BasicWorkflowManager.IsWorkflowTypeDependent(this.ItemStore, this.FolderName)) {
				this.WorkflowView.AssignItemTypeControl(this.ItemDetailContainer.ItemTypeControl);
			}

			ItemDetailContainer.Initialize(this);

			if (!DevExpressGuiHelper.IsHigherDpiScaledUsed()) {
				return ItemDetailContainer;
			}

			// On high DPI the container is scaled by the DevExpress DPI factor between BeginUpdate
			// and EndUpdate, and EndUpdate runs in finally.
			ItemDetailContainer.LayoutControl.BeginUpdate();
			try {
				var scale = DevExpress.Skins.DpiProvider.Default.DpiScaleFactor;
				ItemDetailContainer.Scale(new System.Drawing.SizeF(scale, scale));
			} finally {
				ItemDetailContainer.LayoutControl.EndUpdate();
			}

			return ItemDetailContainer;
		}

		private RelationsControlWrapper CreateRelationsControl() {
			return relationsControl = new RelationsControlWrapper(this);
		}

		/// <summary>
		/// Any add or remove raises PropertyChanged for InfoPanelVisibility, so the panel shows or
		/// hides with its content.
		/// </summary>
		private ObservableCollection<WindowNotificationModel> CreateInfoPanelItemsSource() {
			var infoPanelItemsCollection = new ObservableCollection<WindowNotificationModel>();
			infoPanelItemsCollection.CollectionChanged += (sender, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InfoPanelVisibility)));

			return infoPanelItemsCollection;
		}

		/// <summary>
		/// Returns null during the warm-up build. Tabs without a saved index get numbers counting
		/// up from -100, so they sort before saved non-negative indexes. Relation descriptors take
		/// one number in the constructor and another as fallback: a hub at -100 means the first
		/// unsaved relation tab gets -99 in its constructor and -98 as its Index.
		/// </summary>
		private IEnumerable<TabDescriptor> CreateTabControlItemsSource() {
			if (IsPreinitializationProceeding) {
				return null;
			}

			if (relationsControl == null) {
				CreateRelationsControl();
			}

			var tabControlItems = new List<TabDescriptor>();

			var customizedTabIndexes = GetCustomizedTabIndexes(TableNameToModuleNameMapping.COLLECTION[this.FolderName]);
			const string tabIndexSuffix = "TabIndex";

			int? GetIndex(IPrintableTabPage tabPage) => customizedTabIndexes.TryGetValue(tabPage.UserSettingName + tabIndexSuffix, out int index) ? index : default(int?);
			int defaultUnspecificIndex = -100;
			// Reading PermissionsManager here also fills the field that the filter below reads
			// directly.
			if (HubHelper.ShouldBeHubPageCreated(PermissionsManager, RelationItems)) {
				var hubItemsTabPage = new HubTabDescriptor(this, RelationItems);
				hubItemsTabPage.Index = GetIndex(hubItemsTabPage) ?? defaultUnspecificIndex++;
				tabControlItems.Add(hubItemsTabPage);
			}

			// A relation gets a tab when it doesn't require a module check, or when its module is
			// enabled and accessible to the user.
			foreach (var relationItem in RelationItems.Items.Where(x => !x.CheckModulePermissionsByTableName || ModulesSettings.Instance.IsEnabled(x.TableName) && permissionsManager.IsModuleAccessible(x.TableName))) {
				var tabItem = new RelationGridTabDescriptor(this, relationItem, defaultUnspecificIndex++);
				tabItem.Index = GetIndex(tabItem) ?? defaultUnspecificIndex++;
				tabControlItems.Add(tabItem);
			}

			// History and additional fields come after the other tabs; with 3 tabs before them,
			// history gets 4, and the count is then 4, so additional fields gets 6.
			tabControlItems.Add(new HistoryTabDescriptor(this) { Index = tabControlItems.Count + 1 });
			tabControlItems.Add(
				new AdditionalFieldsTabDescriptor(ItemStore, this, this) { Index = tabControlItems.Count + 2 });

			return tabControlItems;
		}

		/// <summary>
		/// Logs and stops when the folder has no module mapping; otherwise it deletes the saved
		/// indexes, drops the cached list and notifies the binding so the tabs are rebuilt in
		/// default order.
		/// </summary>
		internal void RestoreTabControlItemsDefaultOrder() {
			string moduleName;
			if (!TableNameToModuleNameMapping.COLLECTION.TryGetValue(this.FolderName, out moduleName)) {
				Logger.LogError("Could not restore default tab order for '" + this.FolderName + "' folder");
				return;
			}

			new UserSettings(this.ItemStore).DeleteSavedTabPageIndexes(moduleName + "." + moduleName + "Form");

			tabControlItemsSource = null;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TabControlItemsSource)));
		}

		/// <summary>
		/// Reads settings under the module's Relations path whose names end with "TabIndex".
		/// Duplicate names keep the first parsed value with a warning; unparsable values are stored
		/// as -1. A missing settings list yields an empty dictionary.
		/// </summary>
		private Dictionary<string, int> GetCustomizedTabIndexes(string moduleName) {
			var userSettings = new UserSettings(ItemStore);
			var path = @"\Layouts\TabControl\" + moduleName + "." + moduleName + @"Form\Relations\";
			var result = new Dictionary<string, int>();

			foreach (var indexName in userSettings.GetSettingsAt(path)?.Where(x => x.EndsWith("TabIndex")) ?? Enumerable.Empty<string>()) {
				var indexValue = userSettings.GetSetting(indexName, path, "-1");
				if (int.TryParse(indexValue, out int index)) {
					if (result.ContainsKey(indexName)) {
						Logger.LogWarning("'" + indexName + "' is specified more than once");
					} else {
						result.Add(indexName, index);
					}
				} else {
					Logger.LogWarning("Could not parse '" + indexName + "' setting value '" + indexValue + "' to integer");
					result.Add(indexName, -1);
				}
			}

			return result;
		}

		/// <summary>
		/// Every item, including the last, is followed by a separator.
		/// </summary>
		private IEnumerable<object> CreateStatusBarItemsSource() {
			foreach (var statusBarItem in this.GetStatusBarItems()) {
				yield return statusBarItem;
				yield return new StatusBarSeparatorDescriptor();
			}
		}

		public void HideRelationsControlContainer() {
			//Nothing to do
		}

		/// <summary>
		/// Selects the relation grid tab for the folder. When filters are given, the grid is first
		/// loaded with LoadData(false) and each column filter applied.
		/// </summary>
		public void ActivateTab(string folderName, Dictionary<string, DevExpress.XtraGrid.Columns.ColumnFilterInfo> columnsFilters = null) {
			var tabDescription = ((ItemsControl)TabControl).Items.OfType<RelationGridTabDescriptor>().FirstOrDefault(x => x.FolderName == folderName);
			if (!columnsFilters.IsEmpty()) {
				tabDescription.EnsureContentIsInitialized(() => tabDescription.LoadData(false));
				foreach (var filter in columnsFilters) {
					tabDescription.SetGridFilter(filter.Key, filter.Value);
				}
			}

			TabControl.SelectedItem = tabDescription;
		}

		/// <summary>
		/// Converts WinForms modifier flags and the virtual key code to their WPF forms, so keys
		/// from hosted WinForms controls reach the same shortcut handling as OnWindowKeyDown.
		/// </summary>
		public void ProcessKey(System.Windows.Forms.KeyEventArgs e) {
			if (e.Handled) {
				return;
			}

			var modifierKeys = ModifierKeys.None;
			if (e.Control) {
				modifierKeys |= ModifierKeys.Control;
			}

			if (e.Shift) {
				modifierKeys |= ModifierKeys.Shift;
			}

			if (e.Alt) {
				modifierKeys |= ModifierKeys.Alt;
			}

			e.Handled = ProcessKeyData(KeyInterop.KeyFromVirtualKey((int)e.KeyCode), modifierKeys);
		}

		public void SortRelationsMenus() {
			throw new NotSupportedException();
		}

		/// <summary>
		/// The parent counts as saved when it is not a new item; the lock state and
		/// checkParentItemIsSaved go to the helper.
		/// </summary>
		public bool CanAddRelationsWith(RelationItem relationItemInfo, bool targetIsNewItem = false, bool checkParentItemIsSaved = true) {
			return new LinkWithItemHelper(this.dataItem, this.ItemStore, !IsNewItem, IsFormLocked, checkParentItemIsSaved).CanAddRelationsWith(relationItemInfo, targetIsNewItem);
		}

		/// <summary>
		/// Refuses when there is no relations control or when neither table nor type is given and
		/// adding existing items isn't allowed. It also needs a relation type and a child table
		/// from the arguments or the control, and the item must pass CheckItemCreated.
		/// </summary>
		public bool OnLinkWithExisting(object sender, LinkEventArgs args) {
			if (RelationsControl == null) {
				return false;
			}

			if (args.ChildTableName == null && args.RelationType == null && !RelationsControl.CanAddExisting) {
				return false;
			}

			if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(RelationsControl.AddExistingRelationType)) {
				return false;
			}

			if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(RelationsControl.CurrentFolderName)) {
				return false;
			}

			if (!this.CheckItemCreated()) {
				return false;
			}

			return LinkWithExistingOutlookItemHelper.LinkWithExisting(this, args, ItemStore);
		}

		/// <summary>
		/// Same guards as OnLinkWithExisting, using the add-new permission and relation type.
		/// </summary>
		public bool OnLinkWithNew(object sender, LinkEventArgs args) {
			if (RelationsControl == null) {
				return false;
			}

			if (args.ChildTableName == null && args.RelationType == null && !RelationsControl.CanAddNew) {
				return false;
			}

			if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(RelationsControl.AddNewRelationType)) {
				return false;
			}

			if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(RelationsControl.CurrentFolderName)) {
				return false;
			}

			if (!this.CheckItemCreated()) {
				return false;
			}

			return LinkWithNewOutlookItemHelper.LinkWithNew(this, args, ItemStore);
		}

		public void OnAfterLinkWithNew(object sender, LinkEventArgs args) {
			AfterLinkWithNew?.Invoke(sender, args);
		}

		private void OnWindowLoaded(object sender, System.Windows.RoutedEventArgs e) {
			this.Load?.Invoke(sender, e);
		}

		/// <summary>
		/// Marks the window rendered, which the splitter restore checks, brings it to the
		/// foreground and starts WinForms message handling. Only editable items get focus moved to
		/// the first editable control.
		/// </summary>
		private void OnWindowContentRendered(object sender, System.EventArgs e) {
			this.IsRendered = true;
			this.SwitchTo();
			this.StartHandlingWinFormsWindowsMessages();
			if (!this.IsEditable()) {
				return;
			}

			this.ItemDetailContainer.Focus();
			LayoutControl.GiveFocusToFirstEditableControl(out _);
		}

		/// <summary>
		/// Dragging the header with the left button pressed moves the window.
		/// </summary>
		private void OnHeaderMouseMove(object sender, MouseEventArgs e) {
			if (e.LeftButton != MouseButtonState.Pressed) {
				return;
			}

			DragMove();
		}

		/// <summary>
		/// Restoring from minimized repeats the WinForms message handling start.
		/// </summary>
		private void OnWindowStateChanged(object sender, System.EventArgs e) {
			if (lastWindowState == WindowState.Minimized && WindowState == WindowState.Normal) {
				StartHandlingWinFormsWindowsMessages();
			}

			lastWindowState = WindowState;
		}

		/// <summary>
		/// Activation may ask for feedback again when the panel isn't shown. Message handling
		/// restarts only when flagged and the window isn't minimized.
		/// </summary>
		private void OnWindowActivated(object sender, System.EventArgs e) {
			if (ApplicationSettings.UserFeedbackRequestShow && !UserFeedbackPanel.IsShown && UserFeedbackHelper.CanShowFeedbackRequestOnModule(FolderName)) {
				RemoteObjectCaller.ExecuteCommand(RemoteCommands.ShowUserSatisfactionIndex, new Hashtable { { "ItemId", ItemGuid } });
			}

			if (!isStartWinFormsWindowsMessagesHandlingNeeded || WindowState == WindowState.Minimized) {
				return;
			}

			this.StartHandlingWinFormsWindowsMessages();
		}

		/// <summary>
		/// Shows the window and, when it didn't become the foreground window, logs and forces the
		/// switch through SwitchToThisWindow.
		/// </summary>
		public void SwitchTo() {
			APIWrapper.ShowWindow(Handle);
			if (APIWrapper.GetForegroundWindow() == Handle) {
				return;
			}

			Logger.LogDebug($"Switching to window '{ItemGuid}', because it was not set as foreground window");
			APIWrapper.SwitchToThisWindow(Handle, true);
		}

		/// <summary>
		/// Deactivation caused by an open message provider form owned by this window leaves the
		/// flag alone; any other deactivation marks the handling as needed on the next activation.
		/// </summary>
		private void OnWindowDeactivated(object sender, System.EventArgs e) {
			if (System.Windows.Forms.Application.OpenForms.OfType<FormsWindowsMessagesProvider>().Any(x => x.OwnerWindow == this)) {
				return;
			}

			isStartWinFormsWindowsMessagesHandlingNeeded = true;
		}

		/// <summary>
		/// Closing through Dispose skips this; otherwise the extension handles an item with changes
		/// and can cancel the close through e.
		/// </summary>
		private void OnWindowClosing(object sender, CancelEventArgs e) {
			if (isDisposing) {
				return;
			}

			this.OnFormClosing(e, this.FormWithChangesClosing);
		}

		/// <summary>
		/// IsDisposed is set first so RefreshForm refuses from now on. Reading
		/// TabControlItemsSource here builds the tab list if it was never created, and each
		/// descriptor is disposed.
		/// </summary>
		private void OnWindowClosed(object sender, System.EventArgs e) {
			this.IsDisposed = true;
			try {
				this.WinFormsLayoutControlHost.Dispose();

				relationsControl?.Dispose();
				foreach (var tabDescriptor in TabControlItemsSource) {
					tabDescriptor?.Dispose();
				}
			} finally {
				this.Disposed?.Invoke(this, System.EventArgs.Empty);
			}
		}

		private void OnWindowKeyDown(object sender, KeyEventArgs e) {
			if (e.Handled) {
				return;
			}

			e.Handled = ProcessKeyData(e.Key, Keyboard.Modifiers);
		}

		private void OnWindowsFormsHostCommandKeyProcessing(object sender, System.Windows.Forms.KeyEventArgs e) {
			this.ProcessKey(e);
		}

		private void OnSaveTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			OnSaveItem();
		}

		private void OnSaveAndCloseTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			OnSaveAndClose();
		}

		private void OnSaveAndNewTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			OnSaveAndNew();
		}

		private void OnDeleteTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			OnDelete();
		}

		private void OnRefreshTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			this.RefreshForm();
		}

		/// <summary>
		/// The layout design buttons only forward to the container, whose IsLayoutCustomizing
		/// changes then reach OnLayoutCustomizationChanged.
		/// </summary>
		private void OnDesignLayoutTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			this.ItemDetailContainer.CustomizeLayout();
		}

		private void OnSaveDesignLayoutClick(object sender, System.Windows.RoutedEventArgs e) {
			this.ItemDetailContainer.SaveLayout();
		}

		private void OnRedoDesignLayoutClick(object sender, System.Windows.RoutedEventArgs e) {
			ItemDetailContainer.RedoLastLayoutChange();
		}

		private void OnUndoDesignLayoutClick(object sender, System.Windows.RoutedEventArgs e) {
			this.ItemDetailContainer.UndoLastLayoutChange();
		}

		private void OnResetDesignLayoutClick(object sender, System.Windows.RoutedEventArgs e) {
			this.ItemDetailContainer.ResetLayoutChanges();
		}

		private void OnQuitDesignLayoutTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			this.ItemDetailContainer.QuitLayoutCustomization();
		}

		private void OnHelpTitleButtonClick(object sender, System.Windows.RoutedEventArgs e) {
			Utility.DisplayWebPage(this.GetHelpUrl());
		}

		/// <summary>
		/// The sender must be a WindowNotificationView; its bound model is removed from the panel,
		/// which finishes the animated hide started in HideWindowNotification.
		/// </summary>
		private void OnInfoPanelRecordHidden(object sender, System.EventArgs e) {
			var control = sender as WindowNotificationView;
			if (control == null) {
				throw new InvalidOperationException("OnInfoPanelRecordHidden sender parameter is of unexpected type");
			}

			infoPanelItems.Remove((WindowNotificationModel)control.DataContext);
		}

		/// <summary>
		/// The splitter's top is used as the position and the tab move is animated while dragging.
		/// </summary>
		private void OnWindowSplitterDragDelta(object sender, DragDeltaEventArgs e) {
			var source = e.Source as GridSplitter;
			if (source == null) {
				throw new InvalidOperationException("Event argument Source should be object of GridSplitter type");
			}

			OnWindowSplitterPositionChanged(source.GetTop(), true);
		}

		/// <summary>
		/// A position at or below the threshold means the detail editors belong in the detail tab;
		/// nothing happens when the tab already matches. Expanding shows the tab and moves the
		/// editors only after the animation. Collapsing takes the editors out of the tab first,
		/// because an element can have only one parent, then hides the tab afterwards.
		/// </summary>
		private void OnWindowSplitterPositionChanged(double splitterPosition, bool useAnimation = true) {
			var expanded = splitterPosition <= SPLITTER_MOVE_THRESHOLD;
			if (expanded == ItemDetailTabItem.HasContent) {
				return;
			}

			Action onAnimationCompletedAction;
			if (expanded) {
				if (ItemDetailTabItem.Visibility == Visibility.Visible) {
					return;
				}

				ItemDetailTabItem.Visibility = Visibility.Visible;
				onAnimationCompletedAction = () => {
					DetailFieldsAndTabControlGrid.Children.Remove(ItemDetailEditorsGrid);
					ItemDetailTabItem.Content = ItemDetailEditorsGrid;
				};
			} else {
				if (!ItemDetailTabItem.HasContent) {
					return;
				}

				ItemDetailTabItem.Content = null;
				DetailFieldsAndTabControlGrid.Children.Insert(0, ItemDetailEditorsGrid);
				onAnimationCompletedAction = () => ItemDetailTabItem.Visibility = Visibility.Collapsed;
			}

			// Animates the detail tab's width between 0 and its measured header width over 250 ms;
			// without animation the move is applied at once.
			if (useAnimation) {
				var AnimationDuration = TimeSpan.FromMilliseconds(250);

				Storyboard sb = new Storyboard() {
					Duration = AnimationDuration
				};

				DoubleAnimationBase da;
				if (expanded) {
					da = new DoubleAnimation(0, GetItemDetailTabItemBestWidth(), AnimationDuration);
				} else {
					da = new DoubleAnimation(GetItemDetailTabItemBestWidth(), 0, AnimationDuration);
				}

				sb.Completed += (object sender, System.EventArgs e) => onAnimationCompletedAction();
				Storyboard.SetTarget(da, ItemDetailTabItem);
				Storyboard.SetTargetProperty(da, new PropertyPath(System.Windows.FrameworkElement.WidthProperty));
				sb.Children.Add(da);
				sb.Begin();
			} else {
				onAnimationCompletedAction();
			}
		}

		/// <summary>
		/// When a finished drag leaves the detail tab visible, the splitter snaps fully closed to
		/// 0.
		/// </summary>
		private void OnWindowSplitterDragCompleted(object sender, DragCompletedEventArgs e) {
			if (e.Canceled) {
				return;
			}

			if (ItemDetailTabItem.Visibility == Visibility.Visible) {
				this.IsFormSplitterCollapsed = true;
			}
		}

		/// <summary>
		/// The click comes either from the switch itself or from its header item, in which case the
		/// switch is flipped by hand. Turning it off asks for confirmation: any answer but Yes
		/// turns it back on, and Yes switches the application to the classic style.
		/// </summary>
		private void OnNewLookToggleClick(object sender, System.Windows.RoutedEventArgs e) {
			ToggleSwitch toggleSwitch;
			switch (e.OriginalSource) {
				case ToggleSwitch switchElement:
					toggleSwitch = switchElement;
					break;

				case HeaderItemControl headerItem:
					// Click on text label or image?
					toggleSwitch = headerItem.VisualChildren(false).OfType<ToggleSwitch>().First();
					toggleSwitch.IsChecked = !toggleSwitch.IsChecked;
					break;

				default:
					throw new InvalidOperationException("Could not obtain new look toggle element");
			}

			if (toggleSwitch.IsChecked == false) {
				var messageBoxResult = MessageBoxHelper.Ask(this.GetResourceString("PromptUserToSwitchVisualStyleBackToClassic"), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				if (messageBoxResult != System.Windows.Forms.DialogResult.Yes) {
					toggleSwitch.IsChecked = true;
					return;
				}

				this.ChangeApplicationVisualStyle(ApplicationVisualStyle.Classic);
			}
		}

		/// <summary>
		/// Remembers where the left button went down on a tab header so the move handler can
		/// measure the drag distance.
		/// </summary>
		private void OnTabItemPreviewMouseDown(object sender, MouseEventArgs e) {
			if (e.MouseDevice.LeftButton != MouseButtonState.Pressed) {
				return;
			}

			tabItemMouseDownInitialPosition = Mouse.GetPosition(this);
		}

		/// <summary>
		/// A drag starts only after moving more than 8 DPI-scaled units along X or Y. The start
		/// point is cleared so one press starts at most one drag, and only movable descriptors can
		/// be dragged, with the tab item itself as the data.
		/// </summary>
		private void OnTabItemPreviewMouseMove(object sender, MouseEventArgs e) {
			if (e.MouseDevice.LeftButton != MouseButtonState.Pressed || !tabItemMouseDownInitialPosition.HasValue) {
				return;
			}

			var currentMousePosition = Mouse.GetPosition(this);
			var dragThreshold = DevExpressGuiHelper.GetDpiScaledSize(8);
			if (Math.Abs(tabItemMouseDownInitialPosition.Value.X - currentMousePosition.X) <= dragThreshold
				&& Math.Abs(tabItemMouseDownInitialPosition.Value.Y - currentMousePosition.Y) <= dragThreshold) {
				return;
			}

			tabItemMouseDownInitialPosition = null;
			if (!(sender is DXTabItem tabItem) || !(tabItem.DataContext is TabDescriptor tabDescriptor) || !tabDescriptor.IsMoveable) {
				return;
			}

			DragDrop.DoDragDrop(tabItem, tabItem, System.Windows.DragDropEffects.All);
		}

		/// <summary>
		/// Drops of a tab onto itself or onto a non-descriptor tab are ignored. Otherwise the two
		/// descriptors swap Index values, for example 3 and 1 become 1 and 3. PropertyChanged
		/// re-sorts the tabs, and every printable tab page's position in the control is saved as 0,
		/// 1, 2 and so on.
		/// </summary>
		private void OnTabItemDrop(object sender, DragEventArgs e) {
			var currentTabItem = sender as DXTabItem;
			var draggedTabItem = e.Data.GetData(typeof(DXTabItem).FullName) as DXTabItem;
			if (draggedTabItem == null || currentTabItem.Equals(draggedTabItem)) {
				return;
			}

			if (!(currentTabItem.DataContext is TabDescriptor)) {
				return;
			}

			var draggedTabDescriptor = (TabDescriptor)draggedTabItem.DataContext;
			var movedItemIndex = draggedTabDescriptor.Index;

			var currentTabDescriptor = (TabDescriptor)currentTabItem.DataContext;
			draggedTabDescriptor.Index = currentTabDescriptor.Index;
			currentTabDescriptor.Index = movedItemIndex;

			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TabControlItemsSource)));

			var userSettings = new UserSettings(this.ItemStore);
			var moduleName = TableNameToModuleNameMapping.COLLECTION[this.FolderName];
			var contextName = moduleName + "." + moduleName + "Form";

			int index = 0;
			foreach (var tabPage in ((ItemsControl)TabControl).Items.OfType<IPrintableTabPage>()) {
				userSettings.SaveTabPageIndex(contextName, tabPage, index++);
			}
		}

		/// <summary>
		/// A tab restricted by license stays unselected when the upgrade prompt reports it should
		/// cancel; |= keeps a cancellation set earlier.
		/// </summary>
		private void OnTabControlSelectionChanging(object sender, TabControlSelectionChangingEventArgs e) {
			if (e.NewSelectedItem is TabDescriptor tabDescriptor) {
				if (tabDescriptor.RestrictedByFunctionality != null) {
					e.Cancel |= this.ItemStore.UserLicenseHelper.ShowUpgradeLicenceWhenFunctionalityIsRestricted(tabDescriptor.RestrictedByFunctionality.Value);
				}
			}
		}

		/// <summary>
		/// Leaving a grid tab closes its column customization form.
		/// </summary>
		private void OnTabControlSelectionChanged(object sender, TabControlSelectionChangedEventArgs e) {
			if (e.OldSelectedItem is DataGridTabDescriptorBase dataGridTab) {
				dataGridTab.HideCustomizationForm();
			}
		}

		/// <summary>
		/// A left click on a status bar item opens its context menu placed at that item and marks
		/// the event handled.
		/// </summary>
		private void OnStatusBarStaticItemMouseUp(object sender, MouseButtonEventArgs e) {
			if (e.ChangedButton != MouseButton.Left) {
				return;
			}

			var valueControl = (FrameworkElement)sender;
			var contextMenu = valueControl.ContextMenu;
			contextMenu.PlacementTarget = valueControl;
			contextMenu.IsOpen = true;
			e.Handled = true;
		}

		/// <summary>
		/// While customizing, the detail tab is selected if visible, and every other tab, its
		/// content host, the workflow view, status bar, header and title buttons are disabled.
		/// Leaving customization sets them all back to enabled. Any tab item other than the detail
		/// tab must be a TabDescriptor or this throws.
		/// </summary>
		private void OnLayoutCustomizationChanged() {
			if (IsLayoutCustomizing && ItemDetailTabItem.Visibility == Visibility.Visible) {
				TabControl.SelectedItem = ItemDetailTabItem;
			}

			foreach (var tabItem in TabControl.Items) {
				if (tabItem == ItemDetailTabItem) {
					continue;
				}

				var panel = tabItem as TabDescriptor;
				if (panel == null) {
					throw new NotImplementedException(tabItem.GetType().Name + " is unsupported tab item");
				}

				panel.IsEnabled = !IsLayoutCustomizing;
				if (panel.ContentHost != null) {
					panel.ContentHost.IsEnabled = !IsLayoutCustomizing;
				}
			}

			var value = WorkflowView.Enabled = StatusBarControl.IsEnabled = !IsLayoutCustomizing;
			ItemDetailHeaderView.IsEnabled = value;
			SaveAndNewTitleButton.IsEnabled = SaveAndCloseTitleButton.IsEnabled = SaveTitleButton.IsEnabled = DeleteTitleButton.IsEnabled = RefreshTitleButton.IsEnabled = NewLookToggle.IsEnabled = value;
		}

		private void OnSaveItem() {
			Common.Design.DisplayWaitCursor(() => {
				this.SaveItem(false, true);
			});
		}

		/// <summary>
		/// Saving with closing set skips the refresh, and the window closes only after a successful
		/// save.
		/// </summary>
		private void OnSaveAndClose() {
			Common.Design.DisplayWaitCursor(() => {
				if (!this.SaveItem(true, true)) {
					return;
				}

				Close();
			});
		}

		/// <summary>
		/// After a successful save, copy information for a new item of this folder goes into the
		/// parameters of a remote NewItem command, then this window closes.
		/// </summary>
		private void OnSaveAndNew() {
			Common.Design.DisplayWaitCursor(() => {
				if (!this.SaveItem(true, true)) {
					return;
				}

				new GUI.Data.ItemCopyManager(this, ItemStore).GetNewItemCopyInfo(FolderName, out var items, out var childrenRelations, null, null);
				var parameters = new Hashtable { { "FolderName", this.FolderName } };
				OutlookItemContainerHelper.FillParametersFromInfoItems(items, childrenRelations, parameters);
				RemoteObjectCaller.ExecuteCommand(RemoteCommands.NewItem, parameters);

				Close();
			});
		}

		/// <summary>
		/// AfterRemoved is raised through the callback handed to DeleteItem.
		/// </summary>
		private void OnDelete() {
			this.DeleteItem(() => AfterRemoved?.Invoke(this, new FormEventArgs(DataItem)));
		}

		/// <summary>
		/// Every dispatcher exception on this window is marked handled so the UI thread keeps
		/// running. Native error 1400 from PresentationCore is dropped silently and the rest are
		/// logged.
		/// </summary>
		private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
			e.Handled = true;

			if (e.Exception is Win32Exception win32Exception && win32Exception.NativeErrorCode == 1400 && win32Exception.Source == "PresentationCore") {
				return;
			}

			Logger.LogError("Unhandled exception has been thrown on ItemDetailWindow", e.Exception);
		}

		/// <summary>
		/// Unless disabled in settings, the container's layout is drawn into a bitmap shown as the
		/// container background and the live layout control is hidden while the notification panel
		/// animates. Disposal is checked again inside the posted call because it runs later.
		/// </summary>
		private void OnNotificationPanelAnimationStarted(object sender, System.EventArgs e) {
			if (ApplicationSettings.SuppressAnimationsDrawingOptimizations) {
				return;
			}

			if (ItemDetailContainer.IsDisposed || ItemDetailContainer.Disposing) {
				return;
			}

			ItemDetailContainer.BeginInvoke((System.Windows.Forms.MethodInvoker)(() => {
				if (ItemDetailContainer.IsDisposed || ItemDetailContainer.Disposing) {
					return;
				}

				var backgroundPictureBox = new System.Drawing.Bitmap(ItemDetailContainer.Width, ItemDetailContainer.Height);
				ItemDetailContainer.LayoutControl.DrawToBitmap(backgroundPictureBox, ItemDetailContainer.Bounds);
				ItemDetailContainer.BackgroundImage = backgroundPictureBox;
				ItemDetailContainer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

				ItemDetailContainer.LayoutControl.Visible = false;
			}));
		}

		/// <summary>
		/// Shows the layout control again and disposes the snapshot bitmap; nothing is done when
		/// the control is already visible or the container is gone.
		/// </summary>
		private void OnNotificationPanelAnimationCompleted(object sender, System.EventArgs e) {
			if (ItemDetailContainer.LayoutControl.Visible) {
				return;
			}

			if (ItemDetailContainer.IsDisposed || ItemDetailContainer.Disposing) {
				return;
			}

			ItemDetailContainer.BeginInvoke((System.Windows.Forms.MethodInvoker)(() => {
				if (ItemDetailContainer.IsDisposed || ItemDetailContainer.Disposing) {
					return;
				}

				ItemDetailContainer.LayoutControl.Visible = true;
				if (ItemDetailContainer.BackgroundImage != null) {
					ItemDetailContainer.BackgroundImage.Dispose();
					ItemDetailContainer.BackgroundImage = null;
				}
			}));
		}

		/// <summary>
		/// Returns true (keep going) when no dialog exists or totalProgress is not positive. The
		/// percentage is rounded to even, so 1 of 8 gives 12.5 and then 12, and 1 of 3 gives 33.
		/// Returns false once the user aborted the dialog.
		/// </summary>
		public bool UpdateProgress(long currentProgress, long totalProgress, string progressText) {
			if (progressDialog == null) {
				return true;
			}

			if (totalProgress <= 0) {
				return true;
			}

			progressDialog.UpdateProgress((int)Math.Round(currentProgress * (100.0 / totalProgress)), progressText, false);
			return !progressDialog.Aborted;
		}

		/// <summary>
		/// Requires ProgressDialogInit first; the expected order is init, show, updates, destroy.
		/// </summary>
		public void ProgressDialogShow() {
			progressDialog.Show(this);
		}

		/// <summary>
		/// 100 items, so the percentages from UpdateProgress map straight to steps.
		/// </summary>
		public void ProgressDialogInit() {
			progressDialog = new ProgressDialog {
				ItemsCount = 100,
			};
		}

		public void ProgressDialogDestroy() {
			if (progressDialog == null) {
				return;
			}

			progressDialog.Close();
			progressDialog = null;
		}

		/// <summary>
		/// Modifiers must match exactly, and a true result marks the key handled. Escape closes the
		/// window unless a DevExpress popup is visible, in which case the key is left to the popup.
		/// Ctrl+Y and Ctrl+Z act only during layout customization and are otherwise unhandled, and
		/// Ctrl+E and Ctrl+N count as handled even when no link is made.
		/// </summary>
		private bool ProcessKeyData(Key key, ModifierKeys modifiers) {
			switch (modifiers) {
				case ModifierKeys.None:
					if (key == Key.Escape) {
						if (System.Windows.Forms.Application.OpenForms.OfType<DevExpress.XtraEditors.Popup.SimplePopupBaseForm>().Any(x => x.Visible)) {
							return false;
						}

						this.Close();
						return true;
					} else if (key == Key.F5) {
						this.RefreshForm();
						return true;
					}

					break;

				case ModifierKeys.Control:
					// Ctrl+F1 to Ctrl+F24 pick a visible tab by zero-based position, so Ctrl+F3
					// selects the third visible tab.
					if (key >= Key.F1 && key <= Key.F24) {
						this.SelectTabIndex(key - Key.F1);
						return true;
					}

					switch (key) {
						case Key.D:
							this.OnDelete();
							return true;
						case Key.E:
							if (RelationsControl.CurrentRelationInfo != null && CanAddRelationsWith(RelationsControl.CurrentRelationInfo, false, false)) {
								var exprelationInfo = RelationsControl.CurrentRelationInfo;
								OnLinkWithExisting(this, new LinkEventArgs(this, exprelationInfo.TableName, exprelationInfo.AddExistRelationRelationType, exprelationInfo.Filter));
							}

							return true;
						case Key.Return:
							OnSaveAndClose();
							return true;
						case Key.H:
							var targetHinstoryControl = ((ItemsControl)TabControl).Items.OfType<HistoryTabDescriptor>().FirstOrDefault(x => x.Visibility == Visibility.Visible);
							if (targetHinstoryControl != null) {
								TabControl.SelectTabItem(targetHinstoryControl);
							}
							return true;
						case Key.Insert:
							// Ctrl+Insert is handled only where the save-and-new button is shown;
							// elsewhere the key stays unhandled.
							if (SaveAndNewTitleButtonVisibility == Visibility.Visible) {
								OnSaveAndNew();
								return true;
							}
							break;
						case Key.N:
							if (RelationsControl.CurrentRelationInfo != null && CanAddRelationsWith(RelationsControl.CurrentRelationInfo, true, false)) {
								var newRelationInfo = RelationsControl.CurrentRelationInfo;
								OnLinkWithNew(this, new LinkEventArgs(this, newRelationInfo.TableName, newRelationInfo.AddNewRelationRelationType, newRelationInfo.Filter));
							}

							return true;
						case Key.P:
							this.PrintForm();
							return true;
						case Key.S:
							this.OnSaveItem();
							return true;
						case Key.Y:
							if (!this.IsLayoutCustomizing) {
								break;
							}

							if (LayoutControl.UndoManager.IsRedoAllowed) {
								ItemDetailContainer.RedoLastLayoutChange();
							}

							return true;
						case Key.Z:
							if (!this.IsLayoutCustomizing) {
								break;
							}

							if (LayoutControl.UndoManager.IsUndoAllowed) {
								ItemDetailContainer.UndoLastLayoutChange();
							}

							return true;
					}

					break;

				case ModifierKeys.Control | ModifierKeys.Shift:
					if (key == Key.S) {
						this.OnSaveAndClose();
						return true;
					}

					break;
			}

			return false;
		}

		/// <summary>
		/// Dark mode uses the folder tint at luminance 0.8 and light mode the plain tint; any other
		/// colour mode throws. The SVG is recoloured with that colour's string form.
		/// </summary>
		private ImageSource GetWindowIconImageSource(string resourceName) {
			Color lightTransparentColor;
			switch (jalsaRen.Core.Utility.GetCurrentWindowsColorMode()) {
				case WindowsColorMode.DarkMode:
					lightTransparentColor = ModernStyleColorsHelper.GetColorTint(FolderName, true, luminiscence: 0.8);
					break;

				case WindowsColorMode.LightMode:
					lightTransparentColor = ModernStyleColorsHelper.GetColorTint(FolderName, true);
					break;

				default:
					throw new NotImplementedException();
			}

			return WpfSvgRenderer.CreateImageSource(ResourceManager.Instance.GetFluentUIScalableBitmap(resourceName).SvgImage.GetColorizedImage(lightTransparentColor.ToString()));
		}

		/// <summary>
		/// Maps the native focused window handle to a WinForms control and walks up its parents to
		/// the first IOutlookControl. Returns null when nothing has focus, the handle isn't a
		/// WinForms control or no ancestor qualifies.
		/// </summary>
		public IOutlookControl GetFocusedOutlookControl() {
			var handle = APIWrapper.GetFocus();
			if (handle == IntPtr.Zero) {
				return null;
			}

			var control = System.Windows.Forms.Control.FromHandle(handle);

			while (control != null) {
				if (control is IOutlookControl outlookControl) {
					return outlookControl;
				}

				control = control.Parent;
			}

			return null;
		}

		/// <summary>
		/// Only controls with the highest validation result are considered. The first pass tries
		/// only targets already on screen: the detail editors if their tab is selected or they
		/// aren't in a tab, and additional fields if that tab is selected. The second pass may
		/// switch tabs. Single requires exactly one additional fields tab.
		/// </summary>
		public void FocusInvalidValueControl(Dictionary<System.Windows.Forms.Control, jalsaRen.Core.Enums.ValidationResult> validationFailedControls) {
			var highestMandatoryType = ControlValidationHelper.GetValidationResult(validationFailedControls.Values);
			var invalidControlsWithHighestMandatoryType = validationFailedControls.Where(x => x.Value == highestMandatoryType).Select(x => x.Key).ToArray();
			var additionalFieldsTab = ((ItemsControl)TabControl).Items.OfType<AdditionalFieldsTabDescriptor>().Single();
			foreach (var checkSelectedItem in new[] { true, false }) {
				foreach (var invalidControl in invalidControlsWithHighestMandatoryType) {
					if ((this.ItemDetailTabItem.HasContent && this.ItemDetailTabItem.IsSelected) || !this.ItemDetailTabItem.HasContent || !checkSelectedItem) {
						if (invalidControl.GetControlLayoutControlContainer() == this.ItemDetailContainer.LayoutControl) {
							if (TryFocusControl(invalidControl, this.WinFormsLayoutControlHost)) {
								return;
							}
						}
					}

					if (invalidControl is IFieldControl invalidFieldControl && AdditionalFieldsManager.IsAdditionalFieldColumn(invalidFieldControl.Field)) {
						if (TabControl.SelectedItem == additionalFieldsTab || !checkSelectedItem) {
							additionalFieldsTab.EnsureContentIsInitialized(null);
							if (invalidControl.GetControlLayoutControlContainer() == additionalFieldsTab.AdditionalFieldsControl.layoutControl) {
								if (TryFocusControl(invalidControl, additionalFieldsTab.ContentHost)) {
									return;
								}
							} else {
								// A control from another layout is matched by its Field to the
								// control for the same field in the additional fields layout.
								if (invalidControl is IFieldControl fieldControlToFocus) {
									var controlToFocus = additionalFieldsTab.AdditionalFieldsControl.layoutControl.Controls.FirstOrDefault(x => x is IFieldControl && ((IFieldControl)x).Field == fieldControlToFocus.Field, true);
									{
										if (controlToFocus != null && TryFocusControl(controlToFocus, additionalFieldsTab.ContentHost)) {
											return;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false only when the control's layout item is hidden. Otherwise it selects the
		/// tab whose descriptor owns the host or whose tab item contains it, and focuses now or
		/// once the host becomes visible. It returns true even when focusing is deferred.
		/// </summary>
		private bool TryFocusControl(System.Windows.Forms.Control control, System.Windows.Forms.Integration.WindowsFormsHost controlHost) {
			if (control.GetLayoutControlItem(false).IsHidden) {
				return false;
			}

			foreach (var item in TabControl.Items) {
				var potentiallyFocusedDescriptors = item as TabDescriptor;
				if (potentiallyFocusedDescriptors == null || potentiallyFocusedDescriptors.ContentHost != controlHost) {
					var potentiallyFotusedTabItem = item as DXTabItem;
					if (potentiallyFotusedTabItem == null || potentiallyFotusedTabItem != FindTabItemParent(controlHost)) {
						continue;
					}
				}

				TabControl.SelectedItem = item;
				break;
			}

			if (controlHost.IsVisible) {
				FocusHostedWinformControl(control, controlHost);
			} else {
				controlHost.IsVisibleChanged += OnControlHostOnIsVisibleChanged;
			}

			return true;

			// Walks the logical Parent chain of FrameworkElements until a DXTabItem or a
			// non-FrameworkElement is reached.
			DXTabItem FindTabItemParent(System.Windows.Forms.Integration.WindowsFormsHost host) {
				object parent = host.Parent;
				while (parent is FrameworkElement frameworkElement) {
					var tabItem = frameworkElement as DXTabItem;
					if (tabItem != null) {
						return tabItem;
					}

					parent = frameworkElement.Parent;
				}

				return null;
			}

			// Unsubscribes itself so it runs once, then posts the focus so it runs after the
			// visibility change has been processed.
			void OnControlHostOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
				controlHost.IsVisibleChanged -= OnControlHostOnIsVisibleChanged;
				controlHost.Dispatcher.BeginInvoke((System.Windows.Forms.MethodInvoker)(() => FocusHostedWinformControl(control, controlHost)));
			}
		}

		/// <summary>
		/// The host is focused before the WinForms control so keyboard focus enters the
		/// WindowsFormsHost first.
		/// </summary>
		private static void FocusHostedWinformControl(System.Windows.Forms.Control control, System.Windows.Forms.Integration.WindowsFormsHost controlHost) {
			controlHost.Focus();
			control.Focus();
		}

		private void RefreshStatusBarItems() {
			var statusBarFieldDescriptors = this.StatusBarItemsSource.OfType<StatusBarFieldDescriptor>();
			foreach (var statusBarFieldDescriptor in statusBarFieldDescriptors) {
				statusBarFieldDescriptor.RefreshCaption();
			}
		}

		/// <summary>
		/// Measures the header text in DemiBold with the tab's font and the DPI factor as pixels
		/// per DIP, then adds a 28 unit margin; this is the end width of the tab's open animation.
		/// </summary>
		private double GetItemDetailTabItemBestWidth() {
			var formattedText = new FormattedText(ItemDetailTabItem.Header as string,
				CultureInfo.CurrentCulture,
				FlowDirection.LeftToRight,
				new Typeface(ItemDetailTabItem.FontFamily, ItemDetailTabItem.FontStyle, FontWeights.DemiBold, ItemDetailTabItem.FontStretch),
				ItemDetailTabItem.FontSize,
				Brushes.Black,
				DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);

			var margin = 28d;
			return formattedText.Width + margin;
		}

		/// <summary>
		/// Skips over visible items only; a position past the last visible tab leaves the selection
		/// unchanged.
		/// </summary>
		private void SelectTabIndex(int newTabIndex) {
			var targetTabItem = TabControl.Items.OfType<object>().Where(x => IsControlVisible(x)).Skip(newTabIndex).FirstOrDefault();
			if (targetTabItem == null) {
				return;
			}

			TabControl.SelectedItem = targetTabItem;
		}

		/// <summary>
		/// UIElements such as the detail tab and TabDescriptors are supported; any other item type
		/// throws.
		/// </summary>
		private static bool IsControlVisible(object tabControlItem) {
			var uiElementItem = tabControlItem as UIElement;
			if (uiElementItem != null) {
				return uiElementItem.Visibility == Visibility.Visible;
			}

			var tabDescriptorItem = tabControlItem as TabDescriptor;
			if (tabDescriptorItem != null) {
				return tabDescriptorItem.Visibility == Visibility.Visible;
			}

			throw new NotImplementedException();
		}

		private Size AdjustWindowSizeToCurrentSreen(Size windowSize) {
			return AdjustWindowSizeToCurrentSreen(windowSize.Width, windowSize.Height);
		}

		/// <summary>
		/// A size that fits the work area is kept. Otherwise each side is limited to 90% of the
		/// work area: on 1920 by 1040, 1300 by 1100 becomes 1300 by 936, and 1800 by 1100 becomes
		/// 1728 by 936.
		/// </summary>
		private Size AdjustWindowSizeToCurrentSreen(double windowWidth, double windowHeight) {
			var workingArea = ScreenHelper.GetScreenWorkArea(this);
			if (windowWidth <= workingArea.Width && windowHeight <= workingArea.Height) {
				return new Size(windowWidth, windowHeight);
			}

			return new Size(Math.Min(windowWidth, workingArea.Width * 0.9), Math.Min(windowHeight, workingArea.Height * 0.9));
		}

		/// <summary>
		/// Divides both sides by the DevExpress DPI factor, so 900 at factor 1.5 becomes 600.
		/// </summary>
		private System.Drawing.Size DeScaleSizeByDPI(System.Drawing.Size size) {
			return new System.Drawing.Size(Convert.ToInt32(size.Width / DevExpress.Skins.DpiProvider.Default.DpiScaleFactor), Convert.ToInt32(size.Height / DevExpress.Skins.DpiProvider.Default.DpiScaleFactor));
		}

		/// <summary>
		/// Clears the flag at once, then at ApplicationIdle briefly shows and closes an invisible
		/// WinForms form owned by this window. The step is skipped while the focused WinForms
		/// editor has its popup open.
		/// </summary>
		private void StartHandlingWinFormsWindowsMessages() {
			isStartWinFormsWindowsMessagesHandlingNeeded = false;
			Dispatcher.InvokeAsync(() => {
				if ((UserFocusedWinformControl() as DevExpress.XtraEditors.PopupBaseEdit)?.IsPopupOpen == true) {
					return;
				}

				var provider = new FormsWindowsMessagesProvider(this);
				provider.Show();
				provider.Close();
				provider.Dispose();
			}, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
		}

		/// <summary>
		/// Follows ActiveControl through nested container controls to the innermost active control.
		/// For the date time picker, the mask box's parent is returned instead of the mask box.
		/// </summary>
		private System.Windows.Forms.Control UserFocusedWinformControl() {
			System.Windows.Forms.IContainerControl containerControl = ItemDetailContainer;
			while (containerControl.ActiveControl is System.Windows.Forms.IContainerControl activeContainerControl) {
				containerControl = activeContainerControl;
			}

			if (containerControl is jalsaRenDateTimePicker && containerControl.ActiveControl is DevExpress.XtraEditors.TextBoxMaskBox maskBox) {
				return maskBox.Parent;
			}

			return containerControl?.ActiveControl;
		}

		/// <summary>
		/// Saves and restores the splitter position as a DWORD named WindowSplitterPosition under
		/// the key given by PersistWindowState.
		/// </summary>
		private class WindowSplitterPersistStateWrapper : IPersistStateControl {
			private const string SPLITTER_POSITION_KEY_NAME = "WindowSplitterPosition";
			private readonly ItemDetailWindow parentWindow;

			internal WindowSplitterPersistStateWrapper(ItemDetailWindow parentWindow) {
				this.parentWindow = parentWindow;
			}

			public void InitPersistState(PersistWindowState state) {
				state.WindowStateRestoring += LoadWindowState;
				state.WindowStateStored += SaveWindowState;
			}

			/// <summary>
			/// Values at or below the threshold, including the default 0, leave the layout as
			/// designed. Otherwise the position is applied now if the window is rendered, or when
			/// the Load event fires.
			/// </summary>
			private void LoadWindowState(object sender, string key) {
				if (RegistrySettings.GetDWordUserSetting(SPLITTER_POSITION_KEY_NAME, 0, key) <= SPLITTER_MOVE_THRESHOLD) {
					return;
				}

				if (this.parentWindow.IsRendered) {
					SetSplitterPosition(key);
				}
				else {
					this.parentWindow.Load += (d, e) => SetSplitterPosition(key);
				}
			}

			private void SetSplitterPosition(string key) {
				this.parentWindow.FormSplitterPosition = RegistrySettings.GetDWordUserSetting(SPLITTER_POSITION_KEY_NAME, 0, key);
			}

			private void SaveWindowState(object sender, string key) {
				RegistrySettings.SaveUserSetting(SPLITTER_POSITION_KEY_NAME, this.parentWindow.FormSplitterPosition, key);
			}
		}

		/// <summary>
		/// Borderless, zero-sized form kept out of the taskbar; TransparencyKey equal to BackColor
		/// makes its white pixels transparent. OnWindowDeactivated recognises these forms by
		/// OwnerWindow.
		/// </summary>
		private class FormsWindowsMessagesProvider : System.Windows.Forms.Form {
			public FormsWindowsMessagesProvider(ItemDetailWindow ownerWindow) {
				if (ownerWindow == null) {
					throw new ArgumentNullException(nameof(ownerWindow));
				}

				this.OwnerWindow = ownerWindow;

				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.ControlBox = false;

				this.BackColor = System.Drawing.Color.White;
				this.TransparencyKey = System.Drawing.Color.White;

				this.Width = 0;
				this.Height = 0;
			}

			public ItemDetailWindow OwnerWindow { get; }

			/// <summary>
			/// Hides Form.Show so callers always show it owned by OwnerWindow.
			/// </summary>
			public new void Show() {
				this.Show(this.OwnerWindow);
			}
		}
	}
}
