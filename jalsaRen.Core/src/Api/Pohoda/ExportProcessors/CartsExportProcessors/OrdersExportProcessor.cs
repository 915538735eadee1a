/*
 * Supplies the SQL and base table name for exporting rows of the OBJ table through the shared
 * carts export base. It follows the same shape as the FA query in InvoicesExportProcessor, with
 * fewer joins and no settlement columns.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.CartsExportProcessors
{
    public class OrdersExportProcessor : CartsExportProcessorBase
    {
        /// <summary>
        /// RelTp puts 2 in front of the type code, so type 5 becomes '2'+'05' = 205, which keeps
        /// order codes apart from the 1xx invoice codes. PlatnostOd falls back from DatOd to Datum,
        /// and PlatnostDo falls back from DatDo to DatDod. KZaplaceni is the whole KcCelkem,
        /// because no settlement amount is read here.
        /// </summary>
        private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' AS SourceType,
        CAST('2' + RIGHT('00' + CAST(RelTpObj AS NVARCHAR(2)), 2) AS INT) AS RelTp,
        OBJ.*,
		ISNULL(OBJpol.PocetPolozek, 0) PocetPolozek,
		ISNULL (DatOd, Datum) AS PlatnostOd,
		ISNULL (DatDo, DatDod) AS PlatnostDo,
		ISNULL(CAST(KcCelkem AS DECIMAL(18,3)), 0) AS Cena,
		ISNULL(KcCelkem, 0) KZaplaceni,
		ISNULL(Kc0, 0) + ISNULL(Kc1, 0) + ISNULL(Kc2, 0) + ISNULL(Kc3, 0) AS CenaCelkemBezDPH,
		ISNULL(KcDPH1, 0) + ISNULL(KcDPH2, 0) + ISNULL(KcDPH3, 0) AS DPH,
		CAST(KcCelkem AS FLOAT) / NULLIF(CmCelkem, 0) AS SmennyKurz,
		ISNULL(sCMeny.Kod, @DefaultCurrencyCode) AS KodMeny,
		sFormUh.IDS AS FormaUhrady, 
		sFormUh.IDS AS [sFormUh.IDS],
		sFormUh.SText AS [sFormUh.SText],
		sFormUh.Hodnota AS [sFormUh.Hodnota],
		sStr.IDS AS [sStr.IDS],
		sStr.SText AS [sStr.SText],
		sCIN.IDS AS [sCIN.IDS],
		sCIN.SText AS [sCIN.SText],
		CisloZAK AS [sZAK.Cislo]
	FROM [OBJ]
		LEFT OUTER JOIN (SELECT RefAg, COUNT(*) PocetPolozek FROM [OBJpol] GROUP BY RefAg) OBJpol ON OBJ.id = OBJpol.RefAg
		LEFT OUTER JOIN [sCMeny] ON sCMeny.ID = RefCM
    	LEFT JOIN [sFormUh] ON sFormUh.ID = OBJ.RelForUh
        LEFT JOIN [sStr] ON sStr.ID = OBJ.RefStr
		LEFT JOIN [sCIN] ON sCIN.ID = OBJ.RefCin
	WHERE [Cislo] IS NOT NULL AND [Cislo] <> ''
";
        public OrdersExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {           
        }

        protected override string SqlQuery
        {
            get
            {
                // Fills {0} with 'Order'; the query contains no other braces, so the rest of the
                // text is unchanged.
                return string.Format(QUERY, "Order");
            }
        }

        protected override string PohodaBaseTableName
        {
            get { return "OBJ"; }
        }
    }
}
