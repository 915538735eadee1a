/*
 * Hands the base export processor a fixed query and its table name, sDPH; the query has no WHERE
 * clause, so every row is returned with exactly these four columns.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    /// <summary>
    /// Reads the VAT classification list from sDPH without filtering.
    /// </summary>
    public class ClassificationVatExportProcessor : ExportProcessorBase
    {
        private const string QUERY =
@"SELECT ID, IDS, SText, Nabizet FROM [sDPH]";

        public ClassificationVatExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string PohodaBaseTableName => "sDPH";

        protected override string SqlQuery
        {
            get { return QUERY; }
        }
    }
}
