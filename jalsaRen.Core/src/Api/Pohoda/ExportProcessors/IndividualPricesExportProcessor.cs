/*
 * Exports individual price rows from ADcn that point at a good or a sale price group. The shared
 * reference column is split into Zbozi.ID or CenovaSkupina.ID, depending on which kind of agenda
 * the row refers to. Every row also carries the default currency code, which is CZK when the Verze
 * language code is CZ and EUR otherwise.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	public class IndividualPricesExportProcessor : ExportProcessorBase
	{
		private const string QUERY = @"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ ADcn.*,
		CASE WHEN ADcn.RelAgID = 20 THEN ADcn.RefPol ELSE NULL END AS [Zbozi.ID],
		CASE WHEN ADcn.RelAgID = 22 THEN ADcn.RefPol ELSE NULL END AS [CenovaSkupina.ID],
		@DefaultCurrencyCode AS [KodMenyVychozi]
	FROM [ADcn]
    WHERE [ADcn].[RelAgID] IN (20, 22) -- Entry must refer to either Good (RelAgID = 20) or SalePriceGroup (RelAgID = 22)
";

		public IndividualPricesExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string SqlQuery => QUERY;

		protected override string PohodaBaseTableName => throw new System.NotImplementedException();
	}
}
