/*
 * Drives a data grid from a table definition: it builds one column per defined field, keeps user
 * permissions and license limits on editing, and saves and restores each user's layout.
 * CreateColumns must run first because it sets the item store, the cell formatter and
 * ViewDefinition, and most handlers read those. The view keeps a dirty flag, isGridLayoutChanged,
 * that layout, grouping and summary changes set. A one-second timer writes the layout to the
 * registry while the flag is set. BeginLayoutRestore and EndLayoutRestore bracket changes made in
 * code so those changes are not recorded as user edits. Multi-select filters are stored as one
 * Contains clause, and SubstituteFilter expands that clause into OR conditions that match
 * delimited cell text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.DPI;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Controls;
using DevExpress.XtraGrid.Dragging;
using DevExpress.XtraGrid.Internal;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Events;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base.Filtering;
using jalsaRen.Core.GUI.Bars.Menu;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.GUI.Common.DataGrid.Views;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Data;
using static jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors.XpoSessionHelper;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Grid.Helpers.Formating;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.RepositoryItems;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.GUI.WPF.Helpers;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using Traysoft.AddTapi;
using FontStyle = System.Drawing.FontStyle;
using PopupMenuShowingEventArgs = DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs;

namespace jalsaRen.Core.GUI.Base
{
	/// <summary>
	/// Base grid view with table definition based columns, permissions and layout persistence.
	/// </summary>
	public class GridViewBase : jalsaRen.Core.GUI.Common.DataGrid.Views.GridView
	{
		/// <summary>
		/// Tick interval, in milliseconds, of saveLayoutTimer; it caps how long a layout change can
		/// wait before SaveLayout_Tick writes it to the registry.
		/// </summary>
		private const int SAVE_LAYOUT_INTERVAL = 1000;
		private const int MODERN_STYLE_ICON_SIZE = 36;
		private const int COMPACT_STYLE_ICON_SIZE = 24;
		/// <summary>
		/// Modern-style row height; CreatePrimaryColumn and UpdateVisualStyle also use it as the
		/// width of the primary icon column, so that column's icon cell comes out square.
		/// </summary>
		public const int MODERN_STYLE_ROW_HEIGHT = 48;
		private const int MODERN_STYLE_FILTER_ROW_HEIGHT = 32;
		private const int CLASSIC_STYLE_PRIMARY_COLUMN_WIDTH = 32;

		/// <summary>
		/// Raised from OnColumnPositionChanged, only in IsOnlyVisibleColumnsMode, after a column
		/// has been shown or hidden.
		/// </summary>
		public event System.EventHandler<ColumnActionEventArgs> ColumnActionEvent;

		/// <summary>
		/// Raised by OnCurrentLayoutChanged right before each timed save, so listeners run while
		/// the registry still holds the previous layout.
		/// </summary>
		public event System.EventHandler CurrentLayoutChanged;
		public delegate void LatestViewNameEventHandler(string latestView, string path);

		/// <summary>
		/// Handlers can supply a per-row column definition through the args; GetTableColumn falls
		/// back to ViewDefinition when no handler sets one.
		/// </summary>
		internal event System.EventHandler<GetGridColumnDefinitionArgs> GetColumnDefinition;

		/// <summary>
		/// GetSearchPanelPrompt raises this so a handler can put a folder name into the search
		/// prompt; with no answer the generic "Items" resource is used.
		/// </summary>
		internal event System.EventHandler<GenericEventArgs<string>> SearchPanelPromptFolderFriendlyNameRequested;

		#region Private members

		/// <summary>
		/// A value of -1 means the filter row keeps the grid's default height; UpdateVisualStyle
		/// sets a DPI-scaled value only for the non-compact modern style.
		/// </summary>
		private int FilterRowHeight
		{
			get;
			set;
		} = -1;

		/// <summary>
		/// Cache of 16 px classic icons keyed by the value of the icon mapping field, so each
		/// distinct value loads its bitmap once. CreatePrimaryColumn builds the value-to-resource
		/// mapping only while this cache is still empty.
		/// </summary>
		private readonly Dictionary<object, Image> icons = new Dictionary<object, Image>();

		/// <summary>
		/// Dirty flag. It is set by layout, grouping and summary changes, and cleared by every pass
		/// of SaveLayoutWithActiveFilterInternal, whether or not that pass saved.
		/// </summary>
		private bool isGridLayoutChanged;
		private System.Windows.Forms.Timer saveLayoutTimer;

		/// <summary>
		/// Field names of encrypted columns, created on first registration; CheckEncryptedColumns
		/// decrypts display text only for names in this list.
		/// </summary>
		private List<string> encryptedColumns;

		private IUserLicenseLocalItemStore itemStore;
		private PermissionsManager permissionsManager;
		private EnumerationsManager enumerationsManager;
		private ControlPermissions controlPermissions;
		private GridViewCellFormatter cellFormatter;

		/// <summary>
		/// Name of the field whose row value picks the classic icon; it is empty when the primary
		/// column defines no image items.
		/// </summary>
		private string iconColumnMappingField;
		private Image iconColumnImage;
		/// <summary>
		/// Field name of the icon column built by CreatePrimaryColumn. RecreateColumns resets it to
		/// null. Drawing, width scaling and layout deserialization all treat this column specially.
		/// </summary>
		protected internal string primaryColumn;

		/// <summary>
		/// Colorized white SVG glyphs for the modern style, keyed by resource name, so each glyph
		/// is loaded and recolored once.
		/// </summary>
		private readonly Dictionary<string, DevExpress.Utils.Svg.SvgImage> primaryColumnSvgIcons = new Dictionary<string, SvgImage>();

		/// <summary>
		/// Mirrors GridControl.Visible as seen by OnVisibleChanged; OnLayoutChanged marks the
		/// layout dirty only while this is true.
		/// </summary>
		private bool isPopUpVisible = true;

		/// <summary>
		/// Sort keys for workflow enum values, keyed by display text. An entry is kept once it is
		/// computed, so a display text keeps its first rank-based key for the life of the view.
		/// </summary>
		private readonly Dictionary<string, string> customGroupingSortGroups = new Dictionary<string, string>();
		/// <summary>
		/// Maps an image-field value (an enum item Guid for enum fields) to an icon resource name;
		/// CreatePrimaryColumn fills it and both row-icon painters read it.
		/// </summary>
		private readonly Dictionary<object, string> imageItemsValueToResourceStringMapping = new Dictionary<object, string>();

		protected readonly SettingsProviders.RegistrySettings registrySettingsProvider = new SettingsProviders.RegistrySettings();

		/// <summary>
		/// Checked filter popup that rebuilds the popup's text from the Contains clause that
		/// ApplyCheckedColumnFilter writes. That clause holds one string of values joined by ", ",
		/// and Guid values are shown as their lookup item text.
		/// </summary>
		private class MultiSelectAdditionalFieldCachedColumnFilterPopup : CheckedColumnFilterPopup
		{
			public MultiSelectAdditionalFieldCachedColumnFilterPopup(ColumnView view, GridColumn column, Control owner, object creator) : base(view, column, owner, creator)
			{
			}

			public override void AddItems(object[] values)
			{
				base.AddItems(values);

				// Resets the displayed filter text to a fixed placeholder first, so any early
				// return below leaves that placeholder rather than stale text.
				Item.FilterValues = "<XtraFilter: empty_filter_string>";

				if (!(Column.FilterInfo.FilterCriteria is FunctionOperator))
				{
					return;
				}

				var operands = (((FunctionOperator)Column.FilterInfo.FilterCriteria).Operands);

				if (((FunctionOperator)Column.FilterInfo.FilterCriteria).OperatorType != FunctionOperatorType.Contains)
				{
					return;
				}

				// The filter value may arrive as a ConstantValue or as a plain OperandValue
				// depending on how the criteria was built; the first ConstantValue operand is
				// preferred.
				object currentFilter = (operands.FirstOrDefault(x => x is ConstantValue) as ConstantValue)?.Value ??
				                       (operands.FirstOrDefault(x => x is OperandValue) as OperandValue)?.Value;

				var s = Convert.ToString(currentFilter);

				if (s == null)
				{
					return;
				}

				var sb = new StringBuilder();

				// Splits on the same ", " separator that ApplyCheckedColumnFilter joins with; for
				// example "a1, b2" yields two entries.
				var customFilterItems = s.Split(new []{", "}, StringSplitOptions.None);
				foreach (var filterItem in customFilterItems)
				{
					var item = filterItem;
					// Guid entries are replaced by the text of the matching popup item; Guids with
					// no matching item, and non-Guid entries, are shown as they are.
					if (Utility.IsGuid(filterItem))
					{
						var lookupItem = values.FirstOrDefault(x => (x is FilterItem) && Equals(((FilterItem)x).Value, new Guid(filterItem))) as FilterItem;
						if (lookupItem != null)
						{
							item = lookupItem.Text;
						}
					}

					// Puts a newline before every entry except the first; "x, y" becomes "x\ny".
					sb.AppendFormat("{1}{0}", item, sb.Length == 0 ? String.Empty : "\n");
				}

				// Sync pushes the rebuilt FilterValues text into the popup item.
				Item.FilterValues = sb.ToString();
				Item.Sync();
			}
		}

		#endregion

		public GridViewBase() : this(null)
		{
		}

		/// <summary>
		/// Wires every handler in one place, and wires them before the first UpdateVisualStyle call
		/// so style-dependent sizes apply from the start. The Images collection holds a single 12
		/// px bitmap and takes its image size from that bitmap.
		/// </summary>
		public GridViewBase(jalsaRen.Core.GUI.Common.DataGrid.GridControl grid = null) : base(grid)
		{
			var bitmap = ResourceManager.Instance.GetIconAsBitmap("New", IconSizes.Size12);

			ImageCollection imageCollection = new ImageCollection { ImageSize = new Size(bitmap.Width, bitmap.Height) };
			imageCollection.AddImage(bitmap);
			Images = imageCollection;

			EnableFiltering = true;
			OptionsBehavior.AlignGroupSummaryInGroupRow = DefaultBoolean.True;
			OptionsFilter.ShowAllTableValuesInFilterPopup = false;
			OptionsFilter.UseNewCustomFilterDialog = true;
			OptionsFind.ShowCloseButton = false;
			OptionsFind.ShowFindButton = false;
			OptionsFind.FindPanelLocation = GridFindPanelLocation.GroupPanel;
			OptionsPrint.ShowPrintExportProgress = false;
			OptionsCustomization.UseAdvancedCustomizationForm = DefaultBoolean.True;
			OptionsCustomization.AdvancedCustomizationFormSortMode = CustomizationFormSortMode.Alphabetical;

			// These handlers stay subscribed for the life of the view; the layout-related handlers
			// are added later by RegisterLayoutEvents so that building columns does not mark the
			// layout dirty.
			CalcRowHeight += GridViewBase_CalcRowHeight;
			CustomColumnDisplayText += GridViewBase_CustomColumnDisplayText;
			CustomDrawCell += GridViewBase_CustomDrawCell;
			ColumnPositionChanged += OnColumnPositionChanged;
			DragObjectOver += GridViewBase_DragObjectOver;
			ShowingEditor += GridViewBase_ShowingEditor;
			GridMenuItemClick += GridViewBase_GridMenuItemClick;
			PopupMenuShowing += GridViewBase_PopupMenuShowing;
			CustomRowCellEdit += GridViewBase_CustomRowCellEdit;
			CustomColumnSort += GridViewBase_CustomColumnSortGroup;
			CustomColumnGroup += GridViewBase_CustomColumnSortGroup;
			CustomUnboundColumnData += GridViewBase_CustomUnboundColumnData;
			SubstituteFilter += GridViewBase_SubstituteFilter;
			SubstituteSortInfo += GridViewBase_SubstituteSortInfo;
			FilterEditorCreated += GridViewBase_FilterEditorCreated;
			MouseUp += GridViewBase_MouseUp;
			// Keeps the checked filter dropdown open when focus moves away from it, so several
			// values can be ticked in one go.
			ShowFilterPopupCheckedListBox += (sender, e) => { ((RepositoryItemPopupContainerEdit)e.CheckedComboBox).CloseOnLostFocus = false; };
			VisualStyleChanged += (sender, e) => { UpdateVisualStyle(); };

			// Applies row heights, header font and primary column width for the current style; the
			// same call repeats on every VisualStyleChanged.
			UpdateVisualStyle();
		}

		public event System.EventHandler<HyperlinkColumnEventArgs> HyperlinkColumnClick;

		private bool forceClassicVisualStyle;
		/// <summary>
		/// Takes effect only while the application uses the modern style; setting it otherwise, or
		/// to the current value, changes nothing.
		/// </summary>
		public bool ForceClassicVisualStyle
		{
			get => forceClassicVisualStyle;
			set
			{
				// Without this guard a classic application would also run SetClassicStyle on the
				// appearance each time the flag flipped.
				if (forceClassicVisualStyle == value || !ClassicStyleController.IsModernStyleUsed())
				{
					return;
				}

				forceClassicVisualStyle = value;
				UpdateVisualStyle();
				ClassicStyleController.SetClassicStyle(Appearance);
			}
		}

		private ApplicationVisualStyle? controlVisualStyle = null;
		/// <summary>
		/// Reads the application style lazily and caches it in controlVisualStyle until
		/// UpdateVisualStyle clears the cache. A forced classic flag overrides the cached value
		/// without touching it.
		/// </summary>
		protected internal ApplicationVisualStyle ControlVisualStyle
		{
			get
			{
				return !ForceClassicVisualStyle
					? (controlVisualStyle ?? (controlVisualStyle = ApplicationSettings.ApplicationVisualStyle)).Value
					: ApplicationVisualStyle.Classic;
			}
		}

		internal IDXMenuManager MenuManager => base.MenuManager;

		public bool AllGroupedRowsExpanded { get; internal set; }

		public bool AllGroupedRowsCollapsed { get; internal set; }

		protected internal string ExpandedRows { get; set; }

		protected internal TableView ViewDefinition { get; private set; }

		protected bool AreColumnsCreatedUsingTableView => ViewDefinition != null;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string CurrentSettingsBasePath { get; protected set; }

		public bool IsLayoutStoreInitialized => !string.IsNullOrEmpty(CurrentSettingsBasePath);

		public virtual bool CanShowFooterPanel => !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.GridRowSummary);

		/// <summary>
		/// Reads the "ItemID" cell as a nullable Guid; a row without that value gives null, while a
		/// value of another type would fail the cast.
		/// </summary>
		protected internal Guid? GetRowItemGuid(int rowHandle)
		{
			var itemGuid = (Guid?)GetRowCellValue(rowHandle, "ItemID");

			if (itemGuid == null)
			{
				return null;
			}

			return itemGuid.Value;
		}

		private Guid? GetRowItemGuid()
		{
			return GetRowItemGuid(FocusedRowHandle);
		}

		/// <summary>
		/// Default set of columns that RestoreLayout walks; derived views can narrow it.
		/// </summary>
		protected virtual GridColumn[] GetLayoutColumns()
		{
			var result = new List<GridColumn>(Columns.Count);
			foreach (GridColumn column in Columns)
			{
				result.Add(column);
			}
			return result.ToArray();
		}

		/// <summary>
		/// Builds the registry base path from the control's storage keys and starts the save timer.
		/// InitSaveLayoutTimer throws on a second start, so this and InitializeLookUpRegistryPath
		/// may together run only once per view.
		/// </summary>
		public void InitializeGridRegistryPath(GridUserControl gridUserControl)
		{
			if (gridUserControl == null)
			{
				throw new ArgumentNullException("gridUserControl");
			}

			CurrentSettingsBasePath = LayoutPathProvider.BuildGridSettingsPath(gridUserControl.LayoutStorageKey, gridUserControl.LayoutStorageSubKey);
			InitSaveLayoutTimer();
		}

		/// <summary>
		/// Lookup variant of the path setup; both arguments must be non-empty, and the same
		/// once-only timer rule applies.
		/// </summary>
		public void InitializeLookUpRegistryPath(string layoutFolderName, string layoutKey)
		{
			if (string.IsNullOrEmpty(layoutFolderName))
			{
				throw new ArgumentNullException("layoutFolderName");
			}

			if (string.IsNullOrEmpty(layoutKey))
			{
				throw new ArgumentNullException("layoutKey");
			}

			CurrentSettingsBasePath = LayoutPathProvider.GetLookUpLayoutRegistryPath(layoutFolderName, layoutKey);
			InitSaveLayoutTimer();
		}

		protected IUserLicenseLocalItemStore ItemStore => itemStore;

		/// <summary>
		/// Created on first use from ItemStore and then reused; ItemStore is set only by
		/// CreateColumns, so any earlier access throws.
		/// </summary>
		internal PermissionsManager PermissionsManager
		{
			get
			{
				if (ItemStore == null)
					throw new InvalidOperationException("ItemStore cannot be null");

				return permissionsManager ?? (permissionsManager = PermissionsManager.Create(ItemStore));
			}
		}

		internal EnumerationsManager EnumerationsManager
		{
			get
			{
				if (ItemStore == null)
					throw new InvalidOperationException("ItemStore cannot be null");

				return enumerationsManager ?? (enumerationsManager = new EnumerationsManager(ItemStore, true));
			}
		}

		protected ControlPermissions ControlPermissions
		{
			get
			{
				if (ItemStore == null)
					throw new InvalidOperationException("ItemStore cannot be null");

				return controlPermissions ?? (controlPermissions = new ControlPermissions(ItemStore));
			}
		}

		[DefaultValue(false)]
		public virtual bool CheckPermissions { get; set; }

		[DefaultValue(true)]
		public bool EnableFiltering { get; set; }

		[DefaultValue(false)]
		public bool AllowFilterInvisibleColumns { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDataRowFocused => FocusedRowHandle >= 0;

		[DefaultValue(false)]
		public bool IsOnlyVisibleColumnsMode { get; set; }

		private RepositoryItem inactiveHyperlinkRepositoryItem = null;
		private RepositoryItem InactiveHyperlinkRepositoryItem
		{
			get
			{
				return inactiveHyperlinkRepositoryItem ?? (inactiveHyperlinkRepositoryItem = new RepositoryItemTextEdit() { ReadOnly = true });
			}
		}

		/// <summary>
		/// Changes View's 'VisibleColumns' and 'DatabaseColumns' column names based on IsGrouped property
		/// </summary>
		/// <param name="tableView"></param>
		/// <returns></returns>
		public bool ChangeColumnNamesBasedOnGrouping(TableView tableView)
		{
			// Walks the view's database columns and renames each grid column between its plain and
			// "Grouped" field name so the name matches whether the column is grouped now.
			if (tableView == null)
				throw new ArgumentNullException("tableView");

			bool groupingChanged = false;
			// Iterates a copy because ChangeGroupColumnName renames entries of the table view's
			// column arrays while the loop runs.
			foreach (var columnName in ((string[])tableView.DatabaseColumns.Clone()))
			{
				GridColumn column = Columns[columnName];
				// A column still named with the "Grouped" suffix but no longer grouped is renamed
				// back; a plainly named column that is now grouped gets the suffix, but only if
				// the table defines a grouped counterpart.
				if (columnName.EndsWith("Grouped"))
				{
					if (!GroupedColumns.Contains(column))
					{
						groupingChanged |= ChangeGroupColumnName(tableView, column, false);
					}
				}
				else
				{
					if (GroupedColumns.Contains(column))
					{
						groupingChanged |= ChangeGroupColumnName(tableView, column, true);
					}
				}
			}

			// After a rename with a non-column filter part present, the filter string is parsed
			// again so that part is rebuilt from the current criteria text.
			if (groupingChanged && !String.IsNullOrEmpty(ActiveFilterString) && !string.IsNullOrEmpty(this.ActiveFilter.NonColumnFilter))
			{
				ActiveFilterCriteria = CriteriaOperator.TryParse(ActiveFilterString, new object[0]);
			}

			return groupingChanged;
		}

		/// <summary>
		/// Counts saved user views stored under this grid's base path for the given view type; the
		/// grid control must be a jalsaRenDataGrid.
		/// </summary>
		internal int? GetUserViewsCount(GridViewType viewType)
		{
			var userViewNamePath = LayoutPathProvider.GetUserViewNamesPath(this.CurrentSettingsBasePath, viewType);
			var jalsaRenGridControl = this.GridControl as jalsaRenDataGrid;
			if (jalsaRenGridControl == null)
			{
				throw new System.InvalidOperationException("GridControl is supposed to be object of jalsaRenDataGrid type");
			}

			return jalsaRenGridControl.UserSettingsProvider.GetUserViews(userViewNamePath).Count();
		}

		/// <summary>
		/// True when a layout exists under either the old-format base path or the new-version path;
		/// it is false before a base path has been set.
		/// </summary>
		internal bool IsRegistryLayoutExists()
		{
			if (String.IsNullOrEmpty(CurrentSettingsBasePath))
			{
				return false;
			}

			var registrySettingsProvider = new SettingsProviders.RegistrySettings();
			return registrySettingsProvider.SettingsPathExists(GetLayoutPath(false))
				   || registrySettingsProvider.SettingsPathExists(GetLayoutPath(true));
		}

		#region Event handling

		/// <summary>
		/// Sends the auto filter row and real data rows (handles of 0 or more) to separate
		/// handlers; group rows and other negative handles keep their editor.
		/// </summary>
		private void GridViewBase_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (e.RowHandle == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle)
			{
				OnCustomAutoFilterCellEdit(sender, e);
				return;
			}

			if (e.RowHandle >= 0)
			{
				OnCustomRegularRowCellEdit(sender, e);
			}
		}

		/// <summary>
		/// Serves both CustomColumnSort and CustomColumnGroup and applies only to enum or workflow
		/// columns; a sort request on any other column throws.
		/// </summary>
		private void GridViewBase_CustomColumnSortGroup(object sender, CustomColumnSortEventArgs e)
		{
			string column = e.Column.FieldName;
			Xml.TableDefinition.TableColumn columnDefinition = ViewDefinition.GetColumn(column);

			// ViewDefinition.GetColumn is assumed to find the column here; sorting a column absent
			// from the definition would fail at this point.
			if (String.IsNullOrEmpty(columnDefinition.EnumType) && string.IsNullOrEmpty(columnDefinition.WorkflowParentType))
			{
				throw new InvalidOperationException("Only enum columns support custom sort");
			}

			// Handled is set before the comparison, so the grid's default comparison is never used
			// for these columns.
			e.Handled = true;

			// Workflow columns sort by rank first and display text second. Ranks up to 9 get a
			// zero prefix, so rank 3 "Open" gives "03Open" and rank 12 "Closed" gives "12Closed",
			// and the string order matches the numeric order for ranks up to 99.
			if (!string.IsNullOrEmpty(columnDefinition.WorkflowParentType))
			{
				int? rank1 = e.Value1 is Guid guid1 ? EnumerationsManager.GetEnumValueItem(guid1)?.Rank : (int?)null;
				int? rank2 = e.Value2 is Guid guid2 ? EnumerationsManager.GetEnumValueItem(guid2)?.Rank : (int?)null;

				string displayValue1 = GetDisplayTextByColumnValue(e.Column, e.Value1);
				string displayValue2 = GetDisplayTextByColumnValue(e.Column, e.Value2);

				// A null rank fails the "<= 9" test and interpolates as empty, so its key is the
				// bare display text. Keys are cached per display text in customGroupingSortGroups.
				if (!customGroupingSortGroups.TryGetValue(displayValue1, out var sortKey1))
				{
					sortKey1 = $"{(rank1 <= 9 ? $"0{rank1}" : $"{rank1}")}{displayValue1}";
					customGroupingSortGroups.Add(displayValue1, sortKey1);
				}

				if (!customGroupingSortGroups.TryGetValue(displayValue2, out var sortKey2))
				{
					sortKey2 = $"{(rank2 <= 9 ? $"0{rank2}" : $"{rank2}")}{displayValue2}";
					customGroupingSortGroups.Add(displayValue2, sortKey2);
				}

				e.Result = string.Compare(sortKey1, sortKey2);
				return;
			}

			// Plain enum columns compare by rank only; a value that is not a Guid, or has no enum
			// item, ranks as 0.
			int enumRank1 = e.Value1 is Guid enumGuid1 ? EnumerationsManager.GetEnumValueItem(enumGuid1)?.Rank ?? 0 : 0;
			int enumRank2 = e.Value2 is Guid enumGuid2 ? EnumerationsManager.GetEnumValueItem(enumGuid2)?.Rank ?? 0 : 0;

			e.Result = Comparer.Default.Compare(enumRank1, enumRank2);
		}

		/// <summary>
		/// Fills unbound DateTime columns from a companion field named
		/// "&lt;FieldName&gt;_DateTimeOffset"; for a column "Start" it reads "Start_DateTimeOffset"
		/// from the same source row.
		/// </summary>
		private void GridViewBase_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			if (e.Column.UnboundDataType != typeof(DateTime))
				return;

			// Only DateTime unbound columns reach this point; unbound columns of other types keep
			// whatever value the grid supplies.
			string timeOffsetFieldName = e.Column.FieldName + "_DateTimeOffset";

			DateTimeOffset dateTimeOffset;
			var value = GetListSourceRowCellValue(e.ListSourceRowIndex, timeOffsetFieldName);

			if (value is DateTimeOffset)
			{
				dateTimeOffset = (DateTimeOffset)value;
			}
			else if (value == null || value is DBNull)
			{
				return;
			}
			else
			{
				throw new InvalidOperationException($"Value of {timeOffsetFieldName} column is of unexpected data type, DateTimeOffset data type is expected");
			}

			// LocalDateTime converts the stored instant to this machine's time zone, so the same
			// offset value can show different clock times on different machines. Null or DBNull
			// leaves the cell empty, and any other type throws.
			e.Value = dateTimeOffset.LocalDateTime;
		}

		/// <summary>
		/// Extends the grid's sort with the columns a table column lists in SortAffectedColumns.
		/// Stored-procedure sources keep the grid's own sort.
		/// </summary>
		private void GridViewBase_SubstituteSortInfo(object sender, SubstituteSortInfoEventArgs e)
		{
			if (ViewDefinition.DataSourceType == DataSourceType.StoredProcedure)
			{
				return;
			}

			var dataController = ((GridViewBase)sender).DataController;

			if (!IsInitialized || !dataController.IsReady || ViewDefinition == null)
				return;

			// Each substitute is added once, with the order of the first sort column that names
			// it; columns missing from the data controller are only logged.
			var sortAffectedColumnSortInfos = new Dictionary<DataColumnInfo, ColumnSortOrder>();
			foreach (var sortInfo in e.SortInfo)
			{
				var tableColumn = ViewDefinition.GetColumn(sortInfo.ColumnInfo.Name);
				if (tableColumn?.SortAffectedColumns.IsEmpty() == false)
				{
					foreach (var columnName in tableColumn.SortAffectedColumns)
					{
						DataColumnInfo substitute = dataController.Columns.SingleOrDefault(x => x?.FieldName == columnName);

						if (substitute == null)
						{
							Logger.LogWarning($"'{columnName}' was not found in grid columns, SortInfo could not be substituted properly, sort may be not working properly");
						}
						else if (!sortAffectedColumnSortInfos.ContainsKey(substitute))
						{
							sortAffectedColumnSortInfos.Add(substitute, sortInfo.SortOrder);
						}
					}
				}
			}

			if (sortAffectedColumnSortInfos.IsEmpty())
			{
				return;
			}

			// Substitutes follow the original sort entries. Sorting "A" descending where A lists
			// "B" and "C" yields the sort A desc, B desc, C desc.
			var sortInfoWithAffectedColumns = new DataColumnSortInfo[e.SortInfo.Length + sortAffectedColumnSortInfos.Count];
			e.SortInfo.CopyTo(sortInfoWithAffectedColumns, 0);

			var index = e.SortInfo.Length;
			foreach (var kvp in sortAffectedColumnSortInfos)
			{
				sortInfoWithAffectedColumns[index++] = new DataColumnSortInfo(kvp.Key, kvp.Value);
			}

			e.SortInfo = sortInfoWithAffectedColumns;
		}

        /// <summary>
        /// A date picked in the filter row of a DateTimeOffset column arrives as a DateTime. It is
        /// wrapped before the base call, and the DateTimeOffset constructor takes the offset from
        /// the DateTime's Kind, so local or unspecified values get the local offset.
        /// </summary>
        protected override void OnFilterRowValueChanging(GridColumn column, object _value)
        {
            if (column.ColumnType == typeof(DateTimeOffset) && (_value is DateTime))
            {                
                _value = new DateTimeOffset((DateTime)_value);
            }

            base.OnFilterRowValueChanging(column, _value);
        }

        /// <summary>
        /// Rewrites the criteria before it reaches the data source, expanding multi-select Contains
        /// clauses on checked combo columns through SubstituteCheckedComboBoxRelatedFilterOperands.
        /// </summary>
        private void GridViewBase_SubstituteFilter(object sender, SubstituteFilterEventArgs e)
        {
			e.Filter = SubstituteCheckedComboBoxRelatedFilterOperands(e.Filter);
		}

		/// <summary>
		/// Subscribes on every filter editor the grid creates, and trims only the clause menu to
		/// the operators GridViewFilterHelper allows for these columns.
		/// </summary>
		private void GridViewBase_FilterEditorCreated(object sender, FilterControlEventArgs e)
		{
			e.FilterControl.PopupMenuShowing += (popupMenuShowingSender, popupMenuShowingArgs) =>
			{
				if (popupMenuShowingArgs.MenuType != FilterControlMenuType.Clause)
				{
					return;
				}

				GridViewFilterHelper.RemoveUnsupportedFilterOperatorsFromClauseMenu(popupMenuShowingArgs, Columns);
			};
		}

		/// <summary>
		/// Opens cell hyperlinks on left click. The click must land on a row cell whose column uses
		/// a hyperlink editor, and on the link part of that cell.
		/// </summary>
		void GridViewBase_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			var hitInfo = CalcHitInfo(e.Location);
			if (hitInfo.HitTest != GridHitTest.RowCell)
			{
				return;
			}

			if (!(hitInfo.Column?.ColumnEdit is RepositoryItemHyperLinkEdit))
			{
				return;
			}

			var cellInfo = GetCellInfo(hitInfo);
			var editViewInfo = GetCellEditInfo(cellInfo);

			if (editViewInfo == null)
			{
				return;
			}

			// The editor reports a hand cursor only over the link area itself, so a click on a
			// cell's empty space does not open anything.
			if (editViewInfo.GetMouseCursor(GetCellPoint(cellInfo, hitInfo.HitPoint)) != DevExpress.Utils.Controls.DXCursors.GetCursor(Cursors.Hand, (UserLookAndFeel)null, (Control)null))
			{
				return;
			}

			var columnDefinition = GetTableColumn(hitInfo.Column.FieldName, ((GridCellInfo)cellInfo).RowHandle);
			if (!IsHyperlinkSupported(columnDefinition))
			{
				return;
			}

			// Phone columns show the call menu only when telephony is licensed and a line is open;
			// every other supported link goes to HyperlinkColumnClick listeners.
			if ((columnDefinition.Type == ColumnType.Phone) && !TelephonyHelper.IsFunctionalityRestrictedByLicense() && TelephonyHelper.IsLineOpen())
			{
				CreatePhoneCallContextMenu(Convert.ToString(editViewInfo.EditValue));
			}
			else
			{
				OnOpenCellLink(Convert.ToString(editViewInfo.EditValue), columnDefinition);
			}
		}

		/// <summary>
		/// Picks the editor for a real data row. Hyperlink cells that cannot be followed become
		/// read-only text; for other cells permission and license checks may swap in a locked
		/// editor.
		/// </summary>
		private void OnCustomRegularRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// A hyperlink editor stays active only for a non-empty value whose column definition
			// says the value comes from a related item.
			bool CanShowHyperlinkCellEditor()
			{
				if (e.CellValue == null || e.CellValue == DBNull.Value || (e.CellValue is string && string.IsNullOrEmpty((string)e.CellValue)))
				{
					return false;
				}

				return IsCellValueBasedOnRelatedItem(e.Column, e.RowHandle);
			}

			// Hyperlink columns return here in every case, so the permission and license checks
			// below never apply to them.
			if (e.RepositoryItem is RepositoryItemHyperLinkEdit)
			{
				if (!CanShowHyperlinkCellEditor())
				{
					var gridView = sender as GridViewBase;
					if (gridView == null)
					{
						throw new InvalidOperationException("Object which invokes CustomRowCellEdit event has to be of 'GridViewBase' type");
					}

					e.RepositoryItem = gridView.InactiveHyperlinkRepositoryItem;
				}

				return;
			}

			// The checks below test the focused row rather than e.RowHandle, and run only when
			// permissions are on, that row is a real data row, and the column allows editing.
			if (!CheckPermissions
				|| !IsDataRow(FocusedRowHandle) || IsFilterRow(FocusedRowHandle) || !e.Column.OptionsColumn.AllowEdit)
				return;

			// Check editors use the tip key with the "WithHyperlink" suffix; other editors use the
			// plain key.
			var specialFieldsCountRestrictions = this.GetSharedResourceString(
				$"LicenseUpgradeToIncreaseLimitTip{(e.RepositoryItem is RepositoryItemCheckEdit ? "WithHyperlink" : "")}");

			// Only the first exceeded special-field restriction is used: it replaces the editor
			// with a locked one and the method returns.
			foreach (var exceededRestriction in LicenseRestrictionsHelper.CheckSpecialFieldsCountRestriction(
				GetFolderName(FocusedRowHandle), itemStore))
			{
				var text = exceededRestriction.Message + Environment.NewLine + Environment.NewLine
					+ specialFieldsCountRestrictions + " " + this.GetSharedResourceString($"{exceededRestriction.Functionality}LimitExceededAdditionalTip");

				if (e.RepositoryItem is RepositoryItemCheckEdit)
				{
					e.RepositoryItem = new FunctionalityLockedCheckBoxRepositoryItem(exceededRestriction.Restriction, text);
				}
				else
				{
					e.RepositoryItem = new FunctionalityLockedRepositoryItem(exceededRestriction.Functionality, exceededRestriction.Restriction, -1, e.RepositoryItem.GetDisplayText(e.CellValue), text);
				}

				return;
			}

			// Editor-specific license checks: item status lookups, restricted enum lookups, and
			// the "Private" check box. Any other editor is left unchanged.
			switch (e.RepositoryItem)
			{
				case ItemStatusGridLookUpEditRepositoryItem item:
					{
						if (item.IsFunctionalityRestrictedByLicence(new ItemIdentificator(GetRowItemGuid().Value, ViewDefinition.TableName),
							    out LicenseRestriction restriction, out Functionality functionality, out int possibleValuesCount, out string message) == false)
						{
							break;
						}

						e.RepositoryItem = restriction is null
							? new FunctionalityLockedRepositoryItem(e.RepositoryItem.GetDisplayText(e.CellValue), message)
							: new FunctionalityLockedRepositoryItem(functionality, restriction, possibleValuesCount, e.RepositoryItem.GetDisplayText(e.CellValue), message);

						break;
					}

				case FunctionalityRestrictedGridLookUpEdit editor:
					{
						if (editor.CheckEnumItemsLicenseLimit(out LicenseRestriction licenseRestriction))
						{
							e.RepositoryItem = new FunctionalityLockedRepositoryItem(editor.RestrictedByFunctionality, licenseRestriction, editor.ActiveEnumerationValuesCount, e.RepositoryItem.GetDisplayText(e.CellValue));
						}

						break;
					}

				case RepositoryItemCheckEdit _:
					// An unchecked "Private" box is locked while the license restricts private
					// items; a box already checked stays editable.
					if (e.Column.FieldName == "Private"
					    && ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.PrivateItems, out var privateItemsRestriction)
						&& !Equals(e.CellValue, true))
					{
						e.RepositoryItem = new FunctionalityLockedCheckBoxRepositoryItem(privateItemsRestriction);
					}

					break;
			}
		}

		/// <summary>
		/// Asks GetColumnDefinition handlers for a per-row definition first. The args object is
		/// created only when a handler exists, so with no subscribers the lookup falls straight
		/// through to ViewDefinition.
		/// </summary>
		internal TableColumn GetTableColumn(string columnName, int rowHandle)
		{
			GetGridColumnDefinitionArgs args = null;
			this.GetColumnDefinition?.Invoke(this, args = new GetGridColumnDefinitionArgs(columnName, rowHandle));
			return args?.ColumnDefinition ?? this.ViewDefinition?.GetColumn(columnName);
		}

		/// <summary>
		/// The filter row reuses the column's own editor only for checked combo columns and for
		/// date columns shown with the short date format "d"; all other columns keep the grid's
		/// default filter editor.
		/// </summary>
		private void OnCustomAutoFilterCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (e.Column.ColumnEdit is RepositoryItemCheckedComboBoxEdit)
			{
				e.RepositoryItem = e.Column.ColumnEdit;
			}
			else if (e.Column.ColumnEdit is RepositoryItemDateEdit && e.Column.DisplayFormat.FormatString == "d")
			{
				e.RepositoryItem = e.Column.ColumnEdit;
			}
		}

		/// <summary>
		/// Restricts menus. Footer summary menus are blocked on group rows and on columns whose
		/// definition has no Summary, and the total summary item is always hidden. The column
		/// menu's find-filter submenu is trimmed by license.
		/// </summary>
		private void GridViewBase_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			if (e.MenuType == GridMenuType.Summary)
			{
				if (e.HitInfo.Column == null)
				{
					return;
				}

				// Allow is cleared here but the method goes on, so the total summary item below is
				// still hidden in the blocked menu.
				if (e.HitInfo.InGroupRow)
				{
					e.Allow = false;
				}

				var tableColumn = ViewDefinition.GetColumn(e.HitInfo.Column.FieldName);

				if (tableColumn != null && tableColumn.Summary == null)
				{
					e.Allow = false;
				}

				// Assumes the footer menu is a DXSubMenuItem and that each item's Tag is a
				// GridStringId; only the first matching item is hidden.
				foreach (DXMenuItem item in ((DXSubMenuItem)(e.Menu as GridViewFooterMenu)).Items)
				{
					if ((GridStringId)item.Tag == GridStringId.MenuColumnSetTotalSummary)
					{
						item.Visible = false;
						break;
					}
				}

				return;
			}
			else if (e.MenuType == GridMenuType.Column)
			{
				// The find-filter submenu is located by its Tag; if the grid does not add it, the
				// column menu stays as it is.
				var subMenu = (((DXSubMenuItem)e.Menu).Items.OfType<DXSubMenuItem>()).FirstOrDefault(x => (GridStringId)x.Tag == GridStringId.MenuColumnFindFilterShow);
				if (subMenu != null)
				{
                    // When the license restricts this feature, the submenu is replaced by a locked
                    // item that copies its caption and SVG image, so the menu looks the same but
                    // clicking shows the restriction.
                    if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ShowWherePredicate))
                    {
						// Custom filter
						var customFilterMenuItem  = new FunctionalityRestrictingMenuItem(Functionality.ShowWherePredicate);
						customFilterMenuItem.Caption = subMenu.Caption;
						customFilterMenuItem.ImageOptions.SvgImage = subMenu.ImageOptions.SvgImage;
						customFilterMenuItem.ImageOptions.SvgImageSize = subMenu.ImageOptions.SvgImageSize;
                        
                        ((DXSubMenuItem)e.Menu).Items.Add(customFilterMenuItem);
                        ((ViewMenu)e.Menu).Remove(GridStringId.MenuColumnFindFilterShow);
					}
					else
                    {
						// With the license allowing it, only the "show all" switch inside the
						// submenu is hidden.
						var visibilitySwitch = subMenu.Items.OfType<DXMenuItem>().FirstOrDefault(x=> (StringId)x.Tag == StringId.MenuFilterByShowAllPredValue);

						if(visibilitySwitch != null)
						{
							visibilitySwitch.Visible = false;
						}
					}

				}
			}
		}

		/// <summary>
		/// After the user picks a footer summary type, builds the display format from a copy of the
		/// column's Summary definition with the chosen type. It mirrors the result into the group
		/// summary and marks the layout dirty.
		/// </summary>
		private void GridViewBase_GridMenuItemClick(object sender, GridMenuItemClickEventArgs e)
		{
			if (e.MenuType != GridMenuType.Summary)
			{
				return;
			}

			var tableColumn = ViewDefinition.GetColumn(e.Column.FieldName);
			if (tableColumn?.Summary == null)
			{
				return;
			}

			var summary = (Summary)tableColumn.Summary.Clone();
			// The grid's summary type is converted by name, so the two enum types must share
			// member names.
			summary.SummaryType = EnumHelper.Parse<Xml.TableDefinition.SummaryType>(e.SummaryType.ToString());
			e.SummaryFormat = summary.ToString();
			SetGridGroupSummary(e.Column, e.SummaryType, e.SummaryFormat);
			isGridLayoutChanged = true;
		}

		/// <summary>
		/// Updates the group summary item with the column's field name if one exists; otherwise
		/// adds a new item shown in that column's group footer.
		/// </summary>
		internal void SetGridGroupSummary(GridColumn column, SummaryItemType summaryType, string displayFormat)
		{
			var existingSummaryItem = GroupSummary.FirstOrDefault(g => g.FieldName == column.FieldName) as GridGroupSummaryItem;
			if (existingSummaryItem != null)
			{
				existingSummaryItem.SetSummary(summaryType, displayFormat);
			}
			else
			{
				// A new item takes its type and format from the column's footer summary, not from
				// the arguments passed in.
				var summaryItem = new GridGroupSummaryItem()
				{
					FieldName = column.FieldName,
					SummaryType = column.SummaryItem.SummaryType,
					DisplayFormat = column.SummaryItem.DisplayFormat,
					ShowInGroupColumnFooter = column,
				};

				GroupSummary.Add(summaryItem);
			}
		}

		/// <summary>
		/// Validates header drops only: drops into the group panel, bands and other non-column
		/// objects, and out-of-range indexes keep the grid's own verdict.
		/// </summary>
		private void GridViewBase_DragObjectOver(object sender, DragObjectOverEventArgs e)
		{
			if (!(e.DropInfo is ColumnPositionInfo))
			{
				return;
			}

			var positionInfo = e.DropInfo as ColumnPositionInfo;
			if (positionInfo.InGroupPanel)
			{
				return;
			}

			// Do not validate other types of columns(for instance bands) 
			if (!(e.DragObject is GridColumn))
			{
				return;
			}

			var visibleColumnIndex = positionInfo.Index;
			if (visibleColumnIndex <= -1)
			{
				return;
			}

			if (visibleColumnIndex >= VisibleColumns.Count)
			{
				return;
			}

			// Valid is set from the column currently at the drop index, so a column can't be
			// dropped onto the place of a column that forbids moving.
			positionInfo.Valid = IsDropColumnValid(visibleColumnIndex);
		}

		/// <summary>
		/// Checks if column could be placed on the new position in Grid
		/// </summary>
		/// <param name="dropIndex">Index of column where mouse is placed on</param>
		/// <returns>True if column could be dropped on this place, otherwise false</returns>
		protected virtual bool IsDropColumnValid(int dropIndex)
		{
			return VisibleColumns[dropIndex].OptionsColumn.AllowMove;
		}

		/// <summary>
		/// Saves layout when a column is shown and updates filtering of shown/hidden columns
		/// </summary>
		private void OnColumnPositionChanged(object sender, System.EventArgs e)
		{
			// Skips changes made while loading, before the control has loaded, or inside a
			// BeginLayoutRestore bracket; those are not user actions.
			if (IsLoading
				|| !GridControl.IsLoaded
				|| layoutChangeCounter != 0)
			{
				return;
			}

			var column = sender as GridColumn;
			if (column == null)
			{
				return;
			}

			if (!IsOnlyVisibleColumnsMode)
			{
				return;
			}

			// Showing a column saves right away, so it doesn't wait for the timer, and turns its
			// filtering back on. It also copies its footer summary into the group summary.
			if (column.Visible)
			{
				SaveLayoutWithActiveFilterInternal();
				ColumnActionEvent?.Invoke(this, new ColumnActionEventArgs(column, ColumnAction.Shown));
				if (!column.OptionsFilter.AllowFilter)
				{
					// Enable Custom filter back after hide/show 
					column.OptionsFilter.AllowFilter = true;
				}

				RefreshColumnSummary(column);
			}
			else
			{
				// Hiding a column clears its filter (when filtering is enabled) and disables
				// filtering on it, so a hidden column can't narrow the rows unseen.
				if (EnableFiltering)
				{
					// Remove column filters to avoid wrong results
					column.ClearFilter();
				}

				ColumnActionEvent?.Invoke(this, new ColumnActionEventArgs(column, ColumnAction.Hidden));
				if (column.OptionsFilter.AllowFilter)
				{
					column.OptionsFilter.AllowFilter = false;
				}
			}
		}

		/// <summary>
		/// Updates column summary in grid group summary
		/// </summary>
		private void RefreshColumnSummary(GridColumn column)
		{
			// Columns without a footer summary (type None) add nothing to the group summary.
			if (column.SummaryItem.SummaryType == SummaryItemType.None)
			{
				return;
			}

			SetGridGroupSummary(column, column.SummaryItem.SummaryType, column.SummaryItem.DisplayFormat);
		}

		/// <summary>
		/// Underlines hyperlink cells that link to a related item and draws the primary column's
		/// row icon in the active style. Filter row cells are skipped.
		/// </summary>
		private void GridViewBase_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			var gridViewInstance = sender as GridViewBase;

			if (gridViewInstance == null)
			{
				throw new InvalidOperationException("Object which invokes event has to be of 'GridViewBase' type");
			}

			if (gridViewInstance.IsFilterRow(e.RowHandle))
			{
				return;
			}

			// The FontStyleDelta check avoids setting the underline again; rows that are not
			// loaded yet are skipped because the related-item test reads row data.
			if ((e.Column.ColumnEdit is RepositoryItemHyperLinkEdit)
				&& !e.CellValue.IsNullOrEmptyOrDefault()
				&& e.Appearance.FontStyleDelta != FontStyle.Underline
				&& IsRowLoaded(e.RowHandle)
				&& IsCellValueBasedOnRelatedItem(e.Column, e.RowHandle))
			{
				e.Appearance.FontStyleDelta = FontStyle.Underline;
			}

			// The icon column's cell text is never drawn: after a successful icon paint Handled is
			// set.
			if (!string.IsNullOrEmpty(primaryColumn) && e.Column.FieldName == primaryColumn && (e.CellValue != null))
			{
				// A failing icon paint is logged and Handled stays false, so the grid then draws
				// the cell normally.
				try
				{
					switch (ControlVisualStyle)
					{
						case ApplicationVisualStyle.Classic:
							DrawClassicStyleRowIcon(e, gridViewInstance);
							break;
						case ApplicationVisualStyle.Modern:
							DrawModernStyleRowIcon(e, gridViewInstance);
							break;
						default:
							throw new NotImplementedException();
					}
					e.Handled = true;
				}
				catch (Exception ex)
				{
					Logger.LogError("Error occurred during drawing of row icon", ex);
				}
			}
		}

		/// <summary>
		/// Classic icons come from the value of the mapping field when a mapping exists; values
		/// without a mapping fall back to the column's single image.
		/// </summary>
		private void DrawClassicStyleRowIcon(RowCellCustomDrawEventArgs e, GridViewBase gridView)
		{
			Image icon;
			if (!String.IsNullOrEmpty(iconColumnMappingField))
			{
				var iconColumnValue = gridView.GetRowCellValue(e.RowHandle, iconColumnMappingField);
				// A value that has a mapping is loaded once and cached in icons; fallback images
				// are not cached under the value.
				if (!icons.TryGetValue(iconColumnValue, out icon))
				{
					if (imageItemsValueToResourceStringMapping.TryGetValue(iconColumnValue, out var iconResourceString))
					{
						icon = ResourceManager.Instance.GetIconAsBitmap(iconResourceString, IconSizes.Size16);
						icons.Add(iconColumnValue, icon);
					}
					else
					{
						icon = iconColumnImage;
					}
				}
			}
			else
			{
				icon = iconColumnImage;
			}

			if (icon != null)
			{
				// Centers the image without scaling; a 16 px icon in a 32 px wide cell sits at
				// offset 8.
				int deltaX = e.Bounds.Width / 2 - icon.Width / 2;
				int deltaY = e.Bounds.Height / 2 - icon.Height / 2;
				
				e.Cache.DrawImageUnscaled(icon, e.Bounds.X + deltaX, e.Bounds.Y + deltaY);
			}
		}

		/// <summary>
		/// Paints a round modern-style icon in one of three ways: the item's photo, the person's
		/// initials, or a glyph on a colored circle. The first one that applies wins. Graphics
		/// settings are restored in the finally block.
		/// </summary>
		private void DrawModernStyleRowIcon(RowCellCustomDrawEventArgs e, GridViewBase gridView)
		{
			// In an instant-feedback source over several object types, a row that hasn't loaded
			// yet gets no icon, because the folder and field values are not available.
			if (gridView.DataController.DataSource is WindowsFormsXPInstantFeedbackSource xpInstantFeedbackSource &&
				!xpInstantFeedbackSource.IsSingleObjectTypeDataSource &&
				!gridView.DataController.IsRowLoaded(e.RowHandle))
			{
				return;
			}

			// 24 px in compact mode, 36 px otherwise, before DPI scaling; the circle is centered
			// in the cell.
			var iconSize = ApplicationSettings.CompactMode ? COMPACT_STYLE_ICON_SIZE : MODERN_STYLE_ICON_SIZE;
			var size = iconSize.GetDpiScaledSize();

			RectangleF iconBounds = new RectangleF(e.Bounds.X + e.Bounds.Width / 2 - size / 2,
				e.Bounds.Y + e.Bounds.Height / 2 - size / 2, size, size);

			string folderName = GetFolderName(e.RowHandle, gridView.GridControl);
			var prevSmoothingMode = e.Cache.SmoothingMode;
			var prevInterpolationMode = e.Graphics.InterpolationMode;
			var prevPixelOffsetMode = e.Graphics.PixelOffsetMode;

			try
			{
				e.Cache.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.InterpolationMode = InterpolationMode.Bilinear;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;

				// Folders listed in FoldersWithPictureField draw the stored picture when the row
				// has one; the value must be a byte array or the paint throws.
				if (folderName != null && ObjectTypeItem.FoldersWithPictureField.TryGetValue(folderName, out var pictureField))
				{
					var picture = GetRowCellValue(e.RowHandle, pictureField);
					if (!picture.IsNullOrEmptyOrDefault())
					{
						if (!(picture is byte[] imageBytes))
						{
							throw new InvalidOperationException("Image is of invalid data type");
						}

						using var image = ImagePreviewHelperBase.GetImageFromByteArray(imageBytes);
						// The photo is cropped to a centered square and clipped to a circle. A
						// 200x300 image uses the crop rectangle (0, 50, 200, 200), and a 300x200
						// image uses (50, 0, 200, 200).
						int minSize = Math.Min(image.Width, image.Height);
						using Bitmap circleImage = new Bitmap(minSize, minSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
						using (Graphics g = Graphics.FromImage(circleImage))
						{
							using (GraphicsPath gPath = new GraphicsPath())
							{
								g.Clear(Color.Transparent);

								Rectangle cropRect;
								// CompareTo is used as a three-way switch here; the default branch
								// covers any result outside -1, 0 and 1.
								switch (image.Width.CompareTo(image.Height))
								{
									case -1:
										cropRect = new Rectangle(0, (image.Height - image.Width) / 2, image.Width, (image.Height - (image.Height - image.Width)));
										break;
									case 0:
										cropRect = new Rectangle(0, 0, image.Width, image.Height);
										break;
									case 1:
										cropRect = new Rectangle((image.Width - image.Height) / 2, 0, (image.Width - (image.Width - image.Height)), image.Height);
										break;
									default:
										throw new InvalidOperationException();
								}

								using Brush brush = new TextureBrush(image, cropRect);

								// The texture brush starts at the crop rectangle, so filling this
								// ellipse paints the centered square cut into a circle.
								gPath.AddEllipse(0, 0, minSize, minSize);

								g.FillPath(brush, gPath);

								e.Cache.DrawImage(circleImage, iconBounds);
							}
						}

						return;
					}
				}

				// Contacts and users without a photo get their initials on a circle colored from
				// those initials; rows with no first or last name fall through to the glyph.
				if (folderName == "Contacts" || folderName == "Users")
				{
					char firstName = Convert.ToString(GetRowCellValue(e.RowHandle, "FirstName")).TrimStart().FirstOrDefault();
					char lastName = Convert.ToString(GetRowCellValue(e.RowHandle, "LastName")).TrimStart().FirstOrDefault();

					if (firstName != default(char) || lastName != default(char))
					{
						// A missing initial is '\0'; the Replace removes it, so "Anna" with an
						// empty last name gives "A", not "A\0".
						string fullName = string.Concat(firstName, lastName).Replace(default(char).ToString(), null);

						e.Cache.FillEllipse(ColorTranslator.FromHtml(jalsaRen.Core.Utility.GetColorCodeByFullName(fullName)), iconBounds);

						e.Cache.DrawString(fullName, new Font("Segoe UI Semibold", 12), new SolidBrush(Color.White), iconBounds,
							new StringFormatInfo(new StringFormat()
							{
								Alignment = StringAlignment.Center,
								LineAlignment = StringAlignment.Center,
							}));

						return;
					}
				}

				// The tint comes from the folder name, or the default tint when the folder is
				// unknown; the alpha channel is dropped.
				var colorTint = folderName != null ? ModernStyleColorsHelper.GetColorTint(folderName, true) : ModernStyleColorsHelper.DefaultColorTint;

				e.Cache.FillEllipse(Color.FromArgb(colorTint.R, colorTint.G, colorTint.B), iconBounds);

				var primaryTableColumn = ViewDefinition.GetColumn(primaryColumn);

				string imageKey = null;

				// When image items exist, the value of the primary column's image field chooses
				// the glyph through imageItemsValueToResourceStringMapping.
				if (!primaryTableColumn.ImageItems.IsEmpty())
				{
					var primaryColumnValue = gridView.GetRowCellValue(e.RowHandle, primaryTableColumn.ImageField);
					imageItemsValueToResourceStringMapping.TryGetValue(primaryColumnValue, out imageKey);
				}

				// Glyph precedence: the mapped image item, then the column's Image, then the
				// folder name itself.
				imageKey = imageKey ?? primaryTableColumn.Image ?? folderName;

				// Each glyph is loaded as a scalable image, recolored white and cached under its
				// key.
				if (!primaryColumnSvgIcons.TryGetValue(imageKey, out var svgImage))
				{
					svgImage = ResourceManager.Instance.GetFluentUIScalableBitmap(imageKey).SvgImage.GetColorizedImage("#ffffff");

					primaryColumnSvgIcons.Add(imageKey, svgImage);
				}

				// The glyph is a DPI-scaled 16 px square centered inside the circle.
				var iconSizePx = 16.GetDpiScaledSize();

				Rectangle rect = new Rectangle(Convert.ToInt32(iconBounds.X + (iconBounds.Width - iconSizePx) / 2),
					Convert.ToInt32(iconBounds.Y + (iconBounds.Height - iconSizePx) / 2),
					iconSizePx,
					iconSizePx);

				// Antialiasing is turned off just for the SVG glyph, after the circle has been
				// filled smoothly.
				e.Cache.SmoothingMode = SmoothingMode.None;
				e.Cache.DrawSvgImage(svgImage, rect);
			}
			finally
			{
				// Puts back the graphics modes captured before painting, so later cells draw with
				// the grid's settings.
				e.Graphics.SmoothingMode = prevSmoothingMode;
				e.Graphics.InterpolationMode = prevInterpolationMode;
				e.Graphics.PixelOffsetMode = prevPixelOffsetMode;
			}
		}

		protected override void ScaleView(ScaleHelper scale)
		{
			// Modern rows keep the explicit height from UpdateVisualStyle, which is already
			// DPI-scaled; the base scaling would apply the scale to it a second time.
			if (ControlVisualStyle == ApplicationVisualStyle.Modern)
			{
				// Preventing row height change, we want to scale UI elements which we modify, but not the whole DevExpress control
				int originalRowHeight = RowHeight;
				base.ScaleView(scale);
				RowHeight = originalRowHeight;
			}
			else
			{
				base.ScaleView(scale);
			}
		}

		/// <summary>
		/// Swaps in the project's find panel control.
		/// </summary>
		protected override FindControl CreateFindPanel(object findPanelProperties)
		{
			return new GridViewBaseFindControl(this, findPanelProperties);
		}

		/// <summary>
		/// Draws group panel below column headers
		/// </summary>
		/// <param name="e"></param>
		protected override void RaiseCustomDrawGroupPanel(CustomDrawEventArgs e)
		{
			// After the base paint, draws a 1 px line along the bottom edge of the group panel in
			// the fixed-line color and marks the paint as handled.
			base.RaiseCustomDrawGroupPanel(e);
			e.Cache.DrawLine(new Pen(new SolidBrush(PaintAppearance.FixedLine.BackColor), 1),
				new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height - 1),
				new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height - 1));

			e.Handled = true;
		}

		protected override AutoFilterHelper CreateFilterHelper()
		{
			return new GridViewFilterHelper(this);
		}

		/// <summary>
		/// All checked filter popups use the subclass above, which turns the stored Contains clause
		/// back into readable text.
		/// </summary>
		protected override CheckedColumnFilterPopup CreateCheckedFilterPopup(GridColumn column, Control ownerControl, object creator)
		{
			return new MultiSelectAdditionalFieldCachedColumnFilterPopup(this, column, ownerControl, creator);
		}

		/// <summary>
		/// Enum columns get a popup that sorts values through the EnumerationsManager; every other
		/// column gets the custom popup.
		/// </summary>
		protected override ColumnFilterPopup CreateFilterPopup(GridColumn column, Control ownerControl, object creator)
		{
			Xml.TableDefinition.TableColumn tableColumn = ViewDefinition?.GetColumn(column.FieldName);

			if (!string.IsNullOrEmpty(tableColumn?.EnumType))
			{
				return new Common.SortedEnumerationValuesFilterPopup(this, column, ownerControl, creator, EnumerationsManager, tableColumn.EnumType);
			}

			return new Common.CustomFilterPopup(this, column, ownerControl, creator);
		}

		protected override FilterColumnCollection CreateFilterColumnCollection()
		{
			return new jalsaRenViewFilterColumnCollection(this);
		}

		/// <summary>
		/// Applies the same value rework as GetFilterPopupValues. Server mode, which skips the
		/// rework there, gets it through this path.
		/// </summary>
		protected override void OnFilterPopupValuesReady(GridColumn column, object[] values)
		{
			values = ModifyFilterPopupValues(column, values);
			base.OnFilterPopupValuesReady(column, values);
		}

		/// <summary>
		/// In server mode the values are returned as they are; otherwise checked combo columns get
		/// their values reworked.
		/// </summary>
		protected override object[] GetFilterPopupValues(GridColumn column, OperationCompleted completed)
		{
			var values = base.GetFilterPopupValues(column, completed);

			if (IsServerMode)
			{
				return values;
			}

			return ModifyFilterPopupValues(column, values);
		}

		/// <summary>
		/// Supplies the checked-list values of checked combo columns. Non-checked-combo columns
		/// keep the grid's values.
		/// </summary>
		private object[] ModifyFilterPopupValues(GridColumn column, object[] values)
		{
			var checkedComboBoxEdit = column.ColumnEdit as RepositoryItemCheckedComboBoxEdit;
			if (checkedComboBoxEdit == null)
			{
				return values;
			}

			// Category cells hold values joined by ", "; they are split and deduplicated, so
			// "Work, Home" and "Home" give the entries Home and Work.
			if (column.FieldName == $"{nameof(Memo.Categories)}")
			{
				var categories = new HashSet<object>();
				foreach (var value in values)
				{
					if (value is string valueString)
					{
						valueString.Split(new string[] { ", " }, StringSplitOptions.None).ForEach(x =>
						{
							if (categories.Contains(x))
								return;

							categories.Add(x);

						});
					}
				}

				// Sorted without regard to case in the current UI culture; no categories gives an
				// empty array.
				return categories.Count == 0 ? new object[0] : categories.OrderBy(x => x.ToString(), StringComparer.Create(Thread.CurrentThread.CurrentUICulture, true)).ToArray();
			}

			// The grouped categories column keeps its raw values, without empty ones.
			if (column.FieldName == $"{nameof(Memo.Categories)}Grouped")
			{
				return values.Where(x => !string.IsNullOrEmpty((string)x)).ToArray();
			}

			// Other checked combo columns list every value the editor offers, not only the values
			// present in the data.
			return checkedComboBoxEdit.Items.Select(x => x.Value).ToArray();
		}

		/// <summary>
		/// Stores the checked values as a single Contains clause whose value is joined with ", ".
		/// SubstituteFilter expands it and the checked popup reads it back. Unchecking everything
		/// removes the column's filter.
		/// </summary>
		protected override void ApplyCheckedColumnFilter(GridColumn column, object stringValues, List<object> checkedValues)
		{
			if (checkedValues.IsEmpty())
			{
				ActiveFilter.Remove(column);
				return;
			}

			var filterValues = checkedValues
				.Select(x =>
				{
					var lookupItem = x as FilterItem;
					if (lookupItem == null)
					{
						return x;
					}

					return lookupItem.Value;
				});


			// FilterItem entries contribute their underlying value, such as a Guid; other entries
			// are joined as they are.
			var isBlankFilter = new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty(column.FieldName),
				new OperandValue(string.Join(", ", filterValues)));

			ActiveFilter.Add(column, new ColumnFilterInfo(isBlankFilter));
		}

        /// <summary>
        /// The "ItemID" column is left out of find-panel searches.
        /// </summary>
        protected override bool IsAllowFindColumn(GridColumn column)
		{
			if (column.FieldName == "ItemID")
			{
				return false;
			}
			return base.IsAllowFindColumn(column);
		}

		/// <summary>
		/// The column panel row height follows the style: -1 (the grid's default) in classic, the
		/// height of the first header in modern.
		/// </summary>
		protected override CustomizationForm CreateCustomizationForm()
		{
			var form = base.CreateCustomizationForm();
			// The modern branch reads ViewInfo.ColumnsInfo[0], so it relies on the view having at
			// least one laid-out column.
			ColumnPanelRowHeight = ControlVisualStyle switch
			{
				ApplicationVisualStyle.Classic => -1,
				ApplicationVisualStyle.Modern => ViewInfo.ColumnsInfo[0].Bounds.Height,
				_ => throw new NotImplementedException()
			};

			// A grid not hosted in a form gives its customization window the active window as its
			// owner through the Win32 owner setting, so the window stays with that window.
			if (GridControl.FindForm() == null)
			{
				APIWrapper.SetWindowLong(form.Handle, APIWrapper.GWL_HWNDPARENT, APIWrapper.GetActiveWindow());
			}

			return form;
		}

		/// <summary>
		/// Records the grid control's visibility for OnLayoutChanged.
		/// </summary>
		protected override void OnVisibleChanged()
		{
			isPopUpVisible = GridControl.Visible;
		}

		/// <summary>
		/// GroupSummary is always serialized with the layout, whatever the base options decide.
		/// </summary>
		protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id)
		{
            // We want to restore our GroupSummary during grid layout restore
            if (propertyName == nameof(GroupSummary))
            {
                return true;
            }
            return base.OnAllowSerializationProperty(options, propertyName, id);
		}

		/// <summary>
		/// Expanding everything is stored as a flag rather than as a list of rows. The layout is
		/// marked dirty only when the stored state actually changes.
		/// </summary>
		public override void ExpandAllGroups()
		{
			// Already fully expanded with no stored rows, the result is false, so the flag stays
			// clear and a repeated click does not trigger a save.
			bool shouldMarkLayoutAsChanged = AllGroupedRowsCollapsed || !AllGroupedRowsExpanded || !string.Equals(ExpandedRows, string.Empty);
			AllGroupedRowsCollapsed = false;
			AllGroupedRowsExpanded = true;
			ExpandedRows = string.Empty;
			isGridLayoutChanged = shouldMarkLayoutAsChanged;

			// The bracket stops OnChangeExpandCollapse from recording each row as the base expands
			// the groups one by one.
			try
			{
				BeginLayoutRestore();
				base.ExpandAllGroups();
			}
			finally
			{
				EndLayoutRestore();
			}
		}

		/// <summary>
		/// Counterpart of ExpandAllGroups for collapsing, with the same rule for the dirty flag and
		/// the same bracket.
		/// </summary>
		public override void CollapseAllGroups()
		{
			bool shouldMarkLayoutAsChanged = AllGroupedRowsExpanded || !AllGroupedRowsCollapsed || !string.Equals(ExpandedRows, string.Empty);
			AllGroupedRowsExpanded = false;
			AllGroupedRowsCollapsed = true;
			ExpandedRows = string.Empty;
			isGridLayoutChanged = shouldMarkLayoutAsChanged;
			try
			{
				BeginLayoutRestore();
				base.CollapseAllGroups();
			}
			finally
			{
				EndLayoutRestore();
			}
		}

		/// <summary>
		/// A single user toggle clears both all-rows flags and records the exact set of expanded
		/// group rows; toggles made in code inside a bracket are ignored.
		/// </summary>
		protected override void OnChangeExpandCollapse(int rowHandle, bool expanded)
		{
			base.OnChangeExpandCollapse(rowHandle, expanded);

			if (layoutChangeCounter != 0)
			{
				return;
			}

			if (!IsValidRowHandle(rowHandle))
			{
				return;
			}

			AllGroupedRowsCollapsed = false;
			AllGroupedRowsExpanded = false;

			// ExpandedRows holds the ";"-joined form built by GetExpandedRows, and
			// RestoreExpandedRows reads it back.
			ExpandedRows = GetExpandedRows();
		}

		/// <summary>
		/// Regrouping builds new group rows, so the saved expanded state is applied to them again;
		/// server mode and bracketed changes skip this.
		/// </summary>
		protected override void OnAfterGrouping()
		{
			base.OnAfterGrouping();

			if (layoutChangeCounter > 0)
			{
				return;
			}

			if (IsServerMode)
				return;

			// Reapplies the "all" flags or the stored list, whichever RestoreExpandedRows finds
			// set.
			RestoreExpandedRows(ExpandedRows);
		}

		/// <summary>
		/// In server mode, notifications are held back while the data controller is refreshing the
		/// source.
		/// </summary>
		protected override bool CheckAllowNotifications()
		{
			if (IsServerMode)
			{
				if ((DataController as SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController)?.IsDataSourceRefreshing ?? false)
				{
					return false;
				}
			}

			return base.CheckAllowNotifications();
		}

		/// <summary>
		/// With permissions on, cancels editing when the user may not edit the focused field; the
		/// new-item row and existing rows are checked differently.
		/// </summary>
		private void GridViewBase_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (!CheckPermissions)
			{
				return;
			}

			// A negative focused handle is the new-item row, which has no owner yet; editing there
			// needs the new-item permission to be exactly Enabled.
			if (FocusedRowHandle < 0)
			{
				// Creating new Item - 'blank line'
				e.Cancel = ControlPermissionType.Enabled != ControlPermissions.GetNewItemControlPermissionType(ViewDefinition.TableName, FocusedColumn.FieldName);

				return;
			}

			// Row item exists
			Guid rowItemGuid = GetRowItemGuid().Value;
			string folderName = ViewDefinition.TableName;
			// The owner Guid is loaded with a database query each time an editor opens on an
			// existing row.
			var itemOwnerGuid = GetItemOwnerGuid(rowItemGuid, folderName);
			string fieldName = FocusedColumn.FieldName;

			if (!ControlPermissions.IsFieldEditable(folderName, fieldName, itemOwnerGuid))
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Queries only the OwnerGUID field of the item in the given folder. A missing row, or a
		/// null owner, throws.
		/// </summary>
		protected virtual Guid GetItemOwnerGuid(Guid itemGuid, string folderName)
		{
			var ownerGuidQueryResult = ItemStore.SearchItemsIntoDataSet("ItemID = @ItemID",
				folderName, new[] { new DbQueryParameter("@ItemID", itemGuid) }, fields: new[] { "OwnerGUID" });

			DataRow row = ownerGuidQueryResult?.GetFirstRow();

			if (row == null || row.IsNull(0))
			{
				throw new InvalidOperationException(string.Format("Could not load item with ItemID = '{0}'", itemGuid));
			}

			return (Guid)row[0];
		}

		#region Custom display text functions
		/// <summary>
		/// Only the filter row is resized; -1 leaves it at the grid's default.
		/// </summary>
		private void GridViewBase_CalcRowHeight(object sender, RowHeightEventArgs e)
		{
			if (IsFilterRow(e.RowHandle))
			{
				if (FilterRowHeight == -1)
				{
					return;
				}
				e.RowHeight = FilterRowHeight;
			}
		}

		private void GridViewBase_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			OnCustomColumnDisplayText((GridViewBase)sender, e);
		}

		/// <summary>
		/// Display-text pipeline for source rows. The permission check runs first and can stop the
		/// others, then decryption, then formatting.
		/// </summary>
		protected void OnCustomColumnDisplayText(GridViewBase gridViewInstance, CustomColumnDisplayTextEventArgs e)
		{
			if (e.ListSourceRowIndex < 0)
				return;

			// When the field is disabled, the placeholder text stays and no decryption or
			// formatting runs on it.
			if (!CheckEditPermissions(gridViewInstance, e))
				return;

			CheckEncryptedColumns(e);
			CheckFormat(gridViewInstance, e);
		}

		/// <summary>
		/// Checks, whether column field is disabled. If so, Cell value is replaced by label.
		/// </summary>
		/// <param name="gridViewInstance">GridView</param>
		/// <param name="e">CustomColumnDisplayTextEventArgs</param>
		/// <returns>true/false</returns>
		private bool CheckEditPermissions(GridViewBase gridViewInstance, CustomColumnDisplayTextEventArgs e)
		{
			if (!CheckPermissions)
			{
				return true;
			}

			// Only DBNull values are tested, which matches cells where no value was loaded; any
			// other value, including null, passes.
			if (e.Value != DBNull.Value)
			{
				return true;
			}

			// Reads the row's "OwnerGUID" and casts it to Guid, so that field must be present and
			// non-null in the source row.
			var ownerGuid = (Guid)gridViewInstance.GetListSourceRowCellValue(e.ListSourceRowIndex, "OwnerGUID");

			if (ControlPermissions.IsFieldDisabled(ViewDefinition.TableName, e.Column.FieldName, ownerGuid))
			{
				e.DisplayText = ControlPermissions.DISABLED_CONTROL_TEXT;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Decrypts the cells of encrypted columns in client mode only. Empty, DBNull and already
		/// formatted values are left alone.
		/// </summary>
		private void CheckEncryptedColumns(CustomColumnDisplayTextEventArgs e)
		{
			if (IsServerMode)
			{
				return;
			}

			if (encryptedColumns?.Contains(e.Column.FieldName) != true)
			{
				return;
			}

			if ((e.Value == DBNull.Value) || (string.IsNullOrEmpty((string)e.Value)))
			{
				return;
			}

			// Decryption runs only while the display text still equals the raw value, so text that
			// another step has already changed is not touched.
			if (Convert.ToString(e.Value) != e.DisplayText)
			{
				return;
			}

			try
			{
				// Only Base64 text is decrypted; a decryption failure is logged and the text stays
				// encrypted.
				if (Security.IsBase64String(e.DisplayText))
				{
					e.DisplayText = Security.Decrypt(e.DisplayText);
				}
			}
			catch (Exception x)
			{
				Logger.LogWarning("Cannot decrypt text", x);
			}
		}

		/// <summary>
		/// Formatting applies only to columns built from a table definition; columns the definition
		/// doesn't know are left alone.
		/// </summary>
		private void CheckFormat(GridViewBase gridViewInstance, CustomColumnDisplayTextEventArgs e)
		{
			if (!AreColumnsCreatedUsingTableView)
			{
				return;
			}
			string columnName = e.Column.FieldName;
			TableColumn tableColumn = ViewDefinition.GetColumn(columnName);

			if (tableColumn == null)
				return;

			// Memo text is flattened to one line before any format string runs.
			if (tableColumn.Type == ColumnType.MemoBox)
			{
				e.DisplayText = e.DisplayText.ReplaceLineBreaks(" ");
			}

			string formatString = tableColumn.Format;
			if (string.IsNullOrEmpty(formatString))
			{
				return;
			}

			// The formatter gets the column's unit column as well, so it can build unit-aware text
			// from the same row.
			cellFormatter.Format(gridViewInstance, e, formatString, tableColumn.UnitColumn);
		}
		#endregion

		#region Layout

		/// <summary>
		/// Counter must always be reset to '0' by EndLayoutRestore() method after using BeginLayoutRestore()
		/// </summary>
		private int layoutChangeCounter = 0;

		private void GridView_Layout(object sender, System.EventArgs e)
		{
			OnLayoutChanged();
		}

		/// <summary>
		/// Called when any setting(s) of the grid view has been changed
		/// </summary>
		private void OnLayoutChanged()
		{
			// Inside a BeginLayoutRestore bracket, changes are ignored and the current dirty flag
			// is kept.
			if (layoutChangeCounter != 0)
			{
				return;
			}

			// Outside a bracket the flag follows the grid's visibility: a change while the grid is
			// hidden clears it instead of setting it.
			isGridLayoutChanged = false;
			if (isPopUpVisible)
			{
				isGridLayoutChanged = true;
			}
		}

		/// <summary>
		/// Called once from CreateColumns after the columns exist, so building them does not mark
		/// the layout dirty.
		/// </summary>
		private void RegisterLayoutEvents()
		{
			Layout += GridView_Layout;
			GroupRowExpanded += GridViewBase_GroupRowExpandedCollapsed;
			GroupRowCollapsed += GridViewBase_GroupRowExpandedCollapsed;
		}

		private void GridViewBase_GroupRowExpandedCollapsed(object sender, RowEventArgs e)
		{
			OnLayoutChanged();
		}

		/// <summary>
		/// Must be paired with BeginLayoutRestore; every handler that checks layoutChangeCounter
		/// stays silent until the count returns to 0.
		/// </summary>
		public void EndLayoutRestore()
		{
			layoutChangeCounter--;
		}

		public void BeginLayoutRestore()
		{
			layoutChangeCounter++;
		}

		/// <summary>
		/// Tries the old-format layout under the base path first; only when that fails does it load
		/// the new-version layout with the serializer.
		/// </summary>
		public bool RestoreLayoutFromRegistry()
		{
			// The old-format path also restores the active filter. The serializer path applies its
			// own filter settings.
			if (!RestoreLayoutWithActiveFilter(registrySettingsProvider))
			{
				var settings = new SettingsProviders.RegistrySettings();
				if (!settings.SettingsPathExists(GetLayoutPath(true)))
				{
					return false;
				}

				// The serializer call uses the full path, with the fixed registry prefix, while
				// the existence check uses the partial path.
				RestoreLayoutCore(new RegistrySerializer(this), GetFullLayoutPath(true), OptionsLayout);
				EnableDisableFilterOnColumns();
			}

			return true;
		}

		/// <summary>
		/// Restores layout from settings provider using the specified path and categories them.
		/// </summary>
		/// <param name="settings">Object, which implements ICategorizedSettings interface and contains settings info (e.g. SettingsUpgrader)</param>
		/// <param name="path">Path to all settings(layout)</param>
		/// <returns>True in case if there is no any errors, otherwise False</returns>
		public bool RestoreLayout(ICategorizedSettings settings, string path)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			if (String.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}

			if (!settings.SettingsPathExists(path))
			{
				return false;
			}

			// The bracket keeps the changes below from marking the layout dirty, and the data
			// update defers regrouping until the end.
			BeginLayoutRestore();
			BeginDataUpdate();
			try
			{
				if (!LayoutPathProvider.IsLookupLayoutName(path))
				{
					// If not lookup layout, just clear stored settings because we are about to override it
					// In case of lookup layout, there could be several restore calls, we will accumulate all received settings
					FormatRules.Clear();
					ClearGrouping();
				}

				// A missing setting keeps the current panel visibility.
				OptionsView.ShowGroupPanel = Convert.ToBoolean(settings.GetSetting("ShowGroupPanel", path, OptionsView.ShowGroupPanel));

				//First we must generate proper columns visiblity and width from gridsettings
				GridColumn[] columns = GetLayoutColumns();
				SortedList<int, GridColumn> sortedColumns = new SortedList<int, GridColumn>(columns.Length);
				SortedList<int, GridColumn> groupedColumns = new SortedList<int, GridColumn>(columns.Length);
				GridViewColumnsBuilder columnsBuilder = CreateGridViewColumnsBuilder();
				// Columns with stored settings are hidden first and shown again only through a
				// stored visible index; columns without stored settings keep their current state.
				foreach (GridColumn column in columns)
				{
					string columnXmlPath = path + column.FieldName + "\\";
					if (settings.SettingsPathExists(columnXmlPath))
					{
						column.Visible = false;
						RestoreColumnPropertiesFromRegistry(settings, columnsBuilder, column, columnXmlPath);
						int visibleIndex = Convert.ToInt32(settings.GetSetting("VisibleIndex", columnXmlPath, -1));
						int groupIndex = Convert.ToInt32(settings.GetSetting("GroupIndex", columnXmlPath, -1));
						// Grouped columns don't get a visible index; when two columns store the
						// same index, the first one in column order keeps it.
						if (visibleIndex != -1 && groupIndex == -1 && !sortedColumns.ContainsKey(visibleIndex))
						{
							sortedColumns.Add(visibleIndex, column);
						}
						if (groupIndex != -1 && !groupedColumns.ContainsKey(groupIndex))
						{
							groupedColumns.Add(groupIndex, column);
						}
					}
				}
				foreach (var kvp in sortedColumns)
				{
					kvp.Value.VisibleIndex = kvp.Key;
				}

				// Group order is made consecutive: stored group indexes 2 and 5 become 0 and 1.
				// Each grouped column is also renamed to its "Grouped" field where the table
				// defines one.
				for (int i = 0; i < groupedColumns.Count; i++)
				{
					var column = groupedColumns.Values[i];
					column.GroupIndex = i;
					ChangeGroupColumnName(ViewDefinition, column, true);
				}

				EnableDisableFilterOnColumns();
				return true;
			}
			finally
			{
				EndDataUpdate();
				EndLayoutRestore();
			}
		}

		protected override sealed void RestoreLayoutCore(XtraSerializer serializer, object path, OptionsLayoutBase options)
		{
			// Footer visibility is captured before the base restore and put back after it.
			var footerPanelVisibility = OptionsView.ShowFooter;

			base.RestoreLayoutCore(serializer, path, options);

			// Footer visibility is not restored
			OptionsView.ShowFooter = footerPanelVisibility;
		}

		/// <summary>
		/// Enables filter objects, if column is visible
		/// based on 'AllowFilterInvisibleColumns'
		/// </summary>
		protected internal void EnableDisableFilterOnColumns()
		{
			// When invisible columns may be filtered, filter options are left as they are;
			// otherwise only visible columns allow filtering.
			if (AllowFilterInvisibleColumns)
			{
				return;
			}

			foreach (GridColumn column in Columns)
			{
				column.OptionsFilter.AllowFilter = column.Visible;
			}
		}

		/// <summary>
		/// Applies the saved expansion inside a bracket, so the expansion itself doesn't mark the
		/// layout dirty or overwrite ExpandedRows.
		/// </summary>
		protected void RestoreExpandedRows(string expandedRowsSequence)
		{
			BeginLayoutRestore();

			try
			{
				// The all-rows flags win over the stored list; ExpandAllGroups and
				// CollapseAllGroups also clear that list.
				if (AllGroupedRowsExpanded)
				{
					this.ExpandAllGroups();
					return;
				}
				else if (AllGroupedRowsCollapsed)
				{
					this.CollapseAllGroups();
					return;
				}

				if (string.IsNullOrEmpty(expandedRowsSequence))
				{
					return;
				}

				var expandedRowsFromSerializedSequence = expandedRowsSequence.Split(new char[] { ';' });
				if (expandedRowsFromSerializedSequence.IsEmpty())
				{
					return;
				}

				// Group rows have negative handles starting at -1, so the loop walks down until it
				// reaches an invalid handle. A matching row is expanded without its child groups.
				for (int i = -1; this.IsValidRowHandle(i); i--)
				{
					ExpandedRow currentRow = new ExpandedRow(this, i);
					if (expandedRowsFromSerializedSequence.Any(x => currentRow.Equals(x)))
					{
						this.ExpandGroupRow(i, false);
					}
				}
			}
			finally
			{
				this.EndLayoutRestore();
			}
		}

		public void RestoreExpandedRowsFromRegistry()
		{
			RestoreExpandedRows(ExpandedRows);
		}

		/// <summary>
		/// Restores the old-format layout stored under the base path, then its active filter; with
		/// no base path it returns false.
		/// </summary>
		public bool RestoreLayoutWithActiveFilter(SettingsProviders.RegistrySettings settingsProvider)
		{
			var path = GetLayoutPath(false);
			if (String.IsNullOrEmpty(path))
			{
				return false;
			}

			return RestoreLayoutWithActiveFilter(settingsProvider, path);
		}

		/// <summary>
		/// Restores a named user view from user settings at its old-format path; layoutName must be
		/// non-empty.
		/// </summary>
		public bool RestoreLayoutWithActiveFilter(UserSettings settingsProvider, string layoutName, GridViewType viewType)
		{
			if (String.IsNullOrEmpty(layoutName))
			{
				throw new ArgumentNullException("layoutName");
			}

			var path = GetLayoutPath(false, layoutName, viewType);

			if (String.IsNullOrEmpty(path))
			{
				return false;
			}

			return RestoreLayoutWithActiveFilter(settingsProvider, path);
		}

		/// <summary>
		/// The filter is restored only when the layout itself was found.
		/// </summary>
		private bool RestoreLayoutWithActiveFilter(ICategorizedSettings settingsProvider, string path)
		{
			if (!RestoreLayout(settingsProvider, path))
			{
				return false;
			}

			//Now restore Active Filter if exists
			RestoreActiveFilter(settingsProvider, path);
			return true;
		}

		/// <summary>
		/// Gets current grid's layout path.
		/// </summary>
		/// <param name="useNewVersionPath">Specifies whether it will return a path with new version and its layout or just part of the registry path.</param>
		/// <returns>Current grid's layout path.</returns>
		public string GetLayoutPath(bool useNewVersionPath)
		{
			if (!useNewVersionPath)
			{
				return CurrentSettingsBasePath;
			}
			return LayoutPathProvider.GetNewLayoutPath(CurrentSettingsBasePath);
		}

		/// <summary>
		/// Gets current grid's layout path by the specified layout name and grid view type.
		/// </summary>
		/// <param name="useNewVersionPath">Specifies whether it will return a path with new version and its layout format or just part of the registry path.</param>
		/// <param name="layoutName">Name of the layout.</param>
		/// <param name="gridViewType">Type of the grid view.</param>
		/// <returns>Current grid's layout path by the specified layout name and grid view type.</returns>
		public string GetLayoutPath(bool useNewVersionPath, string layoutName, GridViewType gridViewType)
		{
			if (String.IsNullOrEmpty(layoutName))
			{
				throw new ArgumentNullException("layoutName");
			}
			return LayoutPathProvider.GetLayoutPath(useNewVersionPath, CurrentSettingsBasePath, layoutName, gridViewType);
		}

		/// <summary>
		/// Gets full layout path of the current grid, which includes partial registry path, which specific for certain grid including version path, which indicates whether the layout path is old or new.
		/// </summary>
		/// <param name="useNewVersionPath">Specifies whether it will return a path with new version and its layout or just part of the registry path.</param>
		/// <returns>Full layout path of the current grid.</returns>
		public string GetFullLayoutPath(bool useNewVersionPath)
		{
			// Prepends a fixed registry prefix to the partial path, giving the full key that the
			// registry serializer and the latest-view settings use.
			return "Software\\Memos\\jalsaRen Outlook Client" + GetLayoutPath(useNewVersionPath);
		}

		/// <summary>
		/// Gets full layout path of the current grid, which includes partial registry path, which specific for certain grid including version path, which indicates whether the layout path is old or new.
		/// </summary>
		/// <param name="useNewVersionPath">Specifies whether it will return a path with new version and its layout format or just part of the registry path.</param>
		/// <param name="layoutName">Name of the layout.</param>
		/// <param name="gridViewType">Type of the grid view.</param>
		/// <returns></returns>
		public string GetFullLayoutPath(bool useNewVersionPath, string layoutName, GridViewType gridViewType)
		{
			if (String.IsNullOrEmpty(layoutName))
			{
				throw new ArgumentNullException("layoutName");
			}
			return "Software\\Memos\\jalsaRen Outlook Client" + GetLayoutPath(useNewVersionPath, layoutName, gridViewType);
		}

		/// <summary>
		/// Reads which view was last used, whether it had unsaved changes and its type, all from
		/// the new-version registry key. It returns true only for a non-empty name.
		/// </summary>
		internal bool TryGetLatestViewName(out string viewName, out GridViewType viewType, out bool isChanged)
		{
			var latestViewSettingsPath = GetFullLayoutPath(useNewVersionPath: true);

			viewName = RegistrySettings.GetStringUserSetting("LatestView", String.Empty, latestViewSettingsPath, false);
			isChanged = RegistrySettings.GetDWordUserSetting("LatestViewHasUnsavedChanges", 0, latestViewSettingsPath) == 1;
			int type = RegistrySettings.GetDWordUserSetting("LatestViewType", -1, latestViewSettingsPath);
			// A missing or undefined type value falls back to the shared flag: 1 means a shared
			// view, anything else a personal one.
			if (type != -1 && Enum.IsDefined(typeof(GridViewType), type))
			{
				viewType = (GridViewType)type;
			}
			else
			{
				var isShared = (RegistrySettings.GetDWordUserSetting("IsLatestViewShared", 0, latestViewSettingsPath) == 1);
				viewType = isShared ? GridViewType.SharedUserViews : GridViewType.UserViews;
			}

			return !String.IsNullOrEmpty(viewName);
		}

		#endregion

		#region Group column
		/// <summary>
		/// Updates DatabaseColumns and VisibleColumns column names, and modifies field name of GridColumn according to format of column name itself
		/// </summary>
		/// <param name="tableView">TableViews to update</param>
		/// <param name="column">Column to update</param>
		/// <param name="group">Boolean value which specifies do change or group column</param>
		/// <returns>Boolean value which specifies whether changes to column has been performed or not</returns>
		protected bool ChangeGroupColumnName(TableView tableView, GridColumn column, bool group)
		{
			// With group set, renames a column to its "Grouped" counterpart when the table view
			// has one; without it, renames a grouped column back to its plain name.
			string originalColumnName, newColumnName, groupedColumnName;

            // When grouping is requested and the table has no grouped counterpart, nothing changes
            // and false is returned.
            if (group && !TryGetGroupColumnName(tableView, column.FieldName, out groupedColumnName))
			{
				return false;
			}

			originalColumnName = column.FieldName;
			tableView.GroupVisibleColumn(originalColumnName, group, out newColumnName);

			// GroupVisibleColumn must produce a different name; an unchanged name throws.
			if (column.FieldName == newColumnName)
			{
				throw new InvalidOperationException("Column names should not be equal");
			}

			column.FieldName = newColumnName;

            // Filter operands that name the old field are rewritten to the new one, after the data
            // source is detached.
            if (ActiveFilterCriteria != null)
            {
				// In order to re-apply all the filters on the grid
				GridControl.DataSource = null;
				CriteriaOperatorHelper.ChangeGroupColumnNameInFilterOperands(ActiveFilterCriteria, originalColumnName, newColumnName);
            }			

			return true;
		}

		/// <summary>
		/// The grouped name is the original name plus "Grouped", so "Status" becomes
		/// "StatusGrouped"; it counts only if the table view defines that column.
		/// </summary>
		protected bool TryGetGroupColumnName(TableView tableView, string originalColumnName, out string groupedColumnName)
		{
			groupedColumnName = originalColumnName + "Grouped";

			if (!tableView.ContainsColumn(groupedColumnName))
			{
				groupedColumnName = null;
				return false;
			}

			return true;
		}
		#endregion

		/// <summary>
		/// Serialization hook for derived views; the base allows every column.
		/// </summary>
		internal protected virtual bool CanSerializeObject(GridColumn column)
        {
			return true;
        }

		/// <summary>
		/// The primary column's width is never read back from a saved layout, so its style-based
		/// icon width survives a restore.
		/// </summary>
		internal protected virtual bool CanDeserializeProperty(GridColumn column, PropertyDescriptor property)
        {
			if (column.FieldName == primaryColumn && property.Name == "Width")
			{
				return false;
			}

			return true;
		}

		#region Restore from registry
		/// <summary>
		/// Restores state of grid column from settings provider restricted by specified registry path
		/// </summary>
		/// <param name="settings">Object, which implements ICategorizedSettings interface and contains settings info (e.g. SettingsUpgrader)</param>
		/// <param name="column">Column to restore</param>
		/// <param name="registryPath">Path where column settings are stored</param>
		private void RestoreColumnPropertiesFromRegistry(ICategorizedSettings settings, GridViewColumnsBuilder columnsBuilder, GridColumn column, string registryPath)
		{
			// Callers check that the path exists first, so a missing path here throws instead of
			// leaving the column unchanged.
			if (!settings.SettingsPathExists(registryPath))
			{
				throw new ArgumentException("Registry path doesn't exist", "registryPath");
			}

			int width = Convert.ToInt32(settings.GetSetting("Width", registryPath, column.Width));
			int imageIndex = Convert.ToInt32(settings.GetSetting("ImageIndex", registryPath, column.ImageIndex));
			int sortIndex = Convert.ToInt32(settings.GetSetting("SortIndex", registryPath, column.SortIndex));
			var sortMode = (ColumnSortMode)Convert.ToInt32(settings.GetSetting("SortMode", registryPath, (int)column.SortMode));
			var sortOrder = (ColumnSortOrder)Convert.ToInt32(settings.GetSetting("SortOrder", registryPath, (int)column.SortOrder));
			var summaryTypeSetting = (string)settings.GetSetting("SummaryType", registryPath, null);
			var groupInterval = (string)settings.GetSetting("GroupInterval", registryPath, null);

			// The primary column's width is skipped here too, as in CanDeserializeProperty.
			if (primaryColumn != column.FieldName)
			{
				column.Width = width;
			}

			column.ImageIndex = imageIndex;
			column.SortOrder = sortOrder;
			column.SortIndex = sortIndex;
			column.SortMode = sortMode;

			TableColumn tableColumn = ViewDefinition.GetColumn(column.FieldName);

			// A stored group interval applies only to DateTime columns, and only when it parses as
			// a ColumnGroupInterval name.
			if (tableColumn.DataType == typeof(DateTime) && !String.IsNullOrEmpty(groupInterval))
			{
				ColumnGroupInterval storedGroupInterval;
				if (Enum.TryParse(groupInterval, out storedGroupInterval))
				{
					column.GroupInterval = storedGroupInterval;
				}
			}

			// A stored summary type is rebuilt with the global decimal places; columns whose
			// defined summary is Count keep their own.
			if (summaryTypeSetting != null && tableColumn != null &&
				tableColumn.Summary?.SummaryType != Xml.TableDefinition.SummaryType.Count) // Does not work together with group summary
			{
				int numberOfDecimalPlaces = new GlobalSettingsManager(ItemStore).NumberOfDecimalPlaces;
				var tableColumnSummary = tableColumn.CreateSummary(EnumHelper.Parse<Xml.TableDefinition.SummaryType>(summaryTypeSetting), numberOfDecimalPlaces);

				columnsBuilder.SetSummary(column, tableColumnSummary);
			}
		}

		/// <summary>
		/// Restores the active filter's enabled state and text from settings. Lookup layouts keep
		/// their current filter.
		/// </summary>
		public void RestoreActiveFilter(ICategorizedSettings settings, string path)
		{
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			if (String.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}

			// Lookup layouts may be restored in several calls, so their filter is not taken from
			// settings.
			if (LayoutPathProvider.IsLookupLayoutName(path))
			{
				return;
			}

			BeginLayoutRestore();
			try
			{
				//Now restore Active Filter if exists
				object activeFilterStateSetting = settings.GetSetting("ActiveFilterEnabled", path, ActiveFilterEnabled);
				bool filterState;
				// The enabled state may be stored as "True"/"False" or as a number; a number
				// counts as enabled only when it is 1.
				if (!Boolean.TryParse(activeFilterStateSetting.ToString(), out filterState))
				{
					filterState = (Convert.ToInt32(activeFilterStateSetting) == 1); //this is made to restore filter from 2.0 settings. In distinct to settings 3.0, active filter should be of Boolean type
				}

				ActiveFilterEnabled = filterState;
				ActiveFilterString = Convert.ToString(settings.GetSetting("ActiveFilterString", path, ActiveFilterString));
			}
			finally
			{
				EndLayoutRestore();
			}
		}
		#endregion

		#region Save to registry
		/// <summary>
		/// Clears whatever is stored under the old-format base path, then writes the whole layout
		/// through the registry serializer to the full new-version path.
		/// </summary>
		public void SaveLayoutWithActiveFilterToRegistry()
		{
			registrySettingsProvider.RemovePath(GetLayoutPath(false));

			var path = GetFullLayoutPath(true);
			SaveLayoutCore(new RegistrySerializer(this), path, OptionsLayout);
		}

		/// <summary>
		/// Loads a named view, personal or shared, from user settings at its new-version path, then
		/// syncs column filter options with visibility.
		/// </summary>
		public void RestoreLayoutFromUserSettings(UserSettings userSettingsProvider, string viewName, GridViewType viewType)
		{
			if (userSettingsProvider == null)
			{
				throw new ArgumentNullException("userSettingsProvider");
			}

			if (String.IsNullOrEmpty("viewName"))
			{
				throw new ArgumentNullException(viewName);
			}

			// Filter options are set again after the restore because the serializer may leave
			// hidden columns filterable.
			this.RestoreLayoutCore(new UserSettingsXmlSerializer(this, userSettingsProvider, false), GetLayoutPath(true, viewName, viewType), OptionsLayout);
			EnableDisableFilterOnColumns();
		}

		/// <summary>
		/// Writes the layout as a named user view and records the name under this grid's base path
		/// so the view can be listed.
		/// </summary>
		public void SaveLayoutToUserSettings(UserSettings userSettingsProvider, string viewName, bool isShared)
		{
			if (userSettingsProvider == null)
			{
				throw new ArgumentNullException("userSettingsProvider");
			}

			if (String.IsNullOrEmpty("viewName"))
			{
				throw new ArgumentNullException(viewName);
			}

			// For personal views the old-format copy of the same name is removed first; shared
			// views leave it untouched.
			if (!isShared)
			{
				userSettingsProvider.RemovePath(GetLayoutPath(false, viewName, GridViewType.UserViews));
			}

			string userSettingsLayoutPath = GetLayoutPath(true, viewName, isShared ? GridViewType.SharedUserViews : GridViewType.UserViews);
			SaveLayoutCore(new UserSettingsXmlSerializer(this, userSettingsProvider, isShared), userSettingsLayoutPath, OptionsLayout);
			userSettingsProvider.SaveUserViewNameRecord(CurrentSettingsBasePath, viewName, isShared);
		}
		#endregion

		#region Expanded rows
		/// <summary>
		/// Collects every expanded group row, walking handles down from -1. The HashSet drops
		/// duplicate entries.
		/// </summary>
		protected internal string GetExpandedRows()
		{
			var expandedRows = new HashSet<ExpandedRow>();
			for (int i = -1; this.IsValidRowHandle(i); i--)
			{
				if (this.GetRowExpanded(i))
				{
					expandedRows.Add(new ExpandedRow(this, i));
				}
			}

			const string separator = ";";

			// Any ";" inside a row's text is removed so the joined string can be split on ";"
			// again by RestoreExpandedRows.
			return String.Join(separator, expandedRows.Select(x => x.ToString().Replace(separator, string.Empty)));
		}
		#endregion

		#region Timer Save Checker methods
		/// <summary>
		/// To be invoked in GridUserControl and LookUp edit controls
		/// </summary>
		protected void InitSaveLayoutTimer()
		{
			// Only one timer may exist per view; a second initialization throws.
			if (saveLayoutTimer != null)
			{
				throw new InvalidOperationException("SaveLayoutTimer has been already created");
			}

			saveLayoutTimer = new System.Windows.Forms.Timer() { Interval = SAVE_LAYOUT_INTERVAL };
			saveLayoutTimer.Tick += SaveLayout_Tick;
			saveLayoutTimer.Start();
		}

		/// <summary>
		/// Stops timed saves; the timer must already have been created by InitSaveLayoutTimer.
		/// </summary>
		protected void StopSaveLayoutTimer()
		{
			saveLayoutTimer.Stop();
		}

		/// <summary>
		/// Runs on the UI thread every SAVE_LAYOUT_INTERVAL ms; a failure is logged so the timer
		/// keeps running.
		/// </summary>
		private void SaveLayout_Tick(object sender, System.EventArgs e)
		{
			try
			{
				SaveLayoutWithActiveFilterInternal();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to save layout", ex);
			}
		}

		/// <summary>
		/// Saves only when the layout is dirty and the grid control exists and is visible. The flag
		/// is cleared in every case, even after a failed save, so a failing save is not retried on
		/// every tick.
		/// </summary>
		protected void SaveLayoutWithActiveFilterInternal()
		{
			try
			{
				if (!isGridLayoutChanged || GridControl == null || !GridControl.Visible)
				{
					return;
				}

				OnCurrentLayoutChanged();
				SaveLayoutWithActiveFilterToRegistry();
			}
			finally
			{
				isGridLayoutChanged = false;
			}
		}

		protected void OnCurrentLayoutChanged()
		{
			CurrentLayoutChanged?.Invoke(this, System.EventArgs.Empty);
		}

		#endregion

		#region Create columns and apply filters
		/// <summary>
		/// Builds all columns from the table definition and keeps them hidden, then shows, orders
		/// and groups the visible ones. Last come the default sort and the view's active filter.
		/// </summary>
		public virtual void RecreateColumns(TableView tableView, int startVisibleIndex = 0, string[] columns = null, bool isServerMode = false)
		{
			if (this.GroupSummary.Count > 0)
			{
				this.GroupSummary.Clear();
			}

			primaryColumn = null;
			string folderName = CheckPermissions ? tableView.TableName : null;

			// When the folder has a row-count restriction, filter popups list all table values
			// instead of only the loaded rows.
			if (CheckPermissions && PermissionsManager.GetRowCountRestriction(folderName) > 0)
			{
				OptionsFilter.ShowAllTableValuesInFilterPopup = true;
			}

			GridViewColumnsBuilder columnsBuilder = CreateGridViewColumnsBuilder(isServerMode);

			var columnNames = columns;
			// With no explicit column list, either only the view's database columns or every
			// column of the table is created, according to UseViewColumnsOnly.
			if (columnNames.IsEmpty())
			{
				columnNames = tableView.UseViewColumnsOnly ? tableView.DatabaseColumns : tableView.GetAllColumnNames();
			}

			// create all columns
			for (int i = 0; i < columnNames.Length; i++)
			{
				TableColumn columnDefinition = tableView.GetColumn(columnNames[i]);
				if (columnDefinition == null)
				{
					throw new jalsaRenGeneralException($@"'{columnNames[i]}' column definition cannot be null");
				}

				// "Grouped" definitions and invisible definitions get no grid column of their own;
				// grouping renames an existing column instead.
				if (!columnDefinition.ColumnName.EndsWith("Grouped") && columnDefinition.Visible)
				{
					var column = CreateGridColumn(columnsBuilder, columnDefinition, i, isServerMode);
					if (column != null)
					{
						// An empty NullText keeps empty cells blank instead of showing placeholder
						// text.
						if (column.ColumnEdit != null && !string.IsNullOrEmpty(column.ColumnEdit.NullText))
						{
							column.ColumnEdit.NullText = String.Empty;
						}

						// "ItemID" column should always be visible
						if (columnDefinition.ColumnName != "ItemID")
						{
							column.Visible = false;
						}

						// Encrypted columns filter by display text, which CheckEncryptedColumns
						// decrypts, and show no tooltip.
						if (columnDefinition.IsEncrypted)
						{
							column.FilterMode = ColumnFilterMode.DisplayText;
							column.ToolTip = String.Empty;
							RegisterEncryptedColumn(columnDefinition.ColumnName);
						}

						OnColumnCreated(tableView, columnDefinition, column);
					}
				}
			}
			// Called with false: classic leaves widths unchanged and modern widens them by 1.3.
			ScaleColumnsByVisualStyle(false);

			// set column state: visibility, visible index, permission
			for (int i = 0; i < tableView.VisibleColumns.Length; i++)
			{
				// Visible index is startVisibleIndex plus the position in VisibleColumns, so
				// skipped entries leave gaps. With start 1 and ["ItemID", "Subject",
				// "StatusGrouped"], Subject gets 2 and the grouped Status column 3.
				string columnName = tableView.VisibleColumns[i];

				if (columnName == "ItemID")
				{
					continue;
				}

				if (columns != null && !columns.Contains(columnName))
				{
					continue;
				}

				// A "Grouped" entry maps to the plain grid column, which is then grouped.
				GridColumn currentGridColumn = Columns[columnName.RemoveGroupedSuffix()];
				if (currentGridColumn == null)
				{
					Logger.LogDebug($@"Column '{columnName}' cannot be made visible, because it is not part of the table view or is not marked as Visible");
					continue;
				}

				if (columnName.EndsWith("Grouped"))
				{
					currentGridColumn.Group();
				}

				// Set field as not editable, if user does not have rights for editing them.
				if (CheckPermissions)
				{
					// The &= only removes editing: a column the builder made read-only stays
					// read-only whatever the permission.
					currentGridColumn.OptionsColumn.AllowEdit &= IsColumnEditable(tableView.TableName, columnName);
				}

				currentGridColumn.VisibleIndex = startVisibleIndex + i;
				currentGridColumn.Visible = true;
			}

			EnableDisableFilterOnColumns();

			// The default sort names a column, possibly with the "Grouped" suffix, and an order
			// string that must parse as a ColumnSortOrder name.
			if (tableView.DefaultSort != null && tableView.DefaultSort.SortColumn != null)
			{
				GridColumn column = Columns.ColumnByFieldName(tableView.DefaultSort.SortColumn.RemoveGroupedSuffix());
				if (column != null)
				{
					column.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), tableView.DefaultSort.SortOrder);
				}
			}

			SetActiveFilter(tableView);
		}

		/// <summary>
		/// Method allows to create a new GridColumn depending on its type and other attributes from "TableColumn" object using appropriate GridViewColumnsBuilder properties/methods.
		/// </summary>
		/// <param name="columnsBuilder">Fully configured GridViewColumnsBuilder.</param>
		/// <param name="column">Required "TableColumn" object.</param>
		/// <param name="visibleIndex">Visible index.</param>
		private GridColumn CreateGridColumn(GridViewColumnsBuilder columnsBuilder, TableColumn column, int visibleIndex, bool isServerMode)
		{
			// Choice order matters: combo box types win over categories, categories over enums,
			// then relationship and link type. Columns without a link type go to
			// CreateGridColumnByType.
			if (column.Type == ColumnType.MultiValuesComboBox || column.Type == ColumnType.ComboBox)
			{
				return columnsBuilder.CreateMultiValuesComboBoxGridColumn(column, this.ItemStore);
			}
			if (column.IsCategories)
			{
				return columnsBuilder.CreateCategoriesCheckedComboBoxGridColumn(column);
			}
			else if (column.Type == ColumnType.Enum)
			{
				// Workflow enums in server mode get no enum editor and fall through to a plain
				// column.
				if (!isServerMode || string.IsNullOrEmpty(column.WorkflowParentType))
				{
					return columnsBuilder.CreateEnumGridColumn(column, visibleIndex + 1); 
				}
			}
			else if (column.Type == ColumnType.ParentChildRelationship)
			{
				return columnsBuilder.CreateLookUpColumn(column, visibleIndex + 1);
			}
			else if (column.LinkType == LinkTypes.None)
			{
				return CreateGridColumnByType(columnsBuilder, column, visibleIndex);
			}
			else
			{
				return columnsBuilder.CreateHyperLinkGridColumn(column, visibleIndex + 1);
			}

			// Reached only by that server-mode workflow enum case.
			return columnsBuilder.CreateGridColumn(column, visibleIndex + 1);
		}

		/// <summary>
		/// Maps each column type to a builder method; builders that take an index get visibleIndex
		/// + 1. An unknown type throws.
		/// </summary>
		protected virtual GridColumn CreateGridColumnByType(GridViewColumnsBuilder columnsBuilder, TableColumn column, int visibleIndex)
		{
			switch (column.Type)
			{
				case ColumnType.PrimaryColumn:
					return CreatePrimaryColumn(columnsBuilder, column);
				case ColumnType.Checkbox:
					return columnsBuilder.CreateCheckboxColumn(column);
				case ColumnType.Text:
				case ColumnType.Numeric:
				case ColumnType.PhoneWithoutResolution:
				case ColumnType.CustomAdditionalField:
				case ColumnType.RelationProperty:
				case ColumnType.TimeSpan:
				case ColumnType.ctFileSizeBox:
					return columnsBuilder.CreateGridColumn(column, visibleIndex + 1);
				case ColumnType.MemoBox:
					return columnsBuilder.CreateMemoBoxGridColumn(column, visibleIndex + 1);
				case ColumnType.Date:
				case ColumnType.DateTime:
				case ColumnType.DisplayDate:
				case ColumnType.DateWithoutBoundaries:
				case ColumnType.Time:
					return columnsBuilder.CreateDateTimeGridColumn(column, visibleIndex + 1);
				case ColumnType.DateTimeOffset:
					return columnsBuilder.CreateDateTimeOffsetGridColumn(column, visibleIndex + 1);
				case ColumnType.HyperLinkBox:
					return columnsBuilder.CreateHyperLinkGridColumn(column);
				case ColumnType.Phone:
					return columnsBuilder.CreatePhoneBoxGridColumn(column);
				case ColumnType.Image:
					return columnsBuilder.CreateImageColumn(column);
				case ColumnType.ForeignKey:
					return columnsBuilder.CreateLookUpColumn(column, visibleIndex + 1);
				case ColumnType.CalculatedHyperlink:
					// Calculated hyperlinks from stored procedures are plain columns, so no link
					// opens for them.
					if (ViewDefinition.DataSourceType == DataSourceType.StoredProcedure)
					{
						return columnsBuilder.CreateGridColumn(column, visibleIndex + 1);
					}
					else
					{
						return columnsBuilder.CreateHyperLinkGridColumn(column, visibleIndex + 1);
					}
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// While loading columns, disables editing (AllowEdit = false) of columns whose permissions are not editable
		/// </summary>
		/// <param name="folderName"></param>
		/// <param name="columnName"></param>
		/// <returns></returns>
		private bool IsColumnEditable(string folderName, string columnName)
		{
			// Read-only, none and invisible permissions all rule out editing.
			var readPermission = PermissionsManager.RequestColumnPermission(folderName, columnName);

			return readPermission != ColumnPermissionType.Readonly
				   && readPermission != ColumnPermissionType.None
				   && readPermission != ColumnPermissionType.Invisible;
		}

		/// <summary>
		/// Sets filter for GridView's DataSource
		/// </summary>
		/// <param name="view">TableView</param>
		private void SetActiveFilter(TableView view)
		{
			// An empty view filter leaves the current filter as it is; otherwise the filter is
			// enabled and replaced by the view's.
			if (String.IsNullOrEmpty(view.ActiveFilter))
			{
				return;
			}

			ActiveFilterEnabled = true;
			ActiveFilterString = view.ActiveFilter;
		}

		/// <summary>
		/// Method is invoked after GridColumn creation. Allows to customize columns behaviour depending on requirements of inheriting view.
		/// </summary>
		/// <param name="tableView">View definition.</param>
		/// <param name="columnDefinition">Column definition.</param>
		/// <param name="column">Created grid column.</param>
		protected virtual void OnColumnCreated(TableView tableView, TableColumn columnDefinition, GridColumn column)
		{
		}

		/// <summary>
		/// Sets both arrays to the same array instance: the grid's visible and grouped field names,
		/// keeping only names the table view defines.
		/// </summary>
		public void UpdateVisibleColumnsByGridView(TableView tableView)
		{
			tableView.DatabaseColumns = tableView.VisibleColumns =
				this.GetVisibleAndGroupColumns().Where(x => tableView.ContainsColumn(x)).ToArray();
		}

		/// <summary>
		/// Visible columns come first, then grouped ones; a name in both lists appears once.
		/// </summary>
		public IEnumerable<string> GetVisibleAndGroupColumns()
		{
			return this.VisibleColumns.Concat(this.GroupedColumns).Select(x => x.FieldName).Distinct();
		}

		/// <summary>
		/// One-time setup. It stores the item store that the permission and enum managers need and
		/// builds the formatter, then creates the columns; a second call throws.
		/// </summary>
		public void CreateColumns(TableView tableView, IUserLicenseLocalItemStore itemStore, int startVisibleIndex = 0, string[] columns = null, bool isServerMode = false)
		{
			if (ViewDefinition != null)
			{
				throw new InvalidOperationException("ViewDefinition already initialized, CreateColumns method has probably already been called");
			}

			this.itemStore = itemStore;
			this.cellFormatter = new GridViewCellFormatter(itemStore);

			ViewDefinition = tableView;
			RecreateColumns(tableView, startVisibleIndex, columns, isServerMode);

			// Layout events are registered after the columns exist, so creating them does not
			// count as a user change.
			RegisterLayoutEvents();
		}
		#endregion

		#region Other methods & functions
		/// <summary>
		/// Server mode gets the seamless-refresh controller. The exact grid and currency controller
		/// types are swapped for the SelectTopN variants, and any other controller is kept.
		/// </summary>
		protected override BaseGridController CreateDataController()
		{
			var gc = base.CreateDataController();

            if (gc.IsServerMode)
            {
				return new SeamlesRefreshRowCountRestrictionInstantFeedbackSourceDataController(this);	 
			}

			if (gc.GetType() == typeof(DevExpress.Data.GridDataController))
				return new SelectTopNGridDataController(this);

			if (gc.GetType() == typeof(DevExpress.Data.CurrencyDataController))
				return new SelectTopNCurrencyDataController(this);

			return gc;
		}

		/// <summary>
		/// A null item changes nothing; the custom blank and not-blank entries get custom criteria,
		/// and every other item takes the grid's default path.
		/// </summary>
		protected override void ApplyColumnFilter(GridColumn column, FilterItem listBoxItem)
		{
			if (listBoxItem == null)
			{
				return;
			}

			ColumnFilterInfo filterInfo = this.CustomizeColumnFilter(column, listBoxItem);
			if (filterInfo == null)
			{
				base.ApplyColumnFilter(column, listBoxItem);
			}
			else
			{
				this.ActiveFilter.Add(column, filterInfo);
			}
		}

		/// <summary>
		/// Returns custom criteria for the blank and not-blank entries, or null so the caller uses
		/// the grid's default.
		/// </summary>
		private ColumnFilterInfo CustomizeColumnFilter(GridColumn column, FilterItem listBoxItem)
		{
			ColumnFilterInfo filterInfo = null;
			if (this.GetCustomIsBlankIsNotBlankFilter(column, listBoxItem, out filterInfo))
			{
				return filterInfo;
			}
			return null;
		}

		/// <summary>
		/// Applies only when the item's value is itself a FilterItem whose value is an int code.
		/// </summary>
		private bool GetCustomIsBlankIsNotBlankFilter(GridColumn column, FilterItem listBoxItem, out ColumnFilterInfo filterInfo)
		{
			filterInfo = null;

			if (!(listBoxItem.Value is FilterItem))
			{
				return false;
			}

			const int CUSTOM_IS_BLANK_FILTER_ITEM = 2;
			const int CUSTOM_IS_NOT_BLANK_FILTER_ITEM = 3;

			// Blank matches null or empty text; not-blank requires both non-null and non-empty.
			switch ((int)(listBoxItem.Value as FilterItem).Value)
			{
				case CUSTOM_IS_BLANK_FILTER_ITEM:
					filterInfo = new ColumnFilterInfo("[" + column.FieldName + "] Is Null Or [" + column.FieldName + "] = ''");
					return true;

				case CUSTOM_IS_NOT_BLANK_FILTER_ITEM:
					filterInfo = new ColumnFilterInfo("[" + column.FieldName + "] Is Not Null And [" + column.FieldName + "] <> ''");
					return true;
			}

			return false;
		}

		/// <summary>
		/// Records the primary column, builds the value-to-icon mapping and loads the fallback
		/// icon, then creates the column at a width chosen by the style.
		/// </summary>
		private GridColumn CreatePrimaryColumn(GridViewColumnsBuilder columnsBuilder, TableColumn column)
		{
			primaryColumn = column.ColumnName;

			if (column.ImageItems != null)
			{
				iconColumnMappingField = column.ImageField;
				// The mapping is built only while the icon cache is empty, so a rebuild after
				// icons have been drawn keeps the old mapping.
				if (icons.Count == 0)
				{
					var imageFieldColumnDefinition = ViewDefinition.GetColumn(iconColumnMappingField);
					foreach (var imageItemDefinition in column.ImageItems)
					{
						var imageItemValue = jalsaRen.Core.Utility.GetObject(imageItemDefinition.Value, imageItemDefinition.Type);

						// For enum image fields the configured value is an item name (FileAs) that
						// is resolved to the item's Guid, so the lookup matches the cell value;
						// names with no item are skipped.
						if (imageFieldColumnDefinition != null && imageItemDefinition.Type == typeof(string) && !string.IsNullOrEmpty(imageFieldColumnDefinition.EnumType))
						{
							// In order not to read whole EnumValueItem.FileAs during table load
							if (!(imageItemValue is string))
							{
								throw new InvalidOperationException("For EnumType columns use FileAs as a mapping value");
							}

							var value = EnumerationsManager.GetEnumValueItemByName((string)imageItemValue, imageFieldColumnDefinition.EnumType);
							if (value == null)
							{
								continue;
							}

							imageItemValue = value.ItemGuid;
						}

						// When two image items map the same value, the first one wins.
						if (!imageItemsValueToResourceStringMapping.ContainsKey(imageItemValue))
						{
							imageItemsValueToResourceStringMapping.Add(imageItemValue, imageItemDefinition.Name);
						}
					}
				}
			}

			if (column.Image != null)
			{
				iconColumnImage = ResourceManager.Instance.GetIconAsBitmap(column.Image, IconSizes.Size16);
			}

			if (column.Image == null && column.ImageItems == null)
			{
				throw new InvalidOperationException("column.ImageItems and column.Image both are null. Something went wrong");
			}

			// Classic uses a fixed 32, modern uses the modern row height; UpdateVisualStyle later
			// applies DPI scaling to these widths.
			int primaryColumnWidth = ControlVisualStyle switch
			{
				ApplicationVisualStyle.Classic => CLASSIC_STYLE_PRIMARY_COLUMN_WIDTH,
				ApplicationVisualStyle.Modern => MODERN_STYLE_ROW_HEIGHT,
				_ => throw new NotImplementedException(),
			};

			return columnsBuilder.CreatePrimaryColumn(column, primaryColumnWidth);
		}

		/// <summary>
		/// The list is created on first use; duplicates are not filtered.
		/// </summary>
		private void RegisterEncryptedColumn(string columnName)
		{
			if (encryptedColumns == null)
			{
				encryptedColumns = new List<string>();
			}

			encryptedColumns.Add(columnName);
		}

		/// <summary>
		/// Builds a menu with "Call" and, when the Journal module is accessible, "Call with new
		/// journal". The menu is shown only when telephony can make calls and the number is valid.
		/// </summary>
		private void CreatePhoneCallContextMenu(string telephoneNumber)
		{
			var contextMenu = new ContextMenu();
			contextMenu.MenuItems.Add(new MenuItem(ResourceManager.GetResourceString("Call"), OnPhoneBoxMenuCall_Click));

			MenuItem menuItemCallWithNewJournal = null;
			if (PermissionsManager.Create(itemStore).IsModuleAccessible("Journal", false))
			{
				menuItemCallWithNewJournal = new MenuItem(ResourceManager.GetResourceString("CallWithNewJournal"), OnPhoneBoxMenuCallWithNewJournal_Click);
				contextMenu.MenuItems.Add(menuItemCallWithNewJournal);
			}

			// Any failing check returns before Show, so the user sees no menu.
			if (TelephonyHelper.IsFunctionalityRestrictedByLicense() || !TelephonyHelper.IsLineOpen() || !TelephonyHelper.IsCallFeatureSupported(TapiCallFeatures.MakeCall))
			{
				return;
			}

			if (!PhoneNumberHelper.ValidatePhoneNumber(telephoneNumber))
			{
				return;
			}

			if (menuItemCallWithNewJournal != null)
			{
				menuItemCallWithNewJournal.Enabled = PermissionsManager.Create(itemStore).CanCreateItemsInModule("Journal");
			}

			// Shown at the cursor position, translated into grid control coordinates.
			contextMenu.Show(GridControl, GridControl.PointToClient(Cursor.Position));
		}

		private void OnOpenCellLink(string link, TableColumn columnDefinition)
		{
			HyperlinkColumnClick?.Invoke(this, new HyperlinkColumnEventArgs(columnDefinition, link));
		}

		/// <summary>
		/// Calls the phone number of the focused cell
		/// </summary>
		/// <param name="sender">ContextMenu</param>
		/// <param name="e">EventArgs</param>
		private void OnPhoneBoxMenuCall_Click(object sender, System.EventArgs e)
		{
			CallPhoneNumber();
		}

		private void OnPhoneBoxMenuCallWithNewJournal_Click(object sender, System.EventArgs e)
		{
			CallPhoneNumber(callWithNewJournal: true);
		}

		/// <summary>
		/// Calls the number in the focused cell, loading the row's item first so the call is linked
		/// to it; an empty cell does nothing.
		/// </summary>
		private void CallPhoneNumber(bool callWithNewJournal = false)
		{
			var phoneBoxValue = Convert.ToString(GetRowCellValue(FocusedRowHandle, FocusedColumn.FieldName));

			if (String.IsNullOrEmpty(phoneBoxValue))
			{
				return;
			}

			// The "ItemID" cell is cast to Guid, so the focused row must hold a non-null item id.
			Guid guidItemID = (Guid)GetRowCellValue(FocusedRowHandle, "ItemID");

			// Retrieve item
			var item = ItemStore.LoadItem(guidItemID, ViewDefinition.TableName);

			TelephonyHelper.Call(phoneBoxValue, item, callWithNewJournal);
		}
		#endregion

		#region Other events & related methods
		/// <summary>
		/// Every builder gets the same grid, item store and permission setting; only the
		/// server-mode flag varies.
		/// </summary>
		private GridViewColumnsBuilder CreateGridViewColumnsBuilder(bool isServerMode = false)
		{
			return new GridViewColumnsBuilder(GridControl, this, ItemStore, CheckPermissions, isServerMode);
		}
		#endregion

		/// <summary>
		/// Disposes the save timer and detaches the layout and drawing handlers before the base
		/// dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose save checker timer
				if (saveLayoutTimer != null)
				{
					saveLayoutTimer.Dispose();
				}

				// Event handlers removing
				this.Layout -= GridView_Layout;
				this.GroupRowCollapsed -= GridViewBase_GroupRowExpandedCollapsed;
				this.GroupRowExpanded -= GridViewBase_GroupRowExpandedCollapsed;
				this.CustomColumnDisplayText -= GridViewBase_CustomColumnDisplayText;
				this.CustomDrawCell -= GridViewBase_CustomDrawCell;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rebuilds the criteria tree, copying group and unary nodes. For checked combo columns it
		/// turns a Contains clause holding ", "-joined values into an OR of conditions that match
		/// one value inside delimited cell text.
		/// </summary>
		private CriteriaOperator SubstituteCheckedComboBoxRelatedFilterOperands(CriteriaOperator criteriaOperator)
		{
			// Prevent multi-select lookup related filter errors
			if (criteriaOperator is GroupOperator)
			{
				var groupOperator = ((GroupOperator)criteriaOperator);
				var substitutedClone = new GroupOperator(groupOperator.OperatorType);
				foreach (var operand in groupOperator.Operands)
				{
					substitutedClone.Operands.Add(SubstituteCheckedComboBoxRelatedFilterOperands(operand));
				}
				return substitutedClone;
			}

			var unaryOperator = criteriaOperator as UnaryOperator;
			if (unaryOperator != null)
			{
				var substitutedClone = unaryOperator.Clone();
				substitutedClone.Operand = SubstituteCheckedComboBoxRelatedFilterOperands(unaryOperator.Operand);
				return substitutedClone;
			}

			// Leaf operators other than functions, such as binary comparisons, are returned
			// unchanged.
			if (!(criteriaOperator is FunctionOperator))
			{
				return criteriaOperator;
			}

			var filterOperator = (FunctionOperator)criteriaOperator;

			// The first property operand names the column; only columns whose editor is a checked
			// combo box are rewritten.
			var operandProperty = filterOperator?.Operands.FirstOrDefault(x => x is OperandProperty) as OperandProperty;
			var propertyName = operandProperty?.PropertyName;
			if (!ShouldSubstituteFilter(propertyName))
			{
				return criteriaOperator;
			}

			// Null-or-empty and starts-with clauses pass through unchanged.
			switch (filterOperator.OperatorType)
			{
				case FunctionOperatorType.IsNullOrEmpty:
				case FunctionOperatorType.StartsWith:
					return criteriaOperator;
			}

			// Now we support multi-select filter only 
			if (filterOperator.OperatorType == FunctionOperatorType.Contains)
			{
				// In case if we use search by name + OrIsNull(@Param) we should not break query
				var operand = filterOperator.Operands.FirstOrDefault(x => x is OperandValue) as OperandValue;

				if (operand.ToString() == "?")
				{
					return criteriaOperator;
				}

				// Values are split on the same ", " that ApplyCheckedColumnFilter joins with.
				var filterValues = Convert.ToString(operand.Value).Split(new[] { ", " }, StringSplitOptions.None);

				if (filterValues.IsEmpty())
				{
					return criteriaOperator;
				}

				// Each value adds an equality test and, for non-grouped columns, three text tests.
				// With delimiter ',' and value "A" these are [P] = 'A', Contains ", A,",
				// StartsWith "A, " and EndsWith ", A".
				var substitutedClone = new GroupOperator(GroupOperatorType.Or);

				foreach (var value in filterValues)
				{
					var substitutedValue = value;
					const char DEFAULT_DELIMITER = ',';
					var delimiter = DEFAULT_DELIMITER;
					// The delimiter defaults to ','; related-table columns may get another
					// delimiter from the cached relation that matches their related table and
					// relation type.
					var tableColumn = ViewDefinition.GetColumn(propertyName);

					if (tableColumn != null && !string.IsNullOrEmpty(tableColumn.RelatedTable))
					{
						var repositoryItemCheckedComboBoxEdit =
							this.Columns[propertyName].ColumnEdit as RepositoryItemCheckedComboBoxEdit;
						if (repositoryItemCheckedComboBoxEdit == null)
						{
							throw new InvalidOperationException($"'{propertyName}' column editor of RepositoryItemCheckedComboBoxEdit type was expected");
						}

						// Guid values are replaced by the editor's display text, because the cell
						// text holds names and not ids.
						if (Utility.IsGuid(value))
						{
							substitutedValue = repositoryItemCheckedComboBoxEdit.GetDisplayText(new Guid(value));
						}

						// Stored-procedure views ask GetColumnTableName for the owning table; the
						// base version of that method throws NotImplementedException.
						var columnTableName = (ViewDefinition.DataSourceType == DataSourceType.StoredProcedure)
							? GetColumnTableName(tableColumn)
							: ViewDefinition.TableName;

						if (CachedColumnTableRelations.Collection.TryGetValue(columnTableName, out var cachedRelationCollection))
						{
							delimiter = cachedRelationCollection.SingleOrDefault(
								x => x.RelatedTable == tableColumn.RelatedTable && x.RelationType == tableColumn.RelationType)?.Delimiter ?? delimiter;
						}
					}

					substitutedClone.Operands.Add(new BinaryOperator(propertyName, substitutedValue));

					// Grouped columns hold one value per row, so only the equality test is added
					// for them.
					if (!(propertyName).EndsWith("Grouped"))
					{
						// Content
						substitutedClone.Operands.Add(new FunctionOperator(FunctionOperatorType.Contains,
							operandProperty,
							new OperandValue(string.Format("{0} {1}{0}", delimiter, substitutedValue))));

						// First value
						substitutedClone.Operands.Add(new FunctionOperator(FunctionOperatorType.StartsWith,
							operandProperty,
							new OperandValue(string.Format("{0}{1} ", substitutedValue, delimiter))));

						// Last value
						substitutedClone.Operands.Add(new FunctionOperator(FunctionOperatorType.EndsWith,
							operandProperty,
							new OperandValue(string.Format("{0} {1}", delimiter, substitutedValue))));
					}
				}

				return substitutedClone;
			}

			// Other function operators are logged and passed through unchanged.
			Logger.LogWarning(string.Format("Unknown operator '{0}' encountered during substitutution of checked combo box related filter operands.", filterOperator.OperatorType));
			return criteriaOperator;
		}

		/// <summary>
		/// Override point for stored-procedure views; the base version throws.
		/// </summary>
		protected virtual string GetColumnTableName(TableColumn tableColumn)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// True only for a non-empty field name that maps to a grid column whose editor is a
		/// checked combo box.
		/// </summary>
		private bool ShouldSubstituteFilter(string fieldName)
		{
			if (string.IsNullOrEmpty(fieldName))
			{
				return false;
			}

			GridColumn column = Columns[fieldName];

			if (column == null)
			{
				return false;
			}

			if (column.ColumnEdit is RepositoryItemCheckedComboBoxEdit)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Hyperlink-box additional fields and calculated hyperlinks are always followable; other
		/// columns need a link type.
		/// </summary>
		private bool IsHyperlinkSupported(TableColumn columnDefinition)
		{
			if (AdditionalFieldsManager.IsAdditionalFieldColumn(columnDefinition.ColumnName)
				&& columnDefinition.Type == ColumnType.HyperLinkBox)
			{
				// Additional field hyperlink are supported
				return true;
			}

			if (columnDefinition.Type == ColumnType.CalculatedHyperlink)
			{
				return true;
			}

			return columnDefinition.LinkType != LinkTypes.None;
		}

		/// <summary>
		/// Decides whether a hyperlink cell links to an existing related item. A column without a
		/// definition counts as linked, and an unsupported one does not.
		/// </summary>
		private bool IsCellValueBasedOnRelatedItem(GridColumn column, int rowHandle)
		{
			var tableColumnRelatedItemIdColumn = GetTableColumn(column.FieldName, rowHandle);

			if (tableColumnRelatedItemIdColumn == null)
			{
				return true;
			}

			if (!IsHyperlinkSupported(tableColumnRelatedItemIdColumn))
			{
				return false;
			}

            if (tableColumnRelatedItemIdColumn.Type != ColumnType.CalculatedHyperlink)
			{
                return true;
			}

			// Special handling for additional fields: if hash value is same as row item guid, then no additional field has been changed yet and new item has been created
			if (tableColumnRelatedItemIdColumn.RequiredColumns.Count == 1 || !tableColumnRelatedItemIdColumn.RequiredColumns.Any(x => x.ColumnName[0] != '_'))
			{
				return true;
			}

			// At this point exactly one required column must start with '_'; Single throws
			// otherwise.
			string hashColumn = tableColumnRelatedItemIdColumn.RequiredColumns.Single(x => x.ColumnName[0] == '_').ColumnName;
			DataRow row = this.GetDataRow(rowHandle);

            if (row == null)
                return true;

			// A cell value equal to the hash column's value means the hyperlink is not active yet;
			// a missing data row counts as linked.
			return Equals(row[column.FieldName], row[hashColumn]);
		}

		/// <summary>
		/// The handler may fill Argument with a friendly folder name; otherwise the generic "Items"
		/// resource goes into the prompt format.
		/// </summary>
		internal string GetSearchPanelPrompt()
		{
			GenericEventArgs<string> searchPanelPromptFolderFriendlyNameRequestedArgs = null;
			this.SearchPanelPromptFolderFriendlyNameRequested?.Invoke(this, searchPanelPromptFolderFriendlyNameRequestedArgs = new GenericEventArgs<string>());

			string folderName = searchPanelPromptFolderFriendlyNameRequestedArgs?.Argument ?? ResourceManager.GetResourceString("Items");
			return String.Format(ResourceManager.GetResourceString("SearchInModulePrompt"), folderName);
		}

		/// <summary>
		/// Delegates to the grid control, which must be a jalsaRenDataGrid; derived views may
		/// resolve the name differently.
		/// </summary>
		public virtual string GetFolderName(int rowHandle, DevExpress.XtraGrid.GridControl gridControl = null)
		{
			var jalsaRenGridControl = (gridControl ?? GridControl) as jalsaRenDataGrid;
			if (jalsaRenGridControl == null)
			{
				throw new System.InvalidOperationException("GridControl is supposed to be object of jalsaRenDataGrid type");
			}

			return jalsaRenGridControl.GetFolderName(rowHandle);
		}

		/// <summary>
		/// Clears the cached style so ControlVisualStyle reads it again, then applies row heights,
		/// header font and the primary column width for that style.
		/// </summary>
		protected virtual void UpdateVisualStyle()
		{
			controlVisualStyle = null;

			// The find panel is destroyed and shown again so it is rebuilt with the new style;
			// customization forms are closed for the same reason.
			var wasFindPanelVisible = FindPanel?.Visible ?? false;
			if (wasFindPanelVisible)
			{
				DestroyFindPanel();
			}

			DestroyCustomization();

			switch (ControlVisualStyle)
			{
				case ApplicationVisualStyle.Classic:
					RowHeight = -1;
					FilterRowHeight = -1;
					Appearance.HeaderPanel.Options.UseFont = false;

					if (primaryColumn != null && Columns[primaryColumn] != null)
					{
						Columns[primaryColumn].Width = 32.GetDpiScaledSize();
					}

					break;
				case ApplicationVisualStyle.Modern:
					// Non-compact modern uses 45 px rows and a 32 px filter row, both DPI-scaled;
					// compact mode and classic return both heights to the grid's default.
					if (!ApplicationSettings.CompactMode)
					{
						RowHeight = 45.GetDpiScaledSize();
						FilterRowHeight = 32.GetDpiScaledSize();
					}
					else
					{
						RowHeight = -1;
						FilterRowHeight = -1;
					}

					Appearance.HeaderPanel.Font = new Font("Segoe UI", 9);
					Appearance.HeaderPanel.Options.UseFont = true;

					if (primaryColumn != null && Columns[primaryColumn] != null)
					{
						Columns[primaryColumn].Width = MODERN_STYLE_ROW_HEIGHT.GetDpiScaledSize();
					}

					break;
				default:
					throw new NotImplementedException();
			}

			if (wasFindPanelVisible)
			{
				ShowFindPanel();
			}
		}

		/// <summary>
		/// Scales every column width except the primary column's for the active style.
		/// </summary>
		private void ScaleColumnsByVisualStyle(bool visualStyleChanged = false)
		{
			Func<int, int> scaleColumnValue;

			switch (ControlVisualStyle)
			{
				case ApplicationVisualStyle.Classic:
					if (!visualStyleChanged)
					{
						return;
					}
					// Classic shrinks widths only when the style has just changed; 100 becomes 77,
					// since 100 / 1.3 = 76.92 rounds to 77.
					scaleColumnValue = (originalWidth) => Convert.ToInt32((decimal)originalWidth / 1.3m);
					break;
				case ApplicationVisualStyle.Modern:
					// Modern widens by 1.3, so 100 becomes 130.
					scaleColumnValue = (originalWidth) => Convert.ToInt32((decimal)originalWidth * 1.3m);
					break;
				default:
					throw new NotImplementedException();
			}

			foreach (GridColumn column in Columns)
			{
				// The primary column keeps its fixed, style-based icon width.
				if (column.FieldName == primaryColumn)
				{
					continue;
				}

				column.Width = scaleColumnValue(column.Width);
			}
		}
		#endregion
	}
}
