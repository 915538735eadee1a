/*
 * Runs a check query through the base export processor and turns any failure into a logged error
 * and a null result. The one exception is disabled ad hoc distributed queries, which still reach
 * the caller.
 */
using System;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    /// <summary>
    /// Checks that the database is reachable and is the expected one. It returns a Status row only
    /// if Verze.Nazev is 'POHODA'.
    /// </summary>
    internal class ConnectionCheckProcessor : ExportProcessorBase
    {
        /// <summary>
        /// If Verze.Nazev differs, the query succeeds but yields no rows, so callers must tell an
        /// empty table apart from the null returned on failure.
        /// </summary>
        private const string CHECK_CONNECTION_QUERY = "SELECT 'OK' Status FROM [Verze] WHERE Nazev = 'POHODA'";

        public ConnectionCheckProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string PohodaBaseTableName => "Verze";

        protected override string SqlQuery
        {
            get { return CHECK_CONNECTION_QUERY; }
        }

        public override DataTable GetData()
        {
            try
            {
                return base.GetData();
            }
            catch(SqlAdHocDistributedQueriesDisabledException)
            {
                // Rethrown unchanged so callers can react to this specific case instead of
                // receiving null like other errors.
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message, ex);
                return null;
            }
        }

        public override DataTable GetDataStructure()
        {
            try
            {
                return base.GetDataStructure();
            }
            catch (SqlAdHocDistributedQueriesDisabledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message, ex);
                return null;
            }
        }
    }
}
