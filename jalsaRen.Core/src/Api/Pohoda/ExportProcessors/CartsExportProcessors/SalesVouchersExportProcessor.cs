/*
 * Exports sales voucher headers from the PH table with item counts, summed prices and joined
 * sFormUh, sStr and sCIN values. It returns no price list, so its rows are not recalculated by
 * exchange rate.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.CartsExportProcessors
{
	public class SalesVouchersExportProcessor : CartsExportProcessorBase
	{
		/// <summary>
		/// KZaplaceni is the amount still open: KcCelkem minus KcPrijato, with nulls as 0, so 1210
		/// - 1000 = 210. KodMeny is always the default currency, CZK for a CZ localization and EUR
		/// otherwise, because no currency table is joined. RelTp is the fixed string '401'. The
		/// sFormUh IDS value is returned twice, as FormaUhrady and as sFormUh.IDS.
		/// </summary>
		private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' AS SourceType,
        '401' AS RelTp,
        PH.*,
		ISNULL(PHpol.PocetPolozek, 0) PocetPolozek,
		ISNULL(CAST(KcCelkem AS DECIMAL(18,3)), 0) AS Cena,
		ISNULL(KcCelkem, 0) - ISNULL(KcPrijato, 0) KZaplaceni,
		ISNULL(Kc0, 0) + ISNULL(Kc1, 0) + ISNULL(Kc2, 0) + ISNULL(Kc3, 0) AS CenaCelkemBezDPH,
		ISNULL(KcDPH1, 0) + ISNULL(KcDPH2, 0) + ISNULL(KcDPH3, 0) AS DPH,
		@DefaultCurrencyCode AS KodMeny,
		sFormUh.IDS AS FormaUhrady, 
		sFormUh.IDS AS [sFormUh.IDS],
		sFormUh.SText AS [sFormUh.SText],
		sFormUh.Hodnota AS [sFormUh.Hodnota],
		sStr.IDS AS [sStr.IDS],
		sStr.SText AS [sStr.SText],
		sCIN.IDS AS [sCIN.IDS],
		sCIN.SText AS [sCIN.SText],
		CisloZAK AS [sZAK.Cislo]
	FROM [PH]
		LEFT OUTER JOIN (SELECT RefAg, COUNT(*) PocetPolozek FROM [PHpol] GROUP BY RefAg) PHpol ON PH.id = PHpol.RefAg
    	LEFT JOIN [sFormUh] ON sFormUh.ID = PH.RelForUh
        LEFT JOIN [sStr] ON sStr.ID = PH.RefStr
		LEFT JOIN [sCIN] ON sCIN.ID = PH.RefCin
	WHERE [Cislo] IS NOT NULL AND [Cislo] <> ''
";

		public SalesVouchersExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		/// <summary>
		/// Only the {0} slot is filled, which sets SourceType to 'SalesVouchers'.
		/// </summary>
		protected override string SqlQuery => string.Format(QUERY, "SalesVouchers");

		protected override string PohodaBaseTableName => "PH";

		protected override string[] GetPriceFieldsToBeRecalculatedByExchangeRate()
		{
			//SalesVouchers don't have exchanges rates, return null to not recalculate prices.
			return null;
		}
	}
}
