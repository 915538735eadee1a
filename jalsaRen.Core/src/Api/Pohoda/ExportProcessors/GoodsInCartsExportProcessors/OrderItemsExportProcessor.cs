/*
 * Supplies the goods-in-carts base class with order items from OBJpol. Each item is joined to its
 * order, currency, sStr and sCIN rows, and price columns are derived from it. SqlQuery fills the
 * {0} placeholder with "Order" as the SourceType value.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.GoodsInCartsExportProcessors
{
	/// <summary>
	/// Order items whose order type is 1 or 2; payment items such as -1, 43 and 44 are excluded
	/// from the cart price.
	/// </summary>
	public class OrderItemsExportProcessor : GoodsInCartsExportProcessorBase
	{
		/// <summary>
		/// CenaBezDPH applies the percent discount, so KcJedn 200 with Sleva 10 gives 200 * 0.9 =
		/// 180. DPH is tax per unit and is 0 when Mnozstvi is 0. SmennyKurz is Kc / Cm and is null
		/// when Cm or the result is 0. Rows with negative KcDPH and zero Kc are dropped.
		/// </summary>
		private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' SourceType,
    OBJpol.*,
    OBJ.RelTpObj [OBJ.RelTpObj],
    OBJ.Datum [OBJ.Datum],
	sStr.IDS AS [sStr.IDS],
	sStr.SText AS [sStr.SText],
	sCIN.IDS AS [sCIN.IDS],
	sCIN.SText AS [sCIN.SText],
	ISNULL(OBJpol.Kc, 0) + ISNULL(OBJpol.KcDPH, 0) AS CenaCelkem,
	ISNULL(OBJpol.KcJedn, 0) * (1 - (ISNULL(OBJpol.Sleva, 0) / 100)) AS CenaBezDPH,
	CASE WHEN ISNULL(OBJpol.Mnozstvi, 0) = 0 THEN 0 ELSE ISNULL(OBJpol.KcDPH, 0) / OBJpol.Mnozstvi END AS DPH,
	ISNULL(sCMeny.Kod, @DefaultCurrencyCode) KodMeny,
	CAST(0 AS DECIMAL(18,3)) AS ProdejniCena,
	NULLIF(CAST(OBJpol.Kc AS FLOAT) / NULLIF(OBJpol.Cm, 0), 0) AS SmennyKurz,
	CASE WHEN OBJpol.RelAgID IN (-1, 43, 44) THEN 0 ELSE 1 END AS IncludeInCartPrice -- Payment: Ruční odpočet zálohy -1, úhrada vydané zálohové faktury 43, úhrada přijaté zálohové faktury 44
FROM [OBJ]
	INNER JOIN [OBJpol] ON OBJ.id = OBJpol.RefAg
	LEFT JOIN [sCMeny] ON OBJ.RefCM = sCMeny.ID
    LEFT JOIN [sStr] ON sStr.ID = OBJpol.RefStr
	LEFT JOIN [sCIN] ON sCIN.ID = OBJpol.RefCin
WHERE [OBJ].[RelTpObj] IN (1, 2) AND NOT (KcDPH < 0 AND Kc = 0)";

		public OrderItemsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string PohodaBaseTableName => "OBJpol";

		/// <summary>
		/// Any literal brace added to QUERY must be doubled, because string.Format parses it.
		/// </summary>
		protected override string SqlQuery => string.Format(QUERY, "Order");
	}
}
