/*
 * Exports proposal headers from the NAB table, with the item count, summed prices, exchange rate
 * and currency code computed in SQL. ICO cleanup comes from the shared header base.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.CartsExportProcessors
{
	public class ProposalsExportProcessor : CartsExportProcessorBase
	{
		/// <summary>
		/// RelTp prefixes 3 to the two-digit type value, so a value of 2 gives CAST('302' AS INT) =
		/// 302. SmennyKurz is KcCelkem / CmCelkem and is NULL when CmCelkem is 0. KodMeny falls
		/// back to CZK for a CZ localization and EUR otherwise when no sCMeny row joins. Headers
		/// with a null or empty Cislo are excluded.
		/// </summary>
		private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' AS SourceType,
        CAST('3' + RIGHT('00' + CAST({1} AS NVARCHAR(2)), 2) AS INT) AS RelTp, -- In SQL database source is column name = RelTpNab
        NAB.*,
		ISNULL(NABpol.PocetPolozek, 0) PocetPolozek,
		ISNULL(CAST(KcCelkem AS DECIMAL(18,3)), 0) AS Cena,
		ISNULL(KcCelkem, 0) KZaplaceni,
		ISNULL(Kc0, 0) + ISNULL(Kc1, 0) + ISNULL(Kc2, 0) + ISNULL(Kc3, 0) AS CenaCelkemBezDPH,
		ISNULL(KcDPH1, 0) + ISNULL(KcDPH2, 0) + ISNULL(KcDPH3, 0) AS DPH,
		CAST(KcCelkem AS FLOAT) / NULLIF(CmCelkem, 0) AS SmennyKurz,
		ISNULL(sCMeny.Kod, @DefaultCurrencyCode) AS KodMeny,
		sStr.IDS AS [sStr.IDS],
		sStr.SText AS [sStr.SText],
		sCIN.IDS AS [sCIN.IDS],
		sCIN.SText AS [sCIN.SText],
		CisloZAK AS [sZAK.Cislo]
	FROM [NAB]
		LEFT OUTER JOIN (SELECT RefAg, COUNT(*) PocetPolozek FROM [NABpol] GROUP BY RefAg) NABpol ON NAB.id = NABpol.RefAg
		LEFT OUTER JOIN [sCMeny] ON sCMeny.ID = RefCM
        LEFT JOIN [sStr] ON sStr.ID = NAB.RefStr
		LEFT JOIN [sCIN] ON sCIN.ID = NAB.RefCin
	WHERE [Cislo] IS NOT NULL AND [Cislo] <> ''
";

		public ProposalsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string SqlQuery
		{
			get
			{
				var relTpColumn = "RelTpNab";
				// The chosen column name fills the {1} slot of the query. Databases below version
				// 10700 get RelTp instead of RelTpNab.
				if (_pohodaDatabaseVersion < new decimal(10700))
				{
					relTpColumn = "RelTp";
				}
				return string.Format(QUERY, "Proposal", relTpColumn);
			}
		}

		protected override string PohodaBaseTableName => "NAB";
	}
}
