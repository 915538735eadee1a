/*
 * Exports selected columns of sale price lists from SkCeny through the shared export base. The
 * SkCeny table name lets CheckEntryExistence check a single price list by its ID.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
	public class SalePricesExportProcessor : ExportProcessorBase
	{
        private const string QUERY = @"SELECT /*StructureOnly TOP 1 StructureOnly*/ ID, IDS, SText, UsrOrder, Sel, Cenik, RelTpPlt, DatOd, DatDo, RelTpCeny, Marze, Rabat, Sleva, SDph, RelTpZkr, RefSPID, RefCM, DenEUR, CmMnoz, CmKurs
                FROM [SkCeny]";

        public SalePricesExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {
        }

        protected override string SqlQuery => QUERY;

        protected override string PohodaBaseTableName => "SkCeny";
    }
}
