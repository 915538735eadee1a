/*
 * Exports proposal lines from NABpol joined to their NAB header, limited to header type values 1
 * and 2. It computes the same derived price columns as the other item exports.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.GoodsInCartsExportProcessors
{
	public class ProposalItemsExportProcessor : GoodsInCartsExportProcessorBase
	{
		/// <summary>
		/// The {1} slot names the type column both in the NAB.RelTp output alias and in the filter.
		/// SmennyKurz comes only from the line's Kc / Cm and is NULL when Cm or the quotient is 0.
		/// Headers without lines produce no rows because of the inner join.
		/// </summary>
		private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' SourceType,
    NABpol.*,
    NAB.{1} [NAB.RelTp],
    NAB.Datum [NAB.Datum],
	sStr.IDS AS [sStr.IDS],
	sStr.SText AS [sStr.SText],
	sCIN.IDS AS [sCIN.IDS],
	sCIN.SText AS [sCIN.SText],
	ISNULL(NABpol.Kc, 0) + ISNULL(NABpol.KcDPH, 0) AS CenaCelkem,
	ISNULL(NABpol.KcJedn, 0) * (1 - (ISNULL(NABpol.Sleva, 0) / 100)) AS CenaBezDPH,
	CASE WHEN ISNULL(NABpol.Mnozstvi, 0) = 0 THEN 0 ELSE ISNULL(NABpol.KcDPH, 0) / NABpol.Mnozstvi END AS DPH,
	ISNULL(sCMeny.Kod, @DefaultCurrencyCode) KodMeny,
	CAST(0 AS DECIMAL(18,3)) AS ProdejniCena,
	NULLIF(CAST(NABpol.Kc AS FLOAT) / NULLIF(NABpol.Cm, 0), 0) AS SmennyKurz,
	CASE WHEN NABpol.RelAgID IN (-1, 43, 44) THEN 0 ELSE 1 END AS IncludeInCartPrice -- Payment: Ruční odpočet zálohy -1, úhrada vydané zálohové faktury 43, úhrada přijaté zálohové faktury 44
FROM [NAB]
	INNER JOIN [NABpol] ON NAB.id = NABpol.RefAg
	LEFT JOIN [sCMeny] ON NAB.RefCM = sCMeny.ID
    LEFT JOIN [sStr] ON sStr.ID = NABpol.RefStr
	LEFT JOIN [sCIN] ON sCIN.ID = NABpol.RefCin
WHERE [NAB].{1} IN (1, 2) AND NOT (KcDPH < 0 AND Kc = 0)";

		public ProposalItemsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string SqlQuery
		{
			get
			{
				var relTpColumn = "RelTpNab";
				// Below database version 10700 the type column is RelTp rather than RelTpNab,
				// matching the header export.
				if (_pohodaDatabaseVersion < new decimal(10700))
				{
					relTpColumn = "RelTp";
				}
				return string.Format(QUERY, "Proposal", relTpColumn);
			}
		}

		protected override string PohodaBaseTableName => "NABpol";
	}
}
