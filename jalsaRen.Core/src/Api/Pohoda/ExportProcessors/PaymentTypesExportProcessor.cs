/*
 * Gives the base export processor a fixed query and the table name sFormUh, so payment types are
 * read with their currency and exchange-rate columns.
 */
using jalsaRen.Core.Api.Pohoda.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    /// <summary>
    /// Reads payment types from sFormUh, including currency and exchange-rate settings.
    /// </summary>
    public class PaymentTypesExportProcessor : ExportProcessorBase
    {
        /// <summary>
        /// The StructureOnly markers sit inside a SQL block comment, so as written TOP 1 does not
        /// apply and every row is selected.
        /// </summary>
        private const string QUERY =
@"SELECT /*StructureOnly TOP 1 StructureOnly*/ ID, IDS, SText, Sel, RelTyp, RelTypFM, CmKurs, CmMnoz, Hodnota, RefCM, UseInAgPH, UseInAgOT, KurzAutomat, KurzVcerejsi FROM [sFormUh]";

        public PaymentTypesExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        { }

        protected override string PohodaBaseTableName => "sFormUh";

        protected override string SqlQuery
        {
            get { return QUERY; }
        }
    }
}
