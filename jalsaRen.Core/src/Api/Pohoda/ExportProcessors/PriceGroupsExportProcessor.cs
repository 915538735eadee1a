/*
 * Exports sale price groups from SkCS with the currency of each group's first price level. The
 * left joins keep groups that have no level 1 row, in which case sCMeny.Kod is null.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	public class PriceGroupsExportProcessor : ExportProcessorBase
	{
		private const string QUERY =
@"
SELECT /*StructureOnly TOP 1 StructureOnly*/ SkCS.ID, SkCS.IDS, SkCS.SText, sCMeny.Kod AS [sCMeny.Kod]
FROM [SkCS]
	LEFT OUTER JOIN [SkCSpol] ON SkCSpol.RefAg = SkCS.ID AND RefSkCeny = 1
	LEFT OUTER JOIN [sCMeny] ON SkCSpol.RefCM = sCMeny.ID
";

		public PriceGroupsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string SqlQuery => QUERY;

		protected override string PohodaBaseTableName => throw new System.NotImplementedException();
	}
}
