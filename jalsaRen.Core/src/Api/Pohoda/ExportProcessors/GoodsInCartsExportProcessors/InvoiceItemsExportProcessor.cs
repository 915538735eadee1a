/*
 * Exports invoice lines from FApol joined to their FA header, limited to a set of invoice types.
 * Totals, discounted unit price, per-unit VAT and exchange rate are computed in SQL for the shared
 * item processing.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.GoodsInCartsExportProcessors
{
	public class InvoiceItemsExportProcessor : GoodsInCartsExportProcessorBase
	{
		/// <summary>
		/// The two correction-type codes depend on localization: 8 and 18 for CZ, otherwise 2 and
		/// 3, and they are added to the fixed type list. SmennyKurz uses the line's Kc / Cm when
		/// CmKurs is set and the header's KcCelkem / CmCelkem otherwise; a zero divisor or a zero
		/// result gives NULL. DPH is KcDPH / Mnozstvi, for example 42 / 2 = 21, or 0 for a null or
		/// zero quantity. Lines with negative VAT and zero Kc are dropped, and the inner join
		/// yields no rows for a header without lines.
		/// </summary>
		private const string QUERY = @"DECLARE @Localization NVARCHAR(2)
	SET @Localization = (SELECT UPPER(LC) FROM [Verze])

DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = CASE WHEN @Localization = 'CZ' THEN 'CZK' ELSE 'EUR' END

DECLARE @IssuedCorrectionInvoiceType INT
	SET @IssuedCorrectionInvoiceType = CASE WHEN @Localization = 'CZ' THEN 8 ELSE 2 END

DECLARE @ReceivedCorrectionInvoiceType INT
	SET @ReceivedCorrectionInvoiceType = CASE WHEN @Localization = 'CZ' THEN 18 ELSE 3 END

SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' SourceType,
    FApol.*,
    FA.RelTpFak [FA.RelTpFak],
    FA.Datum [FA.Datum],
	sStr.IDS AS [sStr.IDS],
	sStr.SText AS [sStr.SText],
	sCIN.IDS AS [sCIN.IDS],
	sCIN.SText AS [sCIN.SText],
	ISNULL(FApol.Kc, 0) + ISNULL(FApol.KcDPH, 0) AS CenaCelkem,
	ISNULL(FApol.KcJedn, 0) * (1 - (ISNULL(FApol.Sleva, 0) / 100)) AS CenaBezDPH,
	CASE WHEN ISNULL(FApol.Mnozstvi, 0) = 0 THEN 0 ELSE ISNULL(FApol.KcDPH, 0) / FApol.Mnozstvi END AS DPH,
	ISNULL(sCMeny.Kod, @DefaultCurrencyCode) KodMeny,
	CAST(0 AS DECIMAL(18,3)) AS ProdejniCena,
    CASE WHEN FaPol.CmKurs IS NOT NULL 
		THEN NULLIF(CAST(FApol.Kc AS FLOAT) / NULLIF(FApol.Cm, 0), 0)
		ELSE NULLIF(CAST(FA.KcCelkem AS FLOAT) / NULLIF(FA.CmCelkem, 0), 0)
		END SmennyKurz,
    CASE WHEN FApol.RelAgID IN (-1, 43, 44) THEN 0 ELSE 1 END AS IncludeInCartPrice -- Payment: Ruční odpočet zálohy -1, úhrada vydané zálohové faktury 43, úhrada přijaté zálohové faktury 44
FROM [FA]
	INNER JOIN [FApol] ON FA.id = FApol.RefAg
	LEFT JOIN [sCMeny] ON FA.RefCM = sCMeny.ID
    LEFT JOIN [sStr] ON sStr.ID = FApol.RefStr
	LEFT JOIN [sCIN] ON sCIN.ID = FApol.RefCin
WHERE [FA].[RelTpFak] IN (1, 4, 6, 11, 14, 16, @IssuedCorrectionInvoiceType, @ReceivedCorrectionInvoiceType) 
	AND NOT (KcDPH < 0 AND Kc = 0)";

		public InvoiceItemsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string SqlQuery => string.Format(QUERY, "Invoice");

		protected override string PohodaBaseTableName => "FApol";
	}
}
