/*
 * Shared base for the address book exports. It joins each AD row to its two countries, payment
 * form, centre, activity and price group, and lets each subclass append its own WHERE clause.
 * After loading, it normalizes the street fields and fills a missing payment type or deadline from
 * the company-wide defaults. It then hands the table to the base class.
 */
using System.Data;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.ExportProcessors
{
    public abstract class AddressBookExportProcessor : ExportProcessorBase
    {
        /// <summary>
        /// LEFT JOINs keep AD rows whose references are null, leaving the joined columns null.
        /// CompanyName falls back to the trimmed Jmeno when Firma is null, empty or only spaces.
        /// The StructureOnly block is an SQL comment, so the query as written returns every
        /// matching row.
        /// </summary>
        private const string QUERY =
@"
SELECT  /*StructureOnly TOP 1 StructureOnly*/ AD.*,
        ISNULL(NULLIF(LTRIM(RTRIM(Firma)), ''), LTRIM(RTRIM(Jmeno))) AS CompanyName,
        AD.ADSPlat AS Splatno, 
		sFormUh.IDS AS FormaUhrady, 
		sZeme.IDS AS [sZeme.IDS],
		sZeme.SText AS [sZeme.SText],
		sZeme.Kod AS [sZeme.Kod],
		sZeme.KodVATEU AS [sZeme.KodVATEU],
		sZeme.KodOSN AS [sZeme.KodOSN],
		sZeme2.IDS AS [sZeme2.IDS],
		sZeme2.SText AS [sZeme2.SText],
		sZeme2.Kod AS [sZeme2.Kod],
		sZeme2.KodVATEU AS [sZeme2.KodVATEU],
		sZeme2.KodOSN AS [sZeme2.KodOSN],
		sFormUh.IDS AS [sFormUh.IDS],
		sFormUh.SText AS [sFormUh.SText],
		sFormUh.Hodnota AS [sFormUh.Hodnota],
		sStr.IDS AS [sStr.IDS],
		sStr.SText AS [sStr.SText],
		sCIN.IDS AS [sCIN.IDS],
		sCIN.SText AS [sCIN.SText],
		SkCeny.ID AS [SkCeny.ID],
		SkCeny.SText AS [SkCeny.SText]
FROM [AD]
  	LEFT JOIN [sZeme] ON [AD].[RefZeme] = [sZeme].[ID]
    LEFT JOIN [sZeme] AS [sZeme2] ON [AD].[RefZeme2] = [sZeme2].[ID]
	LEFT JOIN [sFormUh] ON [sFormUh].[ID] = [AD].[RelForUh]
	LEFT JOIN [sStr] ON [sStr].[ID] = [AD].[RefStr]
	LEFT JOIN [sCIN] ON [sCIN].[ID] = [AD].[RefCin]
    LEFT JOIN [SkCeny] ON [SkCeny].[IDS] = [AD].[CenyIDS]
";

        /// <summary>
        /// Names the column aliases from the query that ProcessDataAfterLoad fills with defaults.
        /// They must stay in step with the aliases.
        /// </summary>
        private const string PAYMENT_TYPE_FIELD = "FormaUhrady";
        private const string PAYMENT_DEADLINE_FIELD = "Splatno";

        private readonly GlobalSettingsManager globalSettingsManager;
        /// <summary>
        /// Appended to QUERY after a single space, so it must be a complete WHERE clause or an
        /// empty string.
        /// </summary>
        protected abstract string Filter { get; }

        /// <summary>
        /// Row names of fields that are multiline strings
        /// </summary>
        private readonly string[] multiLineRows = new[] { "Ulice", "Ulice2" };

        public AddressBookExportProcessor(IWebServiceSettingsProvider settingsProvider)
            : base(settingsProvider)
        {
            // The defaults are read through this manager, which is built on the provider's item
            // store with a null second argument.
            globalSettingsManager = new GlobalSettingsManager(settingsProvider.ItemStore, null);
        }

        protected override string SqlQuery
        {
            get { return QUERY + " " + Filter; }
        }

        protected override string PohodaBaseTableName
        {
            get { return "AD"; }
        }

        protected override void ProcessDataAfterLoad(DataTable dataTable)
        {
            var defaultType = globalSettingsManager.CompanyDefaultPaymentType;
            var defaultDeadline = globalSettingsManager.CompanyDefaultPaymentDeadline;

            foreach (DataRow row in dataTable.Rows)
            {
                // Line endings in Ulice and Ulice2 are normalized before the defaults are applied.
                NormalizedLineEndings(row, multiLineRows);

                // A null payment form is replaced by the company default payment type.
                if (row.GetString(PAYMENT_TYPE_FIELD) == null)
                {
                    row[PAYMENT_TYPE_FIELD] = defaultType;
                }

                // A null deadline is read as the fallback -1 and replaced. A stored -1 is replaced
                // too. For example, a NULL Splatno with a company default of 14 becomes 14.
                if (row.GetInteger(PAYMENT_DEADLINE_FIELD, -1) == -1)
                {
                    row[PAYMENT_DEADLINE_FIELD] = defaultDeadline;
                }
            }

            // Runs last, so the base class sees rows that already have their defaults.
            base.ProcessDataAfterLoad(dataTable);
        }
    }
}
