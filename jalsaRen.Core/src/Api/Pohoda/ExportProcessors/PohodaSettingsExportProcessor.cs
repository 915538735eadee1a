/*
 * Reads the single-row version table Verze. After loading, it parses the major Pohoda version from
 * the Release column into the inherited _pohodaDatabaseVersion field, and then runs the base
 * processing.
 */
using System;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public class PohodaSettingsExportProcessor : ExportProcessorBase
    {
        private const string QUERY =
@"SELECT Datum, Nazev, TypeDB, Verze, VerzeKasa, VerzeGLX, VerzeMzdy, LC, Release, Nser FROM [Verze]";

        public PohodaSettingsExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string PohodaBaseTableName => "Verze";

        protected override string SqlQuery
        {
            get { return QUERY; }
        }

        protected override void ProcessDataAfterLoad(DataTable dataTable)
        {
            if (!dataTable.IsEmpty())
            {
                // Only the first row is used. An empty table skips parsing and leaves the stored
                // version unchanged.
                var release = dataTable.Select().First().GetString("Release");
                // The major version is the text before the first space. For example, "13500 rev"
                // gives "13500", which becomes 13500. Text that is not numeric gives null, which
                // raises the exception below.
                var majorVersion = release.Substring(0, release.IndexOf(" ")).ToNullableDecimal();
                if (majorVersion == null)
                {
                    throw new InvalidOperationException("Pohoda version could not be parsed from '" + release + "'");
                }
                // Stored before the base call.
                _pohodaDatabaseVersion = majorVersion.Value;
            }

            base.ProcessDataAfterLoad(dataTable);
        }
    }
}
