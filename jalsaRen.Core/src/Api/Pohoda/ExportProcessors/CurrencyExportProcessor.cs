/*
 * Exports the listed currency columns from sCMeny through the shared export base. The query has no
 * structure markers, so structure requests run it unchanged.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class CurrencyExportProcessor : ExportProcessorBase
    {
        private const string QUERY = @"SELECT ID, IDS, Kod, Zeme, Mnozstvi, DenEUR, DatDen, KoefEUR FROM [sCMeny]";

        public CurrencyExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {
        }

        protected override string SqlQuery => QUERY;

		protected override string PohodaBaseTableName => throw new System.NotImplementedException();
	}
}
