/*
 * Exports the sUcet lookup rows (ID, IDS, SText, KodBanky, Banka) with a fixed query that needs no
 * formatting.
 */
using System;

using jalsaRen.Core.Api.Pohoda.ExportProcessors;
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Services
{
    internal class AccountsExportProcessor : ExportProcessorBase
    {
        private const string QUERY = @"SELECT ID, IDS, SText, KodBanky, Banka FROM [sUcet]";

        public AccountsExportProcessor(IWebServiceSettingsProvider settingsProvider) : base(settingsProvider)
        { }

        protected override string SqlQuery
        {
            get { return QUERY; }
        }

        /// <summary>
        /// Reading this property throws NotSupportedException, so this processor only works on
        /// paths that never ask for a base table name.
        /// </summary>
        protected override string PohodaBaseTableName
        {
            get { throw new NotSupportedException(); }
        }
    }
}
