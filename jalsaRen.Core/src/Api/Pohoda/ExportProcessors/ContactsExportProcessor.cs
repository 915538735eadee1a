/*
 * Exports contacts. The filter keeps AD rows whose Jmeno is neither null nor an empty string.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class ContactsExportProcessor : AddressBookExportProcessor
    {
        protected const string FILTER = "WHERE [Jmeno] IS NOT NULL AND [Jmeno] <> ''";

        public ContactsExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string Filter
        {
            get { return FILTER; }
        }
    }
}
