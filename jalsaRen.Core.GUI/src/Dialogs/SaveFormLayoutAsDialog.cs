/*
 * Asks for a layout name, saves the parent form's current layout under it, and optionally binds
 * that layout to the item types of the form's folder through LayoutsModels records. For folders
 * that support types, the constructor queries one grid row per visible type plus an all-types row.
 * It then opens either simple mode, with two radio checks, or a forced advanced mode that shows
 * the grid. Radio and grid check changes both go through
 * OnIsCurrentLayoutDefaultLayoutForTypeColumnCheckedChanged into UpdateLayoutsModelsDataSource,
 * which edits only the in-memory rows. Closing with OK runs SaveChanges, which writes the layout
 * and then turns every changed row into a new default layout or LayoutsModels records.
 */
#region Using Directives

using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;

using Button = jalsaRen.Core.GUI.Lang.PrintableLangButton;
using Label = jalsaRen.Core.GUI.Lang.PrintableLangLabel;
using HyperLinkLabelControl = jalsaRen.Core.GUI.Common.Lang.LangHyperLinkLabelControl;

#endregion

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Implements IPersistStateWindow so the advanced-mode size can be restored from the persisted
	/// window state.
	/// </summary>
	public class SaveFormLayoutAsDialog : SaveAsDialog, IPersistStateWindow
	{
		#region Constants

		/// <summary>
		/// Height added on top of the simple-mode height at 100% DPI, scaled in ResizeDialog; at
		/// scale factor 1.5 it adds 300 px.
		/// </summary>
		private const int ADVANCED_EDIT_MODE_DIALOG_HEIGHT_INCREASE = 200;
		/// <summary>
		/// Nothing assigns this, so it stays null; passed to SetIsDefaultLayoutForTypeValue it
		/// matches the all-types row, whose ItemTypeGuid is null.
		/// </summary>
		private static Guid? ALL_TYPES_ROW_IDENTIFIER;
		#endregion

		#region Nested Classes

		/// <summary>
		/// One grid row. LayoutGuid is the layout bound when the dialog opened and NewLayoutGuid
		/// the edited target; a null NewLayoutGuid means the layout being saved. Active backs the
		/// tri-state check column: true, false, or null for a partly applied state.
		/// </summary>
		public class LayoutsModelItem
		{
			/// <summary>
			/// Reads the columns produced by the query in InitializeGridSourceAndRepositoryItems;
			/// on the all-types row ItemID and ItemTypeGUID are NULL, so both properties are null.
			/// </summary>
			public LayoutsModelItem(DataRow row)
			{
				this.ItemGuid = row.GetGuid("ItemID");
				this.Active = row.GetBoolean("IsCurrentLayoutDefaultLayoutForType");

				this.ItemTypeGuid = row.GetGuid("ItemTypeGUID");
				this.LayoutGuid = row.GetGuid("LayoutGUID");
				this.NewLayoutGuid = row.GetGuid("NewLayoutGUID");
			}

			#region Properties

			public Guid? ItemGuid { get; }

			public Guid? ItemTypeGuid { get; }

			public Guid? LayoutGuid { get; }

			public Guid? NewLayoutGuid { get; set; }

			public bool? Active { get; set; }

			public bool IsRowAllTypesRow => !this.ItemTypeGuid.HasValue;

			#endregion
		}

		/// <summary>
		/// Value/display pair feeding the type and layout look-ups (ValueMember ItemGuid,
		/// DisplayMember DisplayName).
		/// </summary>
		private class LookUpEditItem
		{
			#region Constructors

			internal LookUpEditItem(Guid itemGuid, string displayName)
			{
				this.ItemGuid = itemGuid;
				this.DisplayName = displayName;
			}

			#endregion
			#region Properties

			public Guid ItemGuid { get; }

			public string DisplayName { get; internal set; }

			#endregion
		}

		/// <summary>
		/// Simple shows the two radio checks; Advanced shows the grid. The field starts as Simple.
		/// </summary>
		private enum EditMode
		{
			Simple,
			Advanced
		}

		#endregion
		#region Instance Fields

		/// <summary>
		/// Created only for folders that support types.
		/// </summary>
		private readonly SaveFormLayoutAsDialogPersistWindowState persistState;
		private readonly IDataItemDetailForm parentForm;
		private readonly IUserLicenseLocalItemStore itemStore;
		private readonly LayoutsManager layoutsManager;
		private readonly string folderName;
		private readonly byte objectTypeId;
		private readonly Guid? currentItemTypeGuid;

		/// <summary>
		/// Cleared when the form has no current type, so a later switch back to simple mode keeps
		/// the current-type radio hidden.
		/// </summary>
		private bool isCurrentTypeOptionVisible = true;
		/// <summary>
		/// The same array is the grid's data source, so edits to its items show up in the grid
		/// after RefreshData.
		/// </summary>
		private LayoutsModelItem[] layoutsModelsDataSource;

		/// <summary>
		/// Replaced in SaveChanges by the saved layout, so LayoutItemGUID returns the saved
		/// layout's id after closing.
		/// </summary>
		private LayoutItem layoutItem;
		private EditMode editMode;
		/// <summary>
		/// Size.Empty means the size for that mode has not been captured yet; ResizeDialog swaps
		/// between the two.
		/// </summary>
		private Size simpleEditDialogSize;
		private Size advancedEditDialogSize;

		private IContainer components;
		private Label lblApplyTo;
		private GridControl gridControl;
		private GridView gridView;
		private GridColumn gcIsDefaultLayoutForType;
		private RepositoryItemCheckEdit ricIsDefaultLayoutForType;
		private GridColumn gcTypeGuid;
		private RepositoryItemGridLookUpEdit rilType;
		private GridColumn gcLayoutGuid;
		private RepositoryItemGridLookUpEdit rilLayout;
		private GridView repositoryItemGridLookUpEdit2View;
		private CheckEdit chbCurrentTypeOnly;
		private CheckEdit chbAllTypes;
		private HyperLinkLabelControl hllAdvancedEditModeSwitch;

		#endregion

		#region Constructors

		public SaveFormLayoutAsDialog()
		{
			this.InitializeComponent();

			if (this.DesignMode)
				return;

			// min size cannot be set correctly beforehand
			// in simple mode we have to shrink grid control "throwing out" chbCurrentTypeOnly, chbAllTypes
			// and expand it in advanced mode "changing" chbCurrentTypeOnly and chbAllTypes positions in grid
			var gridControlTopDecrease = this.gridControl.Top - this.chbCurrentTypeOnly.Top;
			// Moves the grid up to the radio checks' top and grows it by the same amount so its
			// bottom stays put; with the designer values (grid at 130, radio at 83) it becomes Top
			// 83 and Height 5 + 47 = 52.
			this.gridControl.Top -= gridControlTopDecrease;
			this.gridControl.Height += gridControlTopDecrease;
		}

		public SaveFormLayoutAsDialog(IDataItemDetailForm parentForm, LayoutsManager layoutsManager, Guid currentLayoutGuid)
			: this()
		{
			// Argument checks run after the parameterless constructor has already built the
			// controls.
			if (parentForm == null)
				throw new ArgumentNullException(nameof(parentForm));

			if (layoutsManager == null)
				throw new ArgumentNullException(nameof(layoutsManager));

			if (string.IsNullOrEmpty(parentForm.FolderName))
				throw new NullReferenceException("FolderName should not be empty");

			this.parentForm = parentForm;
			this.itemStore = parentForm.ItemStore;
			this.folderName = parentForm.FolderName;
			this.layoutsManager = layoutsManager;
			// Object type id used by every LayoutsModels and Layouts query below.
			this.objectTypeId = ObjectTypeItem.ObjectTypeId(this.itemStore, this.folderName);

			this.layoutItem = this.layoutsManager.GetLayout(currentLayoutGuid);
			// A system layout starts with an empty name, which ValidateUserInput rejects, so the
			// user must type a name.
			this.FileAs = this.layoutItem.IsSystem ? string.Empty : this.layoutItem.FileAs;

			if (EnumTypes.IsTypesSupportedByFolder(this.folderName))
			{
				// The designer size becomes the minimum before any mode resizing.
				this.MinimumSize = this.Size;
				this.persistState = new SaveFormLayoutAsDialogPersistWindowState(this);
				this.InitializeGridSourceAndRepositoryItems();

				var currentEnumType = this.GetCurrentEnumType();
				// Must be set before IsSimpleModeEditCoveringCurrentLayoutModels runs, because
				// that method reads it.
				this.currentItemTypeGuid = currentEnumType?.ItemGuid;

				var isLayoutAppliedForAllTypes = false;
				// Simple mode fits when the current type is visible (or there is none) and the
				// layout is new or its stored bindings fit the two radios. For a new layout the
				// second call is skipped, so the out flag stays false.
				var isSimpleEditModeApplicable = (currentEnumType?.Visible ?? true)
					&& (this.IsNewLayoutCreating || this.IsSimpleModeEditCoveringCurrentLayoutModels(out isLayoutAppliedForAllTypes));

				if (isSimpleEditModeApplicable)
				{
					// Setting the radios' Checked raises their CheckedChanged handlers, which mark
					// the matching grid rows as if clicked.
					this.UpdateSimpleEditModeCheckBoxes(currentEnumType, isLayoutAppliedForAllTypes);
				}
				else
				{
					// switch to Advanced edit mode
					this.editMode = EditMode.Advanced;

					this.hllAdvancedEditModeSwitch.Visible = false; // Advanced mode is forced (Advanced hyperlink is hidden)
					// Advanced mode is reached only through this path or the hyperlink, so
					// persistState exists whenever it is used.
					this.ChangeDialogLayoutByCurrentEditMode();
				}
			}
			else
			{
				// ignore all type-related layout settings for folders like Tasks, Calendar, etc
				this.ClientSize = new Size(300, this.ClientSize.Height - (this.btnOK.Top - this.lblApplyTo.Top) /* we don't need empty spare space (think of lblApplyTo paddings (-4, 8)) */);

				// Type controls are hidden; the grid stays hidden from the designer and editMode
				// stays Simple.
				this.lblApplyTo.Visible =
				this.chbCurrentTypeOnly.Visible =
				this.chbAllTypes.Visible =
				this.hllAdvancedEditModeSwitch.Visible = false;
			}

			// Runs last so the grid captions and the all-types null text are set after every
			// branch.
			this.TranslateDialog();
		}

		#endregion
		#region Properties

		public Guid LayoutItemGUID => this.layoutItem.ItemGuid;

		protected override string FormTitleTranslateKey => "EnterLayoutFormName";
		protected override string DialogPromptTranslateKey => "LayoutFormName";

		/// <summary>
		/// Compares against the live name, so the value changes while the user types: loading
		/// "Main" and typing "Main 2" makes it true. A system layout always counts as new.
		/// </summary>
		private bool IsNewLayoutCreating => this.layoutItem.IsSystem || this.FileAs != this.layoutItem.FileAs;

		#endregion
		#region Methods - Overridden

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			if (this.DesignMode)
				return;

			this.Icon = jalsaRen.Resources.ResourceManager.Instance.GetIcon("LayoutSave");
		}

		/// <summary>
		/// Rejects an empty name, then looks for another non-deleted, non-system layout of the same
		/// object type with the same name. A duplicate is accepted only when the user answers Yes.
		/// </summary>
		protected override bool ValidateUserInput()
		{
			if (string.IsNullOrEmpty(this.FileAs))
			{
				MessageBoxHelper.Warn(StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "LayoutNameCannotBeEmpty"));
				return false;
			}

			var parameters = new[]
			{
				new DbQueryParameter("@LayoutName", this.FileAs),
				new DbQueryParameter("@ObjectTypeID", this.objectTypeId),
				new DbQueryParameter("@LayoutGUID", this.layoutItem.ItemGuid),
				new DbQueryParameter("@IsSystem", false)
			};

			// Values go in as query parameters; only the key column name and the Deleted state
			// number are placed in the text.
			var whereClause = $"ObjectTypeID = @ObjectTypeID AND " +
				$"{this.itemStore.GetPrimaryKeyColumnName()} <> @LayoutGUID AND FileAs = @LayoutName AND [System] = @IsSystem " +
				$"AND ItemState <> {(int)ItemState.Deleted}";

			if (this.itemStore.SearchItemsIdentifiers(whereClause, "Layouts", parameters).IsEmpty())
				return true;

			if (MessageBoxHelper.Ask(StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "LayoutNameUniqueValidationFailed"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				return true;

			return false;
		}

		/// <summary>
		/// The size is stored before the result check, so it is kept on Cancel too.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// In simple mode, the advanced size is stored only if advanced mode was opened at
			// least once.
			if (this.editMode == EditMode.Advanced)
				this.persistState.StoreWindowState(this.Size);
			else if (this.advancedEditDialogSize != Size.Empty) // we should store advanced edit dialog size based on current dialog mode and stored advancedEditDialogSize
				this.persistState.StoreWindowState(this.advancedEditDialogSize);

			if (e.Cancel || this.DialogResult != DialogResult.OK)
				return;

			this.SaveChanges(); // save all changed only if dialog closed via {OK} button
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		#endregion
		#region Methods - Misc.

		private void InitializeGridSourceAndRepositoryItems()
		{
			var parameters = new[]
			{
				new DbQueryParameter("@ObjectTypeID", this.objectTypeId),
				new DbQueryParameter("@EnumerationTypeName", EnumTypes.GetEnumTypeByFolderName(this.folderName)),
				new DbQueryParameter("@CurrentLayoutGUID", this.layoutItem.ItemGuid)
			};

			// Query for the grid rows. @DefaultLayoutGUID is the object type's non-deleted default
			// layout, with ISNULL supplying a fixed placeholder when none exists.
			// @IsCurrentLayoutAppliedForAllTypes is 1 when the current layout is that default and
			// no live LayoutsModels record points elsewhere. The first SELECT builds the all-types
			// row: check 0 if the current layout is not the default, 1 if it covers all types,
			// otherwise NULL. The second SELECT adds one row per visible enum value, with its
			// model layout or the default. NewLayoutGUID is NULL where the row already uses the
			// current layout. ORDER BY puts the NULL-rank all-types row first.
			var queryText = $@"DECLARE @DefaultLayoutGUID UNIQUEIDENTIFIER
	SET @DefaultLayoutGUID = ISNULL((SELECT ItemID FROM Layouts WHERE ObjectTypeID = @ObjectTypeID AND [Default] = 1 AND ItemState <> {(int)ItemState.Deleted}), CAST(CAST(0 AS BINARY) AS UNIQUEIDENTIFIER))

DECLARE @IsCurrentLayoutAppliedForAllTypes BIT
	SET @IsCurrentLayoutAppliedForAllTypes = CASE WHEN @DefaultLayoutGUID = @CurrentLayoutGUID AND NOT EXISTS (SELECT * FROM LayoutsModels WHERE ObjectTypeID = @ObjectTypeID AND LayoutGUID <> @CurrentLayoutGUID AND ItemState <> {(int)ItemState.Deleted}) THEN 1 ELSE 0 END

SELECT ItemID, ItemTypeGUID, ItemTypeRank, LayoutGUID, IsCurrentLayoutDefaultLayoutForType, 
    CASE WHEN X.LayoutGUID = @CurrentLayoutGUID THEN NULL ELSE X.LayoutGUID END NewLayoutGUID 
FROM
(
	SELECT NULL ItemID, NULL ItemTypeGUID, NULL ItemTypeRank, @DefaultLayoutGUID LayoutGUID, 
		CASE WHEN @DefaultLayoutGUID = @CurrentLayoutGUID THEN CASE WHEN @IsCurrentLayoutAppliedForAllTypes = 1 THEN 1 ELSE NULL END ELSE 0 END IsCurrentLayoutDefaultLayoutForType

	UNION

	SELECT LayoutsModels.ItemID, EnumValues.ItemID ItemTypeGUID, EnumValues.Rank, ISNULL(LayoutsModels.LayoutGUID, @DefaultLayoutGUID) LayoutGUID, 
		CAST(CASE WHEN @IsCurrentLayoutAppliedForAllTypes = 0 AND ISNULL(LayoutsModels.LayoutGUID, @DefaultLayoutGUID) = @CurrentLayoutGUID THEN 1 ELSE 0 END AS BIT) IsCurrentLayoutDefaultLayoutForType
	FROM EnumTypes
		INNER JOIN EnumValues ON EnumValues.EnumType = EnumTypes.ItemID AND EnumValues.Visible = 1
		LEFT OUTER JOIN LayoutsModels ON LayoutsModels.ItemTypeGUID = EnumValues.ItemID AND LayoutsModels.ObjectTypeID = @ObjectTypeID AND LayoutsModels.ItemState <> {(int)ItemState.Deleted}
	WHERE EnumTypes.EnumName = @EnumerationTypeName
) X
ORDER BY ItemTypeRank";

			// Each step is null-conditional, so a missing result leaves both the grid source and
			// the field null.
			this.gridControl.DataSource = this.layoutsModelsDataSource = this.itemStore.SearchItemsIntoDataSet(queryText, parameters)?.GetDataTable()?.Select()?.Select(x => new LayoutsModelItem(x))?.ToArray();

			this.rilType.DataSource = new EnumerationsManager(this.itemStore, true).LoadEnumeration(EnumTypes.GetEnumTypeByFolderName(this.folderName))?.Select(x => new LookUpEditItem(x.ItemGuid, x.Text))?.ToArray();
			// Rows whose NewLayoutGuid is null show rilLayout's NullText, which
			// OnLayoutNameChanged keeps equal to the typed name.
			this.rilLayout.DataSource = new LayoutsManager(this.itemStore, this.folderName).GetAvailableLayouts()?.Select(x => new LookUpEditItem(x.ItemGuid, x.FileAs))?.ToArray();

			if (this.layoutItem.IsSystem && !this.layoutsModelsDataSource.IsEmpty()) // means that we are in "Save As..." mode from the system layout
			{
				foreach (var item in this.layoutsModelsDataSource)
				{
					// Making NewLayoutGuid equal LayoutGuid marks every row unchanged and
					// unchecked, so saving a copy of a system layout rebinds nothing unless the
					// user checks rows.
					item.Active = false;
					item.NewLayoutGuid = item.LayoutGuid; // binding layout grid look-up editors back to the already existing layouts
				}
			}
		}

		private void SaveChanges()
		{
			// Saving first gives layoutItem the saved id, which is substituted below for rows
			// whose NewLayoutGuid is null.
			this.layoutItem = this.layoutsManager.SaveLayout(this.parentForm.LayoutControl, this.FileAs);

			if (!EnumTypes.IsTypesSupportedByFolder(this.folderName))
				return;

			// save all changed to layout models
			var modifiedItems = this.layoutsModelsDataSource.Where(x => x.NewLayoutGuid != x.LayoutGuid).ToArray();
			var defaultLayoutGuid = this.GetDefaultLayoutGuid();
			foreach (var item in modifiedItems)
			{
				var layoutGuid = item.NewLayoutGuid ?? this.layoutItem.ItemGuid; // in case if newLayoutGuid is null (nulled {*} row or {...} row)

				// The all-types row comes first because of the query's ordering, so a default
				// changed here is what later type rows are compared against.
				if (item.IsRowAllTypesRow)
				{
					// {*} row
					if (layoutGuid != defaultLayoutGuid) // the layout is not {*}, so layout models should be deleted and default layout should be changed instead
					{
						// don't delete LayoutsModels for {*} row since there are no any LayoutsModels record for {*}
						this.layoutsManager.SetActiveLayout(layoutGuid);
						// Type rows pointing at the new default then need no record. After the
						// all-types row is checked, for example, every type row has a null target,
						// resolves to the saved layout, equals the new default, and so only loses
						// its old record.
						defaultLayoutGuid = layoutGuid;

						// no need to reset cache
					}
				}
				else
				{
					// any type row
					var layoutModelsItemGuid = item.ItemGuid;
					// The row's ItemID can be null (no model when loaded) or no longer exist, so
					// the record is looked up again by type.
					if (!layoutModelsItemGuid.HasValue || !this.itemStore.ItemExists(layoutModelsItemGuid.Value, "LayoutsModels"))
						layoutModelsItemGuid = this.FindLayoutModelItem(item.ItemTypeGuid.Value);

					if (layoutModelsItemGuid != null) // LayoutsModels record already exists
						this.itemStore.DeleteItem(layoutModelsItemGuid.Value, "LayoutsModels");

					// A type that follows the default needs no LayoutsModels record; only a
					// differing layout gets one.
					if (layoutGuid != defaultLayoutGuid) // needs new LayoutsModels record
						this.SaveLayoutsModelsItem(layoutGuid, item.ItemTypeGuid.Value);

					// Runs after each type row's delete or save.
					this.layoutsManager.ResetLayoutsModelsCache();
				}
			}
		}

		private void SaveLayoutsModelsItem(Guid layoutGuid, Guid itemTypeGuid)
		{
			var newLayoutsModelsItem = new OutlookItem("LayoutsModels");
			newLayoutsModelsItem.SetByte("ObjectTypeID", this.objectTypeId);
			newLayoutsModelsItem.SetGuid("LayoutGUID", layoutGuid);
			newLayoutsModelsItem.SetGuid("ItemTypeGUID", itemTypeGuid);
			this.itemStore.SaveItem(newLayoutsModelsItem);
		}

		/// <summary>
		/// Returns the live LayoutsModels record for the type, or null; SingleOrDefault throws if
		/// more than one matches.
		/// </summary>
		private Guid? FindLayoutModelItem(Guid typeGuid)
		{
			var parameters = new[]
			{
				new DbQueryParameter("@ObjectTypeID", this.objectTypeId),
				new DbQueryParameter("@ItemTypeGUID", typeGuid)
			};

			var whereClause = $"ObjectTypeID = @ObjectTypeID AND ItemTypeGUID = @ItemTypeGUID AND ItemState <> {(int)ItemState.Deleted}";

			return this.itemStore.SearchItems(whereClause, "LayoutsModels", parameters).SingleOrDefault()?.ItemGuid;
		}

		private void TranslateDialog()
		{
			this.gcTypeGuid.Caption = this.ResourceManager.GetResourceString("ItemType");
			this.gcLayoutGuid.Caption = this.ResourceManager.GetResourceString("FormLayout");

			// The all-types row has a null type, so the look-up shows this null text as its
			// caption.
			this.rilType.NullText = this.GetResourceString("AllTypes");
		}

		/// <summary>
		/// Applies one check change to the in-memory rows only; nothing is written until
		/// SaveChanges.
		/// </summary>
		private void UpdateLayoutsModelsDataSource(LayoutsModelItem layoutModelItem, bool newCheckedStatus)
		{
			if (layoutModelItem.IsRowAllTypesRow)
			{
				// {*} row is checked
				var allTypesItem = layoutModelItem;
				// Checking the all-types row makes the saved layout the default (null target), and
				// every type row is reset to null target and unchecked. Unchecking points the
				// all-types row back at the current default.
				var newDefaultLayoutGuid = this.GetDefaultLayoutGuid();
				if (!newCheckedStatus)
				{
					if (newDefaultLayoutGuid == this.LayoutItemGUID && !this.IsNewLayoutCreating)
						newDefaultLayoutGuid = Guid.Empty; // as last resort, in case of uncheck: it's not possible just to uncheck currently applied layout
				}

				allTypesItem.NewLayoutGuid = !newCheckedStatus ? newDefaultLayoutGuid : (Guid?)null;

				// just uncheck all row lines by one checked {*} line
				foreach (var item in this.layoutsModelsDataSource)
				{
					if (item == allTypesItem)
						continue;

					if (newCheckedStatus)
						item.NewLayoutGuid = null; // don't forget to unbind grid look-up editors from the underlying data source by setting nulls
					else
						this.RestorePreviousLayoutOnItem(allTypesItem, item);

					item.Active = false;
				}
			}
			else
			{
				// any type row is checked
				var allTypesItem = this.layoutsModelsDataSource.Single(x => x.IsRowAllTypesRow);

				// Checking a type row binds it alone to the saved layout; unchecking gives it back
				// its earlier target.
				if (newCheckedStatus)
					layoutModelItem.NewLayoutGuid = null; // the layout will be applied only for this item type
				else
					this.RestorePreviousLayoutOnItem(allTypesItem, layoutModelItem);

				// A checked all-types row cannot stay checked once one type is changed. It is
				// reverted to its original default for a new layout or to Guid.Empty when no
				// models exist. Otherwise it is marked false or null depending on whether it still
				// has a target.
				if (allTypesItem.Active == true)
				{
					// {*} row has to be unchecked since it will be overwritten with another types
					// there are two use cases: for the newly created layouts and all other
					if (this.IsNewLayoutCreating || !this.IsAnyLayoutModelSpecified())
					{
						allTypesItem.NewLayoutGuid = this.IsNewLayoutCreating ? allTypesItem.LayoutGuid : Guid.Empty;
						allTypesItem.Active = false;
					}
					else
					{
						// let's the grid control show non empty value in {*} row
						allTypesItem.Active = allTypesItem.NewLayoutGuid.HasValue ? false : (bool?)null;
					}

					// restoring each other (but obviously active) types-related layout models
					foreach (var item in this.layoutsModelsDataSource)
					{
						if (item.IsRowAllTypesRow || item == layoutModelItem)
							continue;

						// Unchecked type rows follow the all-types row's new target through
						// RestorePreviousLayoutOnItem.
						if (item.Active != true)
							this.RestorePreviousLayoutOnItem(allTypesItem, item);
					}
				}

				// last chance to fill {*} row
				if (allTypesItem.Active == false)
					return;

				// smart solution: {*} row should be filled with green mark only when all types items are green one too (e.g. they have the same layout applied arround jalsaRen forms)
				var smartModeApplyForAllTypes = newCheckedStatus && !this.layoutsModelsDataSource.Where(x => !x.IsRowAllTypesRow && x != layoutModelItem).Any(x => x.Active == false);
				allTypesItem.Active = smartModeApplyForAllTypes ? true : (bool?)null;
			}
		}

		private bool IsAnyLayoutModelSpecified()
			=> !this.layoutsManager.GetLayoutsModels(ObjectTypeItem.ObjectTypeId(this.itemStore, this.folderName)).IsEmpty();

		/// <summary>
		/// A row that followed the default (same LayoutGuid as the all-types row) follows the
		/// all-types row's new target; otherwise it gets its own original layout back. With default
		/// D, new target X and row layouts D and L, the results are X and L.
		/// </summary>
		private void RestorePreviousLayoutOnItem(LayoutsModelItem allTypesItem, LayoutsModelItem item)
		{
			item.NewLayoutGuid = item.LayoutGuid == allTypesItem.LayoutGuid ? allTypesItem.NewLayoutGuid : item.LayoutGuid;
		}

		/// <param name="currentTypeEnumValueItem">Current type enumeration value </param>
		/// <param name="isLayoutAppliedForAllTypes">Is layout description on all types</param>
		private bool UpdateSimpleEditModeCheckBoxes(EnumValueItem currentTypeEnumValueItem = null, bool isLayoutAppliedForAllTypes = false)
		{
			this.chbAllTypes.Text = string.Format(this.GetResourceString("ApplyLayoutToAllTypes"), this.parentForm.GetFormResourceString("FOLDER_OUTLOOK_CAPTION"));
			if (currentTypeEnumValueItem == null)
			{
				this.isCurrentTypeOptionVisible = false;
				this.chbCurrentTypeOnly.Visible = false;

				// Shrinks the minimum and current height by the gap between the two radios (22 px
				// with the designer positions 83 and 105).
				this.MinimumSize = new Size(this.MinimumSize.Width, this.Height - (this.chbAllTypes.Top - this.chbCurrentTypeOnly.Top));
				this.Height = this.MinimumSize.Height;

				this.simpleEditDialogSize = this.Size;

				this.chbAllTypes.Top = this.chbCurrentTypeOnly.Top;
				// Raises OnAllTypesCheckedChanged, which checks the all-types grid row.
				this.chbAllTypes.Checked = true;

				return true;
			}

			this.chbCurrentTypeOnly.Text = string.Format(this.GetResourceString("ApplyLayoutToCurrentType"), currentTypeEnumValueItem.Text, this.parentForm.GetFormResourceString("ITEM_OUTLOOK_CAPTION"));
			// Setting this raises OnCurrentTypeOnlyCheckedChanged, which reads
			// currentItemTypeGuid.Value, so the field must already be set.
			this.chbCurrentTypeOnly.Checked = !isLayoutAppliedForAllTypes;
			this.chbAllTypes.Checked = isLayoutAppliedForAllTypes;

			return true;
		}

		/// <summary>
		/// With no current type or no stored models, only the all-types choice exists, and the out
		/// flag says whether this layout is the active one. Otherwise simple mode fits only if a
		/// model binds the current type to this layout, and the flag stays false so the
		/// current-type radio is chosen.
		/// </summary>
		private bool IsSimpleModeEditCoveringCurrentLayoutModels(out bool isLayoutAppliedForAllTypes)
		{
			isLayoutAppliedForAllTypes = false;

			var currentLayoutModels = this.layoutsManager.GetLayoutsModels(ObjectTypeItem.ObjectTypeId(this.itemStore, this.folderName));
			if (!this.currentItemTypeGuid.HasValue || currentLayoutModels.IsEmpty())
			{
				isLayoutAppliedForAllTypes = this.layoutsManager.GetActiveLayoutGuid() == this.LayoutItemGUID;
				return true; // {*} row is the only available (it's always describing all types)
			}

			return currentLayoutModels.Any(x => x.ItemTypeGuid == this.currentItemTypeGuid && x.LayoutGuid == this.LayoutItemGUID);
		}

		/// <summary>
		/// Returns null for an empty enumeration. Otherwise it returns the value matching the
		/// parent form's type field, or the default value when that field is null. If neither
		/// matches, it falls back to the lowest-ranked visible value.
		/// </summary>
		private EnumValueItem GetCurrentEnumType()
		{
			var enumValueItems = new EnumerationsManager(this.itemStore, true).LoadEnumeration(EnumTypes.GetEnumTypeByFolderName(this.folderName));
			if (enumValueItems.IsEmpty())
				return null;

			// SingleOrDefault throws if more than one value matches, for example two values both
			// flagged as default.
			var currentEnumValueItem = enumValueItems.SingleOrDefault(enumValueItem =>
			{
				var currentTypeGuid = this.parentForm[CommonSystemFields.GetItemTypeFieldName(this.parentForm.FolderName)];
				if (currentTypeGuid != null)
					return enumValueItem.ItemGuid == (Guid)currentTypeGuid;

				return enumValueItem.IsDefaultValue;
			});

			if (currentEnumValueItem == null)
				currentEnumValueItem = enumValueItems.Where(x => x.Visible).OrderBy(x => x.Rank).FirstOrDefault();

			return currentEnumValueItem;
		}

		/// <summary>
		/// Simulates a click on a row's check cell: it finds the first row with the given type
		/// (null means the all-types row) and focuses it, because the handler reads the focused
		/// row. It then feeds the handler a throwaway editor carrying the wanted value.
		/// </summary>
		private void SetIsDefaultLayoutForTypeValue(Guid? itemTypeGuid, bool value = true)
		{
			for (var i = 0; this.gridView.IsValidRowHandle(i); ++i)
			{
				if (((LayoutsModelItem)this.gridView.GetRow(i)).ItemTypeGuid == itemTypeGuid)
				{
					this.gridView.SetRowCellValue(i, this.gcIsDefaultLayoutForType, true);
					this.gridView.FocusedRowHandle = i;

					var editor = this.gcIsDefaultLayoutForType.ColumnEdit.CreateEditor();
					editor.EditValue = value;

					this.OnIsCurrentLayoutDefaultLayoutForTypeColumnCheckedChanged(editor, System.EventArgs.Empty);

					this.gridView.CloseEditor();
					break;
				}
			}
		}

		#endregion

		#region Event Handlers

		private void OnLayoutNameChanged(object sender, System.EventArgs e)
		{
			this.rilLayout.NullText = this.FileAs; // keep lookup host edit in sync with dialog edit name
		}

		private void OnIsCurrentLayoutDefaultLayoutForTypeColumnCheckedChanged(object sender, System.EventArgs e)
		{
			// The focused row is the one being edited, which SetIsDefaultLayoutForTypeValue relies
			// on.
			var layoutModelItem = (LayoutsModelItem)this.gridView.GetFocusedRow();
			// A row in the partial (null) state is set to true and its editor unchecked, returning
			// before the data source is updated.
			if (layoutModelItem.Active == null)
			{
				layoutModelItem.Active = true;
				((CheckEdit)sender).Checked = false;
				return;
			}

			var newCheckedStatus = ((CheckEdit)sender).Checked;

			this.UpdateLayoutsModelsDataSource(layoutModelItem, newCheckedStatus);

			// Writes the status into the cell, and RefreshData shows the other rows that
			// UpdateLayoutsModelsDataSource changed.
			this.gridView.SetFocusedRowCellValue(this.gridView.FocusedColumn, newCheckedStatus);
			this.gridView.RefreshData();
		}

		private Guid GetDefaultLayoutGuid()
			=> this.layoutsManager.GetAvailableLayouts().FirstOrDefault(x => x.IsDefault)?.ItemGuid ?? Guid.Empty;

		private void OnCurrentTypeOnlyCheckedChanged(object sender, System.EventArgs e)
		{
			// Only the newly checked radio acts; the one being unchecked returns here.
			if (!this.chbCurrentTypeOnly.Checked)
				return;

			var allTypesItem = this.layoutsModelsDataSource.Single(x => x.IsRowAllTypesRow);
			// A checked or partial all-types row is unchecked first, then the current type's row
			// is checked.
			if (allTypesItem.Active != false)
				this.SetIsDefaultLayoutForTypeValue(null, false);

			// new states of other not active items stay untouched
			this.SetIsDefaultLayoutForTypeValue(this.currentItemTypeGuid.Value);
		}

		private void OnAllTypesCheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.chbAllTypes.Checked)
				return;

			// like in {ok/apply} click case: all added unique layouts are removed and layout is applied to all types
			this.SetIsDefaultLayoutForTypeValue(ALL_TYPES_ROW_IDENTIFIER);
		}

		private void OnAdvancedEditModeSwitch(object sender, System.EventArgs e)
		{
			this.editMode = this.editMode == EditMode.Simple ? EditMode.Advanced : EditMode.Simple;
			this.ChangeDialogLayoutByCurrentEditMode();
		}

		private void ChangeDialogLayoutByCurrentEditMode()
		{
			this.SuspendLayout();

			try
			{
				this.FormBorderStyle = this.editMode == EditMode.Simple ? FormBorderStyle.FixedDialog : FormBorderStyle.Sizable;

				this.hllAdvancedEditModeSwitch.Text = this.GetResourceString(this.editMode == EditMode.Simple ? "Advanced" : "HideAdvanced");

				this.chbCurrentTypeOnly.Visible = this.editMode == EditMode.Simple && this.isCurrentTypeOptionVisible;
				// Parses as (editMode == Advanced) == false, so the all-types radio shows only in
				// simple mode.
				this.chbAllTypes.Visible = this.editMode == EditMode.Advanced == false;

				this.gridControl.Visible = this.editMode == EditMode.Advanced;

				// The size before resizing lets CenterDialog keep the dialog's center in place.
				var originalSize = this.Size;

				this.ResizeDialog();
				this.CenterDialog(originalSize, this.Size);
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Leaving advanced mode remembers its size before restoring the simple size. On first
		/// entry to advanced mode, the persisted size is restored if present; otherwise the simple
		/// height grows by the scaled constant, e.g. 215 + 250 = 465 at factor 1.25.
		/// </summary>
		private void ResizeDialog()
		{
			if (this.editMode == EditMode.Simple)
			{
				this.advancedEditDialogSize = this.Size;
				this.Size = this.simpleEditDialogSize;
			}
			else // Advanced
			{
				if (this.simpleEditDialogSize == Size.Empty)
					this.simpleEditDialogSize = this.Size;

				if (this.advancedEditDialogSize == Size.Empty)
				{
					this.persistState.RestoreWindowSize();

					if (!this.persistState.IsWindowSizeRestoredFromRegistry)
					{
						var additionHeight = ADVANCED_EDIT_MODE_DIALOG_HEIGHT_INCREASE /* (w/ 100% DPI) */ * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor;
						this.Size = new Size(this.simpleEditDialogSize.Width, this.simpleEditDialogSize.Height + Convert.ToInt32(additionHeight));
					}

					this.advancedEditDialogSize = this.Size;
				}
				else
					this.Size = this.advancedEditDialogSize;
			}
		}

		private void CenterDialog(Size originalSize, Size newSize)
		{
			// Shifts by half the size change; growing 385 to 500 wide moves left by 57 (integer
			// division of 115 / 2).
			int left = this.Location.X - (newSize.Width - originalSize.Width) / 2;
			int top = this.Location.Y - (newSize.Height - originalSize.Height) / 2;

			var workingArea = Screen.FromControl(this).WorkingArea; // respecting taskbar position
			// Clamps to the screen's working area; Min is applied after Max, so a dialog wider
			// than the area ends aligned to the right edge.
			var locationPoint = new Point(Math.Min(Math.Max(left, workingArea.Left), workingArea.Right - this.Width), Math.Min(Math.Max(top, workingArea.Top), workingArea.Bottom - this.Height));
			this.Location = locationPoint;
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Binds the check, type and layout columns to Active, ItemTypeGuid and NewLayoutGuid. Only
		/// the check column allows editing. Both radios share RadioGroupIndex 0, so checking one
		/// unchecks the other. The grid starts hidden and 5 px tall until the constructor stretches
		/// it.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblApplyTo = new Label();
			this.gridControl = new GridControl();
			this.gridView = new GridView();
			this.gcIsDefaultLayoutForType = new GridColumn();
			this.ricIsDefaultLayoutForType = new RepositoryItemCheckEdit();
			this.gcTypeGuid = new GridColumn();
			this.rilType = new RepositoryItemGridLookUpEdit();
			this.gcLayoutGuid = new GridColumn();
			this.rilLayout = new RepositoryItemGridLookUpEdit();
			this.repositoryItemGridLookUpEdit2View = new GridView();
			this.chbCurrentTypeOnly = new CheckEdit();
			this.chbAllTypes = new CheckEdit();
			this.hllAdvancedEditModeSwitch = new HyperLinkLabelControl();
			((ISupportInitialize)(this.txtFileAs.Properties)).BeginInit();
			((ISupportInitialize)(this.gridControl)).BeginInit();
			((ISupportInitialize)(this.gridView)).BeginInit();
			((ISupportInitialize)(this.ricIsDefaultLayoutForType)).BeginInit();
			((ISupportInitialize)(this.rilType)).BeginInit();
			((ISupportInitialize)(this.rilLayout)).BeginInit();
			((ISupportInitialize)(this.repositoryItemGridLookUpEdit2View)).BeginInit();
			((ISupportInitialize)(this.chbCurrentTypeOnly.Properties)).BeginInit();
			((ISupportInitialize)(this.chbAllTypes.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// txtFileAs
			// 
			this.txtFileAs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtFileAs.Properties.Mask.AutoComplete = AutoCompleteType.None;
			this.txtFileAs.Size = new Size(346, 20);
			this.txtFileAs.EditValueChanged += new EventHandler(this.OnLayoutNameChanged);
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(201, 141);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new Point(282, 141);
			// 
			// lblPrompt
			// 
			this.lblPrompt.Appearance.Options.UseTextOptions = true;
			this.lblPrompt.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.lblPrompt.Size = new Size(60, 13);
			this.lblPrompt.Text = "LayoutName";
			this.lblPrompt.ToolTip = "LayoutName";
			// 
			// lblApplyTo
			// 
			this.lblApplyTo.Appearance.Options.UseTextOptions = true;
			this.lblApplyTo.Appearance.TextOptions.VAlignment = VertAlignment.Center;
			this.lblApplyTo.Location = new Point(11, 61);
			this.lblApplyTo.Name = "lblApplyTo";
			this.lblApplyTo.Size = new Size(39, 13);
			this.lblApplyTo.TabIndex = 4;
			this.lblApplyTo.Text = "ApplyTo";
			this.lblApplyTo.Translate = "ApplyTo";
			// 
			// gridControl
			// 
			this.gridControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridControl.Location = new Point(11, 130);
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new RepositoryItem[] {
				this.ricIsDefaultLayoutForType,
				this.rilType,
				this.rilLayout});
			this.gridControl.Size = new Size(346, 5);
			this.gridControl.TabIndex = 5;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.gridView});
			this.gridControl.Visible = false;
			// 
			// gridView
			// 
			this.gridView.Columns.AddRange(new GridColumn[] {
				this.gcIsDefaultLayoutForType,
				this.gcTypeGuid,
				this.gcLayoutGuid});
			this.gridView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
			this.gridView.GridControl = this.gridControl;
			this.gridView.GroupFormat = "{1}";
			this.gridView.Name = "gridView";
			this.gridView.OptionsCustomization.AllowColumnMoving = false;
			this.gridView.OptionsCustomization.AllowColumnResizing = false;
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsCustomization.AllowGroup = false;
			this.gridView.OptionsCustomization.AllowMergedGrouping = DefaultBoolean.False;
			this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView.OptionsCustomization.AllowSort = false;
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			// 
			// gcIsDefaultLayoutForType
			// 
			this.gcIsDefaultLayoutForType.ColumnEdit = this.ricIsDefaultLayoutForType;
			this.gcIsDefaultLayoutForType.FieldName = "Active";
			this.gcIsDefaultLayoutForType.Fixed = FixedStyle.Left;
			this.gcIsDefaultLayoutForType.MaxWidth = 30;
			this.gcIsDefaultLayoutForType.MinWidth = 30;
			this.gcIsDefaultLayoutForType.Name = "gcIsDefaultLayoutForType";
			this.gcIsDefaultLayoutForType.OptionsColumn.FixedWidth = true;
			this.gcIsDefaultLayoutForType.OptionsColumn.ShowCaption = false;
			this.gcIsDefaultLayoutForType.Visible = true;
			this.gcIsDefaultLayoutForType.VisibleIndex = 0;
			this.gcIsDefaultLayoutForType.Width = 30;
			// 
			// ricIsDefaultLayoutForType
			// 
			this.ricIsDefaultLayoutForType.AutoHeight = false;
			this.ricIsDefaultLayoutForType.Name = "ricIsDefaultLayoutForType";
			this.ricIsDefaultLayoutForType.CheckedChanged += new EventHandler(this.OnIsCurrentLayoutDefaultLayoutForTypeColumnCheckedChanged);
			// 
			// gcTypeGuid
			// 
			this.gcTypeGuid.Caption = "Type";
			this.gcTypeGuid.ColumnEdit = this.rilType;
			this.gcTypeGuid.FieldName = "ItemTypeGuid";
			this.gcTypeGuid.Name = "gcTypeGuid";
			this.gcTypeGuid.OptionsColumn.AllowEdit = false;
			this.gcTypeGuid.Visible = true;
			this.gcTypeGuid.VisibleIndex = 1;
			this.gcTypeGuid.Width = 154;
			// 
			// rilType
			// 
			this.rilType.AutoHeight = false;
			this.rilType.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			this.rilType.DisplayMember = "DisplayName";
			this.rilType.Name = "rilType";
			this.rilType.NullText = "All";
			this.rilType.ValueMember = "ItemGuid";
			// 
			// gcLayoutGuid
			// 
			this.gcLayoutGuid.Caption = "Layout";
			this.gcLayoutGuid.ColumnEdit = this.rilLayout;
			this.gcLayoutGuid.FieldName = "NewLayoutGuid";
			this.gcLayoutGuid.Name = "gcLayoutGuid";
			this.gcLayoutGuid.OptionsColumn.AllowEdit = false;
			this.gcLayoutGuid.Visible = true;
			this.gcLayoutGuid.VisibleIndex = 2;
			this.gcLayoutGuid.Width = 160;
			// 
			// rilLayout
			// 
			this.rilLayout.AutoHeight = false;
			this.rilLayout.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			this.rilLayout.DisplayMember = "DisplayName";
			this.rilLayout.Name = "rilLayout";
			this.rilLayout.PopupView = this.repositoryItemGridLookUpEdit2View;
			this.rilLayout.ValueMember = "ItemGuid";
			// 
			// repositoryItemGridLookUpEdit2View
			// 
			this.repositoryItemGridLookUpEdit2View.FocusRectStyle = DrawFocusRectStyle.RowFocus;
			this.repositoryItemGridLookUpEdit2View.Name = "repositoryItemGridLookUpEdit2View";
			this.repositoryItemGridLookUpEdit2View.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.repositoryItemGridLookUpEdit2View.OptionsView.ShowGroupPanel = false;
			// 
			// chbCurrentTypeOnly
			// 
			this.chbCurrentTypeOnly.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.chbCurrentTypeOnly.Location = new Point(11, 83);
			this.chbCurrentTypeOnly.Name = "chbCurrentTypeOnly";
			this.chbCurrentTypeOnly.Properties.AppearanceDisabled.ForeColor = Color.FromArgb(32, 31, 53);
			this.chbCurrentTypeOnly.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbCurrentTypeOnly.Properties.AppearanceReadOnly.ForeColor = Color.FromArgb(32, 31, 53);
			this.chbCurrentTypeOnly.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbCurrentTypeOnly.Properties.Caption = "ApplyLayoutToCurrentType";
			this.chbCurrentTypeOnly.Properties.CheckBoxOptions.Style = CheckBoxStyle.Radio;
			this.chbCurrentTypeOnly.Properties.RadioGroupIndex = 0;
			this.chbCurrentTypeOnly.Size = new Size(346, 19);
			this.chbCurrentTypeOnly.TabIndex = 6;
			this.chbCurrentTypeOnly.CheckedChanged += new EventHandler(this.OnCurrentTypeOnlyCheckedChanged);
			// 
			// chbAllTypes
			// 
			this.chbAllTypes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.chbAllTypes.Location = new Point(11, 105);
			this.chbAllTypes.Name = "chbAllTypes";
			this.chbAllTypes.Properties.AppearanceDisabled.ForeColor = Color.FromArgb(32, 31, 53);
			this.chbAllTypes.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chbAllTypes.Properties.AppearanceReadOnly.ForeColor = Color.FromArgb(32, 31, 53);
			this.chbAllTypes.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chbAllTypes.Properties.Caption = "ApplyLayoutToAllTypes";
			this.chbAllTypes.Properties.CheckBoxOptions.Style = CheckBoxStyle.Radio;
			this.chbAllTypes.Properties.RadioGroupIndex = 0;
			this.chbAllTypes.Size = new Size(346, 19);
			this.chbAllTypes.TabIndex = 7;
			this.chbAllTypes.TabStop = false;
			this.chbAllTypes.CheckedChanged += new EventHandler(this.OnAllTypesCheckedChanged);
			// 
			// hllAdvancedEditModeSwitch
			// 
			this.hllAdvancedEditModeSwitch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.hllAdvancedEditModeSwitch.Location = new Point(12, 146);
			this.hllAdvancedEditModeSwitch.Name = "hllAdvancedEditModeSwitch";
			this.hllAdvancedEditModeSwitch.Size = new Size(123, 13);
			this.hllAdvancedEditModeSwitch.TabIndex = 8;
			this.hllAdvancedEditModeSwitch.Text = "AdvancedEditModeSwitch";
			this.hllAdvancedEditModeSwitch.Translate = "Advanced";
			this.hllAdvancedEditModeSwitch.Click += new EventHandler(this.OnAdvancedEditModeSwitch);
			// 
			// SaveFormLayoutAsDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(369, 176);
			this.Controls.Add(this.gridControl);
			this.Controls.Add(this.hllAdvancedEditModeSwitch);
			this.Controls.Add(this.chbAllTypes);
			this.Controls.Add(this.chbCurrentTypeOnly);
			this.Controls.Add(this.lblApplyTo);
			this.Name = "SaveFormLayoutAsDialog";
			this.Text = "SaveFormLayoutAsDialog";
			this.Controls.SetChildIndex(this.txtFileAs, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.lblPrompt, 0);
			this.Controls.SetChildIndex(this.lblApplyTo, 0);
			this.Controls.SetChildIndex(this.chbCurrentTypeOnly, 0);
			this.Controls.SetChildIndex(this.chbAllTypes, 0);
			this.Controls.SetChildIndex(this.hllAdvancedEditModeSwitch, 0);
			this.Controls.SetChildIndex(this.gridControl, 0);
			((ISupportInitialize)(this.txtFileAs.Properties)).EndInit();
			((ISupportInitialize)(this.gridControl)).EndInit();
			((ISupportInitialize)(this.gridView)).EndInit();
			((ISupportInitialize)(this.ricIsDefaultLayoutForType)).EndInit();
			((ISupportInitialize)(this.rilType)).EndInit();
			((ISupportInitialize)(this.rilLayout)).EndInit();
			((ISupportInitialize)(this.repositoryItemGridLookUpEdit2View)).EndInit();
			((ISupportInitialize)(this.chbCurrentTypeOnly.Properties)).EndInit();
			((ISupportInitialize)(this.chbAllTypes.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
