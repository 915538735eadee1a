/*
 * Exports companies. The filter keeps AD rows whose RefAD is null or points to the row itself.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class CompaniesExportProcessor : AddressBookExportProcessor
    {
        /// <summary>
        /// A row that also has a non-empty Jmeno matches the contacts filter as well, so it is
        /// exported by both processors.
        /// </summary>
        protected const string FILTER = "WHERE [RefAD] = [AD].[ID] OR [RefAD] IS NULL";

        public CompaniesExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string Filter
        {
            get { return FILTER; }
        }
    }
}
