/*
 * Base for exports of document headers. After rows load, it strips spaces from the ICO column and
 * then hands the table to the inherited processing. It also supplies, through the exchange-rate
 * overrides, the names of the five summed price columns and the SmennyKurz column. Subclasses
 * provide the query and the base table.
 */
using System;
using System.Text;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.CartsExportProcessors
{
	public abstract class CartsExportProcessorBase : ExportProcessorBase
	{
		private const string POHODA_IDENTIFICATION_NUMBER_FIELD_NAME = "ICO";
		private const string POHODA_EXCHANGE_RATE_FIELD_NAME = "SmennyKurz";
		private const string POHODA_PRICE_FIELD_NAME = "Cena";
		private const string POHODA_FOR_PAYMENT_FIELD_NAME = "KZaplaceni";
		private const string POHODA_PAID_FIELD_NAME = "Zaplaceno";
		private const string POHODA_PRICE_TOTAL_WITHOUT_VAT_FIELD_NAME = "CenaCelkemBezDPH";
		private const string POHODA_VAT_FIELD_NAME = "DPH";

		public CartsExportProcessorBase(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		/// <summary>
		/// The cleanup runs before the base call, so the inherited processing already sees the
		/// normalized value.
		/// </summary>
		protected override void ProcessDataAfterLoad(DataTable dataTable)
		{
			foreach (DataRow dataRow in dataTable.Rows)
			{
				var identificationNumber = dataRow.GetString(POHODA_IDENTIFICATION_NUMBER_FIELD_NAME);
				if (!string.IsNullOrEmpty(identificationNumber))
				{
					// Null or empty values are skipped. Otherwise every space is removed, so "123
					// 45 678" becomes "12345678".
					dataRow[POHODA_IDENTIFICATION_NUMBER_FIELD_NAME] = identificationNumber.Replace(" ", "");
				}
			}
			base.ProcessDataAfterLoad(dataTable);
		}

		protected override string[] GetPriceFieldsToBeRecalculatedByExchangeRate()
		{
			return new[]
			{
				POHODA_PRICE_FIELD_NAME,
				POHODA_FOR_PAYMENT_FIELD_NAME,
				POHODA_PAID_FIELD_NAME,
				POHODA_PRICE_TOTAL_WITHOUT_VAT_FIELD_NAME,
				POHODA_VAT_FIELD_NAME
			};
		}

		protected override string GetExchangeRateFieldName()
		{
			return POHODA_EXCHANGE_RATE_FIELD_NAME;
		}
	}
}
