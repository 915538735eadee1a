/*
 * Exports the component rows of goods sets, products and bound goods. Each row is annotated with
 * the set price, currency, a bound-goods flag and whether it goes into accounting documents. After
 * loading, the component order is renumbered per parent before the base post-processing runs.
 */
using System.Data;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class SetsOfGoodsExportProcessor : ExportProcessorBase
    {
        /// <summary>
        /// In SQL, AND binds tighter than OR. The price and currency are therefore null when
        /// UpravaCen is 0, or when the parent is type 6 and the row is not bound. Type 5 rows that
        /// are not bound get ZahrnovatDoUcetnichDokladu 0. The ORDER BY on RefAg keeps each
        /// parent's rows contiguous, which the renumbering relies on.
        /// </summary>
        private const string QUERY =
            @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ SKzPol.*,
		CASE WHEN UpravaCen = 0 OR SKz.RelSkTyp = 6 AND SKzPol.RelTypPol <> 1 THEN NULL ELSE SKzCnPol.ProdejC END AS ProdejniCenaSoupravy,
		CASE WHEN UpravaCen = 0 OR SKz.RelSkTyp = 6 AND SKzPol.RelTypPol <> 1 THEN NULL ELSE ISNULL(sCMeny.Kod, @DefaultCurrencyCode) END AS [sCMeny.Kod],
		CAST(CASE WHEN SKzPol.RelTypPol = 1 THEN 1 ELSE 0 END AS BIT) AS SvazaneZbozi,
		CAST(CASE WHEN Skz.RelSkTyp = 5 AND SKzPol.RelTypPol <> 1 THEN 0 ELSE 1 END AS BIT) AS ZahrnovatDoUcetnichDokladu
FROM [SKzPol]
	INNER JOIN [SKz] ON SKzPol.RefAg = SKz.ID 
	LEFT JOIN [SKzCnPol] ON SKzPol.ID = SKzCnPol.RefAg AND SKzCnPol.RefSkCeny = 1 -- Prodejní cena
	LEFT OUTER JOIN [SkCeny] ON SKzCnPol.RefSkCeny = SkCeny.ID
	LEFT JOIN [sCMeny] ON SkCeny.RefCM = sCMeny.ID

WHERE SKzPol.RefSKz IN (SELECT ID FROM [SKz]) 
	AND 
	(
		SKzPol.RelTypPol = 1 OR -- Svázané (same mechanism for all types)
		Skz.RelSkTyp IN (5, 6) -- Výrobek, Souprava
	)

ORDER BY SKzPol.RefAg, SKzPol.OrderFld
";
        private const string ORDER_FIELD_NAME = "OrderFld";

        public SetsOfGoodsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {
        }

        protected override string SqlQuery => QUERY;
        protected override string PohodaBaseTableName => throw new System.NotImplementedException();

        protected override void ProcessDataAfterLoad(DataTable dataTable)
        {
	        // recalculate order numbers to be 1, 2, 3.. in each SKZ.ID
	        int refActiveSKZ = -1;
	        int activeOrderNumber = 1;
	        foreach (DataRow row in dataTable.Rows)
	        {
		        // A null RefAg reads as 0, so such rows are numbered as one group.
		        int refAg = row.GetInteger("RefAg", 0).Value;

		        // Relies on the query's ordering: consecutive rows with the same parent count up,
		        // and a new parent restarts at 1. For example, parents 7, 7, 9 receive 1, 2, 1.
		        if (refActiveSKZ == refAg)
			        activeOrderNumber++;
		        else
		        {
			        activeOrderNumber = 1;
			        refActiveSKZ = refAg;
                }

		        row[ORDER_FIELD_NAME] = activeOrderNumber;
	        }

			base.ProcessDataAfterLoad(dataTable);
        }
    }
}
