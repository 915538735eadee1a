/*
 * Gives the base export processor a fixed, unfiltered query and the table name ADdodaci. Only
 * three columns are selected, so any other address field must be added to the query before callers
 * can read it.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    /// <summary>
    /// Reads shipping addresses with their company reference and default flag.
    /// </summary>
    public class ShippingAddressesExportProcessor : ExportProcessorBase
    {
        private const string QUERY =
@"SELECT ID, RefAg, Vychozi FROM [ADdodaci]";

        public ShippingAddressesExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string PohodaBaseTableName => "ADdodaci";

        protected override string SqlQuery
        {
            get { return QUERY; }
        }
    }
}
