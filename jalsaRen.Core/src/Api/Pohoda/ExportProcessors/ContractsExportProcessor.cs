/*
 * Exports contract records from the sZAK table through the shared export base. The same table name
 * lets CheckEntryExistence look up a single contract by its ID.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class ContractsExportProcessor : ExportProcessorBase
    {
        private const string QUERY = @"SELECT /*StructureOnly TOP 1 StructureOnly*/ * FROM [sZAK]";

        public ContractsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        {
        }

        protected override string SqlQuery => QUERY;

        protected override string PohodaBaseTableName => "sZAK";

    }
}
