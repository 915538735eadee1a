/*
 * Holds the shared detail-panel logic for a cart item: header fields (type, superior lead or
 * project, customer, contact, dates, active flag) plus a container of goods-in-cart rows kept in
 * memory until the cart is saved. Initialize hooks the parent form's load, validate, save, refresh
 * and closing events, and each handler reads the header controls and drives the goods container. A
 * customer change asks whether goods prices should be recalculated, and previousCustomerGuid holds
 * the last customer already handled. For the issued-proposal cart type, ValidUntil is defaulted
 * from EffectiveFrom plus a global setting, and the Active check box can be enabled only when a
 * superior item is chosen.
 */
#region

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using ZalteVel.Controls;
using RegSet = jalsaRen.Core.RegionalSettings;
using jalsaRen.Core.GUI.Enums;

#endregion

// ReSharper disable once CheckNamespace
namespace ZalteVel.Layout
{
	public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		/// <summary>
		/// Compared case-insensitively against the name of the enumeration item selected in
		/// cboType, through IsCartType.
		/// </summary>
		internal static readonly string ISSUED_PROPOSAL_CART_TYPE = "CartType - Issued proposal";

		/// <summary>
		/// Customer GUID last passed through NotifyAboutCustomerChange. It is set in that method's
		/// finally block, so later edits compare against it even when the method returned early.
		/// </summary>
		private Guid? previousCustomerGuid;
		private EnumerationsManager enumerationsManager;
		private GlobalSettingsManager globalSettingsManager;

		private System.ComponentModel.IContainer components;
		protected ItemContainerWithInMemoryChildItems itemContainerWithInMemoryChildItems;
		protected ZalteVel.Controls.CartSuperiorItemMultiObjectLookup molSuperiorItem;
		protected ZalteVel.Controls.CustomerBox srtCustomer;
		protected jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox srtContact;
		protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboType;
		protected jalsaRen.Core.GUI.jalsaRenNumericBox txtId;
		protected jalsaRen.Core.GUI.jalsaRenTextBox txtName;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit edeEffectiveFrom;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit edeValidUntil;
		protected internal jalsaRen.Core.GUI.jalsaRenCheckBox ecbActive;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit edeAccountingCaseDate;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit edeTaxableSupplyDate;
		protected jalsaRen.Core.GUI.jalsaRenDateEdit edePaymentDate;
		protected jalsaRen.Core.GUI.jalsaRenPhotoBox picPicture;

		public ItemDetailContainerBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Created on first use against the current ItemStore and then reused by every IsCartType
		/// call.
		/// </summary>
		private EnumerationsManager EnumerationsManager =>
			enumerationsManager ??= new EnumerationsManager(ItemStore, true, null);

		/// <summary>
		/// Created lazily, like the enumerations manager, and read only for the default proposal
		/// validity period.
		/// </summary>
		private GlobalSettingsManager GlobalSettingsManager =>
			globalSettingsManager ??= new GlobalSettingsManager(ItemStore);

		internal ItemContainerWithInMemoryChildItems ItemContainerWithInMemoryChildItems => itemContainerWithInMemoryChildItems;

		public override jalsaRenTypeComboBox ItemTypeControl => cboType;

		/// <summary>
		/// Initializes the specified parent form.
		/// </summary>
		/// <param name="parentForm">The parent form.</param>
		protected override void Initialize(IDataItemDetailForm parentForm)
		{
			// The base initialization runs first so that the form state is in place before these
			// handlers can fire.
			base.Initialize(parentForm);

			parentForm.AfterLoaded += OnAfterLoaded;
			parentForm.ValidateItem += OnValidateItem;
			parentForm.ValidateControls += OnValidateControls;

			parentForm.BeforeSaved += OnBeforeSaved;
			parentForm.AfterSaved += OnAfterSaved;

			parentForm.AfterRefreshed += OnAfterRefreshed;
			parentForm.FormWithChangesClosing += OnFormWithChangesClosing;
		}

		/// <summary>
		/// Sets the currency to regional settings value.
		/// </summary>
		internal void SetCurrencyToRegionalSettingsValue()
		{
			// Looks up the currency whose code matches the regional settings and stores its GUID,
			// or null if none is found, in the cart's CurrencyEn field.
			var regionalSettingsManager = new RegSet();
			var currencyExchangeRateHelper = new CurrencyExchangeRateHelper(ItemStore, false);
			Guid? currencyGuid = currencyExchangeRateHelper.GetCurrencyGuidByCode(regionalSettingsManager.CurrencyCode);
			DataItem["CurrencyEn"] = currencyGuid;
		}

		/// <summary>
		/// Returns null when no lead or project is selected. Otherwise it pairs the selected GUID
		/// with the folder name the lookup reports for it.
		/// </summary>
		public ItemIdentificator GetSuperiorItemIdentificator()
		{
			Guid? superiorItemGuid = molSuperiorItem.SelectedItemGuid;
			if (superiorItemGuid == null)
			{
				return null;
			}
			return new ItemIdentificator(superiorItemGuid.Value, molSuperiorItem.SelectedItemFolderName);
		}

		/// <summary>
		/// The private button needs both the base conditions and an editable goods container.
		/// </summary>
		protected override bool IsPrivateButtonEnabled()
		{
			if(!base.IsPrivateButtonEnabled())
				return false;

			return this.itemContainerWithInMemoryChildItems.ItemEditable;
		}

		/// <summary>
		/// Only new items get the regional-settings currency, so the currency of an existing cart
		/// is never overwritten on load.
		/// </summary>
		private void OnBeforeLoad(object sender, EventArgs e)
		{
			if (IsNewItem == false)
				return;

			SetCurrencyToRegionalSettingsValue();
		}

		/// <summary>
		/// Runs after the data is loaded. It fixes the Active check box state, locks the superior
		/// item when CanEditSuperiorItem refuses, and fills an empty ValidUntil for issued
		/// proposals.
		/// </summary>
		private void OnAfterLoaded(object sender, FormEventArgs e)
		{
			UpdateActiveCheckBoxEnabledStatus();

			if (CanEditSuperiorItem() == false)
			{
				molSuperiorItem.ReadOnly = true;
			}

			if (edeValidUntil.EditValue == null && IsCartType(ISSUED_PROPOSAL_CART_TYPE)) // default set of ValidUntil date in proposal
				SetDefaultProposalValidityPeriod();
		}

		/// <summary>
		/// Stops at the first error found. The date order is checked only when both date fields
		/// have text, and at least one of superior item, customer or contact must be filled.
		/// </summary>
		private void OnValidateItem(object sender, OutlookFormValidationEventArgs e)
		{
			string effectiveFromText = edeEffectiveFrom.Text;
			string validUntilText = edeValidUntil.Text;

			if (string.IsNullOrEmpty(effectiveFromText) == false
				&& string.IsNullOrEmpty(validUntilText) == false
				&& (edeValidUntil.DateTime < edeEffectiveFrom.DateTime))
			{
				e.SetErrorMessage(this.GetResourceString("TO_BEFORE_FROM"));
				return;
			}

			if (molSuperiorItem.EditValue == null
				&& srtCustomer.EditValue == null
				&& srtContact.EditValue == null)
			{
				e.SetErrorMessage(this.GetResourceString("CONTACT_AND_CUSTOMER_AND_SUPERIOR_ITEM_EMPTY"));
				return;
			}
		}

		private void OnValidateControls(object sender, ControlsValidationEventArgs e)
		{
			// The `&=` lets a failed goods validation turn the overall result false, but never
			// turns an earlier failure back to true.
			e.Result &= itemContainerWithInMemoryChildItems.ValidateGoodsInCartItems();
		}

		/// <summary>
		/// Cancels the save when an active cart is not allowed. It then defaults both tax dates to
		/// EffectiveFrom and runs the currency update inside a helper that reports conversion
		/// errors through the same cancel arguments.
		/// </summary>
		private void OnBeforeSaved(object sender, CancelEventArgs e)
		{
			if (CanSaveActiveCart() == false)
			{
				e.Cancel = true;
				return;
			}

			if (DataItem["TaxableSupplyDate"] == null)
				DataItem.SetDateTime("TaxableSupplyDate", DataItem.GetDateTime("EffectiveFrom"));

			if (DataItem["AccountingCaseDate"] == null)
				DataItem.SetDateTime("AccountingCaseDate", DataItem.GetDateTime("EffectiveFrom"));

			CurrencyConvertErrorHelper currencyConvertErrorHelper = new CurrencyConvertErrorHelper(Parent, ItemStore);
            currencyConvertErrorHelper.NotifyOnError(e, (currencyExchangeRateHelper) =>
			{
				// The superior item's currency stays null when no lead or project is linked, and
				// that null is what UpdateCartFieldValues receives.
				Guid? superiorItemCurrencyGuid = null;
				if (molSuperiorItem.SelectedItemGuid.HasValue)
				{
					superiorItemCurrencyGuid = currencyExchangeRateHelper.GetItemCurrency(molSuperiorItem.SelectedItemGuid.Value, molSuperiorItem.SelectedItemFolderName);
				}
				DataTable goodsInCartData = this.itemContainerWithInMemoryChildItems.InMemoryItemStore.ChildItems.GetDataTable();
				ZalteVelModule.UpdateCartFieldValues(currencyExchangeRateHelper, DataItem, goodsInCartData, superiorItemCurrencyGuid, IsNewItem);
			});
		}

		private void OnAfterSaved(object sender, SaveItemEventArgs e)
		{
			// The cart GUID and its ItemChanged value are handed to a queued job rather than run
			// during the save.
			var parameters = new[]
			{
				new DbQueryParameter("@CartGUID", DataItem.ItemGuid),
				new DbQueryParameter("@ItemChanged", DataItem.ItemChanged)
			};

			ItemStore.InsertIntoQueuedJobs("jalsaRenSPLocal_SumarizeCartsPricesOnProjectsAndLeads", parameters);
		}

		private void OnAfterRefreshed(object sender, RefreshFormEventArgs e)
		{
			// The grid is always refreshed. The recalculation below is skipped for refreshes on
			// show or after a save, for read-only forms and for carts with no goods rows.
			itemContainerWithInMemoryChildItems.RefreshGridData();

			if (e.IsOnShowOpenedFormRefresh || e.IsOnSaveRefresh || this.IsEditable() == false || itemContainerWithInMemoryChildItems.InMemoryItemStore.RowsCount <= 0)
				return;

			var globalSettingsManager = new GlobalSettingsManager(ItemStore);

			// The global setting picks either a price recalculation or a full goods data update,
			// both for the current customer. Any other setting value only refreshes the grid.
			switch (globalSettingsManager.CartRefreshLogic)
			{
				case CartRefreshLogicType.RefreshAndUpdateGoodsPrices:
					itemContainerWithInMemoryChildItems.RecalculateGoodsInCartPrices(srtCustomer.SelectedItemGuid);
					break;
				case CartRefreshLogicType.RefreshAndUpdateGoodsData:
					itemContainerWithInMemoryChildItems.UpdateGoodsInCartData(srtCustomer.SelectedItemGuid);
					break;
			}
		}

		/// <summary>
		/// Only unsaved goods edits matter here. If the user answers Cancel, closing stops. If the
		/// user answers Yes, the goods row and then the whole item are saved inside a
		/// Begin/EndEditData pair, and closing is cancelled if either save fails. If the user
		/// answers No, e.Handled stays false.
		/// </summary>
		private void OnFormWithChangesClosing(object sender, HandledCancelEventArgs e)
		{
			if (itemContainerWithInMemoryChildItems.ChildControlsHaveChanges)
			{
				if (itemContainerWithInMemoryChildItems.ItemEditable)
				{
					DialogResult result = AskUserToAddGoodsIntoCart();

					if (result == DialogResult.Cancel)
					{
						e.Handled = e.Cancel = true;
						return;
					}

					if (result == DialogResult.Yes)
					{
						itemContainerWithInMemoryChildItems.BeginEditData();

						try
						{
							if (itemContainerWithInMemoryChildItems.SaveCurrentEditableItem() == false || ParentItemDetailForm.SaveItem(false, true, true) == false)
							{
								e.Cancel = true;
							}
						}
						finally
						{
							itemContainerWithInMemoryChildItems.EndEditData();
						}

						e.Handled = true;
					}
				}
				else
				{
					// In the branch where the goods container is not editable, a new row is
					// started in the panel, and closing is treated as handled only when the form
					// reports no changes that exclude the goods container.
					itemContainerWithInMemoryChildItems.StartEditingNewItemInThePanel();
					e.Handled = !ParentItemDetailForm.IsChanged(false, itemContainerWithInMemoryChildItems);
				}
			}
		}

		/// <summary>
		/// Copies the cart's private setting onto every goods-in-cart row through the goods
		/// container.
		/// </summary>
		private void OnPrivateChanged(object sender, bool e)
		{
			itemContainerWithInMemoryChildItems.UpdatePrivateFieldOnGoodsInCartItems(this.DataItem);
		}

		private void OnGoodsInCartDataGridCreated(object sender, GoodsInCartGridCreatedEventArgs e)
		{
			if (this.DesignMode)
				return;

			// Both grid handlers do nothing unless the parent form is a ZalteVelForm, since only
			// that form exposes GoodsInCartGrid.
			if (this.ParentItemDetailForm is not ZalteVelForm parentForm)
				return;

			parentForm.GoodsInCartGrid.AddGrid(e.dataGrid);
		}

		private void OnSuperiorItemEditValueChanged(object sender, System.EventArgs e)
		{
			if (this.ParentItemDetailForm is not ZalteVelForm parentForm)
				return;

			parentForm.GoodsInCartGrid.DataGrid.SetDefaultProjectName(molSuperiorItem.SelectedItemFileAs);

			UpdateActiveCheckBoxEnabledStatus();
		}

		/// <summary>
		/// Only user edits of the superior item re-derive the goods currency and prices.
		/// Programmatic changes go through OnSuperiorItemEditValueChanged instead.
		/// </summary>
		private void OnSuperiorItemEditValueChangedByUser(object sender, ChangedEventArgs e)
		{
			itemContainerWithInMemoryChildItems.UpdateGoodsInCartParentCurrencyAndOtherPrices();
		}

		private void OnCustomerEditValueChanged(object sender, System.EventArgs e)
		{
			UpdateCustomer(srtCustomer.SelectedItemGuid);
		}

		private void OnTypeEditValueChanged(object sender, EventArgs e)
		{
			UpdateActiveCheckBoxEnabledStatus();
			SetDefaultProposalValidityPeriod();
		}

		private void OnEffectiveFromDateTimeChanged(object sender, EventArgs e)
		{
			SetDefaultProposalValidityPeriod();
		}

		private void OnValidUntilSetInitialState(object sender, EventArgs e)
		{
			SetDefaultProposalValidityPeriod();
		}

		/// <summary>
		/// Asks user whether to save the cart current edit item and close form
		/// </summary>
		/// <returns>the user response.</returns>
		private DialogResult AskUserToAddGoodsIntoCart()
		{
			var question = this.GetResourceString("ConfirmAddingItemOnClose");
			return MessageBoxHelper.AskYesNoCancel(this, question);
		}

		/// <summary>
		/// Updates the customer.
		/// </summary>
		/// <param name="customerGuid">The customer unique identifier.</param>
		private void UpdateCustomer(Guid? customerGuid = null)
		{
			// Returns early when the customer has not changed. Otherwise the goods container gets
			// the new company before the user is asked about prices.
			if (previousCustomerGuid == customerGuid)
			{
				return;
			}

			itemContainerWithInMemoryChildItems.SetCompanyGuid(customerGuid);

			NotifyAboutCustomerChange(customerGuid);
		}

		/// <summary>
		/// Informs the user about the effect of the customer change and performs refresh based on the user confirmation.
		/// </summary>
		private void NotifyAboutCustomerChange(Guid? customerGuid)
		{
			// The early returns cover these cases: controls still loading, no goods rows, same
			// customer, or no edit rights (an information box is shown). Only a "No" answer skips
			// the recalculation, and the finally block records the customer in every case.
			try
			{
				if (IsLoadingControls)
				{
					return;
				}

				if (itemContainerWithInMemoryChildItems.InMemoryItemStore.RowsCount == 0)
				{
					return;
				}				

				if (previousCustomerGuid == customerGuid)
				{
					return;
				}

				if (itemContainerWithInMemoryChildItems.ItemEditable == false)
				{
					MessageBoxHelper.Inform(this, this.GetResourceString("CustomerChangeInsuficientPermissionsNotification"), MessageBoxButtons.OK);
					return;
				}

				if (itemContainerWithInMemoryChildItems.InMemoryItemStore.RowsCount == 0)
				{
					return;
				}

				var question = this.GetResourceString("CustomerChangeNotification");

				DialogResult result = MessageBoxHelper.Ask(this, question, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				if (result == DialogResult.No)
				{
					return;
				}

				itemContainerWithInMemoryChildItems.RecalculateGoodsInCartPrices(srtCustomer.SelectedItemGuid);
			}
			finally
			{
				previousCustomerGuid = customerGuid;
			}
		}

		/// <summary>
		/// Gets whether given cart can be saved with active set as true
		/// </summary>
		/// <returns>Boolean value <see langword="true"/> if the cart can be saved with active set to true. Otherwise <see langword="false"/></returns>
		private bool CanSaveActiveCart()
		{
			// An inactive cart, or one with no superior item, may always be saved.
			if (ecbActive.Checked == false)
				return true;

			if (molSuperiorItem.SelectedItemGuid == null)
				return true;

			// The predicate accepts every row, so all goods rows in memory are converted and
			// checked by IsSetActiveAllowed against this cart and its superior item.
			List<DataRow> goodsInCart = new List<DataRow>(itemContainerWithInMemoryChildItems.InMemoryItemStore.SearchInMemoryStore(delegate
			{
				return true;
			}));

			return ZalteVelModule.IsSetActiveAllowed(ItemStore, OutlookItemUtility.ConvertDataRowsToOutlookItems(itemContainerWithInMemoryChildItems.InMemoryItemStore, goodsInCart, "GoodsInCart"), ItemGuid, molSuperiorItem.SelectedItemGuid.Value);
		}

		/// <summary>
		/// Updates the active check box enabled status.
		/// </summary>
		private void UpdateActiveCheckBoxEnabledStatus()
		{
			// Skipped while controls load, so loaded values are not altered.
			if (IsLoadingControls)
				return;

			// Enabled only for issued proposals with a superior item. The next line clears the
			// check whenever the box is disabled, so an inactive-allowed state cannot stay
			// checked.
			ecbActive.Enabled = IsCartType(ISSUED_PROPOSAL_CART_TYPE) && molSuperiorItem.SelectedItemGuid != null;

			ecbActive.Checked = ecbActive.Checked && ecbActive.Enabled;
		}

		/// <summary>
		/// Sets the default validation period for the "Issued proposal" cart type.
		/// </summary>
		private void SetDefaultProposalValidityPeriod()
		{
			// Does nothing for other cart types or when EffectiveFrom holds DateTime.MinValue. A
			// period of 30 sets ValidUntil to EffectiveFrom plus 30 days, while a period of 0 or 1
			// leaves ValidUntil as it is.
			if (!IsCartType(ISSUED_PROPOSAL_CART_TYPE))
				return;

			if (edeEffectiveFrom.DateTime == DateTime.MinValue)
				return;

			int daysToValidity = GlobalSettingsManager.DefaultProposalValidityPeriod;
			if (daysToValidity>1)
				edeValidUntil.EditValue = edeEffectiveFrom.DateTime.AddDays(daysToValidity);

			// We do not want to show changes on form after load,
			// it will cause confirm dialog produced on form save
			if (IsLoadingControls)
				(edeValidUntil as IIsChanged).MakeNotChanged();
		}

		/// <summary>
		/// Checks if the superior item can be edited.
		/// </summary>
		/// <returns></returns>
		private bool CanEditSuperiorItem()
		{
			// A lead-linked cart becomes locked once the cart has any GENERAL relation to a
			// project. In every case, the goods container must be editable.
			if (molSuperiorItem.SelectedItemFolderName == "Leads")
			{
				// if the cart is related to at least one project, the superior item is not editable
				RelationsManager relationsManager = new RelationsManager(ItemStore);
				if (IEnumerableExtensions.IsEmpty(relationsManager.GetRelatedItemIdentificators(DataItem.ItemGuid, "GENERAL", "Projects", null)) == false)
					return false;
			}

			if (this.itemContainerWithInMemoryChildItems.ItemEditable == false)
				return false;

			return true;
		}

		/// <summary>
		/// Compares cart type enum item with value provided
		/// </summary>
		/// <param name="cartType">cart type to be checked</param>
		/// <returns>true if cart type is <paramref name="cartType"/></returns>
		private bool IsCartType(string cartType)
		{
			// With no type selected the answer is false. Otherwise the selected GUID is resolved
			// to its enumeration item, and that item's name is compared ignoring case.
			if (cboType.EditValue == null)
				return false;

			return EnumerationsManager.GetEnumValueItem((Guid)cboType.EditValue).Name.Equals(cartType, StringComparison.InvariantCultureIgnoreCase);
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is disposed only on explicit disposal and only when it
			// exists. The base class then releases the rest.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and configures the controls. The superior-item lookup is tied to the customer
		/// and contact boxes, and the customer and contact boxes are tied to each other. Each
		/// editor's property block is wrapped in BeginInit and EndInit so its settings apply
		/// together.
		/// </summary>
		private void InitializeComponent()
		{
			this.itemContainerWithInMemoryChildItems = new ItemContainerWithInMemoryChildItems();
			this.molSuperiorItem = new ZalteVel.Controls.CartSuperiorItemMultiObjectLookup();
			this.srtCustomer = new ZalteVel.Controls.CustomerBox();
			this.srtContact = new jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox();
			this.cboType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
			this.txtId = new jalsaRen.Core.GUI.jalsaRenNumericBox();
			this.txtName = new jalsaRen.Core.GUI.jalsaRenTextBox();
			this.edeEffectiveFrom = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.edeValidUntil = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.ecbActive = new jalsaRen.Core.GUI.jalsaRenCheckBox();
			this.edeAccountingCaseDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.edeTaxableSupplyDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.edePaymentDate = new jalsaRen.Core.GUI.jalsaRenDateEdit();
			this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
			((System.ComponentModel.ISupportInitialize)(this.txtId.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeEffectiveFrom.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeEffectiveFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeValidUntil.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeValidUntil.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ecbActive.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeAccountingCaseDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeAccountingCaseDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeTaxableSupplyDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edeTaxableSupplyDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edePaymentDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edePaymentDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// itemContainerWithInMemoryChildItems
			// 
			this.itemContainerWithInMemoryChildItems.Location = new System.Drawing.Point(0, 0);
			this.itemContainerWithInMemoryChildItems.Name = "itemContainerWithInMemoryChildItems";
			this.itemContainerWithInMemoryChildItems.Size = new System.Drawing.Size(890, 223);
			this.itemContainerWithInMemoryChildItems.TabIndex = 0;
			// 
			// molSuperiorItem
			// 
			this.molSuperiorItem.CompanyBox = this.srtCustomer;
			this.molSuperiorItem.ContactBox = this.srtContact;
			this.molSuperiorItem.DatabaseObjectDescriptorType = jalsaRen.Core.GUI.Enums.DatabaseObjectDescriptorType.CartSuperiorItemDescriptor;
			this.molSuperiorItem.DataTables = new string[] {
				"Leads",
				"Projects"};
			this.molSuperiorItem.DisplayMember = "FileAs";
			this.molSuperiorItem.LayoutFolderName = "Carts";
			this.molSuperiorItem.LayoutKey = "SuperiorItem";
			this.molSuperiorItem.Location = new System.Drawing.Point(0, 0);
			this.molSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
			this.molSuperiorItem.Name = "molSuperiorItem";
			this.molSuperiorItem.OrderByColumn = "FileAs";
			this.molSuperiorItem.PermissionKey = "SuperiorItem";
			this.molSuperiorItem.RelationType = "CART";
			this.molSuperiorItem.Size = new System.Drawing.Size(160, 20);
			this.molSuperiorItem.TabIndex = 4;
			this.molSuperiorItem.TableDefinitionXml = "CartSuperiorItem.xml";
			this.molSuperiorItem.ValueMember = "ItemID";
			// 
			// srtCustomer
			// 
			this.srtCustomer.ChildRelationTextBox = this.srtContact;
			this.srtCustomer.DisplayMember = "CompanyName";
			this.srtCustomer.LayoutFolderName = "Carts";
			this.srtCustomer.LayoutKey = "Customer";
			this.srtCustomer.Location = new System.Drawing.Point(0, 0);
			this.srtCustomer.MinimumSize = new System.Drawing.Size(160, 20);
			this.srtCustomer.Name = "srtCustomer";
			this.srtCustomer.PermissionKey = "Customer";
			this.srtCustomer.RelationType = "CUSTOMER";
			this.srtCustomer.Size = new System.Drawing.Size(160, 20);
			this.srtCustomer.TabIndex = 5;
			this.srtCustomer.TableName = "Companies";
			this.srtCustomer.TooTipTranslate = "Customer";
			// 
			// srtContact
			// 
			this.srtContact.DisplayMember = "FileAs";
			this.srtContact.LayoutFolderName = "Carts";
			this.srtContact.LayoutKey = "Contact";
			this.srtContact.Location = new System.Drawing.Point(0, 0);
			this.srtContact.MinimumSize = new System.Drawing.Size(160, 20);
			this.srtContact.Name = "srtContact";
			this.srtContact.ParentRelationTextBox = this.srtCustomer;
			this.srtContact.PermissionKey = "Contact";
			this.srtContact.RelationType = "CONTACTPERSON";
			this.srtContact.Size = new System.Drawing.Size(160, 20);
			this.srtContact.TabIndex = 6;
			this.srtContact.TableName = "Contacts";
			this.srtContact.TooTipTranslate = "Contact";
			// 
			// cboType
			// 
			this.cboType.EmptyValueAllowed = false;
			this.cboType.EnumType = "CartType";
			this.cboType.Field = "TypeEn";
			this.cboType.Location = new System.Drawing.Point(0, 0);
			this.cboType.MinimumSize = new System.Drawing.Size(60, 20);
			this.cboType.Name = "cboType";
			this.cboType.Size = new System.Drawing.Size(100, 20);
			this.cboType.TabIndex = 2;
			// 
			// txtId
			// 
			this.txtId.Field = "ID";
			this.txtId.Location = new System.Drawing.Point(0, 0);
			this.txtId.MinimumSize = new System.Drawing.Size(60, 20);
			this.txtId.Name = "txtId";
			this.txtId.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(245)))), ((int)(((byte)(241)))));
			this.txtId.Properties.Appearance.Options.UseBackColor = true;
			this.txtId.Properties.Appearance.Options.UseTextOptions = true;
			this.txtId.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtId.Properties.Mask.EditMask = "d";
			this.txtId.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtId.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtId.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.txtId.Properties.MaskSettings.Set("mask", "d");
			this.txtId.Properties.MaxLength = 256;
			this.txtId.Properties.ReadOnly = true;
			this.txtId.Size = new System.Drawing.Size(100, 20);
			this.txtId.TabIndex = 1;
			this.txtId.TabStop = false;
			this.txtId.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
			// 
			// txtName
			// 
			this.txtName.Field = "FileAs";
			this.txtName.Location = new System.Drawing.Point(0, 0);
			this.txtName.MinimumSize = new System.Drawing.Size(60, 20);
			this.txtName.Name = "txtName";
			this.txtName.Properties.MaxLength = 256;
			this.txtName.Size = new System.Drawing.Size(100, 20);
			this.txtName.TabIndex = 0;
			// 
			// edeEffectiveFrom
			// 
			this.edeEffectiveFrom.EditValue = null;
			this.edeEffectiveFrom.Field = "EffectiveFrom";
			this.edeEffectiveFrom.InitValue = jalsaRen.Core.GUI.DateTimePickerInitValueType.CurrentDate;
			this.edeEffectiveFrom.Location = new System.Drawing.Point(0, 0);
			this.edeEffectiveFrom.MinimumSize = new System.Drawing.Size(80, 20);
			this.edeEffectiveFrom.Name = "edeEffectiveFrom";
			this.edeEffectiveFrom.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.edeEffectiveFrom.Properties.Appearance.Options.UseTextOptions = true;
			this.edeEffectiveFrom.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edeEffectiveFrom.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			this.edeEffectiveFrom.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
			this.edeEffectiveFrom.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edeEffectiveFrom.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.edeEffectiveFrom.Size = new System.Drawing.Size(100, 20);
			this.edeEffectiveFrom.TabIndex = 7;
			// 
			// edeValidUntil
			// 
			this.edeValidUntil.EditValue = null;
			this.edeValidUntil.Field = "ValidUntil";
			this.edeValidUntil.Location = new System.Drawing.Point(0, 0);
			this.edeValidUntil.MinimumSize = new System.Drawing.Size(80, 20);
			this.edeValidUntil.Name = "edeValidUntil";
			this.edeValidUntil.Properties.Appearance.Options.UseTextOptions = true;
			this.edeValidUntil.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edeValidUntil.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edeValidUntil.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			this.edeValidUntil.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
			this.edeValidUntil.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edeValidUntil.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.edeValidUntil.Size = new System.Drawing.Size(100, 20);
			this.edeValidUntil.TabIndex = 9;
			// 
			// ecbActive
			// 
			this.ecbActive.Field = "Active";
			this.ecbActive.Location = new System.Drawing.Point(0, 0);
			this.ecbActive.Name = "ecbActive";
			this.ecbActive.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ecbActive.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.ecbActive.Properties.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ecbActive.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.ecbActive.Properties.Caption = "CartActive";
			this.ecbActive.Size = new System.Drawing.Size(75, 14);
			this.ecbActive.TabIndex = 3;
			this.ecbActive.Translate = "CartActive";
			// 
			// edeAccountingCaseDate
			// 
			this.edeAccountingCaseDate.EditValue = null;
			this.edeAccountingCaseDate.Field = "AccountingCaseDate";
			this.edeAccountingCaseDate.Location = new System.Drawing.Point(0, 0);
			this.edeAccountingCaseDate.MinimumSize = new System.Drawing.Size(80, 20);
			this.edeAccountingCaseDate.Name = "edeAccountingCaseDate";
			this.edeAccountingCaseDate.Properties.AllowMouseWheel = false;
			this.edeAccountingCaseDate.Properties.Appearance.Options.UseTextOptions = true;
			this.edeAccountingCaseDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edeAccountingCaseDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edeAccountingCaseDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			this.edeAccountingCaseDate.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.edeAccountingCaseDate.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
			this.edeAccountingCaseDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edeAccountingCaseDate.Properties.ShowWeekNumbers = true;
			this.edeAccountingCaseDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.edeAccountingCaseDate.Size = new System.Drawing.Size(100, 20);
			this.edeAccountingCaseDate.TabIndex = 9;
			// 
			// edeTaxableSupplyDate
			// 
			this.edeTaxableSupplyDate.EditValue = null;
			this.edeTaxableSupplyDate.Field = "TaxableSupplyDate";
			this.edeTaxableSupplyDate.Location = new System.Drawing.Point(0, 0);
			this.edeTaxableSupplyDate.MinimumSize = new System.Drawing.Size(80, 20);
			this.edeTaxableSupplyDate.Name = "edeTaxableSupplyDate";
			this.edeTaxableSupplyDate.Properties.AllowMouseWheel = false;
			this.edeTaxableSupplyDate.Properties.Appearance.Options.UseTextOptions = true;
			this.edeTaxableSupplyDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edeTaxableSupplyDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edeTaxableSupplyDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			this.edeTaxableSupplyDate.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.edeTaxableSupplyDate.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
			this.edeTaxableSupplyDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edeTaxableSupplyDate.Properties.ShowWeekNumbers = true;
			this.edeTaxableSupplyDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.edeTaxableSupplyDate.Size = new System.Drawing.Size(100, 20);
			this.edeTaxableSupplyDate.TabIndex = 9;
			// 
			// edePaymentDate
			// 
			this.edePaymentDate.EditValue = null;
			this.edePaymentDate.Field = "PaymentDate";
			this.edePaymentDate.Location = new System.Drawing.Point(0, 0);
			this.edePaymentDate.MinimumSize = new System.Drawing.Size(80, 20);
			this.edePaymentDate.Name = "edePaymentDate";
			this.edePaymentDate.Properties.AllowMouseWheel = false;
			this.edePaymentDate.Properties.Appearance.Options.UseTextOptions = true;
			this.edePaymentDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.edePaymentDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.edePaymentDate.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			this.edePaymentDate.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.edePaymentDate.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
			this.edePaymentDate.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edePaymentDate.Properties.ShowWeekNumbers = true;
			this.edePaymentDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.edePaymentDate.Size = new System.Drawing.Size(100, 20);
			this.edePaymentDate.TabIndex = 9;
			// 
			// picPicture
			// 
			this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
			this.picPicture.Field = "Picture";
			this.picPicture.Location = new System.Drawing.Point(0, 0);
			this.picPicture.Name = "picPicture";
			this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picPicture.Properties.Appearance.Options.UseBackColor = true;
			this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picPicture.Properties.NullText = " ";
			this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
			this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picPicture.Size = new System.Drawing.Size(100, 96);
			this.picPicture.TabIndex = 1;
			// 
			// ItemDetailContainerBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ItemDetailContainerBase";
			((System.ComponentModel.ISupportInitialize)(this.txtId.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeEffectiveFrom.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeEffectiveFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeValidUntil.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeValidUntil.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ecbActive.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeAccountingCaseDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeAccountingCaseDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeTaxableSupplyDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edeTaxableSupplyDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edePaymentDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edePaymentDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
