/*
 * Exports sale prices from SKzCn with their price group and currency code. The LEFT JOINs keep
 * prices without a price group or currency. A missing currency code falls back to CZK when
 * Verze.LC is "CZ" in any letter case, and to EUR otherwise.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class PricesExportProcessor : ExportProcessorBase
    {
        private const string QUERY =
@"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])
	
SELECT /*StructureOnly TOP 1 StructureOnly*/ SKzCn.ID, SKzCn.RefAg, SKzCn.RefSkCeny, SKzCn.ProdejC, ISNULL(sCMeny.Kod, @DefaultCurrencyCode) AS [sCMeny.Kod]
FROM [SKzCn]
	LEFT OUTER JOIN [SkCeny] ON SKzCn.RefSkCeny = SkCeny.ID
	LEFT JOIN [sCMeny] ON SkCeny.RefCM = sCMeny.ID";

        public PricesExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string SqlQuery
        {
            get { return QUERY; }
        }

        protected override string PohodaBaseTableName
        {
            get { return "SKzCn"; }
        }
    }
}
