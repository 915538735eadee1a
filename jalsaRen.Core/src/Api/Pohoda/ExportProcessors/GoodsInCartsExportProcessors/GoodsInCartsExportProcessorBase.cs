/*
 * Base for exports of document items. After rows load, each row gets its ProdejniCena computed and
 * missing Kod, SText and RelSzDPH values filled before the inherited processing runs. The shown
 * item queries select ProdejniCena as a zero placeholder so this step has a column to write into.
 * Through the exchange-rate overrides it exposes seven price columns and the SmennyKurz column
 * name.
 */
using System;
using System.Text;
using System.Data;
using jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.GoodsInCartsExportProcessors
{
	public abstract class GoodsInCartsExportProcessorBase : ExportProcessorBase
	{
		private const string POHODA_EXCHANGE_RATE_FIELD_NAME = "SmennyKurz";
		private const string POHODA_SALE_PRICE_FIELD_NAME = "ProdejniCena";
		private const string POHODA_PRICE_TOTAL_FIELD_NAME = "CenaCelkem";
		private const string POHODA_LIST_PRICE_FIELD_NAME = "KcJedn";
		private const string POHODA_PRICE_TOTAL_EXCLUDING_VAT_FIELD_NAME = "Kc";
		private const string POHODA_VAT_TOTAL_FIELD_NAME = "KcDPH";
		private const string POHODA_PRICE_EXCLUDING_VAT_FIELD_NAME = "CenaBezDPH";
		private const string POHODA_VAT_FIELD_NAME = "DPH";

		public GoodsInCartsExportProcessorBase(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override void ProcessDataAfterLoad(DataTable dataTable)
		{
			foreach (DataRow dataRow in dataTable.Rows)
			{
				// The unit sale price is the discounted unit price without VAT plus the per-unit
				// VAT. For example, CenaBezDPH 90 and DPH 21 give 111.
				dataRow[POHODA_SALE_PRICE_FIELD_NAME] =
					dataRow.GetDecimal(POHODA_PRICE_EXCLUDING_VAT_FIELD_NAME) + dataRow.GetDecimal(POHODA_VAT_FIELD_NAME);
				// A row lacking Kod or SText takes the OrderFld value instead.
				if (dataRow["Kod"] == DBNull.Value)
				{
					dataRow["Kod"] = dataRow.GetString("OrderFld");
				}
				if (dataRow["SText"] == DBNull.Value)
				{
					dataRow["SText"] = dataRow.GetString("OrderFld");
				}
				// A missing RelSzDPH becomes 0.
				if (dataRow["RelSzDPH"] == DBNull.Value)
				{
					dataRow["RelSzDPH"] = 0;
				}
			}
			base.ProcessDataAfterLoad(dataTable);
		}

		protected override string[] GetPriceFieldsToBeRecalculatedByExchangeRate()
		{
			return new[]
			{
				POHODA_SALE_PRICE_FIELD_NAME,
				POHODA_LIST_PRICE_FIELD_NAME,
				POHODA_PRICE_TOTAL_FIELD_NAME,
				POHODA_VAT_TOTAL_FIELD_NAME,
				POHODA_PRICE_TOTAL_EXCLUDING_VAT_FIELD_NAME,
				POHODA_VAT_FIELD_NAME,
				POHODA_PRICE_EXCLUDING_VAT_FIELD_NAME
			};
		}

		protected override string GetExchangeRateFieldName()
		{
			return POHODA_EXCHANGE_RATE_FIELD_NAME;
		}
	}
}
