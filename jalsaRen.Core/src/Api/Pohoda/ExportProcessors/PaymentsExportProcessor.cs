/*
 * Exports payments joined to the FA records they settle, with each payment's FA ID and currency
 * code. The inner join on the document number drops payments with no matching FA row. A missing
 * currency falls back to CZK or EUR, depending on the Verze language code.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	internal class PaymentsExportProcessor : ExportProcessorBase
	{
		private const string QUERY =
			@"DECLARE @DefaultCurrencyCode NVARCHAR(10)
	SET @DefaultCurrencyCode = (SELECT CASE WHEN UPPER(LC) = 'CZ' THEN 'CZK' ELSE 'EUR' END FROM [Verze])

SELECT /*StructureOnly TOP 1 StructureOnly*/ Uhrady.*,
        ISNULL(sCMeny.Kod, @DefaultCurrencyCode) AS [sCMeny.Kod],
        FA.ID AS [FA.ID]
	FROM	[Uhrady]
			INNER JOIN [FA] ON Uhrady.CisloH = FA.Cislo
			LEFT JOIN [sCMeny] ON FA.RefCM = sCMeny.ID
";

		public PaymentsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string SqlQuery => QUERY;
		protected override string PohodaBaseTableName => throw new System.NotImplementedException();
	}
}
