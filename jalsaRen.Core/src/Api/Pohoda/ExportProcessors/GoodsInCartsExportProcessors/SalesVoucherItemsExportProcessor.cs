/*
 * Exports sales voucher lines from PHpol joined to their PH header, with no header type filter.
 * Like the voucher header export, it returns no price list, so its rows are not recalculated by
 * exchange rate.
 */
using jalsaRen.Core.Api.Pohoda.ExportProcessors.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.GoodsInCartsExportProcessors
{
	public class SalesVoucherItemsExportProcessor : GoodsInCartsExportProcessorBase
	{
		/// <summary>
		/// KodMeny is always the default currency and IncludeInCartPrice is always 1, because the
		/// query joins no currency table and makes no RelAgID test. The derived price columns match
		/// the other item queries. The only exclusion is lines with negative VAT and zero Kc.
		/// </summary>
		private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' SourceType,
    PHpol.*,
    PH.Datum [PH.Datum],
	sStr.IDS AS [sStr.IDS],
	sStr.SText AS [sStr.SText],
	sCIN.IDS AS [sCIN.IDS],
	sCIN.SText AS [sCIN.SText],
	ISNULL(PHpol.Kc, 0) + ISNULL(PHpol.KcDPH, 0) AS CenaCelkem,
	ISNULL(PHpol.KcJedn, 0) * (1 - (ISNULL(PHpol.Sleva, 0) / 100)) AS CenaBezDPH,
	CASE WHEN ISNULL(PHpol.Mnozstvi, 0) = 0 THEN 0 ELSE ISNULL(PHpol.KcDPH, 0) / PHpol.Mnozstvi END AS DPH,
	@DefaultCurrencyCode KodMeny,
	CAST(0 AS DECIMAL(18,3)) AS ProdejniCena,
	1 IncludeInCartPrice
FROM [PH]
	INNER JOIN [PHpol] ON PH.id = PHpol.RefAg
    LEFT JOIN [sStr] ON sStr.ID = PHpol.RefStr
	LEFT JOIN [sCIN] ON sCIN.ID = PHpol.RefCin
WHERE NOT (KcDPH < 0 AND Kc = 0)";

		public SalesVoucherItemsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string SqlQuery => string.Format(QUERY, "SalesVouchers");

		protected override string PohodaBaseTableName => "PHpol";

		protected override string[] GetPriceFieldsToBeRecalculatedByExchangeRate()
		{
			//SalesVouchers don't have exchanges rates, return null to not recalculate prices.
			return null;
		}
	}
}
