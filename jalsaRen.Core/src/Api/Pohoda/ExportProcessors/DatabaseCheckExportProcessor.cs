/*
 * Checks whether the Pohoda database is in the expected state. GetData runs the check query
 * directly and returns a one-row table with Status "OK" when the query finds nothing, and null
 * when it finds any row. GetDataStructure calls GetData, so a structure request also runs the
 * check.
 */
using System;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    internal class DatabaseCheckExportProcessor : ExportProcessorBase
    {
        /// <summary>
        /// Returns the DataStrg row with DataID 338 when the first eight bytes of its Settings
        /// differ from the literal. Any returned row counts as the outdated state.
        /// </summary>
        private const string CHECK_OUTDATED_STATE = "SELECT * FROM [DataStrg] WHERE DataID = 338 AND CAST(Settings AS VARBINARY(8)) <> 0x01000000030000000000 -- Pohoda specific settings entry";

        public DatabaseCheckExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string SqlQuery
        {
            get { return CHECK_OUTDATED_STATE; }
        }

        protected override string PohodaBaseTableName
        {
            get { return "DataStrg"; }
        }

        public override DataTable GetData()
        {
            var table = QueryData(CHECK_OUTDATED_STATE);

            // Callers must handle null, which means at least one outdated row was found.
            return table.IsEmpty() ? GetSuccessfulResult() : null;
        }

        public override DataTable GetDataStructure()
        {
            return GetData();
        }

        /// <summary>
        /// Builds a new table on each call. It has a single string column "Status" and one row
        /// holding "OK".
        /// </summary>
        public static DataTable GetSuccessfulResult()
        {
            var table = new DataTable
            {
                Columns ={ new DataColumn("Status", typeof(String))}
            };
            var row = table.NewRow();
            row["Status"] = "OK";
            table.Rows.Add(row);
            return table;
        }
    }
}
