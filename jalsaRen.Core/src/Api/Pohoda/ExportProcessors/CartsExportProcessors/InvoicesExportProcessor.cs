/*
 * Supplies the SQL and the base table name that the shared carts export base uses to export rows
 * of the FA table. The query turns each FA row into one flat result row. Each row holds its item
 * count, derived totals, a settlement date and texts from the lookup tables, and is tagged with
 * SourceType 'Invoice' and a numeric RelTp code. Rows whose Cislo is null or empty are left out.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.CartsExportProcessors
{
    public class InvoicesExportProcessor : CartsExportProcessorBase
    {
        /// <summary>
        /// RelTp puts 1 in front of a two-digit type code: CZ type 2 gives '1'+'02' = 102, while
        /// under SK types 2 and 3 become 8 and 18, giving 108 and 118. With KcCelkem 1000 and
        /// KcLikv 300, KZaplaceni is 300 and Zaplaceno is 700. NULLIF makes SmennyKurz NULL instead
        /// of raising a divide error when CmCelkem is 0; 2500/100 gives 25. DatLikvSkut takes
        /// FA.DatLikv when KcLikv is 0. Otherwise it takes the latest date of linked type 4, 6, 14
        /// or 16 documents when their summed Kc is at most 0, with 1900-01-01 meaning no date.
        /// Failing both, it is NULL.
        /// </summary>
        private const string QUERY = @"DECLARE @Localization NVARCHAR(10)
	SET @Localization = (SELECT UPPER(LC) FROM [Verze])

DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN @Localization = 'CZ' THEN 'CZK' ELSE 'EUR' END)

    SELECT /*StructureOnly TOP 1 StructureOnly*/ '{0}' SourceType,
        CAST('1' + RIGHT('00' + CAST(
			CASE WHEN @Localization <> 'SK' THEN RelTpFak ELSE
				CASE WHEN RelTpFak = 2 THEN 8 ELSE 
					CASE WHEN RelTpFak = 3 THEN 18 ELSE RelTpFak
					END
				END
			END AS NVARCHAR(2)), 2) AS INT) AS RelTp,
        FA.*,
		ISNULL(FAPol.PocetPolozek, 0) PocetPolozek,
		ISNULL(CAST(KcCelkem AS DECIMAL(18,3)), 0) AS Cena,
		ISNULL(KcLikv, 0) AS KZaplaceni,
		ISNULL(KcCelkem, 0) - ISNULL(KcLikv, 0) AS Zaplaceno,
		ISNULL(Kc0, 0) + ISNULL(Kc1, 0) + ISNULL(Kc2, 0) + ISNULL(Kc3, 0) AS CenaCelkemBezDPH,
		ISNULL(KcDPH1, 0) + ISNULL(KcDPH2, 0) + ISNULL(KcDPH3, 0) AS DPH,
		CAST(KcCelkem AS FLOAT) / NULLIF(CmCelkem, 0) AS SmennyKurz,
		CASE WHEN FA.KcLikv = 0 AND FA.DatLikv IS NOT NULL 
			THEN FA.DatLikv
			ELSE 
				CASE WHEN FAPolLikvidace.KLikvidaci <= 0 AND FAPolLikvidace.DatLikvSkut <> '1900-01-01' 
					THEN FAPolLikvidace.DatLikvSkut
					ELSE NULL
				END
		END AS DatLikvSkut,
		ISNULL(sCMeny.Kod, @DefaultCurrencyCode) AS KodMeny,
		sFormUh.IDS AS FormaUhrady, 
		sFormUh.IDS AS [sFormUh.IDS],
		sFormUh.SText AS [sFormUh.SText],
		sFormUh.Hodnota AS [sFormUh.Hodnota],
		sStr.IDS AS [sStr.IDS],
		sStr.SText AS [sStr.SText],
		sCIN.IDS AS [sCIN.IDS],
		sCIN.SText AS [sCIN.SText],
		sUcet.IDS AS [sUcet.IDS],
		sUcet.SText AS [sUcet.SText],
		sDPH.IDS AS [sDPH.IDS],
		sDPH.SText AS [sDPH.SText],
		CisloZAK AS [sZAK.Cislo]
	FROM [FA]
		LEFT OUTER JOIN (SELECT RefAg, COUNT(*) PocetPolozek FROM [FApol] GROUP BY RefAg) FAPol ON FA.id = FAPol.RefAg
		LEFT OUTER JOIN [sCMeny] ON sCMeny.ID = RefCM
		LEFT OUTER JOIN (
			SELECT RefAg, 
				SUM(Kc) KLikvidaci, 
				MAX(CASE WHEN RelTpFak IN (4, 6, 14, 16) THEN ISNULL(DatLikv, '1900-01-01') ELSE CAST('1900-01-01' AS DATETIME) END) DatLikvSkut
			FROM [FApol]
				LEFT JOIN [FA] ON FA.ID = FApol.RefPol
			WHERE NOT (KcDPH < 0 AND Kc = 0)
			GROUP BY FApol.RefAg
		) FAPolLikvidace ON FA.ID = FAPolLikvidace.RefAg
    	LEFT JOIN [sFormUh] ON FA.RelForUh = sFormUh.ID
		LEFT JOIN [sStr] ON sStr.ID = FA.RefStr
		LEFT JOIN [sCIN] ON sCIN.ID = FA.RefCin
		LEFT JOIN [sUcet] ON sUcet.ID = FA.RefUcet
		LEFT JOIN [sDPH] ON sDPH.ID = FA.RelTpDPH
	WHERE [Cislo] IS NOT NULL AND [Cislo] <> ''
";
        public InvoicesExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {
        }

        protected override string SqlQuery
        {
            get
            {
                // Fills {0} with 'Invoice', so any literal brace added to QUERY would have to be
                // doubled. The StructureOnly marker is an SQL block comment, so TOP 1 has no
                // effect unless that text is changed before the query runs.
                return string.Format(QUERY, "Invoice");
            }
        }

        protected override string PohodaBaseTableName
        {
            get { return "FA"; }
        }
    }
}
