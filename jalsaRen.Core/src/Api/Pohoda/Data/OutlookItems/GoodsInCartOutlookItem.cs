/*
 * Keeps a goods line of a Pohoda cart in step with its source row and with the related records in
 * the item store. Incoming values pass through SetFieldValue, which converts Discount, VAT rate
 * and Code and recomputes the purchase total, unless processing is suspended or the data is a
 * Pohoda import. Before the save, the item must find its cart or the save reports failure, and an
 * existing item's Discount is recalculated from the stored list price. After the save, it links
 * the matching goods record and runs the price stored procedure for the cart. The same procedure
 * runs for every project whose relation was removed during processing, which
 * OnRemoveRelationToItem collects in a shared list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core;
using jalsaRen.Core.Api.Pohoda.Enumerations;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
	class GoodsInCartOutlookItem : SynchronizationOulookItemBase
	{
		#region Constants

		private const string CODE_FIELD_NAME = "Code";
		private const string HIERARCHY_IN_SET_FIELD_NAME = "HierarchyInSet";
		private const string LIST_PRICE_FIELD_NAME = "ListPrice";
		private const string PURCHASE_PRICE_FIELD_NAME = "PurchasePrice";
		private const string PURCHASE_PRICE_TOTAL_FIELD_NAME = "PurchasePriceTotal";
		private const string DISCOUNT_FIELD_NAME = "Discount";
		private const string QUANTITY_FIELD_NAME = "Quantity";
		private const string PROJECT_RELATION_FIELD_NAME = "Project";
		/// <summary>
		/// These two names are columns read from the source row (SourceData), not item fields: the
		/// parent cart's Pohoda id and the stock item's Pohoda id.
		/// </summary>
		private const string POHODA_PARENT_OBJECT_ID_FIELD_NAME = "RefAg";
		private const string POHODA_STOCK_ITEM_ID_FIELD_NAME = "RefSKz0";
		private const string VAT_RATE_FIELD_NAME = "VATRate";
		#endregion

		#region Private fields

		/// <summary>
		/// List of projects when this item is staying and we have to recalculate ProjectRecalculateFlag col,
		/// last project recalculation was in past and if the item is deleted we have to recalculate project again.
		/// </summary>
		private List<ItemIdentificator> projectsToBeRecalculated = new List<ItemIdentificator>();

		/// <summary>
		/// Contains synchronization fields used specifically for this module
		/// </summary>
		private Dictionary<string, ISynchronizationField> synchronizationFields;

		#endregion

		#region Constructors

		/// <summary>
		/// Every constructor passes "GoodsInCart" to the base as the folder name; they differ only
		/// in whether an item GUID and a source row are given.
		/// </summary>
		public GoodsInCartOutlookItem(IClientVersionAwareItemStore itemStore,
			EnumerationsManager enumerationsManager,
			Guid itemGuid,
			PohodaLocalization pohodaLocalization,
			DataRow sourceData)
			: base(itemStore, enumerationsManager, itemGuid, "GoodsInCart", pohodaLocalization, sourceData)
		{
		}

		public GoodsInCartOutlookItem(IClientVersionAwareItemStore itemStore,
			EnumerationsManager enumerationsManager,
			PohodaLocalization pohodaLocalization,
			DataRow sourceData)
			: base(itemStore, enumerationsManager, "GoodsInCart", pohodaLocalization, sourceData)
		{
		}

		public GoodsInCartOutlookItem(IClientVersionAwareItemStore itemStore)
			: base(itemStore, "GoodsInCart")
		{
		}

		#endregion

		public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
		{
			// Built on first access and cached, so every later call returns the same dictionary
			// instance.
			get { return synchronizationFields ?? (synchronizationFields = CreateSynchronizationFields()); }
		}

		private Dictionary<string, ISynchronizationField> CreateSynchronizationFields()
		{
			// Both currency fields throw when Pohoda sends a currency not in the Currency
			// enumeration, while an unknown unit is added to Units; all three map by the entry's
			// text value.
			return new Dictionary<string, ISynchronizationField>
			       	{
			       		{PROJECT_RELATION_FIELD_NAME, new ProjectRelationField(ProjectsOutlookItem.GetCisloZakMappedField(itemStore))},
			       		{"PurchaseCurrencyEn",new EnumerationField("PurchaseCurrencyEn", "Currency", 
			       			EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.ThrowException)},
			       		{"SaleCurrencyEn", new EnumerationField("SaleCurrencyEn", "Currency", 
			       			EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.ThrowException)},
			       		{"UnitEn", new EnumerationField("UnitEn", "Units", 
			       			EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue)},
			       		{VAT_RATE_FIELD_NAME, new VatRateSynchronizationField(VAT_RATE_FIELD_NAME)}
			       	};
		}

		protected override void OnRemoveRelationToItem(RelationField relationField, ItemIdentificator relatedItemIdentificator)
		{
			base.OnRemoveRelationToItem(relationField, relatedItemIdentificator);

			// Only PROJECT relations are tracked; the base handling above runs for every relation
			// type.
			if (relationField.RelationType != "PROJECT")
			{
				return;
			}

			// Duplicates are skipped so that each project is recalculated only once after the
			// save.
			if (projectsToBeRecalculated.Contains(relatedItemIdentificator))
			{
				return;
			}

			projectsToBeRecalculated.Add(relatedItemIdentificator);
		}

		/// <summary>
		/// The cart relation is checked first, so a row whose cart is not in the store returns
		/// false before Discount or the base logic runs.
		/// </summary>
		internal override bool OnBeforeSaveChangesToItemStore()
		{
			//If new cart relation cannot be created exit synchronization nad return false as processing failed.
			if(!CreateGoodsInCartRelation())
			{
				return false;
			}


			//Editing non new Item, discount fiels depends on ListPrice field.
			if (!IsNewItem)
			{
				//For Discount field syncronizagtion we need to use ListPrice itemstore value. Remove this field's value from syncronisation to make sure it's value is not being overwriten.
				RemoveField(LIST_PRICE_FIELD_NAME);

				// The stored item is needed because ListPrice was just removed from this sync and
				// the discount must use the list price already in the store; a missing item
				// throws.
				OutlookItem itemFromStore = itemStore.LoadItem(ItemGuid, FolderName);
				if (itemFromStore == null)
				{
					throw new InvalidOperationException(string.Format("Item with id '{0}' cannot be loaded from folder '{1}'", ItemGuid, FolderName));
				}

				// A missing list price counts as 0.
				decimal listPrice = itemFromStore.GetDecimal(LIST_PRICE_FIELD_NAME, 0).Value;
				// For a zero list price, Discount is set to that 0 through the base setter, which
				// skips this class's percent-to-fraction conversion.
				if (listPrice == decimal.Zero)
				{
					//If SalePriceExluedingVat has been changed we need to recalculate Discount field by hand to make sure Discount field is in synch with Pohoda's data.
					base.SetFieldValue(DISCOUNT_FIELD_NAME, null, listPrice);		//As Pohoda when setting discount with ListPrice = 0  going to set Discount = 0, we will set this without any calculations.
				}
				else
				{
					decimal salePriceExcludingVAT = this.GetDecimal("SalePriceExcludingVAT", 0).Value;
					// Discount is stored as a fraction: list price 200 and sale price 150 give 1 -
					// 0.75 = 0.25, rounded to 4 decimals.
					SetFieldValueWithoutProcessing(DISCOUNT_FIELD_NAME, null, Math.Round(decimal.One - (salePriceExcludingVAT/listPrice), 4));
				}
			}

			// The base runs last so that it sees the Discount value set above.
			return base.OnBeforeSaveChangesToItemStore();
		}

		protected override void OnAfterSaveChangesToItemStore()
		{
			// Goods linking runs before the price recalculation, and both run only after the item
			// has been saved.
			CreateGoodsInfoRelations();
			RecalculateProjectPrices();
		}

		private void CreateGoodsInfoRelations()
		{
			// A missing stock reference reads as 0, and then no goods relation is touched.
			int stockId = SourceData.GetInteger(POHODA_STOCK_ITEM_ID_FIELD_NAME, 0).Value;
			string pohodaAU = this.GetString("Server_PohodaAccountingUnit");
			//Check if we have stock reference, if so prepare relationship.
			if (stockId != 0)
			{
				//GOODSIDInPohody is not guid.
				string searchCondition = "Server_PohodaAccountingUnit = @AccountingUnit AND Server_PohodaId = @PohodaId";
				DbQueryParameter[] parameters = new DbQueryParameter[2];
				parameters[0] = new DbQueryParameter("@AccountingUnit", pohodaAU);
				parameters[1] = new DbQueryParameter("@PohodaId", stockId);
				// Goods are matched by accounting unit and Pohoda id; the parameters keep the
				// values out of the condition text.
				ItemVersion[] goodsToBeRelated = itemStore.SearchItemsIdentifiers(searchCondition, "Goods", parameters);

				if (goodsToBeRelated.IsEmpty())
				{
					return;
				}
				// With several matches, only the first is related.
				ItemVersion itemToBeRelated = goodsToBeRelated.First();

				//Check if relation is present
				if (itemStore.IsRelationPresent(ItemGuid, itemToBeRelated.ItemGuid,
					"GOODSINFO", false))
				{
					// If the relation to this goods item already exists, old relations are left
					// alone.
					return;
				}

				//Remove old relations
				OutlookItem[] oldRelations = relationsManager.GetRelationItems(ItemGuid, "GOODSINFO");
				// Other GOODSINFO relations are removed first, so the item ends with a single
				// goods link; Distinct removes a relation shared by several returned items only
				// once.
				if (!oldRelations.IsEmpty())
				{
					foreach (Guid? relationGuid in oldRelations.Select(x => x.GetGuid("RelationDataGUID")).Distinct())
					{
						relationsManager.RemoveRelation(relationGuid.Value);
					}
				}

				//Create relation.
				Relation goodsInfoRelation = new Relation(ItemGuid, itemToBeRelated.ItemGuid, FolderName, itemToBeRelated.FolderName,
					itemStore.UserGuid, "GOODSINFO");
				// The relation runs from this item to the goods item and is saved for the store's
				// current user.
				goodsInfoRelation.SaveRelation(itemStore);
			}
		}

		private void RecalculateProjectPrices()
		{
			// The cart is looked up again from the source row; a null parent reference throws
			// there.
			ItemIdentificator cartItemIdentificator = this.GetCartItemIdentificator();
			if (cartItemIdentificator == null)
			{
				return;
			}

			// The cart's GUID goes in the first argument position.
			itemStore.ExecuteScalar("jalsaRenSP_CalculateProjectsPrices", cartItemIdentificator.ItemGuid);

			//Once sync was done recalculate project prices, that's why server moved recalculation from module to db.
			if(projectsToBeRecalculated.IsEmpty())
			{
				return;
			}
		
			// The GUID position differs by folder: fourth for Projects and third for Leads, with
			// nulls before it; items from any other folder are skipped.
			foreach (ItemIdentificator projectIdentificator in projectsToBeRecalculated)
			{
				if (projectIdentificator.FolderName == "Projects")
				{
					itemStore.ExecuteScalar("jalsaRenSP_CalculateProjectsPrices", null, null, null, projectIdentificator.ItemGuid);
				}
				else if (projectIdentificator.FolderName == "Leads")
				{
					itemStore.ExecuteScalar("jalsaRenSP_CalculateProjectsPrices", null, null, projectIdentificator.ItemGuid);
				}
			}
		}

		/// <summary>
		/// The date is read from the source row's date column for its document type; a null or
		/// unknown SourceType throws.
		/// </summary>
		protected override DateTime? GetPriceChangedDate(string fieldName)
		{
			string sourceType = SourceData.GetString("SourceType", null);
			switch (sourceType)
			{
				case "Invoice":
					return SourceData.GetDateTime("FA.Datum");
				case "Order":
					return SourceData.GetDateTime("OBJ.Datum");
				case "Proposal":
					return SourceData.GetDateTime("NAB.Datum");
				case "SalesVouchers":
					return SourceData.GetDateTime("PH.Datum");
				default:
					throw GetUnknownPohodaCartTypeException(sourceType);
			}
		}

		protected override Guid? GetParentCurrency()
		{
			return null;
		}

		/// <summary>
		/// A change to PurchasePriceTotal alone marks the item as changed, even when the base check
		/// over the mapping items finds none.
		/// </summary>
		protected override bool IsChanged(MappingItem[] mappingItems)
		{
			if (IsChanged(PURCHASE_PRICE_TOTAL_FIELD_NAME, null))
			{
				return true;
			}

			return base.IsChanged(mappingItems);
		}

		public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
		{
			// In both modes every field goes straight to the base with no conversion, so imported
			// values are stored as given.
			if (suspendSynchronizationFieldsProcessing || importFromPohoda)
			{
				base.SetFieldValue(fieldName, itemType, itemValue);
				return;
			}

			switch (fieldName)
			{
				// For an existing item the Code value is dropped entirely and HierarchyInSet is
				// left alone; for a new item it is copied to HierarchyInSet, and Code itself is
				// then written by the base call below.
				case CODE_FIELD_NAME:
					if(!IsNewItem)
					{
						return; // avoid synchronization for existing items
					}
					base.SetFieldValue(HIERARCHY_IN_SET_FIELD_NAME, itemType, itemValue);
					break;
				case DISCOUNT_FIELD_NAME:
					// A null discount skips the conversion and is written as null by the base
					// call.
					if (itemValue == null)
					{
						break;
					}

					// Incoming percentages become fractions: 12.5 becomes 0.125, matching what
					// OnBeforeSaveChangesToItemStore stores.
					base.SetFieldValue(fieldName, null, Math.Round(Convert.ToDecimal(itemValue)/100, 4));
					return; // avoid original field value synchronization
				case PURCHASE_PRICE_FIELD_NAME:
				case QUANTITY_FIELD_NAME:
					// The total is recomputed here, before the base call below writes the incoming
					// price or quantity.
					SetPurchasePriceTotal();
					break;
				// Passed to the base with no extra processing.
				case HIERARCHY_IN_SET_FIELD_NAME:
					break;
				// Passed to the base with no extra processing.
				case PURCHASE_PRICE_TOTAL_FIELD_NAME:
					break;
				case VAT_RATE_FIELD_NAME:
					{
						// 0 is stored whenever no other rate is derived below.
						decimal vatRate = 0;

						//Check whether we are getting value from any document ("FA","OBJ","NAB") or voucher "PH"
						if (!SourceData.IsNull("RelSzDPH")) //Stored procedure does not have column id="RelSzDPH", so this will return false for eetail vouchers
						{
							int? vatCode = SourceData.GetInteger("RelSzDPH");

							// A VAT code of 0 also keeps the rate at 0.
							if (vatCode != 0)
							{
								//value without vat
								decimal withoutVat = SourceData.GetDecimal("Kc", 0).Value;

								// With a zero net amount no ratio can be computed: codes 101, 102
								// and 103 store 0 with a warning, and any other code falls through
								// to the base call with the incoming value unchanged.
								if (withoutVat == decimal.Zero)
								{
									//Only codes 101, 102 and 103 get zero vat rate with a warning, other codes are set without processing
									if (vatCode != 102 && vatCode != 101 && vatCode != 103)
									{
										break;
									}

									Logger.LogWarning(string.Format("VAT rate could not be determined for item with ID = '{0}' ItemGUID = '{1}'",
										SourceData.GetColumnValueNormalized("ID"), ItemGuid));
								}
								else
								{
									//with vat
									decimal withVat = SourceData.GetDecimal("KcDPH", 0).Value;

									// Example: a KcDPH of 21 and a Kc of 100 give 0.21.
									vatRate = Math.Round(withVat/withoutVat, 2); //VAT as 0.20

									//if calculated vatRate less than 0 or would be greater than 1, we are not able to set any vat rate properly
									if (vatRate >= 1 || vatRate < 0)
									{
										break;
									}
								}
							}
						}
						// The derived rate is stored without further field processing, and the
						// return skips the base call.
						SetFieldValueWithoutProcessing(fieldName, typeof(decimal), vatRate);
						return;
					}
				default:
					break;
			}

			// Also reached by the Code, purchase-price, quantity and fall-through VAT cases above.
			base.SetFieldValue(fieldName, itemType, itemValue);
		}

		/// <summary>
		/// Returns false only when no cart is found; true when the relation exists or has been
		/// prepared.
		/// </summary>
		private bool CreateGoodsInCartRelation()
		{
			ItemIdentificator cartItemIdentificator = GetCartItemIdentificator();

			if (cartItemIdentificator == null)
			{
				return false;
			}

			// The relation is prepared for every new item, and for an existing item only when it
			// has no GOODSINCART relation to this cart yet.
			if (!(IsNewItem || !itemStore.IsRelationPresent(this.ItemGuid, cartItemIdentificator.ItemGuid,
				"GOODSINCART", true)))
			{
				return true;
			}

			PrepareRelationForCreate(cartItemIdentificator.ItemGuid, cartItemIdentificator.FolderName, "GOODSINCART");
			return true;
		}

		private ItemIdentificator GetCartItemIdentificator()
		{
			// The null check comes after the parameters are built; a null reference throws rather
			// than searching.
			int? parentObjectId = SourceData.GetInteger(POHODA_PARENT_OBJECT_ID_FIELD_NAME);
			string pohodaAU = this.GetString("Server_PohodaAccountingUnit");
			string pohodaDataSourceType = this.GetString("Server_PohodaDataSourceType");

			string searchCondition = "Server_PohodaAccountingUnit = @AccountingUnit AND Server_PohodaId = @PohodaId AND Server_PohodaDataSourceType = @DataSourceType";
			DbQueryParameter[] parameters = new DbQueryParameter[3];
			parameters[0] = new DbQueryParameter("@AccountingUnit", pohodaAU);
			parameters[1] = new DbQueryParameter("@PohodaId", parentObjectId);
			parameters[2] = new DbQueryParameter("@DataSourceType", pohodaDataSourceType);

			if (!parentObjectId.HasValue)
			{
				throw new InvalidOperationException("Invoice, order or proposal parent reference field cannot be null");
			}

			// Carts match on accounting unit, Pohoda id and data source type; with several matches
			// the first is used.
			ItemVersion[] carts = itemStore.SearchItemsIdentifiers(searchCondition, "Carts", parameters);
			if (carts.IsEmpty())
			{
				return null;
			}

			return carts.First();
		}

		private void SetPurchasePriceTotal()
		{
			// A missing purchase price counts as 0 and a missing quantity as 1: a price of 12.5
			// with quantity 4 gives 50, and a missing price with quantity 3 gives 0.
			var purchasePrice = this.GetDecimal(PURCHASE_PRICE_FIELD_NAME, 0).Value;
			var quantity = this.GetDecimal(QUANTITY_FIELD_NAME, 1).Value;
			this[PURCHASE_PRICE_TOTAL_FIELD_NAME] = purchasePrice*quantity;
		}

		/// <summary>
		/// Relates the item to a record in Projects or Leads. The value lookup uses LIKE, a missing
		/// referenced value assigns null, and more than one match throws.
		/// </summary>
		private class ProjectRelationField : RelationField
		{
			private readonly string relatedTableReferencedFieldName;

			internal ProjectRelationField(string relatedTableReferencedFieldName, string multipleItemsDelimiter = null)
				: base("Project", GetRelatedFolderNames(), "PROJECT", relatedTableReferencedFieldName, ReferencedValueMissingHandlingType.AssignNullValue, multipleItemsDelimiter)
			{
				this.relatedTableReferencedFieldName = relatedTableReferencedFieldName;
			}

			public override string ReferencedFieldName
			{
				get
				{
					// The referenced field differs by folder, so callers must use
					// GetReferencedFieldName with a folder name.
					throw new InvalidOperationException("Cannot access ReferencedFieldName directly since it can contains definition for two fields");
				}
			}

			private static string[] GetRelatedFolderNames()
			{
				return new[] { "Projects", "Leads" };
			}

			protected override string FindRelatedItemByValueOperator
			{
				get { return "LIKE"; }
			}

			public override string GetReferencedFieldName(string folderName)
			{
				string referecedFieldName;
				// The per-folder field name comes from the combined definition given to the
				// constructor.
				SynchronizationHelper.GetFieldIdentificators(this.relatedTableReferencedFieldName, folderName, out referecedFieldName);
				return referecedFieldName;
			}

			protected override void CheckItemsToBeRelated(ItemVersion[] itemsToBeRelated, string relatedTable, string referencedFieldName, object value)
			{
				// Zero or one match passes this check; two or more throw.
				if (itemsToBeRelated.Length > 1)
				{
					throw new InvalidOperationException(
						string.Format("More than one item found in '{0}' module with '{1}' value in '{2}' field. This value is used as item identificator and has to be unique.",
							relatedTable, value, referencedFieldName));
				}
			}
		}
	}
}
