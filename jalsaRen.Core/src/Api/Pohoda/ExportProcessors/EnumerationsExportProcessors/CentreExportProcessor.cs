/*
 * Supplies ExportProcessorBase with the table sStr and a query selecting ID, IDS and SText from
 * it.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.EnumerationsExportProcessors
{
	/// <summary>
	/// Exports cost centres, sStr, as an enumeration.
	/// </summary>
	public class CentreExportProcessor : ExportProcessorBase
	{
		/// <summary>
		/// There is no WHERE clause, so every centre row is read.
		/// </summary>
		private const string QUERY = "SELECT ID, IDS, SText FROM [sStr]";

		public CentreExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
		{
		}

		protected override string PohodaBaseTableName => "sStr";

		protected override string SqlQuery => QUERY;
	}
}
