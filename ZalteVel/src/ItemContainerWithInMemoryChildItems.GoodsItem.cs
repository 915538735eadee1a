/*
 * Partial class of a user control that edits goods-in-cart child items kept in an in-memory item
 * store under a parent item. A Goods item chosen in the code or name box has its fields copied
 * into the cart item being edited, and then child controls load from the cart item, or from the
 * goods item for single-relation text boxes. Form mode sets the add/save button text and, when
 * replacing, which controls keep their values. Permission checks on the parent, the current item
 * and every accessible child row decide editability. The lazily created grid routes clipboard,
 * deletion and menu events back into this control.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using ZalteVel.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;

namespace ZalteVel
{
	public partial class ItemContainerWithInMemoryChildItems : jalsaRen.Core.GUI.Common.Editors.UserControl, IOutlookControl, IIsChanged, IOutlookItemContainer, IDataItemContainer, IOutlookDialog, IWin32Window, IIndexableDataItem, IItemIdentificator, ISkipChildControls, ICreateSingleRelationTextBoxContainer
	{
		/// <summary>
		/// Holds a single rule, which checks a goods item that appears in more than one active cart
		/// for the same lead.
		/// </summary>
		private readonly IValidationRule[] _validationRules = { new ValidationRules.GoodsItemInMultipleActiveCartsForSameLeadRule() };

		/// <summary>
		/// Five save processors, held in this fixed order; any caller that iterates the array sees
		/// them in this sequence.
		/// </summary>
		private readonly ISaveProcessor[] _saveProcessors = 
		{
			new SaveProcessors.ReplaceExistingItemProcessor(),
			new SaveProcessors.UpdateExistingItemProcessor(),
			new SaveProcessors.MergeItemIfItemWithSameCodeExistsProcessor(true),
			new SaveProcessors.AddGoodsInSet(),
			new SaveProcessors.AddNewItemProcessor()
		};

		/// <summary>
		/// InitializeRelation throws when the embedded relation definition is missing or empty, so
		/// construction fails before the synchronizator is created.
		/// </summary>
		public ItemContainerWithInMemoryChildItems()
		{
			InitializeComponent();
			InitializeRelation();
			additionalFieldsValueSynchronizator = new GoodsInCartAdditionalFieldsValueSynchronizator(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Controls.GoodsInCartGrid DataGrid { get; set; }

		protected internal OutlookItem ParentItem { get; set; }
		protected internal IUserLicenseLocalItemStore ParentItemStore { get; set; }
		protected internal RelationItem RelationItem { get; set; }
		public InMemoryItemStore InMemoryItemStore { get; private set; }


		public ItemIdentificator GetSuperiorItemIdentificator()
		{
			// Relies on the parent detail form being a ZalteVelForm, because the result of the
			// 'as' cast is used directly.
			return (ParentItemDetailForm as ZalteVelForm).GetSuperiorItemIdentificator();
		}

		#region jalsaRenCore

		public void SetClassicStyle()
		{
			ClassicStyleController.SetClassicStyle(tpgGeneral.Appearance, tpgGeneral.LookAndFeel);
			ClassicStyleController.SetClassicStyle(tpgNote.Appearance, tpgNote.LookAndFeel);
			ClassicStyleController.SetClassicStyle(tabControl.Appearance);
			layoutControl.SetClassicStyle();
			afcUserFields.SetClassicStyle();
			ctrlVatRate.SetClassicStyle();
		}

		#endregion

		/// <summary>
		/// Determines the form mode for the current form
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FormMode FormMode
		{
			get { return formMode; }
			// The button caption follows the mode: Creating shows "AddItem", and both Editing and
			// Replacing show "SaveItem"; any other mode throws ArgumentOutOfRangeException.
			private set
			{
				formMode = value;

				// set correct text for button based on form mode
				btnAddItem.Translate = value == FormMode.Creating ? "AddItem"
									   : value == FormMode.Editing ? "SaveItem"
									   : value == FormMode.Replacing ? "SaveItem"
									   : throw new ArgumentOutOfRangeException(nameof(value));
				// The Translate key is only a resource name, so the text is re-read for the
				// current culture and the button is repainted.
				btnAddItem.SetCultureText();
				btnAddItem.Invalidate();
			}
		}
		/// <summary>
		/// True when the name box holds an unbound entry, meaning a custom line that is not taken
		/// from a stored goods item.
		/// </summary>
		public bool IsCustomGoodsInCartItemEditing => srtbName.IsUnboundItemSelected;

		public bool ChildControlsHaveChanges => AggregateIsTrueForChildFormControls(x => x.IsChanged);

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ItemEditable
		{
			// The checks run from the broadest down: first edit permission on the parent plus
			// create permission in GoodsInCart, then the current item unless it is new, then every
			// accessible in-memory row that is not new. Any single failure returns false.
			get
			{
				// check if we can modify the item shown at the panel
				if (!permissionsManager.RequestModulePermission(ModulePermission.mpEdit, ParentItemDetailForm.DataItem) 
					|| !permissionsManager.CanCreateItemsInModule("GoodsInCart"))
				{
					return false;
				}

				if ((item != null) && !IsGoodInCartNewItem(item)
					&& !permissionsManager.RequestModulePermission(ModulePermission.mpEdit, item))
				{
					return false;
				}

				// A null ChildItems set counts as empty, so with no child rows the item is
				// editable once the checks above have passed.
				if (!(InMemoryItemStore.ChildItems ?? new DataSet()).DataSetHasData())
				{
					return true;
				}

				foreach (DataRow row in InMemoryItemStore.ChildItems.Tables[0].Rows)
				{
					// Rows that cannot be accessed are skipped, so they never block editing.
					if (!row.IsRowAccessible())
					{
						continue;
					}

					var rowItem = OutlookItem.LoadItemFromDataRow(row, InMemoryItemStore.GetPrimaryKeyColumnName(), "GoodsInCart");
					if (!IsGoodInCartNewItem(rowItem) && !permissionsManager.RequestModulePermission(ModulePermission.mpEdit, rowItem))
					{
						return false;
					}
				}

				return true;
			}
		}

		public Guid? CompanyGuid => srtbCode.CompanyGuid;

		public event EventHandler<GoodsInCartGridCreatedEventArgs> DataGridCreated;

		public event EventHandler ChildItemsUpdated;

		/// <summary>
		/// The add and remove accessors are empty, so subscribing does nothing and the event is
		/// never raised.
		/// </summary>
		public event EventHandler MandatoryTypeChanged
		{
			add { }
			remove { }
		}

		/// <summary>
		/// The add and remove accessors are empty, so handlers are silently dropped.
		/// </summary>
		public event EventHandler<bool> ItemLocked
		{
			add { }
			remove { }
		}

		/// <summary>
		/// Passing true locks the item and false unlocks it; the state is stored, applied to the
		/// add button and the grid, and pushed down to each child IOutlookControl.
		/// </summary>
		public void LockItem(bool performLockAction = true)
		{
			isLocked = performLockAction;
			btnAddItem.Enabled = !performLockAction;
			DataGrid.Editable = !performLockAction;
			ExecuteForChildFormControls<IOutlookControl>(x => x.LockItem(performLockAction));
		}

		/// <summary>
		/// Several controls may be bound to one field, and this is accepted only while they agree.
		/// For example, two controls both showing 5 return 5, but 5 and 6 throw
		/// InvalidOperationException. A field with no control throws ArgumentException.
		/// </summary>
		public object GetControlValue(string field)
		{
			var controls = GetFieldControls(field);

			if (controls.IsEmpty())
			{
				throw new ArgumentException("The control for the given field name does not exist.", nameof(field));
			}

			var values = controls.Select(x => OutlookItemContainerHelper.GetControlValue(x))
				.Distinct();

			if (controls.Count > 1 && values.Count() > 1)
			{
				throw new InvalidOperationException("There is more than one control related to '" + field + "'");
			}

			return values.First();
		}

		public void SetControlValue(string field, object value, bool preventValueChanged)
		{
			OutlookItemContainerHelper.SetControlValue(this, field, value, preventValueChanged);
		}

		public void ShowHint(string toolTipText, Control control) =>
			ParentItemDetailForm.ShowHint(toolTipText, control);

		/// <summary>
		/// Intentionally empty, so background color requests from callers have no effect here.
		/// </summary>
		public void SetControlBackColor(System.Drawing.Color color)
		{
		}

		/// <summary>
		/// A company GUID that does not exist in Companies is replaced by null before being passed
		/// to both the code and name boxes, so the two boxes always receive the same value.
		/// </summary>
		public void SetCompanyGuid(Guid? companyGuid)
		{
			if (companyGuid != null && !ItemStore.ItemExists(companyGuid.Value, "Companies")) // GUID is set which does not exist
			{
				companyGuid = null;
			}

			srtbCode.SetCompanyGuid(companyGuid);
			srtbName.SetCompanyGuid(companyGuid);
		}

		/// <summary>
		/// For each column marked Unique, the rows are grouped by that column's value, and the
		/// first group with two or more rows fails the check. For example, rows A and B both with
		/// code X give a group of 2, and the warning names B's FileAs, the second row in the group.
		/// DBNull values group together too, so two empty cells count as a duplicate. An empty rule
		/// set passes.
		/// </summary>
		private bool CheckUniqueFieldsValuesOnInMemoryItems(DataView goodItemsDataView, Dictionary<string, ColumnMandatoryType> mandatoryColumns)
		{
			if (mandatoryColumns.IsEmpty())
			{
				return true;
			}

			var mandatoryUniqueColumns = mandatoryColumns.Where(x => x.Value == ColumnMandatoryType.Unique).Select(x => x.Key);
			foreach (var mandatoryUniqueColumnName in mandatoryUniqueColumns)
			{
				var goodsInCartDataRows = goodItemsDataView.OfType<DataRowView>();

				var duplicatedValues = goodsInCartDataRows.GroupBy(x => x[mandatoryUniqueColumnName])
					.FirstOrDefault(x => x.Count() > 1);

				if (duplicatedValues != null)
				{
					var companyName = goodsInCartDataRows.Where(x => Equals(x[mandatoryUniqueColumnName], duplicatedValues.Key))
						.Select(x => x["FileAs"])
						.ToArray()[1];

					MessageBoxHelper.Warn(string.Format(this.GetResourceString("MandatoryUniqueFieldIsNotUnique"), GetFriendlyColumnName(mandatoryUniqueColumnName), companyName));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Stops at the first failing column after showing a warning. A None entry still requires a
		/// non-empty, non-default value, while Unique asks the store whether any other item already
		/// holds the value. Any other mandatory type throws.
		/// </summary>
		private bool CheckMandatoryFieldsHaveValueSet(OutlookItem item, Dictionary<string, ColumnMandatoryType> mandatoryColumns)
		{
			if (mandatoryColumns.IsEmpty())
			{
				return true;
			}

			foreach (var keyValuePair in mandatoryColumns)
			{
				switch (keyValuePair.Value)
				{
					case ColumnMandatoryType.None:
						if (item[keyValuePair.Key].IsNullOrEmptyOrDefault())
						{
							MessageBoxHelper.Warn(string.Format(this.GetResourceString("MandatoryFieldIsEmpty"), GetFriendlyColumnName(keyValuePair.Key), item.FileAs));
							return false;
						}

						break;

					case ColumnMandatoryType.Unique:
						if (!MandatoryRuleValidationHelper.CheckIfValueIsUnique(ItemStore, item, keyValuePair.Key, item[keyValuePair.Key]))
						{
							MessageBoxHelper.Warn(string.Format(this.GetResourceString("MandatoryUniqueFieldIsNotUnique"), GetFriendlyColumnName(keyValuePair.Key), item.FileAs));
							return false;
						}

						break;

					default:
						throw new InvalidOperationException(Enum.GetName(typeof(ColumnMandatoryType), keyValuePair.Value) + " is unsupported ColumnMandatoryType");
				}
			}

			return true;
		}

		private object GetFriendlyColumnName(string columnName)
		{
			// Takes the caption from the in-memory store's table view, so the column must exist
			// there.
			return InMemoryItemStore.TableView.GetColumn(columnName).Caption;
		}

		/// <summary>
		/// The default currency is set after the child controls load the new item, so it applies on
		/// top of the freshly loaded values.
		/// </summary>
		protected internal void StartEditingNewItemInThePanel()
		{
			CreateNewItem(true);
			LoadItemToChildren(true);

			SetDefaultCurrencyOnControls();
		}

		/// <summary>
		/// Calls a scalar database function and stores its text result in a temporary column of the
		/// item. For example, value 12.5, language "en", column X and function P give "SELECT
		/// dbo.P(12.5, '&lt;enumeration&gt;', 'en') AS X". The number is formatted with the
		/// invariant culture so the decimal point is always '.', and single quotes in the text
		/// arguments are doubled. A null value is sent as 0.
		/// </summary>
		private void AddCustomTextValue(OutlookItem item, string temporaryColumnName, string valueColumnName, string enumerationColumnName, string procedureName)
		{
			var query = string.Format(
				"SELECT dbo.{4}({0}, '{1}', '{2}') AS {3}",
				Convert.ToDouble(item[valueColumnName] ?? 0).ToString(System.Globalization.CultureInfo.InvariantCulture),
				(item[enumerationColumnName] ?? Guid.Empty).ToString().Replace("'", "''"),
				jalsaRen.Core.ApplicationSettings.TwoLetterLangCode?.Replace("'", "''"),
				temporaryColumnName, procedureName);

			var dataSet = InMemoryItemStore.SearchItemsIntoDataSet(query);
			item[temporaryColumnName] = GenericDataSetUtility<string>.GetValueFromDataSet(dataSet, temporaryColumnName);
		}

		private OutlookItem LoadGoodsItemFromStore(Guid? itemGuid)
		{
			// A missing GUID returns null without calling the store.
			if (!itemGuid.HasValue)
			{
				return null;
			}

			return ParentItemStore.LoadItem(itemGuid.Value, "Goods");
		}

		/// <summary>
		/// Fills the cart item and controls from the selected goods item, then points the other
		/// relation text box at the same goods GUID so code and name stay paired.
		/// </summary>
		private void LoadDataFromGoodsItemAndSetSecondRelationTextbox(OutlookItem selectedGoodsItem, Controls.GoodsCodeAndCodeNameTextBox control)
		{
			if (selectedGoodsItem == null)
			{
				throw new ArgumentNullException(nameof(selectedGoodsItem));
			}

			LoadDataFromGoodsItem(selectedGoodsItem);

			control.SetControlValue(selectedGoodsItem.ItemGuid);
		}

		private void ClearDataOnControls()
		{
			// The flag stays raised for the whole reset and is cleared in finally, even if a
			// control throws. The code and name boxes are excluded, so the current selection
			// survives.
			isPriceBeingUpdated = true;
			try
			{
				ExecuteForChildFormControlsExceptCodeAndName<IOutlookControl>(x =>
				{
					x.SetDefaultValue();
					x?.MakeNotChanged();
				});
			}
			finally
			{
				isPriceBeingUpdated = false;
			}
		}

		/// <summary>
		/// The order matters: fields are copied into the cart item first, then the cart-specific
		/// columns are set, and only then do the controls read from the item, so the controls show
		/// the final values.
		/// </summary>
		public void LoadDataFromGoodsItem(OutlookItem selectedGoodsItem)
		{
			isPriceBeingUpdated = true;
			try
			{
				CopyFieldsFromGoodsItem(selectedGoodsItem);
				SetGoodsInCartSpecificColumns(selectedGoodsItem);
				LoadGoodItemValuesIntoControls(selectedGoodsItem);
			}
			finally
			{
				isPriceBeingUpdated = false;
			}
		}

		private void LoadGoodItemValuesIntoControls(OutlookItem selectedGoodsItem)
		{
			string[] fieldsToBePreserved = null;
			if (formMode == FormMode.Replacing)
			{
				var settingsManager = new GlobalSettingsManager(ItemStore, permissionsManager);
				fieldsToBePreserved = settingsManager.ListOfCustomFieldsWhichValueWillBePreservedOnProductReplacing
					?.Split(',', ';').Select(x => x.Trim()).Where(x => !string.IsNullOrEmpty(x) && AdditionalFieldsManager.IsAdditionalFieldColumn(x)).ToArray();
			}

			ExecuteForChildFormControlsExceptCodeAndName<IOutlookControl>(outlookControl =>
			{
				if (formMode == FormMode.Replacing)
				{
					// skip main qty and discount boxes
					if (outlookControl == qbQuantity || outlookControl == jalsaRenNBDiscount)
					{
						return;
					}

					if (outlookControl is IFieldControl fieldControl
						&& fieldsToBePreserved?.Contains(fieldControl.Field) == true)
					{
						return;
					}
				}

				// Single-relation text boxes bind to the goods item, while every other control
				// binds to the cart item that the fields were copied into.
				outlookControl.LoadItem(outlookControl is jalsaRenSingleRelationTextBox ? selectedGoodsItem : item, false);
			});
		}

		private void CopyFieldsFromGoodsItem(OutlookItem goodsItem)
		{
			if (goodsItem == null)
			{
				throw new ArgumentNullException(nameof(goodsItem));
			}

			// Only items from the Goods folder are accepted.
			if (goodsItem.FolderName != "Goods")
			{
				throw new ArgumentException("Invalid ParentID '" + goodsItem.FolderName + "'", nameof(goodsItem));
			}

			var goodsTableView = ModuleManager.GetTableDefinition(ItemStore, "Goods", null).DefaultView;
			var additionalFieldsManager = new AdditionalFieldsManager(ItemStore);
			// The Goods definition is extended with additional fields so that those columns take
			// part in the copy.
			additionalFieldsManager.LoadAdditionalFieldsIntoTableDefinition(PermissionsManager.Create(ItemStore), goodsTableView, "Goods", null);

			var goodsInCartColumns = ModuleManager.GetTableDefinition(ItemStore, "GoodsInCart", null).DefaultView.GetAllColumnNames();
			foreach (var columnName in goodsTableView.GetAllColumnNames())
			{
				// A column is copied only if it also exists in GoodsInCart, is not a system
				// column, is not an unbound or missing additional field, does not end in
				// "Grouped", and is not an expression column.
				if (goodsInCartColumns.Contains(columnName)
					&& !ItemStore.IsSystemColumn(columnName)
					&& !CheckSkipAdditionalField(additionalFieldsManager, columnName)
					&& !columnName.EndsWith("Grouped")
					&& string.IsNullOrEmpty(goodsTableView.GetColumn(columnName).Expression))
				{
					if (!goodsItem.ColumnNames.Contains(columnName))
					{
						throw new InvalidOperationException("Column '" + columnName + "' should be part of the item");
					}

					var newFieldValue = goodsItem.GetField(columnName);
					// A field the goods item does not return leaves the cart item's current value
					// in place.
					if (newFieldValue != null)
					{
						item.SetFieldValue(columnName, newFieldValue.Type, newFieldValue.Value);
					}
				}
			}
		}

		/// <summary>
		/// Non-additional columns are never skipped. An additional field is skipped when Goods
		/// lacks it or when it is not bound to a column.
		/// </summary>
		private bool CheckSkipAdditionalField(AdditionalFieldsManager additionalFieldsManager, string columnName)
		{
			if (!AdditionalFieldsManager.IsAdditionalFieldColumn(columnName))
			{
				return false;
			}

			if (!additionalFieldsManager.IsAdditionalFieldPresent("Goods", columnName))
			{
				return true;
			}

			return !additionalFieldsManager.IsFieldBindToColumn("Goods", columnName, true);
		}

		/// <summary>
		/// Returns true only when the user answers Yes.
		/// </summary>
		private bool ConfirmOverrideOfOldValues()
		{
			var parentDialog = OutlookItemContainer.ParentItemDetailForm;
			return MessageBoxHelper.Ask(parentDialog, parentDialog.GetFormResourceString("CartItemHasChanges"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		/// <summary>
		/// The prompt names the current cart item through its FileAs; only Yes returns true.
		/// </summary>
		private bool ConfirmLoadingNewItemWhenFormHasChanges()
		{
			var message = string.Format(jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "CartItemHasChangesAndLoadingNewItem"), item["FileAs"]);
			return MessageBoxHelper.Ask(OutlookItemContainer.ParentItemDetailForm, message, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}

		private bool ControlsExcludingRelationTextboxesHasChanges()
		{
			// Changes in the name and code relation boxes are ignored, so picking a different
			// goods item alone does not count as an edit.
			return AggregateIsTrueForChildFormControls(x => x != srtbName && x != srtbCode ? x.IsChanged : false);
		}

		private void InitializeRelation()
		{
			// Only the first relation in the embedded definition is used; a null or empty list
			// throws.
			var relationItems = RelationItems.LoadRelationItemsFromAssembly("ZalteVel.GoodsInCartRelationItems.xml", typeof(ItemContainerWithInMemoryChildItems).Assembly);
			if (relationItems == null || relationItems.Items == null || relationItems.Items.Length == 0)
			{
				throw new InvalidOperationException("Required relation is not found");
			}

			RelationItem = relationItems.Items[0];
		}

		private void InitializeRelationControls()
		{
			// The grid is created once, and any later call returns without doing anything.
			if (DataGrid != null)
			{
				return;
			}

			DataGrid = new Controls.GoodsInCartGrid
			{
				AutoRefresh = false,
				Dock = DockStyle.Fill,
				TabStop = false
			};

			DataGrid.GridView.CreateInCellMenu += DataGrid_CreateInCellMenu;
			DataGrid.GridView.CreateOutCellMenu += DataGrid_CreateOutCellMenu;
			DataGrid.ItemsOpening += DataGrid_ItemsOpening;
			DataGrid.GridView.SetMenuItemState += DataGrid_SetMenuItemState;
			DataGrid.DataGridDataUpdated += DataGrid_DataGridDataUpdated;
			DataGrid.GridKeyDown += DataGrid_GridKeyDown;
			DataGrid.ClipboardGoodsInCartPasting += DataGrid_ClipboardGoodsInCartPasting;
			DataGrid.AfterPasteFromClipboard += DataGrid_AfterPasteFromClipboard;
			DataGrid.BeforeCopyToClipboard += DataGrid_BeforeCopyToClipboard;
			DataGrid.BeforePasteFromClipboard += DataGrid_BeforePasteFromClipboard;
			DataGrid.CanDeleteSelectedItems += DataGrid_CanDeleteSelectedItems;

			// Handlers are attached before subscribers are told about the grid, and the structure
			// and data are loaded only after that, so subscribers can adjust the grid before it
			// fills.
			DataGridCreated?.Invoke(this, new GoodsInCartGridCreatedEventArgs(DataGrid));

			LoadGridStructureAndData();
		}

		private void DataGrid_CanDeleteSelectedItems(object sender, GenericEventArgs<bool> e)
		{
			// Deletion needs this control and the parent form to be unlocked, and the remove menu
			// state to allow it.
			e.Argument = !isLocked && !ParentItemDetailForm.IsFormLocked && GetRemoveMenuItemState();
		}

		private void DataGrid_BeforePasteFromClipboard(object sender, EventArgs e)
		{
			// Both ranks start at the current paste position; the paste advances pasteRowRank, and
			// comparing the two afterwards reveals which rows were added.
			initialPasteRowRank = pasteRowRank = GetCurrentPasteRowRank();
		}

		private void DataGrid_BeforeCopyToClipboard(object sender, HandledEventArgs e)
		{
			// Without unsaved changes the copy goes ahead with no prompt.
			if (!InMemoryItemStore.HasChanges)
			{
				return;
			}

			if (MessageBoxHelper.Ask(this, ParentItemDetailForm.GetFormResourceString("AskSaveChangesBeforeCopyToClipboard"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				// If the user agrees, the parent form saves; a failed save sets Handled. Declining
				// the save also sets Handled.
				e.Handled = !ParentItemDetailForm.SaveItem(false, false, true);
				return;
			}

			e.Handled = true;
		}

		private void DataGrid_AfterPasteFromClipboard(object sender, EventArgs e)
		{
			// Nothing happens without a paste rank or a company, because prices are recalculated
			// per company.
			if (!pasteRowRank.HasValue || !CompanyGuid.HasValue)
			{
				return;
			}

			// An unchanged rank means no rows were pasted.
			if (initialPasteRowRank == pasteRowRank)
			{
				return;
			}

			// Selects the pasted rows as Rank above the starting rank and up to the final rank.
			// For example, a start of 10 and an end of 13 select the rows ranked 11 through 13.
			IEnumerable<DataRow> pastedRows = InMemoryItemStore.ChildItems.GetDataTable()
				.Select(string.Format("Rank > '{0}' AND Rank <= '{1}'", initialPasteRowRank.GetValueOrDefault(), pasteRowRank));

			if (MessageBoxHelper.Ask(this, ParentItemDetailForm.GetFormResourceString("AskRecalculatePasteFromClipboardGoodsInCartPrices"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				// Prices are recalculated for the pasted rows only, and only if the user answers
				// Yes.
				RecalculateGoodsInCartPrices(CompanyGuid.Value, pastedRows);
			}
		}
	}
}
