using System;
using System.Linq;
using System.Text.RegularExpressions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Helps with all goods-related actions.
	/// </summary>
	public class GoodsHelper
	{
		#region Fields
		/// <summary>
		/// Local item store.
		/// </summary>
		private readonly IItemStore itemStore;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="itemStore">Itemstore manager</param>
		public GoodsHelper(IItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.itemStore = itemStore;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Checks if a code with value as given by 'code' parameter already exists in Goods.
		/// </summary>
		/// <param name="itemGuid">Item Guid of the goods item which is about to be saved, an empty guid should be passed for newly created goods</param>
		/// <param name="conflictedGoodsItemGuid">Item Guid of the Goods item in conflict</param>
		/// <param name="code">The value of the 'Code' field of the goods item which is about to be saved</param>
		/// <param name="structure">The value of the 'Structure' field of the goods item which is about to be saved</param>
		/// <returns>True if goods contain such code</returns>
		public bool IsGoodsItemDuplicate(Guid itemGuid, string code, string structure, out Guid? conflictedGoodsItemGuid)
		{
			Guid? conflictedGoodsItemOwnerGuid;
			return IsGoodsItemDuplicate(itemGuid, code, structure, out conflictedGoodsItemGuid, out conflictedGoodsItemOwnerGuid);
		}

		/// <summary>
		/// Checks if a code with value as given by 'code' parameter already exists in Goods.
		/// </summary>
		/// <param name="itemGuid">Item Guid of the goods item which is about to be saved, an empty guid should be passed for newly created goods</param>
		/// <param name="conflictedGoodsItemGuid">Item Guid of the Goods item in conflict</param>
		/// <param name="code">The value of the 'Code' field of the goods item which is about to be saved</param>
		/// <param name="structure">The value of the 'Structure' field of the goods item which is about to be saved</param>
		/// <param name="conflictedGoodsItemOwnerGuid">Item guid of the owner of the Goods item in conflict</param>
		/// <returns>True if goods contain such code</returns>
		public bool IsGoodsItemDuplicate(Guid itemGuid, string code, string structure, out Guid? conflictedGoodsItemGuid, out Guid? conflictedGoodsItemOwnerGuid)
		{
			conflictedGoodsItemGuid = null;
			conflictedGoodsItemOwnerGuid = null;
			var conflictedItems = GetDuplicatedItems(code, structure, itemGuid);
			// The first match is reported; any further duplicates are ignored.
			if (conflictedItems.IsEmpty())
			{
				return false;
			}
			var conflictItem = conflictedItems[0];
			conflictedGoodsItemGuid = conflictItem.ItemGuid;
			// The cast expects the owner column to hold a Guid; a null there throws.
			conflictedGoodsItemOwnerGuid = (Guid)conflictItem[Constants.CommonSystemFields.OwnerGuid];
			return true;
		}

		/// <summary>
		/// Returns duplicated goods items in relation with ignored item guid
		/// </summary>
		/// <param name="code">Goods code to compare</param>
		/// <param name="structure">Goods structure to compare</param>
		/// <param name="ignoredItemGuid">Item guid to ignore in comparison</param>
		/// <returns>Duplicated goods items</returns>
		public OutlookItem[] GetDuplicatedItems(string code, string structure, Guid ignoredItemGuid)
		{
			var queryParameters = new[]
			{
				new DbQueryParameter("@GoodItemGUID", ignoredItemGuid), 
				new DbQueryParameter("@Structure", structure), 
				new DbQueryParameter("@Code", code)
			};

			var whereStatement = itemStore.GetPrimaryKeyColumnName() +
			   			        " <> @GoodItemGUID AND ISNULL(Code, '') = ISNULL(@Code, '') AND ISNULL(Structure, '') = ISNULL(@Structure, '')";
			// Deleted goods are excluded only in the client database.
			if (itemStore.IsClientDatabase)
			{
				// The appended text starts with "AND" but no leading space, so it relies on the
				// preceding text ending in a way that keeps the SQL valid.
				whereStatement += string.Format("AND {0} <> {1}", Constants.CommonSystemFields.ItemState, (int)ItemState.isRemoved);
			}
			return itemStore.SearchItems(whereStatement, Constants.Tables.Goods, queryParameters);
		}

		/// <summary>
		/// Returns first good with such code (and structure if not empty).
		/// </summary>
		/// <param name="code">Goods code to compare</param>
		/// <param name="structure">Goods structure to compare</param>
		/// <returns>Guid of the good which matches the search criteria</returns>
		public ItemIdentificator GetGoodByCode(string code, string structure = null)
		{
			var queryParameters = new[]
			{ 
				new DbQueryParameter("@Code", code), 
				new DbQueryParameter("@Structure", structure ?? string.Empty)
			};
			// The code is matched exactly here, so a null code matches nothing.
			var result = itemStore.SearchItemsIdentifiers("Code = @Code AND ISNULL(Structure, '') = @Structure", Constants.Tables.Goods, queryParameters);
			if (result.IsEmpty())
			{
				return null;
			}
			if (result.Length > 1)
			{
				// More than one good sharing a code and structure breaks the uniqueness this
				// lookup relies on, so it throws instead of choosing one.
				throw new InvalidOperationException(
					"There should be only one good with the same code '" + code + "' having same structure '" + structure + "'");
			}
			return result[0];
		}

		/// <summary>
		/// Updates sale price in default currency.
		/// </summary>
		/// <param name="currencyHelper">CurrencyExchangeRateHelper instance</param>
		/// <param name="item">Outlook item which represents Good item. Method is odering data in item</param>
		/// <returns>True if any modification has been done</returns>
		public static bool UpdateSalePriceDefaultCurrency(CurrencyExchangeRateHelper currencyHelper, OutlookItem item)
		{
			if (item.FolderName != Constants.Tables.Goods)
			{
				throw new ArgumentException("Invalid FolderName '" + item.FolderName + "'", "item");
			}

			// A missing sale currency makes Value throw, as does a missing change date in the cast
			// below.
			var salePriceExchangeCurrencyGuid = item.GetGuid("SaleCurrencyEn").Value;
			var salePrice = item.GetDecimal(Constants.Column.SalePrice);
			var saleCurrencyDate = (DateTime)item[Constants.Column.SalePriceChanged];

			// The conversion uses the rate valid on the date the sale price last changed, not
			// today's rate.
			item.SetDecimal(Constants.Column.SalePriceDefaultCurrency,
							currencyHelper.ConvertToDefaultCurrency(salePrice, salePriceExchangeCurrencyGuid, saleCurrencyDate));

			// The result is always true whenever no exception was thrown.
			return true;
		}

		/// <summary>
		/// Generate a new code to be used for item duplicators.
		/// </summary>
		/// <param name="existingCode">The code to base the new code on</param>
		/// <returns>Generated code</returns>
		public static string CreateNewCode(string existingCode)
		{
			string codeOnly;
			return CreateNewCode(existingCode, out codeOnly);
		}
		 
		/// <summary>
		/// Generate a new code to be used for item duplicators.
		/// </summary>
		/// <param name="existingCode">The code to base the new code on</param>
		/// <param name="codeOnly">Data duplicator shows codeOnly outside itself</param>
		/// <returns>New codeOnly</returns>
		public static string CreateNewCode(string existingCode, out string codeOnly)
		{
			if(string.IsNullOrEmpty(existingCode))
			{
				throw new ArgumentNullException("existingCode");
			}
			// The regex used is supposed to create a naming convention where the last "serial number"
			// in the code of the original item can be found. It is also used to construct a naming convention 
			// in duplicates from that duplicated item.
			var regex = new Regex(@"^(.*)_(\d+)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			// The greedy prefix takes the last "_" followed by digits ending the code, e.g. "A_3" gives "A_4",
			// and "A_1_2" gives "A_1_3".
			var match = regex.Match(existingCode);

			if (match.Success)
			{
				codeOnly = match.Groups[1].Value;
				// A digit run too large for Int32 makes Convert.ToInt32 throw.
				var serialNumber = Convert.ToInt32(match.Groups[2].Value) + 1;

				// Format itemCode according to  "OriginalItemCode_SerialNumber"
				return codeOnly + "_" + serialNumber;
			}
			codeOnly = existingCode;
			// A code with no "_digits" part starts numbering at 2, since the original counts as
			// the first, e.g. "ABC" gives "ABC_2".
			return existingCode + "_2";
		}
		#endregion
	}
}
