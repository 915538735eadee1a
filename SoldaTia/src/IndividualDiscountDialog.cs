/*
 * A dialog for editing the individual discount records of one or more company and good pairs, each
 * given as an IndividualDiscount identifier. The constructor builds the records, either loaded
 * from the store or created in memory, and fills the discount and price fields only where the
 * values agree. It also shows the companies' additional discount and price-level discount as
 * read-only values. Two check boxes that exclude each other choose between a percentage discount
 * and a fixed price, and a price preview built from salePriceBase follows their changes. Closing
 * with OK runs SaveChanges, which saves, skips or deletes each record. Many of the interface
 * members throw NotSupportedException.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;
using SoldaTia.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Design = jalsaRen.Core.GUI.Common.Design;
using ResourceManager = jalsaRen.Resources.ResourceManager;
using ValidatorTypes = jalsaRen.Core.GUI.ValidatorTypes;

namespace SoldaTia
{
	public class IndividualDiscountDialog : OutlookDialog, IOutlookItemContainer, IDataItemContainer, IOutlookDialog, IWin32Window, IIndexableDataItem, IItemIdentificator, ISkipChildControls, IResourcesProvider
	{
		/// <summary>
		/// Set once in the constructor and never replaced. Each call to GetIndividualDiscountItems
		/// rebuilds the records from it, and several methods index its first element, so at least
		/// one identifier is expected.
		/// </summary>
		private readonly IndividualDiscount[] individualDiscountsIdentifiers;

		/// <summary>
		/// Assigned only in the constructor, and only when every identifier names the same good. A
		/// good with no SalePrice gives 0 rather than null.
		/// </summary>
		private readonly decimal? salePriceBase;

		private IContainer components;

		private PrintableLangButton btnOk;

		private PrintableLangButton btnCancel;

		private PrintableLangLabel lblSalesPriceDiscount;

		private PrintableLangLabel lblAdditionalDiscount;

		private PrintableLangLabel lblIndividualDiscount;

		private PrintableLangLabel lblUnitPrice;

		private CheckEdit chkSetIndividualPrice;

		private CheckEdit chkSetIndividualDiscount;

		private PriceListPercentBox nbxSalesPriceDiscount;

		private PriceListPercentBox nbxAdditionalDiscount;

		private PriceListPercentBox nbxIndividualDiscount;

		private IndividualPriceCurrencyBox nbxUnitPrice;

		/// <summary>
		/// Returns true, so a recursive walk such as InitializeControl does not descend into this
		/// control.
		/// </summary>
		public bool SkipChildControls => true;

		Control.ControlCollection IDataItemContainer.Controls => base.Controls;

		/// <summary>
		/// The first record acts as the representative item for the interfaces this dialog
		/// implements.
		/// </summary>
		public OutlookItem DataItem => GetIndividualDiscountItems()[0];

		public bool IsFormLocked => false;

		/// <summary>
		/// Reading this throws, as do the members below that are written the same way.
		/// </summary>
		public bool DataItemCreated => throw new NotSupportedException();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNewItem => throw new NotSupportedException();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ItemEditable => throw new NotSupportedException();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Guid ItemGuid => throw new NotSupportedException();

		public bool IsLoadingControls => throw new NotSupportedException();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FolderName => throw new NotSupportedException();

		public IDataItemDetailForm ParentItemDetailForm => throw new NotSupportedException();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRelationsControl RelationsControl
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator => throw new NotSupportedException();

		/// <summary>
		/// Returns IsNewItem, which throws, so reading this property also throws.
		/// </summary>
		public bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty => IsNewItem;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object this[string fieldName]
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// InitializeComponent must run before InitializeControl, which walks the controls it
		/// creates. The identifiers must be stored before GetIndividualDiscountItems reads them.
		/// </summary>
		public IndividualDiscountDialog(IUserLicenseLocalItemStore itemStore, IFormManager formManager, IndividualDiscount[] individualDiscounts)
			: base(itemStore, formManager)
		{
			InitializeComponent();
			InitializeControl(this);
			individualDiscountsIdentifiers = individualDiscounts;
			OutlookItem[] individualDiscountItems = GetIndividualDiscountItems();
			// Discount and price are only loaded when all the selected records have the same
			// Discount. Otherwise the field shows a placeholder for various values.
			if (OutlookItemUtility.HaveAllOutlookItemsSameValueInField(individualDiscountItems, "Discount"))
			{
				nbxIndividualDiscount.LoadItem(individualDiscountItems[0], false);
				// A non-null stored Discount selects the discount option. A null Discount, which
				// is how a fixed-price record is stored, selects the price option.
				chkSetIndividualDiscount.Checked = nbxIndividualDiscount.EditValue != null;
				chkSetIndividualPrice.Checked = !chkSetIndividualDiscount.Checked;
				// An empty discount is shown as 0 after the check boxes are set, so that the price
				// option stays selected.
				if (nbxIndividualDiscount.EditValue == null)
				{
					nbxIndividualDiscount.EditValue = 0.0;
				}
				// With several records, the price is only shown when the price option is chosen
				// and all the prices match.
				if (individualDiscountItems.Length == 1 || (chkSetIndividualPrice.Checked && OutlookItemUtility.HaveAllOutlookItemsSameValueInField(individualDiscountItems, "Price")))
				{
					nbxUnitPrice.LoadItem(individualDiscountItems[0], false);
				}
			}
			else
			{
				// In this case neither check box is touched here, so the designer default stays,
				// with the discount option checked.
				nbxIndividualDiscount.Properties.NullText = "Various values";
			}
			// The companies are only read. Their values fill the two boxes that are disabled in
			// the designer, and each box stays null when the companies disagree.
			OutlookItem[] itemsByIndividualDiscountIdentifiers = SoldaTiaModule.GetItemsByIndividualDiscountIdentifiers(individualDiscountsIdentifiers, "Companies", itemStore);
			// For example, with companies at 0.05, 0.05 and 0.10, the additional discount is null
			// and shows the various-values text.
			nbxAdditionalDiscount.EditValue = GetAdditionalDiscountValue(itemsByIndividualDiscountIdentifiers);
			nbxSalesPriceDiscount.EditValue = GetSalesPriceDiscountValue(itemsByIndividualDiscountIdentifiers);
			// A base sale price, and with it the price preview, only exists when all the
			// identifiers refer to one good. Otherwise salePriceBase stays null and the unit price
			// stays empty.
			if (IsEditingDiscountForSingleGood())
			{
				if (!nbxUnitPrice.IsCurrencySet)
				{
					// The currency comes from the good when LoadItem did not set one, for example
					// when the records' prices differed and no price was loaded.
					nbxUnitPrice.LoadCurrencyInfo(itemStore.LoadItem(individualDiscountsIdentifiers[0].GoodsItemGuid, "Goods"), false);
				}

				salePriceBase = itemStore.LoadItem(individualDiscountsIdentifiers[0].GoodsItemGuid, "Goods").GetDecimal("SalePrice", 0.0m).Value;
				// Without the discount option, the price box keeps the Price loaded from the
				// record.
				if (chkSetIndividualDiscount.Checked)
				{
					UpdateIndividualPrice();
				}
			}
		}

		protected override Icon GetWindowIcon()
		{
			return ResourceManager.Instance.GetIcon("PriceList");
		}

		/// <summary>
		/// Called with the dialog itself and then recursively with each child that has children.
		/// Every percent box and currency box found is bound to the item store, with this dialog as
		/// its container.
		/// </summary>
		private void InitializeControl(Control control)
		{
			// Starts disabled. OnCheckBoxesCheckedChanged enables it while the price option is
			// checked.
			nbxUnitPrice.Enabled = false;
			nbxAdditionalDiscount.Properties.NullText = StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "VARIOUS_VALUES");
			nbxSalesPriceDiscount.Properties.NullText = nbxAdditionalDiscount.Properties.NullText;
			foreach (Control control2 in control.Controls)
			{
				PriceListPercentBox priceListPercentBox = control2 as PriceListPercentBox;
				if (priceListPercentBox != null)
				{
					priceListPercentBox.InitializeOutlookControl(base.ItemStore, this, this);
					// Clears any designer text so that the box starts without a value.
					priceListPercentBox.Text = null;
				}
				IndividualPriceCurrencyBox individualPriceCurrencyBox = control2 as IndividualPriceCurrencyBox;
				if (individualPriceCurrencyBox != null)
				{
					individualPriceCurrencyBox.InitializeOutlookControl(base.ItemStore, this, this);
					individualPriceCurrencyBox.NullText = StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "VARIOUS_VALUES");
				}
				// Child controls are visited recursively, except in containers that ask for their
				// children to be skipped.
				if ((!(control2 is ISkipChildControls) || !((ISkipChildControls)control2).SkipChildControls) && control2.Controls.Count > 0)
				{
					InitializeControl(control2);
				}
			}
		}

		/// <summary>
		/// Works on a fresh set of records from GetIndividualDiscountItems, not on those read in
		/// the constructor. Stored records are reloaded and new ones are created again.
		/// </summary>
		private void SaveChanges(CurrencyExchangeRateHelper currencyHelper)
		{
			// When a fixed price is chosen but the field is empty, nothing is saved, so existing
			// records are not cleared by accident.
			if (chkSetIndividualPrice.Checked && nbxUnitPrice.EditValue == null)
			{
				return;
			}
			foreach (OutlookItem item in GetIndividualDiscountItems())
			{
				// Both values stay null when neither option is checked. A stored record is then
				// deleted, and a new record is skipped by IsItemChanged.
				decimal? price = null;
				decimal? discount = null;
				if (chkSetIndividualDiscount.Checked)
				{
					discount = nbxIndividualDiscount.NumericValue;
					// The price is recomputed for each record from that record's own good and
					// company, not taken from the dialog preview.
					price = GetCalculatedIndividualPrice(item);
				}
				else if (chkSetIndividualPrice.Checked)
				{
					// Discount stays null here, which stores the record as a fixed price.
					price = nbxUnitPrice.NumericValue;
				}
				// Records whose Discount and Price already equal the new values are not written.
				if (IsItemChanged(item, discount, price))
				{
					// When both values are null, neither option is checked, so the individual
					// discount is removed instead of being saved.
					if (price.HasValue || discount.HasValue)
					{
						SetItemsIndividualDiscountFields(currencyHelper, item, price, discount);
						base.ItemStore.SaveItem(item);
					}
					else
					{
						base.ItemStore.DeleteItemWithRelations(item.ItemGuid, item.FolderName);
					}
				}
			}
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// The title is set from a resource string each time the form loads.
			base.Text = StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "INDIVIDUAL_DISCOUNT");
		}

		private void OnIndividualDiscountDialogFormClosing(object sender, FormClosingEventArgs e)
		{
			// Any other result closes the dialog without saving.
			if (base.DialogResult == DialogResult.OK)
			{
				// Saving runs inside the currency-conversion error handler, which gets the
				// FormClosingEventArgs and can therefore act on the closing of the dialog when a
				// conversion fails.
				new CurrencyConvertErrorHelper(this, base.ItemStore).NotifyOnError(e, delegate(CurrencyExchangeRateHelper currencyHelper)
				{
					// The wait cursor is shown while SaveChanges runs through all the records.
					Design.DisplayWaitCursor(delegate
					{
						SaveChanges(currencyHelper);
					});
				});
			}
		}

		/// <summary>
		/// Each price box is enabled to match its own check box before the check boxes are made to
		/// exclude each other.
		/// </summary>
		private void OnCheckBoxesCheckedChanged(object sender, EventArgs e)
		{
			nbxIndividualDiscount.Enabled = chkSetIndividualDiscount.Checked;
			nbxUnitPrice.Enabled = chkSetIndividualPrice.Checked;
			CheckEdit checkEdit = (CheckEdit)sender;
			// The two check boxes exclude each other. Checking one clears the other, and that
			// raises this handler again for the other box.
			CheckEdit checkEdit2 = ((checkEdit == chkSetIndividualDiscount) ? chkSetIndividualPrice : chkSetIndividualDiscount);
			// Unchecking a box never checks the other one, so both can end up unchecked.
			if (checkEdit.Checked && checkEdit2.Checked)
			{
				checkEdit2.Checked = false;
			}
			// Runs for every change, including the second call raised by unchecking the other box.
			DisplayCalculatedIndividualPrice();
		}

		private void OnIndividualDiscountEditValueChanged(object sender, EventArgs e)
		{
			// Raised when the discount box's value changes, whether the user types or the
			// constructor loads a value.
			UpdateIndividualPrice();
		}

		/// <summary>
		/// Returns a new array on every call, so reading DataItem also loads from the store again.
		/// </summary>
		private OutlookItem[] GetIndividualDiscountItems()
		{
			List<OutlookItem> list = new List<OutlookItem>();
			IndividualDiscount[] array = individualDiscountsIdentifiers;
			foreach (IndividualDiscount individualDiscount in array)
			{
				// Identifiers that have an ItemGuid are loaded from the store, and a missing
				// record is skipped. The others produce a new unsaved record, so the result can be
				// shorter than the identifiers.
				if (individualDiscount.ItemGuid.HasValue)
				{
					// The record is looked up in the IndividualDiscounts folder by its ItemGuid.
					OutlookItem outlookItem = base.ItemStore.LoadItem(individualDiscount.ItemGuid.Value, "IndividualDiscounts");
					if (outlookItem != null)
					{
						list.Add(outlookItem);
					}
				}
				else
				{
					// No ItemGuid means there is no stored record yet for this company and good.
					list.Add(CreateIndividualDiscountItem(individualDiscount.CompanyGuid, individualDiscount.GoodsItemGuid));
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// The record is created in memory and is only written when SaveChanges calls SaveItem on
		/// it.
		/// </summary>
		private OutlookItem CreateIndividualDiscountItem(Guid companiesItemGuid, Guid goodsItemGuid)
		{
			OutlookItem outlookItem = new OutlookItem("IndividualDiscounts");
			Guid userGuid = base.ItemStore.UserGuid;
			// The same user is set as both creator and last changer.
			ItemManager.SetCreatedItemCompulsoryFields(outlookItem, userGuid);
			ItemManager.SetChangedItemCompulsoryFields(outlookItem, userGuid);
			OutlookItem outlookItem2 = base.ItemStore.LoadItem(goodsItemGuid, "Goods");
			// Copies the good's SalePrice without a default, so it can be null.
			outlookItem.SetDecimal("Price", outlookItem2.GetDecimal("SalePrice"));
			// A new record starts with a zero discount and the good's sale price and currency. The
			// default-currency price is left empty until it is saved.
			outlookItem.SetDecimal("Discount", 0m);
			outlookItem.SetGuid("Companies_INDIVIDUALDISCOUNT", companiesItemGuid);
			outlookItem.SetGuid("Goods_INDIVIDUALDISCOUNT", goodsItemGuid);
			// The price list group is cleared, so the record is tied to no price list group.
			outlookItem.SetGuid("PriceListGroupGUID", (Guid?)null);
			outlookItem.SetGuid("CurrencyEn", outlookItem2.GetGuid("SaleCurrencyEn"));
			outlookItem.SetFieldValue("PriceDefaultCurrency", typeof(decimal), null);
			// Uses local time, like SetItemsIndividualDiscountFields.
			outlookItem.SetDateTime("PriceChanged", DateTime.Now);
			return outlookItem;
		}

		/// <summary>
		/// Sets the fields in memory only; the caller saves the record. The record must have
		/// CurrencyEn, because its Value is read.
		/// </summary>
		private void SetItemsIndividualDiscountFields(CurrencyExchangeRateHelper currencyHelper, OutlookItem item, decimal? Price, decimal? Discount)
		{
			DateTime dateTime = DateTime.Now;
			// Price is converted to the default currency at the time of saving. The same timestamp
			// is written to PriceChanged, so the two values stay consistent.
			decimal? value = currencyHelper.ConvertToDefaultCurrency(Price, item.GetGuid("CurrencyEn").Value, dateTime);
			// A null Discount is stored as null, which marks a record that has a fixed price.
			item.SetFieldValue("Discount", typeof(decimal), Discount.HasValue ? Discount : null);
			// Price is stored as given, and may be null.
			item.SetFieldValue("Price", typeof(decimal), Price);
			item.SetFieldValue("PriceChanged", typeof(DateTime), dateTime);
			item.SetFieldValue("PriceDefaultCurrency", typeof(decimal), value);
		}

		/// <summary>
		/// Lets a discount change refresh the preview even when the discount option is not checked.
		/// </summary>
		private void UpdateIndividualPrice()
		{
			// The preview is refreshed when a discount is entered, or while the discount option is
			// checked.
			if (!(nbxIndividualDiscount.EditValue == null) || chkSetIndividualDiscount.Checked)
			{
				DisplayCalculatedIndividualPrice();
			}
		}

		/// <summary>
		/// The preview always goes through GetDiscount, so it follows whichever option is checked.
		/// </summary>
		private void DisplayCalculatedIndividualPrice()
		{
			// The preview is cleared when the identifiers name several goods or when no discount
			// can be worked out.
			if (!salePriceBase.HasValue || !GetDiscount().HasValue)
			{
				nbxUnitPrice.EditValue = null;
			}
			else
			{
				// Preview of the unit price, shown only when every identifier names the same good.
				// For example, a base of 100 and a discount of 0.2 give 80.
				nbxUnitPrice.EditValue = salePriceBase * (1m - GetDiscount());
			}
		}

		/// <summary>
		/// Returns a fraction. The individual discount is used while its option is checked;
		/// otherwise the two company-level values are summed.
		/// </summary>
		private decimal? GetDiscount()
		{
			if (chkSetIndividualDiscount.Checked)
			{
				if (nbxIndividualDiscount.EditValue == null)
				{
					return null;
				}
				return nbxIndividualDiscount.NumericValue;
			}
			// These two boxes are null when the companies disagree, for example on the additional
			// discount.
			if (nbxAdditionalDiscount.EditValue == null || nbxSalesPriceDiscount.EditValue == null)
			{
				return null;
			}
			// When no individual discount is chosen, the price-level discount and the additional
			// discount are added together, not compounded. If either one varies across the
			// selected companies, the result is null.
			return nbxAdditionalDiscount.NumericValue + nbxSalesPriceDiscount.NumericValue;
		}

		/// <summary>
		/// When called with one company, the value is returned as stored and may be null, so
		/// defaultValue is not used.
		/// </summary>
		private decimal? GetAdditionalDiscountValue(OutlookItem[] companiesItems, decimal? defaultValue = null)
		{
			// A single company is taken as it is. With several companies, the value is used only
			// when all of them agree, and defaultValue otherwise.
			if (companiesItems.Length == 1 || OutlookItemUtility.HaveAllOutlookItemsSameValueInField(companiesItems, "AdditionalDiscount"))
			{
				return companiesItems[0].GetDecimal("AdditionalDiscount");
			}
			return defaultValue;
		}

		/// <summary>
		/// For example, levels of 0.10, 0.10 and 0.20 return defaultValue, which is null in the
		/// constructor call.
		/// </summary>
		private decimal? GetSalesPriceDiscountValue(OutlookItem[] companiesItems, decimal? defaultValue = null)
		{
			// A company without a sale price level, or whose level cannot be found, counts as a
			// discount of 0.
			decimal salesPriceDiscountValue = GetSalesPriceDiscountValue(companiesItems[0]);
			if (companiesItems.Length == 1)
			{
				return salesPriceDiscountValue;
			}
			for (int i = 1; i < companiesItems.Length; i++)
			{
				if (GetSalesPriceDiscountValue(companiesItems[i]) != salesPriceDiscountValue)
				{
					return defaultValue;
				}
			}
			return salesPriceDiscountValue;
		}

		/// <summary>
		/// Looks up the company's price level through SalePriceGUID in the SalePrices folder. A
		/// level with no Discount also counts as 0.
		/// </summary>
		private decimal GetSalesPriceDiscountValue(OutlookItem companiesItem)
		{
			Guid? guid = companiesItem.GetGuid("SalePriceGUID");
			if (!guid.HasValue)
			{
				return decimal.Zero;
			}
			OutlookItem outlookItem = base.ItemStore.LoadItem(guid.Value, "SalePrices");
			if (outlookItem == null)
			{
				return decimal.Zero;
			}
			return outlookItem.GetDecimal("Discount", 0m).Value;
		}

		/// <summary>
		/// The good is found through the record's Goods_INDIVIDUALDISCOUNT field. A good without a
		/// SalePrice counts as 0.
		/// </summary>
		private decimal GetGoodsSalePrice(OutlookItem individualDiscountsItem)
		{
			Guid guid = individualDiscountsItem.GetGuid("Goods_INDIVIDUALDISCOUNT").Value;
			return base.ItemStore.LoadItem(guid, "Goods").GetDecimal("SalePrice", 0m).Value;
		}

		/// <summary>
		/// Works on one record. It uses that record's company and good, not the dialog's shared
		/// base price.
		/// </summary>
		private decimal? GetCalculatedIndividualPrice(OutlookItem individualDiscountsItem)
		{
			OutlookItem[] companies = new OutlookItem[1]
			{
				base.ItemStore.LoadItem(individualDiscountsItem.GetGuid("Companies_INDIVIDUALDISCOUNT").Value, "Companies")
			};
			decimal goodsSalePrice = GetGoodsSalePrice(individualDiscountsItem);
			// The branch is chosen by whether the discount box has a value, not by the state of
			// the check box.
			if (nbxIndividualDiscount.EditValue != null)
			{
				// Price for a percentage discount: sale price × (1 − discount). With a SalePrice
				// of 200 and a discount of 0.15, the result is 200 × 0.85 = 170.
				return goodsSalePrice * (decimal.One - nbxIndividualDiscount.NumericValue);
			}
			// The array holds one company, so a stored null AdditionalDiscount is returned as
			// null, and the ?? operator turns it into 0.
			decimal additionalDiscount = GetAdditionalDiscountValue(companies, 0m) ?? 0m;
			// Cannot be null here: with one company, the single-company value is returned, and
			// that value is never null.
			decimal salesPriceDiscount = GetSalesPriceDiscountValue(companies, 0m).Value;
			// Without an individual discount, both the company's additional discount and its
			// price-level discount are subtracted from 1. With 0.05 and 0.10, a sale price of 200
			// gives 200 × 0.85 = 170. Missing values count as 0.
			return goodsSalePrice * (decimal.One - additionalDiscount - salesPriceDiscount);
		}

		/// <summary>
		/// Finds the identifier for the record's company and good. If several identifiers match,
		/// the last one decides whether the record counts as stored.
		/// </summary>
		private bool IsItemChanged(OutlookItem item, decimal? individualDiscount, decimal? individualPrice)
		{
			bool isStoredRecord = false;
			IndividualDiscount[] array = individualDiscountsIdentifiers;
			foreach (IndividualDiscount identifier in array)
			{
				if (!(identifier.CompanyGuid == item.GetGuid("Companies_INDIVIDUALDISCOUNT")))
				{
					continue;
				}
				Guid goodsItemGuid = identifier.GoodsItemGuid;
				Guid? guid = item.GetGuid("Goods_INDIVIDUALDISCOUNT");
				if (goodsItemGuid == guid)
				{
					// True only when the matching identifier points to a record that is already
					// stored. Identifiers without an ItemGuid are new records built in memory.
					isStoredRecord = identifier.ItemGuid.HasValue;
				}
			}
			// An existing record counts as changed only when its Discount or its Price differs
			// from the new values. Equal values in both fields return false, and then nothing is
			// saved.
			if (isStoredRecord)
			{
				decimal? storedValue = item["Discount"] as decimal?;
				decimal? newValue = individualDiscount;
				// Equal only when both are null, or both have the same value. A null stored
				// Discount and a new value of 0 count as different.
				if (storedValue.GetValueOrDefault() == newValue.GetValueOrDefault() && storedValue.HasValue == newValue.HasValue)
				{
					storedValue = item["Price"] as decimal?;
					newValue = individualPrice;
					if (storedValue.GetValueOrDefault() == newValue.GetValueOrDefault() && storedValue.HasValue == newValue.HasValue)
					{
						return false;
					}
				}
			}
			else if (!individualDiscount.HasValue && !individualPrice.HasValue)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// True for a single identifier. Otherwise, every GoodsItemGuid is compared with the first
		/// one.
		/// </summary>
		private bool IsEditingDiscountForSingleGood()
		{
			Guid goodsItemGuid = individualDiscountsIdentifiers[0].GoodsItemGuid;
			for (int i = 1; i < individualDiscountsIdentifiers.Length; i++)
			{
				if (individualDiscountsIdentifiers[i].GoodsItemGuid != goodsItemGuid)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns null for every control, so the dialog has no layout items.
		/// </summary>
		public LayoutControlItem GetLayoutControlItem(Control control)
		{
			return null;
		}

		public object GetControlValue(string field)
		{
			throw new NotSupportedException();
		}

		public void SetControlValue(string field, object value, bool preventValueChanged)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Disposes the designer component container, if there is one, before the base form is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The label and button texts are resource keys, and their Translate property holds the
		/// same key. chkSetIndividualDiscount starts checked because its EditValue is set before
		/// its handler is attached. The OK button's DialogResult is what lets the FormClosing
		/// handler save.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
			this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
			this.lblSalesPriceDiscount = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
			this.lblAdditionalDiscount = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
			this.lblIndividualDiscount = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
			this.lblUnitPrice = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
			this.chkSetIndividualPrice = new DevExpress.XtraEditors.CheckEdit();
			this.chkSetIndividualDiscount = new DevExpress.XtraEditors.CheckEdit();
			this.nbxSalesPriceDiscount = new SoldaTia.Controls.PriceListPercentBox();
			this.nbxUnitPrice = new SoldaTia.Controls.IndividualPriceCurrencyBox();
			this.nbxIndividualDiscount = new SoldaTia.Controls.PriceListPercentBox();
			this.nbxAdditionalDiscount = new SoldaTia.Controls.PriceListPercentBox();
			((System.ComponentModel.ISupportInitialize)(this.chkSetIndividualPrice.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSetIndividualDiscount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nbxSalesPriceDiscount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nbxIndividualDiscount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nbxAdditionalDiscount.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(186, 129);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "INDIVIDUAL_DISCOUNT_DIALOG_OK";
			this.btnOk.Translate = "INDIVIDUAL_DISCOUNT_DIALOG_OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(267, 129);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "INDIVIDUAL_DISCOUNT_DIALOG_CANCEL";
			this.btnCancel.Translate = "INDIVIDUAL_DISCOUNT_DIALOG_CANCEL";
			// 
			// lblSalesPriceDiscount
			// 
			this.lblSalesPriceDiscount.Appearance.Options.UseTextOptions = true;
			this.lblSalesPriceDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblSalesPriceDiscount.AutoEllipsis = true;
			this.lblSalesPriceDiscount.Location = new System.Drawing.Point(12, 15);
			this.lblSalesPriceDiscount.Name = "lblSalesPriceDiscount";
			this.lblSalesPriceDiscount.Size = new System.Drawing.Size(290, 13);
			this.lblSalesPriceDiscount.TabIndex = 2;
			this.lblSalesPriceDiscount.Text = "INDIVIDUAL_DISCOUNT_DIALOG_SALES_PRICE_DISCOUNT";
			this.lblSalesPriceDiscount.Translate = "INDIVIDUAL_DISCOUNT_DIALOG_SALES_PRICE_DISCOUNT";
			// 
			// lblAdditionalDiscount
			// 
			this.lblAdditionalDiscount.Appearance.Options.UseTextOptions = true;
			this.lblAdditionalDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblAdditionalDiscount.AutoEllipsis = true;
			this.lblAdditionalDiscount.Location = new System.Drawing.Point(12, 41);
			this.lblAdditionalDiscount.Name = "lblAdditionalDiscount";
			this.lblAdditionalDiscount.Size = new System.Drawing.Size(286, 13);
			this.lblAdditionalDiscount.TabIndex = 3;
			this.lblAdditionalDiscount.Text = "INDIVIDUAL_DISCOUNT_DIALOG_ADDITIONAL_DISCOUNT";
			this.lblAdditionalDiscount.Translate = "INDIVIDUAL_DISCOUNT_DIALOG_ADDITIONAL_DISCOUNT";
			// 
			// lblIndividualDiscount
			// 
			this.lblIndividualDiscount.Appearance.Options.UseTextOptions = true;
			this.lblIndividualDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblIndividualDiscount.AutoEllipsis = true;
			this.lblIndividualDiscount.Location = new System.Drawing.Point(12, 67);
			this.lblIndividualDiscount.Name = "lblIndividualDiscount";
			this.lblIndividualDiscount.Size = new System.Drawing.Size(282, 13);
			this.lblIndividualDiscount.TabIndex = 4;
			this.lblIndividualDiscount.Text = "INDIVIDUAL_DISCOUNT_DIALOG_INDIVIDUAL_DISCOUNT";
			this.lblIndividualDiscount.Translate = "INDIVIDUAL_DISCOUNT_DIALOG_INDIVIDUAL_DISCOUNT";
			// 
			// lblUnitPrice
			// 
			this.lblUnitPrice.Appearance.Options.UseTextOptions = true;
			this.lblUnitPrice.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblUnitPrice.AutoEllipsis = true;
			this.lblUnitPrice.Location = new System.Drawing.Point(12, 93);
			this.lblUnitPrice.Name = "lblUnitPrice";
			this.lblUnitPrice.Size = new System.Drawing.Size(226, 13);
			this.lblUnitPrice.TabIndex = 5;
			this.lblUnitPrice.Text = "INDIVIDUAL_DISCOUNT_DIALOG_UNIT_PRICE";
			this.lblUnitPrice.Translate = "INDIVIDUAL_DISCOUNT_DIALOG_UNIT_PRICE";
			// 
			// chkSetIndividualPrice
			// 
			this.chkSetIndividualPrice.Location = new System.Drawing.Point(144, 90);
			this.chkSetIndividualPrice.Name = "chkSetIndividualPrice";
			this.chkSetIndividualPrice.Properties.AllowFocused = false;
			this.chkSetIndividualPrice.Properties.Caption = "";
			this.chkSetIndividualPrice.Size = new System.Drawing.Size(19, 19);
			this.chkSetIndividualPrice.TabIndex = 10;
			this.chkSetIndividualPrice.CheckedChanged += new System.EventHandler(this.OnCheckBoxesCheckedChanged);
			// 
			// chkSetIndividualDiscount
			// 
			this.chkSetIndividualDiscount.EditValue = true;
			this.chkSetIndividualDiscount.Location = new System.Drawing.Point(144, 64);
			this.chkSetIndividualDiscount.Name = "chkSetIndividualDiscount";
			this.chkSetIndividualDiscount.Properties.AllowFocused = false;
			this.chkSetIndividualDiscount.Properties.Caption = "";
			this.chkSetIndividualDiscount.Size = new System.Drawing.Size(19, 19);
			this.chkSetIndividualDiscount.TabIndex = 8;
			this.chkSetIndividualDiscount.CheckedChanged += new System.EventHandler(this.OnCheckBoxesCheckedChanged);
			// 
			// nbxSalesPriceDiscount
			// 
			this.nbxSalesPriceDiscount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.nbxSalesPriceDiscount.Enabled = false;
			this.nbxSalesPriceDiscount.Field = null;
			this.nbxSalesPriceDiscount.Location = new System.Drawing.Point(144, 12);
			this.nbxSalesPriceDiscount.MinimumSize = new System.Drawing.Size(60, 20);
			this.nbxSalesPriceDiscount.Name = "nbxSalesPriceDiscount";
			this.nbxSalesPriceDiscount.Properties.Appearance.Options.UseTextOptions = true;
			this.nbxSalesPriceDiscount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.nbxSalesPriceDiscount.Properties.Mask.EditMask = "###,##0.0# %";
			this.nbxSalesPriceDiscount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.nbxSalesPriceDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.nbxSalesPriceDiscount.Size = new System.Drawing.Size(198, 20);
			this.nbxSalesPriceDiscount.TabIndex = 6;
			this.nbxSalesPriceDiscount.ValidatorType = ValidatorTypes.Percent;
			// 
			// nbxUnitPrice
			// 
			this.nbxUnitPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.nbxUnitPrice.Appearance.Options.UseTextOptions = true;
			this.nbxUnitPrice.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.nbxUnitPrice.DisplayCurrencyEnum = false;
			this.nbxUnitPrice.Field = "Price";
			this.nbxUnitPrice.CurrencyField = "SaleCurrencyEn";
			this.nbxUnitPrice.Location = new System.Drawing.Point(163, 90);
			this.nbxUnitPrice.Margin = new System.Windows.Forms.Padding(0);
			this.nbxUnitPrice.Name = "nbxUnitPrice";
			this.nbxUnitPrice.Size = new System.Drawing.Size(179, 20);
			this.nbxUnitPrice.TabIndex = 11;
			this.nbxUnitPrice.TrackDateChanged = false;
			// 
			// nbxIndividualDiscount
			// 
			this.nbxIndividualDiscount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.nbxIndividualDiscount.Field = "Discount";
			this.nbxIndividualDiscount.Location = new System.Drawing.Point(163, 64);
			this.nbxIndividualDiscount.MinimumSize = new System.Drawing.Size(60, 20);
			this.nbxIndividualDiscount.Name = "nbxIndividualDiscount";
			this.nbxIndividualDiscount.Properties.Appearance.Options.UseTextOptions = true;
			this.nbxIndividualDiscount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.nbxIndividualDiscount.Properties.Mask.EditMask = "###,##0.0# %";
			this.nbxIndividualDiscount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.nbxIndividualDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.nbxIndividualDiscount.Size = new System.Drawing.Size(179, 20);
			this.nbxIndividualDiscount.TabIndex = 9;
			this.nbxIndividualDiscount.ValidatorType = ValidatorTypes.Percent;
			this.nbxIndividualDiscount.EditValueChanged += new System.EventHandler(this.OnIndividualDiscountEditValueChanged);
			// 
			// nbxAdditionalDiscount
			// 
			this.nbxAdditionalDiscount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.nbxAdditionalDiscount.Enabled = false;
			this.nbxAdditionalDiscount.Field = null;
			this.nbxAdditionalDiscount.Location = new System.Drawing.Point(144, 38);
			this.nbxAdditionalDiscount.MinimumSize = new System.Drawing.Size(60, 20);
			this.nbxAdditionalDiscount.Name = "nbxAdditionalDiscount";
			this.nbxAdditionalDiscount.Properties.Appearance.Options.UseTextOptions = true;
			this.nbxAdditionalDiscount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.nbxAdditionalDiscount.Properties.Mask.EditMask = "###,##0.0# %";
			this.nbxAdditionalDiscount.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.nbxAdditionalDiscount.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.nbxAdditionalDiscount.Size = new System.Drawing.Size(198, 20);
			this.nbxAdditionalDiscount.TabIndex = 7;
			this.nbxAdditionalDiscount.ValidatorType = ValidatorTypes.Percent;
			// 
			// IndividualDiscountDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(354, 164);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.nbxSalesPriceDiscount);
			this.Controls.Add(this.nbxUnitPrice);
			this.Controls.Add(this.nbxIndividualDiscount);
			this.Controls.Add(this.nbxAdditionalDiscount);
			this.Controls.Add(this.chkSetIndividualPrice);
			this.Controls.Add(this.chkSetIndividualDiscount);
			this.Controls.Add(this.lblAdditionalDiscount);
			this.Controls.Add(this.lblIndividualDiscount);
			this.Controls.Add(this.lblUnitPrice);
			this.Controls.Add(this.lblSalesPriceDiscount);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IndividualDiscountDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnIndividualDiscountDialogFormClosing);
			this.Load += new System.EventHandler(this.OnLoad);
			((System.ComponentModel.ISupportInitialize)(this.chkSetIndividualPrice.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSetIndividualDiscount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nbxSalesPriceDiscount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nbxIndividualDiscount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nbxAdditionalDiscount.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
