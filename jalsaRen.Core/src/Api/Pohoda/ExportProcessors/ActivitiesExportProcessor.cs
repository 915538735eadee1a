/*
 * Gives ExportProcessorBase a fixed query over the sCIN table and names sCIN as its base table.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class ActivitiesExportProcessor : ExportProcessorBase
    {
        /// <summary>
        /// The query has no WHERE clause, so every sCIN row is returned.
        /// </summary>
        private const string QUERY =
@"SELECT ID, IDS, SText, UsrOrder, Sel, Labels, RelTypDP, RefPzdJ FROM [sCIN]";

        public ActivitiesExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string PohodaBaseTableName => "sCIN";

        protected override string SqlQuery
        {
            get { return QUERY; }
        }
    }
}
