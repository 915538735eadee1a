/*
 * Supplies ExportProcessorBase with the table sZeme and a query selecting ID, IDS, SText and the
 * Kod code column.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors.EnumerationsExportProcessors
{
    /// <summary>
    /// Exports countries, sZeme, including their code.
    /// </summary>
    public class CountryExportProcessor : ExportProcessorBase
    {
        /// <summary>
        /// There is no WHERE clause, so every country row is returned, whether or not Kod is set.
        /// </summary>
        private const string QUERY = "SELECT ID, IDS, SText, Kod FROM [sZeme]";

        public CountryExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {
        }

        protected override string PohodaBaseTableName => "sZeme";

        protected override string SqlQuery => QUERY;
    }
}
